/*
 * Exposes a map control to the hosting page's script. Once the map has loaded, the page registers
 * itself under the name "mySLapp", so script can switch the map mode and add pushpins from an
 * encoded string. Clicking a pushpin sends its coordinates back to the page's wpfDisplayMessage
 * function.
 */
using System.Windows.Controls;
using System.Windows.Browser;
using Microsoft.Maps.MapControl;
using System.Linq;
using System.Globalization;
using System.Windows.Input;

namespace SLClientMapsSimple
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            this.map.Loaded += new System.Windows.RoutedEventHandler(map_Loaded);
        }

        void map_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Script can reach the scriptable members only after this registration, which waits
            // for the map's Loaded event.
            HtmlPage.RegisterScriptableObject("mySLapp", this);
        }

        [ScriptableMember]
        public void SetMapHybrid()
        {
            this.map.Mode = new AerialMode(true);
        }

        [ScriptableMember]
        public void SetMapStyle(string style)
        {
            // Any value other than "road" or "hybrid", including null, selects aerial imagery
            // without labels.
            switch (style)
            {
                case "road":
                    this.map.Mode = new RoadMode();
                    break;

                case "hybrid":
                    this.map.Mode = new AerialMode(true);
                    break;

                default:
                    this.map.Mode = new AerialMode(false);
                    break;
            }
        }

        [ScriptableMember]
        public void AddContent(string encodedContent)
        {
            // Pins are separated by '#', and each pin is "latitude|longitude" in invariant-culture
            // numbers, so "47.6|-122.3#40.7|-74.0" adds two pins.
            string[] pinsList = encodedContent.Split('#');
            foreach (string pushpin in pinsList)
            {
                // Empty segments, such as the one after a trailing '#', are skipped.
                if (pushpin != string.Empty)
                {
                    string[] pinData = pushpin.Split('|');
                    if (pinData != null)
                    {
                        Pushpin current = null;

                        if (pinData.Any())
                        {
                            // Only the first two fields are read, and any later fields are
                            // ignored.
                            current = new Pushpin
                            {
                                Location = new Location(
                                               double.Parse(pinData[0], CultureInfo.InvariantCulture),
                                               double.Parse(pinData[1], CultureInfo.InvariantCulture))
                            };
                        }

                        if (current != null)
                        {
                            current.MouseLeftButtonUp
                                += new MouseButtonEventHandler(currentPin_MouseLeftButtonUp);
                            this.map.Children.Add(current);
                        }
                    }
                }
            }
        }

        private void currentPin_MouseLeftButtonUp(object sender,
            MouseButtonEventArgs e)
        {
            Pushpin pin = sender as Pushpin;
            Location l = pin.Location;
            string newMessage =
                string.Format(CultureInfo.InvariantCulture, "Lat={0};Lng={1}", l.Latitude, l.Longitude);
            // The message has the form "Lat=47.6;Lng=-122.3", with invariant-culture numbers
            // whatever the user's locale.
            HtmlPage.Window.Invoke("wpfDisplayMessage", newMessage);
        }
    }
}
