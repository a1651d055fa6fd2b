/*
 * Fetches one category of development tools by a type string, either from the server or from
 * bundled offline XML.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.DevelopTool;
using RestSharp;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DordaTia.CodeAssistant.Service
{
    public class DevelopToolService
    {
        private readonly HttpRestClient client;
        private readonly string serviceName;

        public DevelopToolService(HttpRestClient client, string serviceName)
        {
            this.client = client;
            this.serviceName = serviceName;
        }

        /// <summary>
        /// 获取一类开发工具
        /// </summary>
        public async Task<ApiResponse<List<DevelopToolItemDto>>> GetSingleDevelopToolAsync(string type)
        {
            // The type goes into the query string as given, so type Ide yields
            // GetSingleDevelopTool?type=Ide.
            var request = new BaseRequest { Method = Method.GET, Route = $"api/{serviceName}/GetSingleDevelopTool?type={type}" };
            return await client.ExecuteAsync<List<DevelopToolItemDto>>(request);
        }

        /// <summary>
        /// 离线获取一类开发工具（元素的 Type 特性）
        /// </summary>
        public List<DevelopToolItemDto> GetSingleDevelopToolOffline(string type)
        {
            // The filter runs on raw elements because DevelopToolItemDto has no Type property. An
            // element lacking Type reads as an empty string and matches only an empty type.
            return OffLineData.Elements("asserts/developtoolitemsdatas.xml")
                .Where(element => element.GetAttribute("Type") == type)
                .Select(OffLineData.ToDto<DevelopToolItemDto>).ToList();
        }
    }
}
