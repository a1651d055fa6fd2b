/*
 * Wraps a set of technical-article endpoints. Each method builds a request with an HTTP method and
 * a route made from the service name, passes it to the injected client and returns the client's
 * ApiResponse unchanged. Most routes start directly with the service name; only GetNewViewAsync
 * and GetSearchIdAsync put "api/" in front. Every call is a GET except the click counter, which is
 * a POST that expects no typed data back. Integer parameters go into the query string as they are,
 * while keywords are escaped.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.TechnicalSupport;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DordaTia.CodeAssistant.Service
{
    /// <summary>
    /// 商业服务端之间的相互请求
    /// </summary>
    public class TechnicalSupportService
    {
        /// <summary>
        /// Set once by the constructor; every method sends through client and starts its route from
        /// serviceName.
        /// </summary>
        HttpRestClient2 client;
        string serviceName;
        public TechnicalSupportService(HttpRestClient2 client, string serviceName) 
        { 
            this.client = client;
            this.serviceName = serviceName;
        }
        /// <summary>
        /// 获取技术文章类型
        /// </summary>
        public async Task<ApiResponse<List<TechTypeDto>>> GetAllTypeAsync()
        {
            var request = new BaseRequest();
            request.Method = RestSharp.Method.GET;
            // With serviceName "Tech" this sends GET "Tech/GetAllType".
            request.Route = serviceName + "/GetAllType";

            return await client.ExecuteAsync<List<TechTypeDto>>(request);
        }
        /// <summary>
        /// 获取类型下的文章
        /// </summary>
        public async Task<ApiResponse<List<TechItemDto>>> GetTechsTypeAsync(int type)
        {
            var request = new BaseRequest();
            request.Method = RestSharp.Method.GET;
            // For type 2 and serviceName "Tech" the route is "Tech/GetTechsType?type=2".
            request.Route = string.Format("{0}/GetTechsType?type={1}", serviceName, type);

            return await client.ExecuteAsync<List<TechItemDto>>(request);
        }
        /// <summary>
        /// 获取文章详情
        /// </summary>
        public async Task<ApiResponse<List<TechItemDto>>> GetTechsItemAsync(int index)
        {
            var request = new BaseRequest();
            request.Method = RestSharp.Method.GET;
            // The parameter goes out under the query name id, and the result is typed as a list
            // even though one article is requested.
            request.Route = string.Format("{0}/GetTechsItems?id={1}", serviceName, index);

            return await client.ExecuteAsync<List<TechItemDto>>(request);
        }
        /// <summary>
        /// 获取文章HTML文本
        /// </summary>
        public async Task<ApiResponse<List<TechItemDto>>> GetTechsHtmlAsync(int index)
        {
            var request = new BaseRequest();
            request.Method = RestSharp.Method.GET;
            // Uses the same GetTechsItems route and query as GetTechsItemAsync, so for a given
            // index both get the same response shape.
            request.Route = string.Format("{0}/GetTechsItems?id={1}", serviceName, index);

            return await client.ExecuteAsync<List<TechItemDto>>(request);
        }
        /// <summary>
        /// 按关键字搜索文章
        /// </summary>
        public async Task<ApiResponse<List<TechItemDto>>> GetSearchAsync(string keyword)
        {
            // A null keyword makes Uri.EscapeDataString throw ArgumentNullException before any
            // request is sent; an empty one yields "keyword=" with no value.
            var request = new BaseRequest();
            request.Method = RestSharp.Method.GET;
            // The keyword is URL-encoded, so '&', '#', '?' or spaces reach the server as typed.
            request.Route = serviceName + "/GetSearchItems?keyword=" + System.Uri.EscapeDataString(keyword);

            return await client.ExecuteAsync<List<TechItemDto>>(request);
        }
        /// <summary>
        /// 增加技术文章点击次数
        /// </summary>
        public async Task<ApiResponse> UpdateRequestCountAsync(int id)
        {
            var request = new BaseRequest();
            // POST with the id in the query string and no body.
            request.Method = RestSharp.Method.POST;
            request.Route = string.Format("{0}/UpdateTechsItemsCount?id={1}", serviceName, id);

            // The untyped ExecuteAsync overload is used, so the result carries no typed data.
            return await client.ExecuteAsync(request);
        }
        /// <summary>
        /// 获取热点文章
        /// </summary>
        public async Task<ApiResponse<List<TechItemDto>>> GetHotViewAsync()
        {
            var request = new BaseRequest();
            request.Method = RestSharp.Method.GET;
            // Takes no parameters; unlike GetNewViewAsync below, this route has no "api/" prefix.
            request.Route = serviceName + "/GetHotTechsItems";

            return await client.ExecuteAsync<List<TechItemDto>>(request);
        }
        /// <summary>
        /// 获取最新文章
        /// </summary>
        public async Task<ApiResponse<List<TechItemDto>>> GetNewViewAsync()
        {
            var request = new BaseRequest();
            request.Method = RestSharp.Method.GET;
            // One of two routes here that start with "api/", e.g. "api/Tech/GetNewView" for
            // serviceName "Tech".
            request.Route = "api/" + serviceName + "/GetNewView";

            return await client.ExecuteAsync<List<TechItemDto>>(request);
        }
        /// <summary>
        /// 获取包含关键字的ID
        /// </summary>
        public async Task<ApiResponse<List<TechItemDto>>> GetSearchIdAsync(string keyword)
        {
            // Handles null and empty keywords the same way as GetSearchAsync, but this route
            // carries the "api/" prefix.
            var request = new BaseRequest();
            request.Method = RestSharp.Method.GET;
            // Like GetSearchAsync, the keyword is escaped before being appended to the route.
            request.Route = "api/" + serviceName + "/GetSearchId?keyword=" + System.Uri.EscapeDataString(keyword);

            return await client.ExecuteAsync<List<TechItemDto>>(request);
        }
    }
}
