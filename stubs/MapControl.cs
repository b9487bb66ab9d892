// Stand-in for the Bing Maps Silverlight control: it keeps the mode and the pins that the
// application sets on it and draws nothing.
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Maps.MapControl
{
    // What the map shows over itself are its Children, so it stands as a panel.
    public class Map : Panel
    {
        public MapMode Mode { get; set; } = new RoadMode();
    }

    public abstract class MapMode
    {
    }

    public class RoadMode : MapMode
    {
    }

    public class AerialMode(bool labels) : MapMode
    {
        public bool Labels { get; } = labels;
    }

    public class Pushpin : UIElement
    {
        public Location Location { get; set; }
    }

    public record Location(double Latitude, double Longitude);
}
