/*
 * Builds GET requests under api/{serviceName}/ and passes them to the shared HttpRestClient, which
 * sends them and wraps the reply in ApiResponse. The service holds only that client and the name
 * fixed at construction.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.ToolSheet;

using System.Collections.Generic;
using System.Threading.Tasks;

using RestSharp;

namespace DordaTia.CodeAssistant.Service
{
    public class ToolSheetService
    {
        private readonly HttpRestClient client;
        private readonly string serviceName;

        public ToolSheetService(HttpRestClient client, string serviceName)
        {
            this.client = client;
            this.serviceName = serviceName;
        }

        /// <summary>
        /// 获取所有ToolSheet信息
        /// </summary>
        public async Task<ApiResponse<List<ToolSheetItemDto>>> GetAllToolSheetAsync()
        {
            // No query parameters follow the trailing question mark.
            var request = new BaseRequest
            {
                Method = Method.GET,
                Route = $"api/{serviceName}/GetAllToolSheet?"
            };
            return await this.client.ExecuteAsync<List<ToolSheetItemDto>>(request);
        }

        /// <summary>
        /// 根据名称获取ToolSheet信息
        /// </summary>
        public async Task<ApiResponse<ToolSheetItemDto>> GetToolSheetAsync(string name)
        {
            // EscapeDataString keeps a name with spaces or & as one query value, e.g. "A&B"
            // becomes A%26B. A null name throws before any request is sent.
            var request = new BaseRequest
            {
                Method = Method.GET,
                Route = $"api/{serviceName}/GetToolSheet?name={System.Uri.EscapeDataString(name)}"
            };
            return await this.client.ExecuteAsync<ToolSheetItemDto>(request);
        }
        /// <summary>
        /// 根据类型获取ToolSheet信息
        /// </summary>
        public async Task<ApiResponse<List<ToolSheetItemDto>>> GetTypeToolSheetAsync(string type)
        {
            // The type is escaped the same way as the name.
            var request = new BaseRequest
            {
                Method = Method.GET,
                Route = $"api/{serviceName}/GetTypeToolSheet?type={System.Uri.EscapeDataString(type)}"
            };
            return await this.client.ExecuteAsync<List<ToolSheetItemDto>>(request);
        }
    }
}
