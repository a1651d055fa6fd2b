/*
 * Serves home page news, either all entries or one by id, from the server or from bundled offline
 * XML. The offline single lookup reuses the full offline load and searches it.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.HomePage;
using RestSharp;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DordaTia.CodeAssistant.Service
{
    public class HomePageService
    {
        private readonly HttpRestClient client;
        private readonly string serviceName;

        public HomePageService(HttpRestClient client, string serviceName)
        {
            this.client = client;
            this.serviceName = serviceName;
        }

        /// <summary>
        /// 获取所有新闻
        /// </summary>
        public async Task<ApiResponse<List<HomeNewsItemDto>>> GetAllNewsAsync()
        {
            var request = new BaseRequest { Method = Method.GET, Route = $"api/{serviceName}/GetAllNews" };
            return await client.ExecuteAsync<List<HomeNewsItemDto>>(request);
        }

        /// <summary>
        /// 获取单条新闻
        /// </summary>
        public async Task<ApiResponse<HomeNewsItemDto>> GetSingleNewsAsync(int id)
        {
            // The id is written into the query string, so id 7 gives GetSingleNews?id=7.
            var request = new BaseRequest { Method = Method.GET, Route = $"api/{serviceName}/GetSingleNews?id={id}" };
            return await client.ExecuteAsync<HomeNewsItemDto>(request);
        }

        /// <summary>
        /// 离线获取所有新闻
        /// </summary>
        public List<HomeNewsItemDto> GetAllNewsOffline()
        {
            // Id attributes are converted to int by OffLineData, so a non-numeric Id makes the
            // whole load throw FormatException.
            return OffLineData.Load<HomeNewsItemDto>("asserts/newsitemsdatas.xml");
        }

        /// <summary>
        /// 离线获取单条新闻，没有时为 null
        /// </summary>
        public HomeNewsItemDto GetSingleNewsOffline(int id)
        {
            // If ids repeat, the first matching entry wins.
            return GetAllNewsOffline().FirstOrDefault(item => item.Id == id);
        }
    }
}
