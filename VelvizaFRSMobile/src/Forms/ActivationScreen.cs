/*
 * Shows the activation dialog and closes it with a DialogResult. The constructor fills the
 * registration number from ProductActivation and the serial number and unlock code from
 * SystemData. Toolbar taps reach the Activate, Demo, keyboard and close actions by item index.
 * Activate and Demo write their results to SystemData and Save it before closing with OK. The soft
 * keyboard is shown and hidden in pairs, and _softKeyboard being non-null marks it as shown.
 */
namespace Velviza.Frs.Mobile.Forms
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;
    using Velviza.Activation;
    using Velviza.Frs.Database.Data;
    using Velviza.FRS.Base;
    using Velviza.FRS.Mobile;
    using Velviza.FRS.Mobile.Keyboard;
    using Resco.Controls.DetailView;
    using TabHelper = Velviza.FRS.Base.TabHelper;
    

    /// <summary>
    /// Activation Screen for Application Activation and Registration
    /// </summary>
    public partial class ActivationScreen : Form
    {
        /// <summary>
        /// These indexes follow the order of toolbar.Items. The odd indexes 1, 3 and 5 are narrow
        /// spacer items with no behavior, so toolbar_ItemEntered ignores them.
        /// </summary>
        private const int ActivateButtonIndex = 0;
        private const int DemoButtonIndex = 2;
        private const int KeyBoardIndex = 4;
        private const int CloseButtonIndex = 6;
        /// <summary>
        /// Cached so that Resize reloads the toolbar template only when the orientation has really
        /// changed.
        /// </summary>
        private Microsoft.WindowsCE.Forms.ScreenOrientation _currentScreenOrientation;
        /// <summary>
        /// Stays false until the first Resize finishes, so the first Resize always loads the
        /// template and labels.
        /// </summary>
        private bool _uiLoaded;
        /// <summary>
        /// Non-null only while the soft keyboard is shown; HandleKeyboardClick and the focus and
        /// key handlers use it as the shown flag.
        /// </summary>
        private SoftKeyboard _softKeyboard;
        /// <summary>
        /// Detail view bounds saved by ShowSip before it docks the view to Fill; HideSip puts them
        /// back.
        /// </summary>
        private Size _regSize;
        private Point _regLocation;
        /// <summary>
        /// Initializes a new instance of the ActivationScreen class.
        /// </summary>
        public ActivationScreen()
        {
            // Runs first because every control used below is created there.
            this.InitializeComponent();
            this.txtRegistrationNumber.Text = ProductActivation.GetRegistrationCodeForFrsMobile();
            this.txtUnlockCode.Text = SystemData.Instance.NoteTakingActivationCode;
            this.txtSerialNumber.Text = SystemData.Instance.NoteTakingSerialNumber;
            this.txtUnlockCode.Changed += this.HandleUnlockCodeChanged;
            this.registrationDetails.KeyDown += this.RegistrationDetailsKeyDown;
            this.registrationDetails.Focus();
            // Looks up the item by the Name given in the designer, so renaming the item there
            // breaks this lookup.
            registrationDetails.Items["txtSerialNumber"].SetFocus();
            registrationDetails.ItemLostFocus += RegistrationDetailsItemLostFocus;
        }

        /// <summary>
        /// Hides the keyboard when any item loses focus, but only if it is currently shown.
        /// </summary>
        private void RegistrationDetailsItemLostFocus(object sender, ItemEventArgs e)
        {
            if (_softKeyboard != null)
            {
                HideSip();
            }
        }

        private void RegistrationDetailsKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter && this._softKeyboard != null)
            {
                HideSip();
            }
        }

        /// <summary>
        /// Needs _softKeyboard to be non-null. It reverses ShowSip, and UnsubscribKeyboard comes
        /// last because it sets _softKeyboard to null.
        /// </summary>
        private void HideSip()
        {
                _softKeyboard.HideKeyboard();
                labelActivation.Show();
                registrationDetails.Dock = DockStyle.None;
                registrationDetails.Size = _regSize;
                registrationDetails.Location = _regLocation;
                this.UnsubscribKeyboard();
        }

        /// <summary>
        /// SubscribeKeyboard comes first because it sets _softKeyboard, which is used below. The
        /// bounds are saved before Dock is set to Fill so HideSip can restore them.
        /// </summary>
        private void ShowSip()
        {
                SubscribeKeyboard();
                _regSize = registrationDetails.Size;
                _regLocation = registrationDetails.Location;
                registrationDetails.Dock = DockStyle.Fill;
                labelActivation.Hide();
                if (this.registrationDetails.SelectedItem != null)
                {
                    this._softKeyboard.ShowKeyboard(this.registrationDetails.SelectedItem.Control, this.registrationDetails.SelectedItem.Label);
                }
                else
                {
                    // If no item is selected, the serial number item is selected so the keyboard
                    // has a target control.
                    this.registrationDetails.SelectedItem = this.registrationDetails.Items["txtSerialNumber"];
                    this._softKeyboard.ShowKeyboard(this.registrationDetails.SelectedItem.Control,this.registrationDetails.SelectedItem.Label);
                }
        }

        private void SubscribeKeyboard()
        {
            _softKeyboard = SoftKeyboard.Instance;
            // The keyboard panel is placed inside the detail view, which is docked to Fill while
            // it is shown.
            registrationDetails.Controls.Add(_softKeyboard.KeyboardPanel);
        }

        private void UnsubscribKeyboard()
        {
            registrationDetails.Controls.Remove(_softKeyboard.KeyboardPanel);
            _softKeyboard = null;
        }

        /// <summary>
        /// Inserts the dash after the fourth character. For example, typing "ABCDE" gives length 5
        /// with 'E' at index 4, so the text becomes "ABCD-E". If this assignment raises Changed
        /// again, the length is then 6 and nothing more happens. MaxLength 9 allows four
        /// characters, a dash and four more.
        /// </summary>
        private void HandleUnlockCodeChanged(object sender, ItemEventArgs e)
        {
            if (this.txtUnlockCode.Text.Length == 5 && 
                this.txtUnlockCode.Text[4] != '-')
            {
                //The dash is not there...to add it on
                this.txtUnlockCode.Text = this.txtUnlockCode.Text.Substring(0, 4) + "-" + this.txtUnlockCode.Text[4];
            }
        }

        /// <summary>
        /// Swaps the designer's fixed texts for resource strings and appends a colon to each field
        /// label. Only the Activate and Demo toolbar items get text.
        /// </summary>
        private void LoadLabelsFromResource()
        {
            this.txtRegistrationNumber.Label = string.Format(CultureInfo.InvariantCulture, "{0}:", FrsMobile.GetResourceString("RegistrationNumberLabel"));
            this.txtSerialNumber.Label = string.Format(CultureInfo.InvariantCulture, "{0}:", FrsMobile.GetResourceString("SerialNumberLabel"));
            this.txtUnlockCode.Label = string.Format(CultureInfo.InvariantCulture, "{0}:", FrsMobile.GetResourceString("UnlockCodeLabel"));
            this.labelActivation.Text = FrsMobile.GetResourceString("ActivationScreenText");
            this.toolbar.Items[ActivateButtonIndex].Text = FrsMobile.GetResourceString("ActivateLabel");
            this.toolbar.Items[DemoButtonIndex].Text = FrsMobile.GetResourceString("DemoLabel");
        }

        private void ActivationScreen_Resize(object sender, System.EventArgs e)
        {
            // Reloads on the first Resize or after a rotation. A Resize with the same orientation,
            // such as docking the detail view, loads nothing.
            if ((!this._uiLoaded) || this._currentScreenOrientation != Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation)
            {
                this._currentScreenOrientation = Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation;
                string templatesDirectory = FrsMobile.TemplatesDirectory;

                if (FrsMobile.IsInPortraitMode)
                {
                    RescoTemplateFetcher.LoadTemplate(this.toolbar, templatesDirectory, RescoTemplate.CollectToolbar, RescoTemplateOrientation.Portrait);
                }
                else
                {
                    RescoTemplateFetcher.LoadTemplate(this.toolbar, templatesDirectory, RescoTemplate.CollectToolbar, RescoTemplateOrientation.Landscape);
                }                
                // Runs after the template load, so the resource texts are set last.
                this.LoadLabelsFromResource();
                this._uiLoaded = true;
            }
        }
        
        private void toolbar_ItemEntered(object sender, System.EventArgs e)
        {
            // SelectedIndex is the index of the tapped item; any index without a case does
            // nothing.
            switch (this.toolbar.SelectedIndex)
            {      
                case ActivateButtonIndex:
                    this.HandleActivateButtonClick();
                    break;
                case DemoButtonIndex:
                    this.HandleDemoButtonClick();
                    break;
                case KeyBoardIndex:
                    this.HandleKeyboardClick();
                    break;
                case CloseButtonIndex:
                    // Cancel lets the caller tell a closed dialog apart from the OK returned by
                    // Activate and Demo.
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// for demo mode
        /// </summary>
        private void HandleDemoButtonClick()
        {
            //Reset registration and unlock code
            SystemData.Instance.NoteTakingRegistrationNumber = string.Empty;
            // The serial number is kept; only the registration number and the activation code are
            // cleared before Save persists them.
            SystemData.Instance.NoteTakingActivationCode = string.Empty;
            SystemData.Instance.Save();

            MessageBox.Show(FrsMobile.GetResourceString("EnteringDemoModeMessage"), FrsMobile.GetResourceString("FRSMobile"));
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Valid only when Convert.ToInt32 parses the text. An empty or non-numeric entry throws,
        /// and the catch turns that into false.
        /// </summary>
        private bool ValidSerialNumber()
        {
            var valid = true;
            try
            {
                var intTest = Convert.ToInt32(txtSerialNumber.Text);
            }
            catch (Exception)
            {
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// for Activation
        /// </summary>
        private void HandleActivateButtonClick()
        {
            if (ValidSerialNumber())
            {
                // The unlock code is uppercased with the invariant culture for both the check and
                // the stored value, so lowercase entry matches.
                if (ProductActivation.IsFrsMobileActivated(this.txtRegistrationNumber.Text, this.txtUnlockCode.Text.ToUpper(CultureInfo.InvariantCulture)))
                {
                    MessageBox.Show(FrsMobile.GetResourceString("ActivationSuccessful"), FrsMobile.GetResourceString("FRSMobile"));
                    SystemData.Instance.NoteTakingRegistrationNumber = this.txtRegistrationNumber.Text;
                    SystemData.Instance.NoteTakingActivationCode = this.txtUnlockCode.Text.ToUpper(CultureInfo.InvariantCulture);
                    SystemData.Instance.NoteTakingSerialNumber = this.txtSerialNumber.Text;
                    SystemData.Instance.Save();
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    // The form stays open so the user can correct the code and try again.
                    MessageBox.Show(FrsMobile.GetResourceString("UnlockCodeInvalidMessage"));
                }
            }
            else
            {
                MessageBox.Show(FrsMobile.GetResourceString("InvalidSerialNumber"), FrsMobile.GetResourceString("FRSMobile"));
            }
        }

        /// <summary>
        /// Toggles the keyboard, using _softKeyboard as the shown flag.
        /// </summary>
        private void HandleKeyboardClick()
        {
            if (this._softKeyboard == null)
            {
               ShowSip();
            }
            else
            {
                HideSip();
            }
        }

        #region INNAV Keypad codes

        /// <summary>
        /// KeyPreview lets the form see keys first. Tab or Enter is marked handled and turned into
        /// down navigation, or up navigation when the modifier is exactly Shift.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                if (e.Modifiers == Keys.Shift)
                {
                    TabHelper.PressUpKey();
                }
                else
                {
                    TabHelper.PressDownKey();
                }
            }
        }

        #endregion
    }
}
