// Stand-in for MetroChart's theme: the brushes of a chart's details button when the details are
// running (on) or not (off), and the theme location of Themes/Generic.xaml.
using System.Windows;
using System.Windows.Media;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace De.TorstenMandelkow.MetroChart.Themes
{
    public static class Generic
    {
        public static readonly SolidColorBrush m_SolidColorBrush_ButtonIs_On = Brushes.LightGreen;
        public static readonly SolidColorBrush m_SolidColorBrush_ButtonIs_Off = Brushes.LightGray;
    }
}
