/*
 * Checks the two string tables. The Language menu switches all texts at once between Chinese and
 * English. Every Constants.Strings name that appears in the src files must have a non-empty text
 * in both tables, and that text must survive string.Format with a single argument.
 */
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace Selvivex.SlideStitcher.Tests
{
    /// <summary>
    /// The English and Chinese string tables.
    /// </summary>
    public class LanguageTests
    {
        [Fact]
        public void ChineseItemSwitchesTheTextsAndEnglishSwitchesThemBack()
        {
            Ui.Clean();
            using (var window = Ui.Start())
            {
                // The menus are reached by position: File is the first top menu, Language is the
                // fourth item of the second, and under Language come English and then Chinese.
                var file = window.Menu.MenuItems[0];
                var language = window.Menu.MenuItems[1].MenuItems[3];
                language.MenuItems[1].PerformClick();
                Assert.Equal("文件(&F)", file.Text);
                Assert.Equal("幻灯片拼接器", window.Text);
                Assert.Equal("移除", Ui.Field<LinkLabel>(window, "_removeSlideFromPlayListButton").Text);

                language.MenuItems[0].PerformClick();
                Assert.Equal("&File", file.Text);
                Assert.Equal("Slide Stitcher", window.Text);
            }
        }

        [Fact]
        public void EveryStringTheCodeUsesHasATextInBothTables()
        {
            var resources = new ResourceManager("Selvivex.SlideStitcher.Resources", typeof(SlideStitcher).Assembly);
            // tryParents is false, so a text missing from zh-Hans is not filled in from the
            // invariant table, and the check fails for it.
            var english = resources.GetResourceSet(CultureInfo.InvariantCulture, true, false);
            var chinese = resources.GetResourceSet(new CultureInfo("zh-Hans"), true, false);
            // The path climbs five levels from the test output folder to the folder that holds
            // src, so it depends on where the build puts the test assembly.
            var src = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../../../src");
            foreach (var file in Directory.GetFiles(src, "*.cs"))
            {
                foreach (Match use in Regex.Matches(File.ReadAllText(file), @"Constants\.Strings\.(\w+)"))
                {
                    var name = use.Groups[1].Value;
                    foreach (var table in new[] { english, chinese })
                    {
                        var text = table.GetString(name);
                        Assert.False(string.IsNullOrEmpty(text), name);
                        // GetString formats every text it is given arguments for, with one at most.
                        string.Format(text, "x");
                    }
                }
            }
        }
    }
}
