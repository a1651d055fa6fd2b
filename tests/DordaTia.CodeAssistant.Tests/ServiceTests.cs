/*
 * Runs the client services against their server endpoints and checks what comes back. Each test
 * builds a service from an HTTP client and an endpoint name, and most of them check the Status
 * flag before the Result payload. Several tests compare online results with the services' offline
 * lists. Counter tests read the data, change it, then read it again, so they depend on server
 * state that persists between calls.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DordaTia.CodeAssistant.Service;
using DordaTia.CodeAssistant.Shared;
using DordaTia.CodeAssistant.Shared.Models.FeedBack;
using Xunit;

namespace DordaTia.CodeAssistant.Tests
{
    /// <summary>The services' online calls, through the stand-in server.</summary>
    public class ServiceTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test that uses this field gets
        /// its own service.
        /// </summary>
        private readonly TechnicalSupportService techs = new TechnicalSupportService(new HttpRestClient2(), "Techs");

        [Fact]
        public async Task VisitCountOfThisMonthGoesUpByOne()
        {
            var service = new RequestCountService(new HttpRestClient(), "RequestCount");
            // The invariant culture keeps the separator a literal slash, so the key matches the
            // form used in Date, for example "2024/05".
            string month = DateTime.Now.ToString("yyyy/MM", System.Globalization.CultureInfo.InvariantCulture);

            // The sum is 0 when no entry exists for this month, so the check at the end also
            // covers the update creating the entry with a count of 1.
            int before = (await service.GetAllRequestCountAsync()).Result.Where(c => c.Date == month).Sum(c => c.Count);
            var update = await service.UpdateRequestCountAsync();
            var after = await service.GetAllRequestCountAsync();

            Assert.True(update.Status);
            Assert.Equal(before + 1, after.Result.Single(c => c.Date == month).Count);
            // Other months must keep non-zero counts, which shows the update touched only the
            // current month.
            Assert.Contains(after.Result, c => c.Date != month && c.Count > 0);
        }

        [Fact]
        public async Task VersionDataOfTheProgram()
        {
            var service = new VersionDataService(new HttpRestClient(), "VersionData");

            var found = await service.GetVersionDataAsync("DordatiaAssistant");
            var unknown = await service.GetVersionDataAsync("Nothing");

            Assert.True(found.Status);
            // The Version constructor throws on a malformed string, so this line in effect checks
            // that LatestVersion parses.
            Assert.NotNull(new Version(found.Result.LatestVersion));
            Assert.EndsWith(".zip", found.Result.DownLoadUri);
            Assert.False(unknown.Status);
        }

        [Fact]
        public async Task NewsListAndOneNews()
        {
            var service = new HomePageService(new HttpRestClient(), "HomePage");

            var all = await service.GetAllNewsAsync();
            // This takes the second item before the count check below runs, so a list with fewer
            // than two items fails here with an index exception.
            var one = await service.GetSingleNewsAsync(all.Result[1].Id);

            Assert.True(all.Status);
            Assert.True(all.Result.Count >= 2);
            Assert.Equal(all.Result[1].Title, one.Result.Title);
            Assert.False(string.IsNullOrEmpty(one.Result.Content));
        }

        [Fact]
        public async Task ProductsCarryTheOfflineIndexes()
        {
            var online = await new ShowProductsService(new HttpRestClient(), "ShowProducts").GetAllProductsAsync();
            var offline = new ShowProductsService(new HttpRestClient(), "ShowProducts").GetAllProductsOffline();

            Assert.True(online.Status);
            // The offline list must hold the same names in the same order as the online products
            // sorted by Index.
            Assert.Equal(offline.Select(p => p.Name), online.Result.OrderBy(p => p.Index).Select(p => p.Name));
        }

        [Fact]
        public async Task DataSheetsMatchOfflineChips()
        {
            var sheets = await new DataSheetService(new HttpRestClient(), "DataSheet").GetAllChipDataSheetAsync();
            var chips = new GuideSelectService(new HttpRestClient(), "GuideSelect").GetAllTypeOffline();

            Assert.True(sheets.Status);
            Assert.NotEmpty(sheets.Result);
            // Every online sheet must name a chip that the offline type list also holds.
            Assert.All(sheets.Result, s => Assert.Contains(chips, c => c.ChipName == s.ChipName));
            Assert.All(sheets.Result, s => Assert.StartsWith("https://", s.DataSheetLinkEn));
        }

        [Fact]
        public async Task ToolSheetsOfOneTypeMatchOfflineTools()
        {
            var sheets = await new ToolSheetService(new HttpRestClient(), "ToolSheet").GetTypeToolSheetAsync("Writer");
            var tools = new DevelopToolService(new HttpRestClient(), "DevelopTool").GetSingleDevelopToolOffline("Writer");

            Assert.True(sheets.Status);
            Assert.Equal(new[] { "DT-WR1" }, sheets.Result.Select(s => s.Name));
            Assert.Contains(tools, t => t.Title == "DT-WR1");
        }

        [Fact]
        public async Task CategoriesAndTheItemsOfOne()
        {
            var types = await techs.GetAllTypeAsync();
            // The type at position 1 is used, so at least two types must come back.
            var items = await techs.GetTechsTypeAsync(types.Result[1].TypeId);

            Assert.True(types.Status);
            Assert.Equal(3, types.Result.Count);
            Assert.NotEmpty(items.Result);
            Assert.All(items.Result, i => Assert.Equal(types.Result[1].TypeId, i.TypeId));
            // Indexes must run 1, 2, 3 and so on in list order, with no gaps.
            Assert.Equal(Enumerable.Range(1, items.Result.Count), items.Result.Select(i => i.Index));
        }

        [Fact]
        public async Task SearchFindsTitlesOrNothing()
        {
            var found = await techs.GetSearchAsync("adc");
            var none = await techs.GetSearchAsync("nothing-like-this");

            Assert.True(found.Status);
            Assert.Contains("ADC", found.Result.Single().Title);
            Assert.True(none.Status);
            Assert.Empty(none.Result);
        }

        [Fact]
        public async Task ReadsMoveAnAnswerToTheTopOfTheHotList()
        {
            var before = await techs.GetHotViewAsync();
            var last = before.Result.Last();
            // Enough reads to pass the current top item, for example top 10 and last 3 give 8
            // reads, so last ends at 11.
            int reads = before.Result[0].Count - last.Count + 1;
            for (int i = 0; i < reads; i++)
                Assert.True((await techs.UpdateRequestCountAsync(last.Id)).Status);
            var after = await techs.GetHotViewAsync();

            Assert.Equal(last.Id, after.Result[0].Id);
            // The counts must stay in descending order after the reads.
            Assert.Equal(after.Result.Select(i => i.Count).OrderByDescending(c => c), after.Result.Select(i => i.Count));
            // An id that is not on the list must report a failed status.
            Assert.False((await techs.UpdateRequestCountAsync(999)).Status);
        }

        [Fact]
        public async Task NewestAnswersComeFirst()
        {
            var newest = await techs.GetNewViewAsync();

            Assert.True(newest.Status);
            Assert.True(newest.Result.Count >= 2);
            // Dates are compared as ordinal strings, so the order is chronological only when all
            // dates share one fixed-width format.
            Assert.Equal(newest.Result.Select(i => i.Date).OrderByDescending(d => d, StringComparer.Ordinal), newest.Result.Select(i => i.Date));
        }

        [Fact]
        public async Task BrowsingRecordIdsComeBackInTheirOrder()
        {
            // The ids arrive as one comma-separated string, and the results must keep that order,
            // not the sorted id order.
            var record = await techs.GetSearchIdAsync("4,2");

            Assert.Equal(new[] { 4, 2 }, record.Result.Select(i => i.Id));
            // Index is numbered by position in the result, not taken from the id.
            Assert.Equal(new[] { 1, 2 }, record.Result.Select(i => i.Index));
        }

        [Fact]
        public async Task FeedBackWithTitleAndContentIsAccepted()
        {
            var service = new FeedBackService(new HttpRestClient(), "FeedBack");

            // Both Title and Content are set, which is what the test name says makes feedback
            // accepted.
            var accepted = await service.AddFeedBackAsync(new FeedBackDto { Title = "标题", Content = "内容" });

            Assert.True(accepted.Status);
        }
    }
}
