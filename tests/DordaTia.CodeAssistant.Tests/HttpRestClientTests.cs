using System.Collections.Generic;
using System.Threading.Tasks;
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.TechnicalSupport;
using RestSharp;
using Xunit;

namespace DordaTia.CodeAssistant.Tests
{
    // The client's round trips (typed, untyped, a POST body) run through the services in ServiceTests.
    public class HttpRestClientTests
    {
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
