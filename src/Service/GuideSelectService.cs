/*
 * Loads chip selection rows, either all of them or one series, from the server or from bundled
 * offline XML. Offline, the per-series query reloads the whole table and filters it in memory by
 * Series.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.GuideSelect;
using RestSharp;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DordaTia.CodeAssistant.Service
{
    public class GuideSelectService
    {
        private readonly HttpRestClient client;
        private readonly string serviceName;

        public GuideSelectService(HttpRestClient client, string serviceName)
        {
            this.client = client;
            this.serviceName = serviceName;
        }

        /// <summary>
        /// 获取所有芯片
        /// </summary>
        public async Task<ApiResponse<List<GuideSelectItemDto>>> GetAllTypeAsync()
        {
            var request = new BaseRequest { Method = Method.GET, Route = $"api/{serviceName}/GetAllType" };
            return await client.ExecuteAsync<List<GuideSelectItemDto>>(request);
        }

        /// <summary>
        /// 获取一个系列的芯片
        /// </summary>
        public async Task<ApiResponse<List<GuideSelectItemDto>>> GetSingleTypeAsync(string type)
        {
            // The series name is placed in the query string unchanged, for example
            // GetSingleType?type=A.
            var request = new BaseRequest { Method = Method.GET, Route = $"api/{serviceName}/GetSingleType?type={type}" };
            return await client.ExecuteAsync<List<GuideSelectItemDto>>(request);
        }

        /// <summary>
        /// 离线获取所有芯片
        /// </summary>
        public List<GuideSelectItemDto> GetAllTypeOffline()
        {
            // Each call reads the resource afresh; results are not cached between calls.
            return OffLineData.Load<GuideSelectItemDto>("asserts/guideselectitemsdatas.xml");
        }

        /// <summary>
        /// 离线获取一个系列的芯片
        /// </summary>
        public List<GuideSelectItemDto> GetSingleTypeOffline(string type)
        {
            // An exact, case-sensitive match on Series: with rows of series A and B and type A,
            // only the A rows remain, and an unknown type gives an empty list.
            return GetAllTypeOffline().Where(item => item.Series == type).ToList();
        }
    }
}
