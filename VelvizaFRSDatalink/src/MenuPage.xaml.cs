using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Velviza.Frs.Datalink
{
    /// <summary>
    /// Interaction logic for MenuPage.xaml
    /// </summary>
    public partial class MenuPage : Page
    {
        public MenuPage() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// Menu buttons are always enabled; MainWindow opens the page for each button's
        /// DatalinkMenuItem.
        /// </summary>
        public void CanClickMenuItem(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }
}
