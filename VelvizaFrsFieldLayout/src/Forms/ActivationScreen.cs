/*
 * Collects a serial number and unlock code for the registration code supplied by
 * ProductActivation, checks them, and on success stores all three in SystemData, saves, and closes
 * with DialogResult OK. The toolbar drives every action: toolbar_ItemEntered dispatches on the
 * selected item's position to Activate, Demo (also OK), the keyboard toggle or Close (Cancel). The
 * soft keyboard is toggled by ShowSip and HideSip, which share saved sizes and locations, so
 * HideSip must only follow ShowSip. On the first resize and after each rotation, the toolbar is
 * reloaded from an orientation-specific template and the labels are reapplied from resources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velviza.Frs.Database.Data;
using System.Globalization;
using System.IO;
using Velviza.FRS.FieldLayout.Keyboard;
using Microsoft.WindowsCE.Forms;

namespace Velviza.Frs.FieldLayout.Forms
{
  public class ActivationScreen : Form
  {
    /// <summary>
    /// Positions in toolbar.Items, compared with SelectedIndex in toolbar_ItemEntered and used to
    /// relabel items in LoadLabelsFromResource.
    /// </summary>
    private const int ActivateButtonIndex = 0;
    private const int CloseButtonIndex = 6;
    private const int DemoButtonIndex = 2;
    private const int KeyboardIndex = 4;
    private const string Toolbar240X320TemplateFile = "ActivateToolbar240x320.xml";
    private const string Toolbar320X240TemplateFile = "ActivateToolbar320x240.xml";
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Orientation used for the last template load; together with _templatesLoaded it detects the
    /// first resize and later rotations.
    /// </summary>
    private ScreenOrientation _currentOrientation;
    /// <summary>
    /// Saved by ShowSip before both panels are docked to Fill, and restored by HideSip.
    /// </summary>
    private Size _previousSize;
    private Point _regPrevLocation;
    private Size _regPrevSize;
    private bool _templatesLoaded;
    /// <summary>
    /// Null while the keyboard is hidden; HandleKeyboardClick uses this to decide whether to show
    /// or hide it.
    /// </summary>
    private SoftKeyboard _softKeyboard;

    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationScreen));
        this.toolbar = new Resco.Controls.CommonControls.ToolbarControl();
        this.toolbarItem1 = new Resco.Controls.CommonControls.ToolbarItem();
        this.toolbarItem2 = new Resco.Controls.CommonControls.ToolbarItem();
        this.toolbarItem3 = new Resco.Controls.CommonControls.ToolbarItem();
        this.toolbarItem4 = new Resco.Controls.CommonControls.ToolbarItem();
        this.toolbarItem5 = new Resco.Controls.CommonControls.ToolbarItem();
        this.pnlTop = new System.Windows.Forms.Panel();
        this.registrationDetails = new Resco.Controls.DetailView.DetailView();
        this.RegistrationNumber = new Resco.Controls.DetailView.ItemTextBox();
        this.SerialNumber = new Resco.Controls.DetailView.ItemTextBox();
        this.UnlockCode = new Resco.Controls.DetailView.ItemTextBox();
        this.labelActivation = new System.Windows.Forms.Label();
        this.pnlTop.SuspendLayout();
        this.SuspendLayout();
        // 
        // toolbar
        // 
        this.toolbar.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("toolbar.BackgroundImage")));
        this.toolbar.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.toolbar.Items.Add(this.toolbarItem1);
        this.toolbar.Items.Add(this.toolbarItem2);
        this.toolbar.Items.Add(this.toolbarItem3);
        this.toolbar.Items.Add(this.toolbarItem4);
        this.toolbar.Items.Add(this.toolbarItem5);
        this.toolbar.ItemsAlignment = Resco.Controls.CommonControls.Alignment.BottomCenter;
        this.toolbar.Location = new System.Drawing.Point(0, 185);
        this.toolbar.Name = "toolbar";
        this.toolbar.SelectedIndex = -1;
        this.toolbar.Size = new System.Drawing.Size(320, 29);
        this.toolbar.TabIndex = 3;
        this.toolbar.TouchSensitivity = 15;
        this.toolbar.ItemEntered += new System.EventHandler(this.toolbar_ItemEntered);
        // 
        // toolbarItem1
        // 
        this.toolbarItem1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
        this.toolbarItem1.CustomSize = new System.Drawing.Size(-1, -1);
        this.toolbarItem1.FocusedColor = System.Drawing.Color.White;
        this.toolbarItem1.ForeColor = System.Drawing.Color.White;
        this.toolbarItem1.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImageDefault")));
        this.toolbarItem1.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem1.ImagePressed")));
        this.toolbarItem1.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageSize;
        this.toolbarItem1.Name = "toolbarItem1";
        this.toolbarItem1.StretchImage = true;
        this.toolbarItem1.Text = "Activate";
        this.toolbarItem1.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Selectable;
        // 
        // toolbarItem2
        // 
        this.toolbarItem2.BackColor = System.Drawing.Color.Transparent;
        this.toolbarItem2.CustomSize = new System.Drawing.Size(10, 29);
        this.toolbarItem2.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
        this.toolbarItem2.Name = "toolbarItem2";
        this.toolbarItem2.StretchImage = true;
        this.toolbarItem2.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
        // 
        // toolbarItem3
        // 
        this.toolbarItem3.CustomSize = new System.Drawing.Size(-1, -1);
        this.toolbarItem3.FocusedColor = System.Drawing.Color.White;
        this.toolbarItem3.ForeColor = System.Drawing.Color.White;
        this.toolbarItem3.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImageDefault")));
        this.toolbarItem3.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem3.ImagePressed")));
        this.toolbarItem3.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageSize;
        this.toolbarItem3.Name = "toolbarItem3";
        this.toolbarItem3.Text = "Demo";
        this.toolbarItem3.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Selectable;
        // 
        // toolbarItem4
        // 
        this.toolbarItem4.BackColor = System.Drawing.Color.Transparent;
        this.toolbarItem4.CustomSize = new System.Drawing.Size(10, 29);
        this.toolbarItem4.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.Custom;
        this.toolbarItem4.Name = "toolbarItem4";
        this.toolbarItem4.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.None;
        // 
        // toolbarItem5
        // 
        this.toolbarItem5.BackColor = System.Drawing.Color.LimeGreen;
        this.toolbarItem5.CustomSize = new System.Drawing.Size(-1, -1);
        this.toolbarItem5.ImageDefault = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImageDefault")));
        this.toolbarItem5.ImagePressed = ((System.Drawing.Bitmap)(resources.GetObject("toolbarItem5.ImagePressed")));
        this.toolbarItem5.ItemSizeType = Resco.Controls.CommonControls.ToolbarItemSizeType.ByImageSize;
        this.toolbarItem5.Name = "toolbarItem5";
        this.toolbarItem5.ToolbarItemBehavior = Resco.Controls.CommonControls.ToolbarItemBehaviorType.Selectable;
        // 
        // pnlTop
        // 
        this.pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
        this.pnlTop.Controls.Add(this.labelActivation);
        this.pnlTop.Location = new System.Drawing.Point(0, 0);
        this.pnlTop.Name = "pnlTop";
        this.pnlTop.Size = new System.Drawing.Size(320, 80);
        // 
        // registrationDetails
        // 
        this.registrationDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
        this.registrationDetails.Items.Add(this.RegistrationNumber);
        this.registrationDetails.Items.Add(this.SerialNumber);
        this.registrationDetails.Items.Add(this.UnlockCode);
        this.registrationDetails.Location = new System.Drawing.Point(0, 80);
        this.registrationDetails.Name = "registrationDetails";
        this.registrationDetails.Size = new System.Drawing.Size(320, 105);
        this.registrationDetails.TabIndex = 6;
        // 
        // RegistrationNumber
        // 
        this.RegistrationNumber.Height = 20;
        this.RegistrationNumber.Label = "Registration Number:";
        this.RegistrationNumber.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
        this.RegistrationNumber.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.RegistrationNumber.LabelHeight = 14;
        this.RegistrationNumber.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
        this.RegistrationNumber.MaxLength = 19;
        this.RegistrationNumber.Name = "RegistrationNumber";
        this.RegistrationNumber.ReadOnly = true;
        this.RegistrationNumber.Style = Resco.Controls.DetailView.RescoItemStyle.Offset;
        this.RegistrationNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.RegistrationNumber.TextFont = new System.Drawing.Font("Tahoma", 10F);
        // 
        // SerialNumber
        // 
        this.SerialNumber.Height = 20;
        this.SerialNumber.Label = "Serial Number:";
        this.SerialNumber.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
        this.SerialNumber.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.SerialNumber.LabelHeight = 14;
        this.SerialNumber.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
        this.SerialNumber.Name = "SerialNumber";
        this.SerialNumber.Style = Resco.Controls.DetailView.RescoItemStyle.Offset;
        this.SerialNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.SerialNumber.TextFont = new System.Drawing.Font("Tahoma", 10F);
        // 
        // UnlockCode
        // 
        this.UnlockCode.Height = 20;
        this.UnlockCode.Label = "Unlock Code:";
        this.UnlockCode.LabelAlignment = System.Windows.Forms.HorizontalAlignment.Left;
        this.UnlockCode.LabelFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
        this.UnlockCode.LabelHeight = 14;
        this.UnlockCode.LineAlign = Resco.Controls.DetailView.VerticalAlignment.Bottom;
        this.UnlockCode.Name = "UnlockCode";
        this.UnlockCode.Style = Resco.Controls.DetailView.RescoItemStyle.Offset;
        this.UnlockCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.UnlockCode.TextFont = new System.Drawing.Font("Tahoma", 10F);
        // 
        // labelActivation
        // 
        this.labelActivation.Dock = System.Windows.Forms.DockStyle.Fill;
        this.labelActivation.Font = new System.Drawing.Font("Tahoma", 10F);
        this.labelActivation.Location = new System.Drawing.Point(0, 0);
        this.labelActivation.Name = "labelActivation";
        this.labelActivation.Size = new System.Drawing.Size(320, 80);
        this.labelActivation.Text = "Please enter the unlock code and click Activate to enable FRS Field Layout or cl" +
            "ick Demo to use a limited version of the software. For further information, plea" +
            "se contact Velviza Systems Inc.";
        this.labelActivation.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // ActivationScreen
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.ClientSize = new System.Drawing.Size(320, 214);
        this.ControlBox = false;
        this.Controls.Add(this.registrationDetails);
        this.Controls.Add(this.pnlTop);
        this.Controls.Add(this.toolbar);
        this.MinimizeBox = false;
        this.Name = "ActivationScreen";
        this.Text = "FRS Field Layout";
        this.Resize += new System.EventHandler(this.ActivationScreen_Resize);
        this.pnlTop.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion
    private Resco.Controls.CommonControls.ToolbarControl toolbar;
    private Resco.Controls.CommonControls.ToolbarItem toolbarItem1;
    private Resco.Controls.CommonControls.ToolbarItem toolbarItem2;
    private Resco.Controls.CommonControls.ToolbarItem toolbarItem3;
    private Resco.Controls.CommonControls.ToolbarItem toolbarItem5;
    private Resco.Controls.CommonControls.ToolbarItem toolbarItem4;
    private Panel pnlTop;
    private Label labelActivation;
    private Resco.Controls.DetailView.DetailView registrationDetails;
    private Resco.Controls.DetailView.ItemTextBox RegistrationNumber;
    private Resco.Controls.DetailView.ItemTextBox SerialNumber;
    private Resco.Controls.DetailView.ItemTextBox UnlockCode;

    /// <summary>
    /// InitializeComponent must run first because the handlers and item lookups below need the
    /// designer-created items; focus then starts on the serial number.
    /// </summary>
    public ActivationScreen()
    {
      InitializeComponent();
      registrationDetails.Items["UnlockCode"].Changed += HandleUnlockCodeChanged;
      registrationDetails.KeyDown += ControlKeyDown;
      LoadRegistrationNumber();
      registrationDetails.Items["SerialNumber"].SetFocus();
    }

    private void LoadRegistrationNumber()
    {
      // The registration number comes from ProductActivation, and the designer marks this field
      // read-only.
      registrationDetails.Items["RegistrationNumber"].Text = ProductActivation.GetRegistrationCode();
    }

    private void HandleUnlockCodeChanged(object sender, Resco.Controls.DetailView.ItemEventArgs e)
    {
      Resco.Controls.DetailView.ItemTextBox itemTextBox = registrationDetails.Items["UnlockCode"] as Resco.Controls.DetailView.ItemTextBox;
      if ( itemTextBox != null )
      {
        // Inserts a hyphen after the fourth character as the user types. For example, "ABCDE"
        // becomes "ABCD-E"; if that assignment raises Changed again, the length is 6, so the
        // rewrite does not repeat.
        if ( (itemTextBox.Text.Length == 5) && (itemTextBox.Text[ 4 ] != '-') )
        {
          itemTextBox.Text = itemTextBox.Text.Substring(0, 4) + "-" + itemTextBox.Text[ 4 ];
        }
      }
    }

    private void ControlKeyDown(object sender, KeyEventArgs e)
    {
      // Enter anywhere in the detail view submits the form, just like the Activate button.
      if ( e.KeyCode == Keys.Enter )
      {
        HandleActivateButtonClick();
      }
    }


    /// <summary>
    /// Toggles the keyboard: the first press shows it, and the next press hides it.
    /// </summary>
    private void HandleKeyboardClick()
    {
      if ( _softKeyboard == null )
      {
        ShowSip();
        return;
      }
      if ( _softKeyboard != null )
      {
        HideSip();
      }
    }

    private void HideSip()
    {
      // Requires _softKeyboard to be non-null, so callers check it first.
      _softKeyboard.HideKeyboard();
      labelActivation.Show();

      // Docking is turned off before the saved size and location are restored, because a
      // Fill-docked control's bounds are set by docking.
      registrationDetails.Dock = DockStyle.None;
      pnlTop.Dock = DockStyle.None;
      registrationDetails.Size = _regPrevSize;
      registrationDetails.Location = _regPrevLocation;
      registrationDetails.BringToFront();

      pnlTop.Size = _previousSize;
      registrationDetails.Controls.Remove( _softKeyboard.KeyboardPanel );
      // Clearing the field marks the keyboard as hidden for the toggle and for the checks in the
      // button handlers.
      _softKeyboard = null;
    }

    private void ShowSip()
    {
      this._softKeyboard = SoftKeyboard.Instance;
      labelActivation.Hide();
      // The current bounds must be saved before the Fill docking below changes them; HideSip
      // restores these exact values.
      this._regPrevSize = this.registrationDetails.Size;
      this._regPrevLocation = this.registrationDetails.Location;
      this._previousSize = this.pnlTop.Size;
      registrationDetails.Dock = DockStyle.Fill;
      pnlTop.Dock = DockStyle.Fill;

      // The keyboard panel is hosted inside the detail view, which fills the form while the
      // description label is hidden.
      registrationDetails.Controls.Add( _softKeyboard.KeyboardPanel );
      // When no item is selected, the keyboard attaches to SerialNumber, which then becomes the
      // selected item.
      if ( registrationDetails.SelectedItem != null )
      {
        _softKeyboard.ShowKeyboard( registrationDetails.SelectedItem.Control, registrationDetails.SelectedItem.Label );
      }
      else
      {
        registrationDetails.SelectedItem = registrationDetails.Items["SerialNumber"];
        _softKeyboard.ShowKeyboard( registrationDetails.SelectedItem.Control, registrationDetails.SelectedItem.Label );
      }
    }

    private void LoadLabelsFromResource()
    {
        // Each item label is the resource text with a colon appended.
        registrationDetails.Items[ "RegistrationNumber" ].Label = FrsFieldLayout.GetResourceString( "RegistrationNumberLabel" ) + ":";
        registrationDetails.Items[ "UnlockCode" ].Label = FrsFieldLayout.GetResourceString( "UnlockCodeLabel" ) + ":";
        registrationDetails.Items[ "SerialNumber" ].Label = FrsFieldLayout.GetResourceString( "SerialNumberLabel" ) + ":";
        labelActivation.Text = FrsFieldLayout.GetResourceString( "ActivationScreenText" );

        this.toolbar.Items[ ActivateButtonIndex ].Text = FrsFieldLayout.GetResourceString( "ActivateLabel" );
        this.toolbar.Items[ DemoButtonIndex ].Text = FrsFieldLayout.GetResourceString( "DemoLabel" );

    }


    private void ActivationScreen_Resize(object sender, EventArgs e)
    {
      // Portrait (0 or 180 degrees) loads the 240x320 toolbar template; landscape loads the
      // 320x240 one.
      if ( !_templatesLoaded || ( _currentOrientation != SystemSettings.ScreenOrientation ) )
      {
        if ( ( SystemSettings.ScreenOrientation == ScreenOrientation.Angle0 ) || ( SystemSettings.ScreenOrientation == ScreenOrientation.Angle180 ) )
        {
          this.toolbar.LoadXml( Path.Combine( FrsFieldLayout.TemplatesDirectory, Toolbar240X320TemplateFile ) );
        }
        else
        {
          this.toolbar.LoadXml( Path.Combine( FrsFieldLayout.TemplatesDirectory, Toolbar320X240TemplateFile ) );
        }

        if ( this._softKeyboard != null )
        {
          // An open keyboard is switched to the layouts for the new orientation.
          _softKeyboard.ChangeLayouts();
        }
        // Labels are applied after LoadXml, so the resource texts replace the item texts loaded
        // from the template.
        LoadLabelsFromResource();
        _templatesLoaded = true;
        _currentOrientation = SystemSettings.ScreenOrientation;
      }
    }

    private void toolbar_ItemEntered(object sender, EventArgs e)
    {
      // Any other position, including -1 for no selection, is ignored.
      switch (toolbar.SelectedIndex)
      {
        case KeyboardIndex:
      HandleKeyboardClick();
          break;
        case ActivateButtonIndex:
          HandleActivateButtonClick();
          break;
        case DemoButtonIndex:
      HandleDemoButtonClick();
          break;
        case CloseButtonIndex:
          DialogResult = DialogResult.Cancel;
      Close();
          break;
      }
    }

    private void HandleDemoButtonClick()
    {
      // Demo shows a message, sets OK and hides any open keyboard before closing.
      FrsFieldLayout.DisplayMessage( FrsFieldLayout.GetResourceString( "EnteringDemoModeMessage" ) );
      this.DialogResult = DialogResult.OK;
      if ( this._softKeyboard != null ) 
        { HideSip();}
      this.Close();
    }


    private void HandleActivateButtonClick()
    {
      string registrationNumber = registrationDetails.Items["RegistrationNumber"].Text;
      string serialNumber = registrationDetails.Items["SerialNumber"].Text;
      // The code is uppercased and any leading or trailing spaces and hyphens are trimmed, while
      // inner hyphens stay. For example, " abcd-e- " becomes "ABCD-E", which is the form that is
      // checked and stored.
      string unlockCode = registrationDetails.Items["UnlockCode"].Text.ToUpper(CultureInfo.InvariantCulture).Trim(new char[] { ' ', '-' });

      // The serial number is checked before the unlock code. Each failure hides the keyboard,
      // shows a message, focuses the empty field and returns.
      if (string.IsNullOrEmpty(serialNumber))
      {
        if ( this._softKeyboard != null )
        {
          HideSip();
        }
        FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("EmptySerialNumberMessage"));
        registrationDetails.Items["SerialNumber"].SetFocus();
        return;
      }

      if (string.IsNullOrEmpty(unlockCode))
      {
        if ( this._softKeyboard != null )
        {
          HideSip();
        }
        FrsFieldLayout.DisplayMessage(FrsFieldLayout.GetResourceString("EmptyUnlockCodeMessage"));
        registrationDetails.Items["UnlockCode"].SetFocus();
        return;
      }

      // On success all three values are written to SystemData and saved before the form closes
      // with OK.
      if ( ProductActivation.IsFieldLayoutActivated( registrationNumber, unlockCode ) )
      {
        FrsFieldLayout.DisplayMessage( FrsFieldLayout.GetResourceString( "ActivationSuccessful" ) );
        SystemData.Instance.FieldLayoutRegistrationNumber = registrationNumber;
        SystemData.Instance.FieldLayoutActivationCode = unlockCode;
        SystemData.Instance.FieldLayoutSerialNumber = serialNumber;
        SystemData.Instance.Save();
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
      else
      {
        // After an invalid code the form stays open with focus on the unlock code.
        FrsFieldLayout.DisplayMessage( FrsFieldLayout.GetResourceString( "UnlockCodeInvalidMessage" ) );
        registrationDetails.Items["UnlockCode"].SetFocus();
      }

      // Reached after both a valid and an invalid code, so an open keyboard is hidden in either
      // case.
      if ( this._softKeyboard != null )
      {
        HideSip();
      }
    }
  }
}
