/*
 * Lets the user pick a folder, and optionally create a new one, in a lazily loaded tree, then
 * close with OK and the chosen path. Tree nodes are built on demand in advancedTree1_NodeAdding
 * from the child paths that _directories returns for the parent node's full path. Each node stores
 * its name in column 0 and its full path in column 1. Selecting a node sets SelectedDirectoryPath
 * and the footer. Save checks that path with FrsBase.IsValidFolderPath before closing with OK. A
 * header button inserts a placeholder child and overlays _txtData on it: Enter creates the
 * directory, Escape removes the node, and the soft keyboard is offered only during this edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Resco.Controls.CommonControls;
using Resco.Controls.ScrollBar;
using Resco.Controls.AdvancedTree;
using Velviza.Frs.Database.Data;
using Velviza.FRS.Base;
using Velviza.FRS.Base.GuiLogic;
using Velviza.FRS.Mobile.Keyboard;
using Resco.Controls.OutlookControls;
using ToolTip = Resco.Controls.OutlookControls.ToolTip;

namespace Velviza.FRS.Mobile.Forms
{
    public partial class OpenFolderDialog : Form
    {
        #region -  Constructors  -

        /// <summary>
        /// The designer's sample nodes are cleared before LoadDataManually, so the tree only holds
        /// nodes produced by advancedTree1_NodeAdding.
        /// </summary>
        public OpenFolderDialog()
        {
            InitializeComponent();
            // The tree fills the room left by the header and toolbar (the front control is docked last).
            advancedTree.BringToFront();
            // Cancel is the default, so any close other than a successful Save reports
            // cancellation to the caller.
            this.DialogResult = DialogResult.Cancel;
            ScaleImageList();
            _directories = new Directories();
            advancedTree.Nodes.Clear();
            advancedTree.LoadDataManually();
            SelectedDirectoryPath = string.Empty;
        }

        /// <summary>
        /// Sets the folder name to the value entered on the soft keyboard.
        /// </summary>
        void SoftEnter(object sender, EventArgs e)
        {
            // Only a TextBox sender supplies text; the simulated Enter runs either way, so
            // _txtData goes through the same validation path as a hardware Enter.
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                _txtData.Text = tb.Text;
            }
            _txtData_KeyPress(sender, new KeyPressEventArgs('\r'));  // send enter event
        }


        private void SubscribeKeyboard()
        {
            // The keyboard is a shared instance; its panel is added to this form's controls each
            // time it is shown and removed again by UnsubscribeKeyboard.
            _softKeyboard = SoftKeyboard.Instance;
            Controls.Add(_softKeyboard.KeyboardPanel);
        }

        private void UnsubscribeKeyboard()
        {
            // The null check makes repeated calls harmless. Save, Cancel and HideKeyboard all
            // reach this, so the shared panel is detached from this form.
            if (_softKeyboard != null)
            {
                _softKeyboard.HideKeyboard();
                Controls.Remove(_softKeyboard.KeyboardPanel);
                _softKeyboard = null;
            }
        }

        /// <summary>
        /// True only between ShowTextBox and HideTextBox. It gates ShowKeyboard and makes
        /// _txtData_LostFocus pull focus back.
        /// </summary>
        private bool EditTextboxEnabled { get; set; }

        #endregion

        #region -  Public Properties  -
        /// <summary>
        /// Empty until a node is selected or a folder is created. It is meant to be read by the
        /// caller after an OK result.
        /// </summary>
        public string SelectedDirectoryPath { get; private set; }

        #endregion

        #region -  Event Hookups  -

        private void LoadLabels()
        {
            // Indices follow the designer item order: header item 1 is the title, toolbar item 0
            // is Save. The footer holds only the label until a node is selected.
            treeHeader.Items[1].Text = FrsMobile.GetResourceString("FolderBrowserName");
            toolbar.Items[0].Text = FrsMobile.GetResourceString("SaveLabel");
            advancedTree.Footer.StringData = new [] { FrsMobile.GetResourceString("PathLabel") + ":" };  
        }

        /// <summary>
        /// Scales the file system explorer images.
        /// </summary>
        private void ScaleImageList()
        {
            // Each dimension is multiplied by AutoScaleDimensions / 96; for example, a 16x16 list
            // with dimensions of 192 becomes 32x32.
            FileExplorerImageList.ImageSize = new System.Drawing.Size(Convert.ToInt32((double)this.FileExplorerImageList.ImageSize.Width * this.AutoScaleDimensions.Width / 96.0), 
                                                                     Convert.ToInt32((double)FileExplorerImageList.ImageSize.Height * this.AutoScaleDimensions.Height / 96.0));
        }

        /// <summary>
        /// Loads the child nodes of the tree on demand.
        /// </summary>
        void advancedTree1_NodeAdding(object sender, NodeAddingEventArgs e)
        {
            //A parent node without a plus/minus sign has no sub directories.
            if ((e.ParentNode != null) && (e.ParentNode.HidePlusMinus))
            {
                e.Cancel = true;
                return;
            }
            // Top-level nodes have no parent, so the root separator serves as their lookup key;
            // other levels use the parent's full path from column 1.
            var parentPath = System.IO.Path.DirectorySeparatorChar.ToString();
            if (e.ParentNode != null)
            {
                parentPath = Convert.ToString(e.ParentNode[1]);
            }

            // Called once per child index. A parent with 3 subfolders gets nodes for indices 0, 1
            // and 2; at index 3, e.Node is left unset.
            if (e.NodeIndex < _directories[parentPath].Length)
            {
                var currentPath = _directories[parentPath][e.NodeIndex];
                var node = new Node
                {
                    StringData = new[] {System.IO.Path.GetFileName(currentPath), currentPath},
                    TemplateIndex = NodeTemplateIndex,
                    SelectedTemplateIndex = SelectedNodeTemplateIndex,
                    HidePlusMinus = !_directories.HasSubDirectories(currentPath)
                };

                e.Node = node;
            }
        }
        void advancedTree1_AfterNodeSelect(object sender, NodeEventArgs e)
        {
            // Column 1 holds the full path; the footer shows the localized label plus that path.
            SelectedDirectoryPath = e.Node[1].ToString();
            advancedTree.Footer[0] = FrsMobile.GetResourceString("PathLabel") + ": " + SelectedDirectoryPath;  
        }

        #region BottomToolBar handling

        /// <summary>
        /// Handles the clicks on the Bottom Toolbar
        /// </summary>
        void bottomToolbar_ItemEntered(object sender, EventArgs e)
        {
            // Indices match the five designer toolbar items: 0 Save, 2 keyboard, 4 close. The
            // spacer items 1 and 3 fall to the default branch.
            switch (toolbar.SelectedIndex)
            {
                case 0:
                    UnsubscribeKeyboard();
                    // With nothing selected, SelectedDirectoryPath is empty and goes through the
                    // same check, so the result depends on IsValidFolderPath.
                    if (FrsBase.IsValidFolderPath(SelectedDirectoryPath))
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else
                    {
                        var message = String.Format(FrsMobile.GetResourceString("InvalidDirectory"), SelectedDirectoryPath);
                        MessageBox.Show(message, FrsMobile.GetResourceString("FRSMobile"));
                    }
                    break;
                case 2:
                    HandleKeyboard();
                    break;
                case 4:
                    UnsubscribeKeyboard();
                    this.DialogResult = DialogResult.Cancel;
                    Close();
                    break;
                default:
                    MessageBox.Show("Unhandeld item Index Clicked: Index:" + toolbar.SelectedIndex);
                    break;
            }
        }

        #region SoftKeyboard Handling

        /// <summary>
        /// Handles the soft keyboard button press.
        /// </summary>
        private void HandleKeyboard()
        {
            // Toggles: a showing keyboard is hidden and detached, otherwise ShowKeyboard attaches
            // and shows it.
            if (_softKeyboard != null && _softKeyboard.KeyboardShowing)
            {
                HideKeyboard();
            }
            else
            {
                ShowKeyboard();
            }
        }
        /// <summary>
        /// Shows the soft keyboard.
        /// </summary>
        private void ShowKeyboard()
        {
            // The keyboard is only offered while a new folder name is being edited.
            if (!EditTextboxEnabled)
                return;

            SubscribeKeyboard();
            if (_softKeyboard != null)
            {
                _softKeyboard.ShowKeyboard(_txtData, "Folder Name:");
            }
        }

        /// <summary>
        /// Hides the soft keyboard.
        /// </summary>
        private void HideKeyboard()
        {
            if (_softKeyboard != null)
            {
                _softKeyboard.HideKeyboard();
                UnsubscribeKeyboard();
            }
        }

        #endregion

        #endregion
        #endregion

        #region -  Private Methods  -

        /// <summary>
        /// Inserts a new Directory into the AdvancedTree with the default new folder name. 
        /// </summary>
        private void InsertNewDirectory()
        {
            // Requires a selection. The placeholder stores the parent's path in column 1, which
            // AddNewFolderToFileSystem later combines with the typed name.
            var selected = advancedTree.SelectedNode;
            if (selected == null)
                return;

            var node = new Node
                {
                    StringData = new[] { FrsMobile.GetResourceString("NewFolderName"), selected[1].ToString() },
                    TemplateIndex = NodeTemplateIndex,
                    SelectedTemplateIndex = SelectedNodeTemplateIndex,
                    HidePlusMinus = true,
                };
            selected.Nodes.Insert(0, node);

            // mark as non-empty
            if (selected.HidePlusMinus)
            {
                selected.HidePlusMinus = false;
            }

            // Selection must move to the new node first, because MoveEditTextBox positions by the
            // selected node and Enter or Escape act on the selected node.
            advancedTree.SelectedNode = node;
            advancedTree.Refresh();
            MoveEditTextBox();
            ShowTextBox(FrsMobile.GetResourceString("NewFolderName"));
        }

        /// <summary>
        /// Displays the text box. preloads it.
        /// </summary>
        /// <param name="text">The text to display in the text box.</param>
        private void ShowTextBox(string text)
        {
            // EditTextboxEnabled is set last; from then on, LostFocus refocuses the box and the
            // keyboard button works.
            _txtData.Text = text;
            _txtData.SelectAll();
            _txtData.Focus();
            _txtData.Visible = true;
            _txtData.BringToFront();
            EditTextboxEnabled = true;
        }

        /// <summary>
        /// Hides the text box.
        /// </summary>
        private void HideTextBox()
        {
            // Clearing EditTextboxEnabled here is how _txtData_KeyPress detects that the folder
            // was created.
            _txtData.Text = string.Empty;
            _txtData.Visible = false;
            _txtData.SendToBack();
            EditTextboxEnabled = false;
        }

        /// <summary>
        /// Moves the edit text box to the highlighted node's cell top bound.
        /// </summary>
        private void MoveEditTextBox()
        {
            var boundTop = GetCurrentTopCellBounds();
            var height = GetCurrentNodeHeight();
            // A boundTop of -1 (no selection) or a node shorter than the box hides it. Example:
            // top 50, node height 30, box height 26 gives Top = tree.Top + 50 + 15 - 13 = tree.Top
            // + 52; at 192 dpi the right padding is 3 * 2 = 6. The cast truncates, so 144 dpi
            // gives a factor of 1.
            if (boundTop > 0 && height >= _txtData.Height)
            {
                if (!_txtData.Visible)
                    _txtData.Visible = true;

                _txtData.Top = advancedTree.Top + boundTop + (height / 2) - (_txtData.Height / 2);
                _txtData.Left = Right - _txtData.Width - (TextRightPadding * (int)(CurrentAutoScaleDimensions.Height / QvgaDpi));
            }
            else
            {
                _txtData.Visible = false;
            }
        }

        /// <summary>
        /// Returns the Current highlighted Node's Top cell bounds. 
        /// </summary>
        /// <returns>Returns the value as an int.</returns>
        private int GetCurrentTopCellBounds()
        {
            var selectedNode = advancedTree.SelectedNode;
            // Returns -1 when nothing is selected, which sends MoveEditTextBox to its hiding
            // branch.
            return selectedNode != null ? advancedTree.GetCellBounds(selectedNode, -1).Top : -1;
        }

        /// <summary>
        /// Gets the Current highlighted Node's height.
        /// </summary>
        /// <returns>Returns the value as an int.</returns>
        private int GetCurrentNodeHeight()
        {
            var selectedNode = advancedTree.SelectedNode;
            return selectedNode != null ? selectedNode.Height : -1;
        }

        #endregion

        #region - Text Boxes Event Handling - 

        private void _txtData_LostFocus(object sender, EventArgs e)
        {
            // While editing, focus is forced back so typing stays in the box until Enter or
            // Escape.
            if (EditTextboxEnabled)
                _txtData.Focus();
        }

        private void _txtData_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)Keys.Enter:
                    AddNewFolderToFileSystem();
                    // An invalid name leaves the box open so the name can be corrected.
                    if (EditTextboxEnabled)
                        break;
                    HideTextBox();
                    HideKeyboard();
                    break;
                case (char)Keys.Escape:
                    HideTextBox();
                    HideKeyboard();
                    // Relies on the placeholder still being the selected node, which
                    // InsertNewDirectory ensured.
                    RemoveNewNode();
                    break;
            }
        }

        /// <summary>
        /// Adds the new folder to the file system.
        /// </summary>
        private void AddNewFolderToFileSystem()
        {
            var selected = advancedTree.SelectedNode;
            if (selected == null)
                return;

            var currentPath = selected[1].ToString();
            var pathBase = _txtData.Text;
            // For example, "\Program Files" combined with "Logs" gives "\Program Files\Logs".
            var directoryPath = System.IO.Path.Combine(currentPath, pathBase);
            // update the node with the new data. 
            if (FrsBase.IsValidFolderPath(directoryPath))
            {
                selected.StringData = new[] { pathBase, directoryPath };
                // The directory is created only after the combined path passes validation; the
                // node text is updated just before it.
                System.IO.Directory.CreateDirectory(directoryPath);
                // Unlike advancedTree1_AfterNodeSelect, the footer here gets the bare path without
                // the label prefix.
                advancedTree.Footer[0] = directoryPath;
                advancedTree.SelectedNode.Update();
                advancedTree.Footer.Update();
                HideTextBox();
                SelectedDirectoryPath = directoryPath;
            }
            else
            {
                // Created once and reused for later invalid names; it is shown at a fixed
                // position.
                if (_toolTip == null)
                {
                    _toolTip = new ToolTip
                    {
                        Parent = this,
                        ShowTitle = true,
                        TitleText = FrsMobile.GetResourceString("Error"),
                        TitleHeight = 16,
                        BorderStyle = BorderStyle.FixedSingle,
                        Anchor = AnchorStyles.Left,
                        TitleBackColor = System.Drawing.Color.FromArgb(0xCF, 0x5F, 0x00)
                    };
                }
                _toolTip.Show(new System.Drawing.Point(20, 70), FrsMobile.GetResourceString("InvalidFolderNameMessage"));
            }
        }

        /// <summary>
        /// Removes the new node from the tree.
        /// </summary>
        private void RemoveNewNode()
        {
            advancedTree.SelectedNode.Remove();
        }
        #endregion

        private void OpenFolderDialog_Resize(object sender, EventArgs e)
        {
            // The first Resize always loads templates; after that they are reloaded only when the
            // orientation changes. Angle0 and Angle180 count as portrait, and the other angles as
            // landscape. Labels are set after the templates are loaded.
            if (!_uiLoaded || _currentScreenOrientation != SystemSettings.ScreenOrientation)
            {
                _currentScreenOrientation = SystemSettings.ScreenOrientation;
                var templatePath = FrsMobile.TemplatesDirectory;

                if (_currentScreenOrientation == ScreenOrientation.Angle0 || _currentScreenOrientation == ScreenOrientation.Angle180)
                {
                    RescoTemplateFetcher.LoadTemplate(toolbar, templatePath, RescoTemplate.ToolbarWithMediumKeyboardAndCloseButtons, RescoTemplateOrientation.Portrait);
                    RescoTemplateFetcher.LoadTemplate(advancedTree, templatePath, RescoTemplate.FolderExplorerTreeView, RescoTemplateOrientation.Portrait);
                    RescoTemplateFetcher.LoadTemplate(treeHeader, templatePath, RescoTemplate.FolderExplorerHeader, RescoTemplateOrientation.Portrait);
                }
                else
                {
                    RescoTemplateFetcher.LoadTemplate(toolbar, templatePath, RescoTemplate.ToolbarWithMediumKeyboardAndCloseButtons, RescoTemplateOrientation.Landscape);
                    RescoTemplateFetcher.LoadTemplate(advancedTree, templatePath, RescoTemplate.FolderExplorerTreeView, RescoTemplateOrientation.Landscape);
                    RescoTemplateFetcher.LoadTemplate(treeHeader, templatePath, RescoTemplate.FolderExplorerHeader, RescoTemplateOrientation.Landscape);
                }
                LoadLabels();
                _uiLoaded = true;
            }
        }

        private void treeHeader_ItemEntered(object sender, EventArgs e)
        {
            // Header item 2 is the image button added last in the designer; items 0 and 1 do
            // nothing here.
            if (treeHeader.SelectedIndex == 2)
                InsertNewDirectory();
        }

        #region -  Class Variables  -
        /// <summary>
        /// Positions in advancedTree.Templates, in the order the designer adds them: the normal
        /// folder template, then the selected one.
        /// </summary>
        private const int NodeTemplateIndex = 0;
        private const int SelectedNodeTemplateIndex = 1;

        private readonly Directories _directories;

        private ScreenOrientation _currentScreenOrientation;
        private const int TextRightPadding = 3;
        private ToolTip _toolTip;
        private bool _uiLoaded;
        /// <summary>
        /// The 96 dpi baseline used to scale TextRightPadding in MoveEditTextBox.
        /// </summary>
        private const int QvgaDpi = 96;
        private SoftKeyboard _softKeyboard;

        #endregion
    }
}
