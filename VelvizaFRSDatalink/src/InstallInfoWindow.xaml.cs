namespace Velviza.FRS.Datalink
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Documents;

    /// <summary>
    /// Interaction logic for InstallInfoWindow.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Window requires these classes")]
    public partial class InstallInfoWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstallInfoWindow"/> class.
        /// </summary>
        /// <param name="message">String containing instructions.</param>
        public InstallInfoWindow(string message)
        {
            InitializeComponent();
            // Existing inlines are cleared so the paragraph shows only the given message, passed
            // as a single Run with no formatting.
            textParagraph.Inlines.Clear();            
            textParagraph.Inlines.Add(new Run(message));
        }

        /// <summary>
        /// Gets or sets the message title.
        /// </summary>
        public string InfoWindowTitle 
        {
            // The title is kept in the MsgTitle text block rather than in a field, so reading it
            // returns whatever the block shows.
            get
            {
                return MsgTitle.Text;
            }

            set
            {
                MsgTitle.Text = value;
            }
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
