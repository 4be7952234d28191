/*
 * Starts the WPF app: Main creates App, points StartupUri at Window1.xaml, then runs the
 * dispatcher loop.
 */
using System;
using System.Windows;

namespace WpfApplication2
{
    public partial class App : Application
    {
        public void InitializeComponent()
        {
            StartupUri = new Uri("Window1.xaml", UriKind.Relative);
        }

        [STAThread]
        public static void Main()
        {
            App _App = new App();
            // Must come before Run, since Run opens the window StartupUri names.
            _App.InitializeComponent();
            _App.Run();
        }
    }
}
