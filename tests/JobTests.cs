using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using SLClientMapsSimple.Web;
using Xunit;

namespace SLClientMapsSimple.Tests
{
    // Each test starts App as the plug-in does, under the page that drives it.
    public class JobTests
    {
        private static string[] Run(params string[] lines)
        {
            var output = new StringWriter();
            Page.Run(new StringReader(string.Join("\n", lines)), output);
            return output.ToString().Split('\n');
        }

        [Fact]
        public void StartShowsMainPageAndRegistersIt()
        {
            Run();
            var page = Assert.IsType<MainPage>(Application.Current.RootVisual);
            Assert.Same(page.map, Assert.Single(page.LayoutRoot.Children));
            Assert.Same(page, HtmlPage.ScriptableObjects["mySLapp"]);
        }

        [Fact]
        public void SetMapHybrid()
        {
            Assert.Equal("Aerial with labels; pins:", Run("SetMapStyle road", "SetMapHybrid")[1]);
        }

        [Fact]
        public void SetMapStyle()
        {
            // A bare SetMapStyle leaves words[1..] empty, so Call passes null for its parameter;
            // five inputs give five status lines and then the trailing empty entry.
            Assert.Equal(new[] { "Road", "Aerial with labels", "Aerial", "Road", "Aerial", "" },
                Run("SetMapStyle road", "SetMapStyle hybrid", "SetMapStyle x", "SetMapStyle road", "SetMapStyle")
                    .Select(line => line.Split(';')[0]));
        }

        [Fact]
        public void AddContentSkipsEmptyEntriesAndKeepsOldPins()
        {
            Assert.Equal(new[] { "Road; pins: 4.5,-1 0,2", "Road; pins: 4.5,-1 0,2 1,3", "" },
                Run("AddContent 4.5|-1##0|2#", "AddContent 1|3"));
        }

        [Fact]
        public void ClickOnPin()
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // the page still sends and reads dots
            // Entry 0 is the status after AddContent; clicking index 1 picks the second pin,
            // 1.5,3, and its message is written before the next status line.
            Assert.Equal("message: Lat=1.5;Lng=3", Run("AddContent 0|2#1.5|3", "click 1")[1]);
        }

        [Fact]
        public void EscapedExceptionIsReportedToThePage()
        {
            string[] lines = Run("AddContent 4.5", "AddContent \"x|1", "AddContent 1|3");
            Assert.StartsWith("script: throw new Error(\"Unhandled Error in Silverlight Application Index", lines[0]);
            Assert.Contains(lines, line => line.Contains("string ''x' was")); // quotes made single
            // Entry ^1 is the trailing empty text, so ^2 is the last status, which holds only the
            // pin from the call that succeeded.
            Assert.Equal("Road; pins: 1,3", lines[^2]);
        }

        [Fact]
        public void WebContextCurrent()
        {
            Run();
            Assert.Same(Assert.Single(Application.Current.ApplicationLifetimeObjects), WebContext.Current);
        }
    }
}
