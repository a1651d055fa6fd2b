/*
 * Fetches the code tool list either from the server through the shared HttpRestClient or from
 * bundled offline XML.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.CodeTool;
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DordaTia.CodeAssistant.Service
{
    public class CodeToolService
    {
        private readonly HttpRestClient client;
        private readonly string serviceName;

        public CodeToolService(HttpRestClient client, string serviceName)
        {
            this.client = client;
            this.serviceName = serviceName;
        }

        /// <summary>
        /// 获取所有工具
        /// </summary>
        public async Task<ApiResponse<List<CodeToolItemDto>>> GetAllToolAsync()
        {
            // Routes append to the client's base URL: with serviceName Tool this is
            // api/Tool/GetAllTool.
            var request = new BaseRequest { Method = Method.GET, Route = $"api/{serviceName}/GetAllTool" };
            return await client.ExecuteAsync<List<CodeToolItemDto>>(request);
        }

        /// <summary>
        /// 离线获取随程序附带的工具
        /// </summary>
        public List<CodeToolItemDto> GetAllToolOffline()
        {
            // Each Body child element becomes one item, and its attributes fill the same-named
            // properties.
            return OffLineData.Load<CodeToolItemDto>("asserts/codetoolitemsdatas.xml");
        }
    }
}
