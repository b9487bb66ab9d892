using System;
using System.Windows;

namespace SLClientMapsSimple
{
    // What the Silverlight XAML build generates from App.xaml.
    public partial class App : Application
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this,
                new Uri("/SLClientMapsSimple;component/App.xaml", UriKind.Relative));
        }
    }
}
