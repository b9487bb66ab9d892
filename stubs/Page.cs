// Stand-in for the web page that hosts the plug-in: it defines wpfDisplayMessage, starts App as
// the plug-in does, and makes a call of its script for each line of input.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using Microsoft.Maps.MapControl;

namespace SLClientMapsSimple.Web
{
    public static class Page
    {
        public static void Main()
        {
            Run(Console.In, Console.Out);
        }

        internal static void Run(TextReader input, TextWriter output)
        {
            HtmlPage.Window.Functions["wpfDisplayMessage"] = args => { output.WriteLine("message: " + args[0]); return null; };
            HtmlPage.Window.Evaluate = script => output.WriteLine("script: " + script);
            Application app = new App();
            app.Start();
            var map = (Map)((FrameworkElement)app.RootVisual).FindName("map");
            var pins = map.Children.OfType<Pushpin>();
            for (string line; (line = input.ReadLine()) != null;)
            {
                string[] words = line.Split(' ', 2);
                try
                {
                    if (words[0] == "click")
                    {
                        pins.ElementAt(int.Parse(words[1])).Click();
                    }
                    else
                    {
                        HtmlPage.Call("mySLapp", words[0], words[1..]);
                    }
                }
                catch (MissingMethodException e)
                {
                    output.WriteLine("error: " + e.Message);
                }
                string mode = map.Mode is AerialMode aerial ? (aerial.Labels ? "Aerial with labels" : "Aerial") : "Road";
                output.WriteLine(mode + "; pins:" + string.Concat(pins.Select(p => FormattableString.Invariant($" {p.Location.Latitude},{p.Location.Longitude}"))));
            }
        }
    }
}
