using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Velviza.FRS.Datalink
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            VersionLabel.Text = string.Format("Version: {0}",GetVersion());
        }

        private void CloseAboutClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private static string GetVersion()
        {
            System.Version version = Assembly.GetExecutingAssembly().GetName().Version;
            return version.ToString();
        }
    }
}
