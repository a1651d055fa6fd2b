/*
 * Posts one feedback message to the server and returns the untyped reply envelope.
 */
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.FeedBack;
using RestSharp;
using System.Threading.Tasks;

namespace DordaTia.CodeAssistant.Service
{
    public class FeedBackService
    {
        private readonly HttpRestClient client;
        private readonly string serviceName;

        public FeedBackService(HttpRestClient client, string serviceName)
        {
            this.client = client;
            this.serviceName = serviceName;
        }

        /// <summary>
        /// 提交问题反馈（JSON 主体）
        /// </summary>
        public async Task<ApiResponse> AddFeedBackAsync(FeedBackDto feedBack)
        {
            // Setting Parameter makes HttpRestClient serialize feedBack as the JSON body; a null
            // feedBack sends no body.
            var request = new BaseRequest { Method = Method.POST, Route = $"api/{serviceName}/AddFeedBack", Parameter = feedBack };
            // Success means status 200 plus whatever Status the server puts in its envelope.
            return await client.ExecuteAsync(request);
        }
    }
}
