/*
 * Asks the server for every chip's data sheet links. There is no offline path, so without a server
 * the caller gets only a failed envelope with Status false.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.DataSheet;
using RestSharp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DordaTia.CodeAssistant.Service
{
    public class DataSheetService
    {
        private readonly HttpRestClient client;
        private readonly string serviceName;

        public DataSheetService(HttpRestClient client, string serviceName)
        {
            this.client = client;
            this.serviceName = serviceName;
        }

        /// <summary>
        /// 获取所有芯片的规格书链接
        /// </summary>
        public async Task<ApiResponse<List<DataSheetItemDto>>> GetAllChipDataSheetAsync()
        {
            // A plain GET with no body; the route becomes api/<serviceName>/GetAllChipDataSheet
            // under the client's base URL.
            var request = new BaseRequest { Method = Method.GET, Route = $"api/{serviceName}/GetAllChipDataSheet" };
            return await client.ExecuteAsync<List<DataSheetItemDto>>(request);
        }
    }
}
