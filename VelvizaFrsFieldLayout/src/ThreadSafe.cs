namespace Velviza.Frs.FieldLayout
{
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Resco.Controls.CommonControls;
    using Resco.Controls.DetailView;

    using Velviza.Gps;

    /// <summary>
    /// This class provides various generic methods to update UI components in a thread safe manner.
    /// </summary>
    public static class ThreadSafe
    {
        private delegate void AddRowToListViewHandler(ListView listView, ListViewItem row, bool ensureVisible, int maxItems);
        private delegate void ClearListViewHandler(ListView listView);
        private delegate ReadOnlyCollection<ListViewItem> GetRowsFromListViewHandler(ListView listView);
        private delegate void InvalidateControlHandler(Control control);
        private delegate void InvalidateControlWithClipHandler(Control control, Rectangle clip);
        private delegate void ResizeListViewColumnHandler(ListView listView, int column, bool byDataSize);
        private delegate void SetToolbarItemImageHandler(ToolbarControl toolbar, ToolbarItem toolbarItem, Bitmap image);
        private delegate void UpdateDetailViewCheckBoxItemHandler(DetailView detailView, ItemCheckBox checkBox, bool itemChecked);
        private delegate void UpdateDetailViewTextItemHandler(DetailView detailView, ItemTextBox textBox, string text);
        private delegate void UpdateLabelTextHandler(Label label, string text);
        private delegate void UpdateMenuTextHandler(MenuItem menuItem, string text);
        private delegate void UpdateProgressBarValueHandler(ProgressBar progressBar, int value);
        private delegate void UpdateTextBoxTextHandler(TextBox textBox, string text);
        private delegate void UpdateTextInToolbarItemHandler(ToolbarControl toolbar, ToolbarItem item, string text);
        private delegate void UpdateToolbarItemTextHandler(ToolbarControl toolbar, int itemIndex, string text);

        /// <summary>
        /// This method updates the specified <see cref="Label"/> text.
        /// </summary>
        /// <param name="label">
        /// The <see cref="T:System.Windows.Forms.Label"/> instance to be updated.
        /// </param>
        /// <param name="text">
        /// The <see cref="String"/> instance containing the new text for the specified <see cref="T:System.Windows.Forms.Label"/>.
        /// </param>
        /// <remarks>
        /// This method blocks the invoking thread.
        /// </remarks>
        public static void UpdateLabelText(this Label label, string text)
        {
            if (label != null)
            {
                if (label.InvokeRequired)
                {
                    try
                    {
                        label.Invoke(new UpdateLabelTextHandler(UpdateLabelText), new object[] { label, text });
                    }
                    catch (System.ObjectDisposedException)
                    {
                    }
                }
                else
                {
                    label.Text = text;
                }
            }
        }

        /// <summary>
        /// This method updates the specified <see cref="Label"/> text in a non blocking method.
        /// </summary>
        /// <param name="label">
        /// The <see cref="T:System.Windows.Forms.Label"/> instance to be updated.
        /// </param>
        /// <param name="text">
        /// The <see cref="String"/> instance containing the new text for the specified <see cref="T:System.Windows.Forms.Label"/>.
        /// </param>
        public static void UpdateLabelTextWithoutBlocking(Label label, string text)
        {
            if (label != null)
            {
                if (label.InvokeRequired)
                {
                    try
                    {
                        label.BeginInvoke(new UpdateLabelTextHandler(UpdateLabelText), new object[] { label, text });
                    }
                    catch (System.ObjectDisposedException)
                    {
                    }
                }
                else
                {
                    label.Text = text;
                }
            }
        }

        /// <summary>
        /// This method updates the specified <see cref="TextBox"/> text.
        /// </summary>
        /// <param name="textBox">
        /// The <see cref="TextBox"/> instance to be updated.
        /// </param>
        /// <param name="text">
        /// The <see cref="String"/> instance containing the new text for the specified <see cref="T:System.Windows.Forms.TextBox"/>.
        /// </param>
        public static void UpdateTextBoxText(TextBox textBox, string text)
        {
            if (textBox != null)
            {
                if (textBox.InvokeRequired)
                {
                    try
                    {
                        textBox.Invoke(new UpdateTextBoxTextHandler(UpdateTextBoxText), new object[] { textBox, text });
                    }
                    catch (System.ObjectDisposedException)
                    {
                    }
                }
                else
                {
                    textBox.Text = text;
                }
            }
        }

        /// <summary>
        /// This method delegates the adding of a new <see cref="ListViewItem"/> instance to the specified
        /// <see cref="ListView"/>.
        /// </summary>
        /// <param name="listView">
        /// The <see cref="ListView"/> instance that the specified <see cref="ListViewItem"/> instance will be added to.
        /// </param>
        /// <param name="row">
        /// The <see cref="ListViewItem"/> instance to be added.
        /// </param>
        /// <param name="ensureVisible">
        /// A value indicating whether the newly added <see cref="ListViewItem"/> instance will be visible.
        /// </param>
        public static void AddRowToListView(this ListView listView, ListViewItem row, bool ensureVisible, int maxItems)
        {
            if (listView.InvokeRequired)
            {
                try
                {
                    listView.Invoke(new AddRowToListViewHandler(AddRowToListView), new object[] { listView, row, ensureVisible, maxItems });
                }
                catch (System.ObjectDisposedException)
                {
                }
            }
            else
            {
                listView.SuspendLayout();
                if (listView.Items.Count >= maxItems)
                {
                    listView.Items.RemoveAt(0);
                }

                listView.Items.Add(row);
                if (ensureVisible)
                {
                    listView.EnsureVisible(listView.Items.Count - 1);
                }

                listView.ResumeLayout();
            }
        }

        /// <summary>
        /// This method delegates the copying of the rows of the specified <see cref="ListView"/> instance.
        /// </summary>
        /// <param name="listView">
        /// The <see cref="ListView"/> from which the <see cref="ListViewItem"/> instances will be copied.
        /// </param>
        /// <returns>
        /// A <see cref="ReadOnlyCollection`T"/> instance consisting of the <see cref="ListViewItem"/> instances
        /// in the specified <see cref="ListView"/>.
        /// </returns>
        public static ReadOnlyCollection<ListViewItem> GetRowsFromListView(ListView listView)
        {
            if (listView.InvokeRequired)
            {
                return (ReadOnlyCollection<ListViewItem>)listView.Invoke(new GetRowsFromListViewHandler(GetRowsFromListView), new object[] { listView });
            }

            var rows = new System.Collections.Generic.List<ListViewItem>();
            foreach (ListViewItem item in listView.Items)
            {
                rows.Add(item);
            }

            return new ReadOnlyCollection<ListViewItem>(rows);
        }

        /// <summary>
        /// This method delegates the resizing of a column in the specified <see cref="ListView"/> instance.
        /// </summary>
        /// <param name="listView">
        /// The <see cref="ListView"/> instance containing the column to be resized.
        /// </param>
        /// <param name="column">
        /// The index of the column to be resized.
        /// </param>
        /// <param name="byDataSize">
        /// A value indicating whether the column should be resized based on the size of the column's data; otherwise,
        /// the column should be resized based on the size of the column's header text.
        /// </param>
        /// <seealso cref="ColumnHeader.Width" />
        public static void ResizeListViewColumn(this ListView listView, int column, bool byDataSize)
        {
            if (listView != null)
            {
                if (listView.InvokeRequired)
                {
                    try
                    {
                        listView.Invoke(
                                new ResizeListViewColumnHandler(ResizeListViewColumn),
                                new object[] { listView, column, byDataSize });
                    }
                    catch (System.ObjectDisposedException)
                    {
                    }
                }
                else
                {
                    listView.SuspendLayout();
                    if (byDataSize)
                    {
                        listView.Columns[column].Width = -1;
                    }
                    else
                    {
                        listView.Columns[column].Width = -2;
                    }

                    listView.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// This method deletes all items from the specified <see cref="ListView"/> instance.
        /// </summary>
        /// <param name="listView">
        /// The <see cref="ListView"/> instance to be cleared.
        /// </param>
        public static void ClearListView(this ListView listView)
        {
            if (listView.InvokeRequired)
            {
                try
                {
                    listView.Invoke(new ClearListViewHandler(ClearListView), new object[] { listView });
                }
                catch (System.ObjectDisposedException)
                {
                }
            }
            else
            {
                listView.Items.Clear();
                foreach (ColumnHeader column in listView.Columns)
                {
                    column.Width = -2;
                }
            }
        }

        /// <summary>
        /// This method delegates the invalidation of the specified <see cref="Control"/> instance.
        /// </summary>
        /// <param name="control">
        /// The <see cref="Control"/> instance to be invalidated.
        /// </param>
        public static void InvalidateControl(this Control control)
        {
            if (control.InvokeRequired)
            {
                try
                {
                    control.Invoke(new InvalidateControlHandler(InvalidateControl), new object[] { control });
                }
                catch (System.ObjectDisposedException)
                {
                }
            }
            else
            {
                control.Invalidate();
            }
        }

        /// <summary>
        /// This method delegates the invalidation of the specified <see cref="Control"/> instance.
        /// </summary>
        /// <param name="control">
        /// The <see cref="Control"/> instance to be invalidated.
        /// </param>
        public static void InvalidateControl(Control control, Rectangle clip)
        {
            if (control.InvokeRequired)
            {
                try
                {
                    // Not waited for: FieldMapper reports a moved map while holding the lock that
                    // the map's paint on the UI thread takes.
                    control.BeginInvoke(new InvalidateControlWithClipHandler(InvalidateControl), new object[] { control, clip });
                }
                catch (System.ObjectDisposedException)
                {
                }
            }
            else
            {
                control.Invalidate(clip);
            }
        }

        #region MenuItem Update
        private static void UpdateMenuTextInvoke(MenuItem menuItem, string text)
        {
            menuItem.Text = text;
        }

        public static void UpdateMenuText(Form parent, MenuItem menuItem, string text)
        {
            if (parent != null)
                try
                {
                    parent.Invoke(new UpdateMenuTextHandler(UpdateMenuTextInvoke)
                                      , new object[] { menuItem, text });
                }
                catch (System.ObjectDisposedException)
                {
                }
        }
        #endregion MenuItem Update

        public static void SetGpsActivateDeactivate(ToolbarControl toolBar, int itemIndex)
        {
            GpsData gps = GpsData.Instance;
            string text = gps.IsConnected
                              ? FrsFieldLayout.GetResourceString("DeactivateLabel")
                              : FrsFieldLayout.GetResourceString("ActivateLabel");

            UpdateGpsToolbarItemText(toolBar, itemIndex, text);
        }

        private static void UpdateGpsToolbarItemText(ToolbarControl toolBar, int itemIndex, string text)
        {
            if (toolBar.InvokeRequired)
            {
                toolBar.Invoke(
                    new UpdateToolbarItemTextHandler(UpdateGpsToolbarItemText)
                    , new object[] { toolBar, itemIndex, text });
                return;
            }

            toolBar.Items[itemIndex].Text = text;
        }

        public static void UpdateDetailViewTextItem(DetailView detailView, ItemTextBox textBox, string text)
        {
            if (detailView.InvokeRequired)
            {
                // Not waited for: FieldMapper reports the base distance while holding the lock
                // that the map's paint on the UI thread takes.
                detailView.BeginInvoke(
                    new UpdateDetailViewTextItemHandler(UpdateDetailViewTextItem)
                    , new object[] { detailView, textBox, text });
                return;
            }

            textBox.Text = text;
        }

        public static void UpdateDetailViewCheckBoxItem(DetailView detailView, ItemCheckBox checkBox, bool itemChecked)
        {
            if (detailView.InvokeRequired)
            {
                detailView.Invoke(
                    new UpdateDetailViewCheckBoxItemHandler(UpdateDetailViewCheckBoxItem)
                    , new object[] { detailView, checkBox, itemChecked });
                return;
            }

            if (checkBox.Checked != itemChecked)
            {
                checkBox.Checked = itemChecked; 
            }
        }

        public static void UpdateTextInToolBarItem(this ToolbarControl toolBar, ToolbarItem item, string text)
        {
            if (toolBar.InvokeRequired)
            {
                toolBar.Invoke(
                    new UpdateTextInToolbarItemHandler(UpdateTextInToolBarItem)
                    , new object[] { toolBar, item, text });
                return;
            }

            item.Text = text;
        }

        public static void UpdateProgressBarValue(ProgressBar progressBar, int value)
        {
            if (progressBar.InvokeRequired)
            {
                progressBar.Invoke(
                    new UpdateProgressBarValueHandler(UpdateProgressBarValue)
                    , new object[] { progressBar, value });
                return;
            }

            progressBar.Value = value;
        }

        public static void SetToolBarItemDefaultImage(this ToolbarControl toolbar, ToolbarItem toolbarItem, Bitmap image)
        {
            if (toolbar.InvokeRequired)
            {
                toolbar.Invoke(
                    new SetToolbarItemImageHandler(SetToolBarItemDefaultImage)
                    , new object[]{toolbar, toolbarItem, image});
                return;
            }

            toolbarItem.ImageDefault = image;
        }
    }
}
