using System.Collections.Generic;
using System.Threading.Tasks;
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.FeedBack;
using DordaTia.CodeAssistant.Shared.Models.TechnicalSupport;
using RestSharp;
using Xunit;

namespace DordaTia.CodeAssistant.Tests
{
    public class HttpRestClientTests
    {
        [Fact]
        public async Task TypedResultComesBackFromTheServer()
        {
            var response = await new HttpRestClient2().ExecuteAsync<List<TechTypeDto>>(
                new BaseRequest { Method = Method.GET, Route = "Techs/GetAllType" });

            Assert.True(response.Status);
            Assert.Contains(response.Result, t => t.TypeId == 1 && !string.IsNullOrEmpty(t.Description));
        }

        [Fact]
        public async Task UntypedResultAndPostBodyReachTheServer()
        {
            var client = new HttpRestClient();
            var accepted = await client.ExecuteAsync(new BaseRequest
            {
                Method = Method.POST,
                Route = "api/FeedBack/AddFeedBack",
                Parameter = new FeedBackDto { Title = "标题", Content = "内容" }
            });
            var refused = await client.ExecuteAsync(new BaseRequest
            {
                Method = Method.POST,
                Route = "api/FeedBack/AddFeedBack",
                Parameter = new FeedBackDto { Title = "标题" }
            });

            Assert.True(accepted.Status);
            Assert.False(refused.Status);
            Assert.False(string.IsNullOrEmpty(refused.Message));
        }

        [Fact]
        public async Task FailedCallsGiveStatusFalse()
        {
            var nothingListening = await new HttpRestClient("http://127.0.0.1:1/").ExecuteAsync<List<TechTypeDto>>(
                new BaseRequest { Method = Method.GET, Route = "Techs/GetAllType" });
            var notFound = await new HttpRestClient().ExecuteAsync(
                new BaseRequest { Method = Method.GET, Route = "api/Nothing/Here" });

            Assert.False(nothingListening.Status);
            Assert.Null(nothingListening.Result);
            Assert.False(notFound.Status);
        }
    }
}
