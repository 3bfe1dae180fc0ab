/*
 * Runs a dialog that activates one of two products. On construction it reloads the SystemData
 * singleton and pre-fills the registration and activation codes stored for the chosen product,
 * reading the registration code from the device when none is stored. The activate handler checks
 * the inputs, upper-cases the codes and validates them through ActivationController. On success it
 * writes serial, activation and registration values into SystemData, saves them and copies the
 * data to the remote system-data file. Separate handlers open an unlock web page for the
 * registration code and insert a dash while the activation code is typed.
 */
namespace Velviza.FRS.Datalink
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using static Velviza.Activation.ProductActivation;
    using Velviza.Frs.Database.Data;
    using Velviza.FRS.Datalink.Base;
    using Velviza.FRS.Datalink.Base.JsRapiExtension;
    using Velviza.FRS.Datalink.Base.Logic;
    using Velviza.FRS.Logger;
    using Velviza.FRS.Datalink.Base.Resources;

    /// <summary>
    /// Interaction logic for Activate.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Window requires these classes")]
    public partial class Activate
    {
        private readonly FileUtilities _fileUtilities;
        private readonly ProductId _productId;
        /// <summary>
        /// Built from the supplied file utilities; it both reads the device registration code and
        /// validates the entered activation code.
        /// </summary>
        private readonly ActivationController _activationController;
        private readonly JsRapiEx _jsRapiEx;

        /// <summary>
        /// Initializes a new instance of the <see cref="Activate"/> class.
        /// </summary>
        /// <param name="productID">product ID.</param>
        /// <param name="fileUtilities">file utility object.</param>
        /// <param name="jsRapiEx">jsRapi extension wrapper.</param>      
        public Activate(ProductId productID, FileUtilities fileUtilities, JsRapiEx jsRapiEx)
        {
            InitializeComponent();
            _productId = productID;
            _fileUtilities = fileUtilities;
            _jsRapiEx = jsRapiEx;
            _activationController = new ActivationController(_fileUtilities);

            // Refreshes the shared SystemData before its stored codes are read below, so the text
            // boxes show the loaded values.
            SystemData.Instance.Load(true);           

            if (_productId == ProductId.NoteTaking)
            {
                // A stored registration number takes precedence; only when it is null or empty is
                // the code read from the device through the controller and JsRapiEx.
                textBoxRegistrationCode.Text = string.IsNullOrEmpty(SystemData.Instance.NoteTakingRegistrationNumber)
                                                   ? GetRegistrationCodeFromDevice(ProductId.NoteTaking)
                                                   : SystemData.Instance.NoteTakingRegistrationNumber;

                textBoxActivationCode.Text = SystemData.Instance.NoteTakingActivationCode;
            }
            else if (_productId == ProductId.FieldLayout)
            {
                textBoxRegistrationCode.Text = string.IsNullOrEmpty(SystemData.Instance.FieldLayoutRegistrationNumber)
                                                   ? GetRegistrationCodeFromDevice(ProductId.FieldLayout)
                                                   : SystemData.Instance.FieldLayoutRegistrationNumber;

                textBoxActivationCode.Text = SystemData.Instance.FieldLayoutActivationCode;
            }
            else
            {
                // Any other product id gets blank fields, and the activate handler's switch has no
                // case to store values for it.
                textBoxRegistrationCode.Text = string.Empty;
                textBoxActivationCode.Text = string.Empty;
            }

            //default the results to false
            Results = false;
        }

        /// <summary>
        /// The activation result.
        /// </summary>
        public bool Results;

        /// <summary>
        /// Delegates to the controller, passing the JsRapiEx wrapper that was given to the
        /// constructor.
        /// </summary>
        private string GetRegistrationCodeFromDevice(ProductId productId)
        {
            return _activationController.GetRegistrationCodeViaJsRapiEx(productId, _jsRapiEx);
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed - This is not overly complex, it just requires several checks to exit or continue.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification = "Reviewed - This is maintainable.")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Method is a constructor and cannot return if set to unused variable.")]
        private void buttonActivate_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in order: serial number, then activation code. Each failure shows a
            // message and returns before anything is validated or saved. The registration code is
            // not checked for emptiness.
            var serialNumber = textBoxSerialNumber.Text;
            if (string.IsNullOrEmpty(serialNumber))
            {
                MessageBox.Show("Please enter the serial number for the application.", ResourceFetcher.GetResourceString("FRSSuiteManager"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            var activationCode = textBoxActivationCode.Text;
            if (string.IsNullOrEmpty(activationCode))
            {
                MessageBox.Show("Please enter the activation code for the application.", ResourceFetcher.GetResourceString("FRSSuiteManager"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            var registrationCode = textBoxRegistrationCode.Text;


            // Both codes are upper-cased before validation and before saving, so the stored values
            // are upper case; for example "abcd-e" is validated and saved as "ABCD-E".
            activationCode = activationCode.ToUpper();
            registrationCode = registrationCode.ToUpper();

            try
            {
                // Only a successful validation leads to any write; a false result leaves
                // SystemData untouched and the window open.
                if (_activationController.ValidateActivationCode(activationCode, registrationCode))
                {
                    // For a product other than the two listed, nothing is stored, but Save and the
                    // remote copy below still run.
                    switch (_productId)
                    {
                        case ProductId.NoteTaking:
                            SystemData.Instance.NoteTakingSerialNumber = serialNumber;
                            SystemData.Instance.NoteTakingActivationCode = activationCode;
                            SystemData.Instance.NoteTakingRegistrationNumber = registrationCode;
                            break;
                        case ProductId.FieldLayout:
                            SystemData.Instance.FieldLayoutSerialNumber = serialNumber;
                            SystemData.Instance.FieldLayoutActivationCode = activationCode;
                            SystemData.Instance.FieldLayoutRegistrationNumber = registrationCode;
                            break;
                    }

                    // The local save happens before the remote copy. If the copy throws, the catch
                    // below reports failure even though the local values are already saved.
                    SystemData.Instance.Save();

                    _activationController.CopyToRemoteSystemDataFile();

                    MessageBox.Show(ResourceFetcher.GetResourceString("ActivationSuccessful"), ResourceFetcher.GetResourceString("FRSSuiteManager"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    Close();
                }
                else
                {
                    Results = false;
                    MessageBox.Show(ResourceFetcher.GetResourceString("ActivationFailed"), ResourceFetcher.GetResourceString("FRSSuiteManager"), MessageBoxButton.OK, MessageBoxImage.Hand);                    
                }
            }
            catch (Exception ex)
            {
                // Any exception from validation, saving or copying lands here. It is logged with
                // its message and stack trace and shown to the user, and the window stays open for
                // another attempt.
                Results = false;
                ErrorLogger.WriteErrorToLog("Activation Failed {0}", ex.Message, ex.StackTrace);
                MessageBox.Show(string.Format(ResourceFetcher.GetResourceString("ActivationFailed1Parm"), ex.Message), ResourceFetcher.GetResourceString("FRSSuiteManager"), MessageBoxButton.OK, MessageBoxImage.Hand);                
            }
        }

        private void buttonActivationCode_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(textBoxRegistrationCode.Text))
            {
                string enteredRegistrationCode = textBoxRegistrationCode.Text;
                // Dashes are stripped so the code forms one path segment; for example "AB12-CD34"
                // becomes "AB12CD34".
                enteredRegistrationCode = enteredRegistrationCode.Replace("-", string.Empty);
                string url = string.Format("http://unlock.example/index.php/UnlockSoftware/unlock/{0}", enteredRegistrationCode);
                // Process.Start with a URL hands it to the shell, which opens it in the default
                // handler.
                Process.Start(url);
            }
            else
            {
                MessageBox.Show(ResourceFetcher.GetResourceString("RegCodeNotFound"), ResourceFetcher.GetResourceString("FRSSuiteManager"));
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Reviewed - This is not overly complex, it just checks that the key has the ability to be converted to an int.")]
        private void ActivationTextChanged(object sender, TextChangedEventArgs e)
        {
            // Inserts the dash automatically. When the text reaches exactly five characters and
            // the fifth is not a dash, "ABCDE" becomes "ABCD-E" and the caret moves to the end.
            // Setting Text raises this handler again, but the new text is six characters long, so
            // it does not repeat. Text pasted at other lengths is left unchanged.
            if (textBoxActivationCode.Text.Length == 5 &&
                textBoxActivationCode.Text[4] != '-')
            {
                textBoxActivationCode.Text = textBoxActivationCode.Text.Substring(0, 4) + "-" + textBoxActivationCode.Text[4];
                textBoxActivationCode.SelectionStart = textBoxActivationCode.Text.Length;
            }
        }
    }
}
