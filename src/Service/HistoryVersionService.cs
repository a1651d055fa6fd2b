/*
 * Gets release history entries either from the server or from the bundled offline XML.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.HistoryVersion;
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DordaTia.CodeAssistant.Service
{
    public class HistoryVersionService
    {
        private readonly HttpRestClient client;
        private readonly string serviceName;

        public HistoryVersionService(HttpRestClient client, string serviceName)
        {
            this.client = client;
            this.serviceName = serviceName;
        }

        /// <summary>
        /// 获取历史版本
        /// </summary>
        public async Task<ApiResponse<List<HistoryVersionItemDto>>> GetHistoryVersionMsgAsync()
        {
            var request = new BaseRequest { Method = Method.GET, Route = $"api/{serviceName}/GetHistoryVersionMsg" };
            // Result is deserialized as a list in the order the server sends.
            return await client.ExecuteAsync<List<HistoryVersionItemDto>>(request);
        }

        /// <summary>
        /// 离线获取历史版本
        /// </summary>
        public List<HistoryVersionItemDto> GetHistoryVersionMsgOffline()
        {
            // Items come back in document order. IsNew must read True or False in the XML, because
            // Convert.ChangeType parses it as a bool and throws on any other text.
            return OffLineData.Load<HistoryVersionItemDto>("asserts/historyversionitemsdatas.xml");
        }
    }
}
