/*
 * Sends BaseRequest values to a configured base URL and turns the replies into ApiResponse
 * envelopes. Both ExecuteAsync overloads share SendAsync, which builds a fresh RestClient on every
 * call and attaches a JSON body only when Parameter is set. The two overloads differ only in the
 * result type they deserialize.
 */
using System.Configuration;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace DordaTia.CodeAssistant.Shared
{
    /// <summary>
    /// 服务端请求客户端：基地址取自 App.config 的 ServiceUrl，路由拼接在其后
    /// </summary>
    public class HttpRestClient
    {
        private readonly string apiUrl;

        /// <summary>
        /// Reads the ServiceUrl app setting each time an instance is created.
        /// </summary>
        public HttpRestClient() : this(ConfigurationManager.AppSettings["ServiceUrl"])
        { }

        public HttpRestClient(string apiUrl)
        {
            this.apiUrl = apiUrl;
        }

        public async Task<ApiResponse> ExecuteAsync(BaseRequest baseRequest)
        {
            IRestResponse response = await SendAsync(baseRequest);
            // Only status 200 counts as a reply, and its body must itself be an ApiResponse
            // envelope whose Status the server sets.
            if (response.StatusCode == HttpStatusCode.OK)
                return JsonConvert.DeserializeObject<ApiResponse>(response.Content);
            // Transport failures carry ErrorMessage; otherwise the HTTP status text, such as Not
            // Found for 404, becomes the message.
            return new ApiResponse { Status = false, Message = response.ErrorMessage ?? response.StatusDescription };
        }

        public async Task<ApiResponse<T>> ExecuteAsync<T>(BaseRequest baseRequest)
        {
            IRestResponse response = await SendAsync(baseRequest);
            if (response.StatusCode == HttpStatusCode.OK)
                return JsonConvert.DeserializeObject<ApiResponse<T>>(response.Content);
            return new ApiResponse<T> { Status = false, Message = response.ErrorMessage ?? response.StatusDescription };
        }

        private Task<IRestResponse> SendAsync(BaseRequest baseRequest)
        {
            var client = new RestClient(apiUrl);
            var request = new RestRequest(baseRequest.Route, baseRequest.Method);
            if (baseRequest.Parameter != null)
            {
                // RestSharp uses a body parameter's name as its content type, so ContentType goes
                // in the name slot.
                request.AddParameter(baseRequest.ContentType, JsonConvert.SerializeObject(baseRequest.Parameter), ParameterType.RequestBody);
            }
            return client.ExecuteAsync(request);
        }
    }

    /// <summary>
    /// 技术支持站点的客户端：同一客户端，基地址取自 App.config 的 TechsUrl
    /// </summary>
    public class HttpRestClient2 : HttpRestClient
    {
        public HttpRestClient2() : base(ConfigurationManager.AppSettings["TechsUrl"])
        { }
    }
}
