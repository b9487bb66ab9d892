using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Maps.MapControl;

namespace SLClientMapsSimple
{
    // What the Silverlight XAML build generates from MainPage.xaml.
    public partial class MainPage : UserControl
    {
        internal Grid LayoutRoot;
        internal Map map;

        public void InitializeComponent()
        {
            Application.LoadComponent(this,
                new Uri("/SLClientMapsSimple;component/MainPage.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
            this.map = (Map)this.FindName("map");
        }
    }
}
