/*
 * A WPF dialog that loads its XAML-defined content on construction and closes with a true result
 * when its close button is clicked.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Velviza.FRS.Datalink
{
    public partial class JsRapiExManualInstallWindow : Window
    {
        #region Public Methods

        // constructor
        public JsRapiExManualInstallWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Responses

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window and makes ShowDialog return true; this works
            // only if the window was opened with ShowDialog.
            DialogResult = true;
        }
        #endregion
    }
}
