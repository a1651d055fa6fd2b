using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using DordaTia.CodeAssistant.Common;
using DordaTia.CodeAssistant.Extensions;
using Xunit;

namespace DordaTia.CodeAssistant.Tests
{
    public class CommonTests
    {
        [Fact]
        public void CaptchaHasTheLettersAndAReadableImage()
        {
            var code = new ValidCode(5, ValidCode.CodeType.Alphas);

            Assert.Equal(5, code.CheckCode.Length);
            Assert.All(code.CheckCode, c => Assert.True(char.IsLetter(c) && c < 128));
            using (var image = Image.FromStream(code.CreateCheckCodeImage()))
                Assert.True(image.Width > image.Height);
        }

        [Fact]
        public void DemoFolderTreeAndItsGb2312Source()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common", "Sources", "Demos", "zh-sc", "Exte");

            var nodes = DemoFiles.GetNodes(folder);
            var timer = nodes.Single(n => n.Name == "Timer");

            Assert.Equal(new[] { "Pwm", "Timer" }, nodes.Select(n => n.Name));
            Assert.Equal(new[] { "main.C", "Timer.PRJ" }, timer.ChildNodes.Select(n => n.Name));
            Assert.Empty(timer.ChildNodes[0].ChildNodes);
            Assert.Contains("// 定时器中断", DemoFiles.ReadText(timer.ChildNodes[0].Path));
            Assert.Empty(DemoFiles.GetNodes(Path.Combine(folder, "Nothing")));
        }

        [Fact]
        public void SortPutsEqualItemsTogetherInDescendingOrder()
        {
            var items = new ObservableCollection<int> { 0, 0, 1, 1 };

            items.Sort();

            Assert.Equal(new[] { 1, 1, 0, 0 }, items);
        }
    }
}
