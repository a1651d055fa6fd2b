using RestSharp;

namespace DordaTia.CodeAssistant.Shared
{
    /// <summary>
    /// 请求参数：方法、路由（含查询字符串）与 POST 的 JSON 主体
    /// </summary>
    public class BaseRequest
    {
        public Method Method { get; set; }

        public string Route { get; set; }

        public string ContentType { get; set; } = "application/json";

        public object Parameter { get; set; }
    }
}
