/*
 * Reads per-period visit counts from the server and asks it to record one more visit; both calls
 * go through the shared HttpRestClient.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.RequestCount;
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DordaTia.CodeAssistant.Service
{
    public class RequestCountService
    {
        private readonly HttpRestClient client;
        private readonly string serviceName;

        public RequestCountService(HttpRestClient client, string serviceName)
        {
            this.client = client;
            this.serviceName = serviceName;
        }

        /// <summary>
        /// 获取每月访问次数
        /// </summary>
        public async Task<ApiResponse<List<RequestCountDto>>> GetAllRequestCountAsync()
        {
            var request = new BaseRequest { Method = Method.GET, Route = $"api/{serviceName}/GetAllRequestCount" };
            // Result is a list of date and count pairs.
            return await client.ExecuteAsync<List<RequestCountDto>>(request);
        }

        /// <summary>
        /// 本月访问次数加一
        /// </summary>
        public async Task<ApiResponse> UpdateRequestCountAsync()
        {
            // A POST with no Parameter, so no body is attached; the server does the increment and
            // replies with an untyped envelope.
            var request = new BaseRequest { Method = Method.POST, Route = $"api/{serviceName}/UpdateRequestCount" };
            return await client.ExecuteAsync(request);
        }
    }
}
