using System.Linq;
using DordaTia.CodeAssistant.Service;
using DordaTia.CodeAssistant.Shared;
using Xunit;

namespace DordaTia.CodeAssistant.Tests
{
    /// <summary>The services' offline reads of the OffLine assembly's XML.</summary>
    public class OffLineServiceTests
    {
        private readonly HttpRestClient client = new HttpRestClient();

        [Fact]
        public void ProductsListAndOneProductByIndex()
        {
            var service = new ShowProductsService(client, "ShowProducts");

            var all = service.GetAllProductsOffline();
            var second = service.GetSingleProductsOffline(2);
            var missing = service.GetSingleProductsOffline(99);

            Assert.Equal(3, all.Count);
            Assert.All(all, p => Assert.StartsWith("pack://", p.Image));
            Assert.StartsWith(all[1].Name, second.Title);
            Assert.Equal("2026-10-01", second.Date);
            Assert.Equal("示例可多次编程单片机。", second.Summary);
            Assert.False(string.IsNullOrEmpty(second.SysFeature));
            Assert.False(string.IsNullOrEmpty(second.CpuFeature));
            Assert.Null(missing.Title);
            Assert.Null(missing.Summary);
        }

        [Fact]
        public void ChipsAllAndOneSeries()
        {
            var service = new GuideSelectService(client, "GuideSelect");

            var all = service.GetAllTypeOffline();
            var mtp = service.GetSingleTypeOffline("MTP");

            Assert.Equal(new[] { "OTP", "MTP", "EEPROM", "CHARGER", "BLDC" }, all.Select(c => c.Series).Distinct());
            Assert.All(all, c => Assert.DoesNotContain(null, new[] { c.ChipName, c.FPPA, c.ADC, c.IO, c.ROM, c.RAM, c.LCD, c.PWM, c.EEPROM, c.Special }));
            Assert.Contains(all, c => c.LCD == "--");
            Assert.NotEmpty(mtp);
            Assert.All(mtp, c => Assert.Equal("MTP", c.Series));
            Assert.Equal(all.Count(c => c.Series == "MTP"), mtp.Count);
        }

        [Fact]
        public void BundledTools()
        {
            var tools = new CodeToolService(client, "CodeTool").GetAllToolOffline();

            Assert.NotEmpty(tools);
            Assert.All(tools, t => Assert.False(string.IsNullOrEmpty(t.Title) || string.IsNullOrEmpty(t.Path) || string.IsNullOrEmpty(t.Window)));
        }

        [Fact]
        public void DevelopmentToolsOfOneCategoryOrNone()
        {
            var service = new DevelopToolService(client, "DevelopTool");

            Assert.Equal(new[] { "DT-EMU1", "DT-EMU2" }, service.GetSingleDevelopToolOffline("Emulator").Select(t => t.Title));
            Assert.All(new[] { "Writer", "TouchKit", "Infrared", "Others", "BLDC" }, type => Assert.NotEmpty(service.GetSingleDevelopToolOffline(type)));
            Assert.Empty(service.GetSingleDevelopToolOffline("Unknown"));
        }

        [Fact]
        public void VersionHistoryNewestFirst()
        {
            var history = new HistoryVersionService(client, "HistoryVersion").GetHistoryVersionMsgOffline();

            Assert.Equal(2, history.Count);
            Assert.True(history[0].IsNew);
            Assert.False(history[1].IsNew);
            Assert.Equal("1.0.0.0", history[0].Version);
        }

        [Fact]
        public void ContactData()
        {
            var contact = new ContactUsService(client, "ContactUs").GetContactUsMsgOffline();

            Assert.Equal("示例电子科技有限公司", contact.Company);
            Assert.StartsWith("https://", contact.WebSite);
            Assert.Contains("@", contact.FaeMail);
        }
    }
}
