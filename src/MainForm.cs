/*
 * Loads a folder of shortcut files, shows them as a tree and a grid, turns grid edits into
 * undoable changes and writes them back. One DBManager is shared by the file, edit and UI
 * managers, so data loaded by FileManager is what EditManager changes and UpdateUIManager shows.
 * Loading runs off the UI thread, and its results reach the tree and grid through BeginInvoke.
 * Every change the program makes to the grid goes through updateGrid, so the cell-changed handler
 * passes only user input to EditManager. Window bounds and column order are read in the
 * constructor and written back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// Main window: creates the managers, joins their events to the tree, the grid, the menus and
    /// the Find and Replace dialog, and keeps the window settings.
    /// </summary>
    internal partial class MainForm : Form
    {
        private DBManager m_pDbManager;
        private FileManager m_pFileManager;
        private EditManager m_pEditManager;
        private UpdateUIManager m_pUpdateUIManager;

        // Folder given at start, opened once the window exists.
        private string m_strStartFolder;

        // Set while the program itself puts values into cells, so they are not taken as edits.
        private bool m_bUpdatingGrid = false;

        // Files listed by the last FileSaved event.
        private IList<string> m_savedFiles;

        public MainForm(string startFolder)
        {
            // This must run first: it creates treeView and dataGridView, which are handed to
            // UpdateUIManager and given event handlers below. Before this call those fields are
            // still null.
            InitializeComponent();
            m_strStartFolder = startFolder;

            m_pDbManager = new DBManager();
            m_pFileManager = new FileManager(m_pDbManager);
            m_pEditManager = new EditManager(m_pDbManager);
            m_pUpdateUIManager = new UpdateUIManager(m_pDbManager, treeView, dataGridView);

            // FileManager raises WFset and SearchFolderSet on its worker thread.
            m_pFileManager.SearchFolderSet += fileManager_SearchFolderSet;
            m_pFileManager.WFset += fileManager_WFset;
            m_pFileManager.CleanupUI += fileManager_CleanupUI;
            // save() clears m_savedFiles and reads it again right after applyChanges returns, so
            // its status text relies on this handler having run during that call.
            m_pFileManager.FileSaved += fileManager_FileSaved;
            m_pEditManager.fieldChanged += editManager_fieldChanged;
            m_pEditManager.stackChanged += editManager_stackChanged;

            treeView.AfterSelect += treeView_AfterSelect;
            dataGridView.CellValueChanged += dataGridView_CellValueChanged;
            dataGridView.CurrentCellDirtyStateChanged += dataGridView_CurrentCellDirtyStateChanged;

            FindAndReplace findAndReplace = FindAndReplace.getSkeleton();
            // The dialog's Find Next, Replace and Replace All buttons are routed to findNext and
            // replace.
            findAndReplace.FindNextClicked += findAndReplace_FindNextClicked;
            findAndReplace.ReplaceClicked += findAndReplace_ReplaceClicked;
            findAndReplace.ReplaceAllClicked += findAndReplace_ReplaceAllClicked;

            // Runs inside updateGrid so that the cells filled while the tree is built are not
            // taken as user edits.
            updateGrid(delegate { m_pUpdateUIManager.handleTree_buildTree(null, null); });

            UserSettings settings = UserSettings.getInstance();
            StartPosition = settings.FormStartType;
            Location = settings.FormStartPosition;
            Size = settings.FormStartSize;
            // The saved list index becomes the display index. For example, path, type puts path at
            // 0 and type at 1. A saved name with no matching column is skipped, but it still uses
            // up its index, so old, path gives path display index 1.
            for (int i = 0; i < settings.DataGridViewColumnOrder.Count; i++)
            {
                if (dataGridView.Columns.Contains(settings.DataGridViewColumnOrder[i]))
                {
                    dataGridView.Columns[settings.DataGridViewColumnOrder[i]].DisplayIndex = i;
                }
            }
        }

        #region Jobs

        /// <summary>
        /// Opens a folder; its files are searched and loaded on a worker thread.
        /// </summary>
        internal bool openFolder(string folder)
        {
            // If the user cancels, or the save fails, the current folder stays open and nothing is
            // loaded.
            if (!saveOrDiscardChanges())
            {
                return false;
            }
            m_pEditManager.refresh();
            // A true result only means the open was started. The tree, grid and status text are
            // filled later, when WFset arrives.
            bool bOpened = m_pFileManager.openWorkingFolder(new WorkerInputs(new AutoResetEvent(false), folder));
            if (!bOpened)
            {
                statusLabel.Text = "Cannot open " + folder;
            }
            return bOpened;
        }

        internal bool save()
        {
            // Cleared so the status below reflects only the names reported by FileSaved during
            // this applyChanges call.
            m_savedFiles = null;
            bool bSaved = m_pFileManager.applyChanges();
            if (bSaved)
            {
                m_pEditManager.refresh();
                statusLabel.Text = "Saved " + string.Join(", ", m_savedFiles);
            }
            else
            {
                // A failed save with no files reported reads as "No changes to save". It reads as
                // "Save failed" only when FileSaved listed at least one file.
                statusLabel.Text = (m_savedFiles == null || m_savedFiles.Count == 0) ? "No changes to save" : "Save failed";
            }
            return bSaved;
        }

        internal bool saveToNewFolder(string folder)
        {
            // Unlike save(), this neither refreshes the edit manager nor reads m_savedFiles. The
            // status names only the target folder.
            bool bSaved = m_pFileManager.applyChangesToNewFolder(folder, GasteinXmlFormat.getInstance());
            statusLabel.Text = bSaved ? "Saved to " + folder : "Cannot save to " + folder;
            return bSaved;
        }

        /// <summary>
        /// Moves the current cell to the next match; says so when there is none.
        /// </summary>
        internal bool findNext(string findString, bool bEditableCellOnly)
        {
            bool bFound = false;
            try
            {
                // The flag set by updateGrid keeps any cell values written while moving to a match
                // from being recorded as edits. bFound is set inside the delegate.
                updateGrid(delegate { bFound = m_pUpdateUIManager.handleGrid_findReplaceCell(findString, bEditableCellOnly); });
            }
            catch (ArgumentException)
            {
            }
            // A successful find clears any earlier message.
            statusLabel.Text = bFound ? "" : "Cannot find \"" + findString + "\"";
            return bFound;
        }

        /// <summary>
        /// Replaces in the current row's shortcut, or in every shortcut under the selected tree node,
        /// as one undoable step. Returns the fields changed, 0 for none and -1 for rejected input.
        /// </summary>
        internal int replace(string findString, string replaceString, bool bReplaceAll)
        {
            IList<Guid> ids = new List<Guid>();
            if (bReplaceAll)
            {
                // Replace All gathers the ids of every shortcut under the selected node. A single
                // replace uses only the current row, and only when it is an XmlDataGridViewRow;
                // otherwise the list stays empty.
                m_pUpdateUIManager.handleTree_getShortcutDataIds(ref ids, treeView.SelectedNode);
            }
            else if (dataGridView.CurrentRow is XmlDataGridViewRow)
            {
                ids.Add(((XmlDataGridViewRow)dataGridView.CurrentRow).Id);
            }

            int nFields = m_pEditManager.replaceUiComponent(ids, findString, replaceString);
            if (bReplaceAll)
            {
                // A negative count reads as "Nothing replaced", while 0 still reads as "0 field(s)
                // replaced".
                statusLabel.Text = nFields < 0 ? "Nothing replaced" : nFields + " field(s) replaced";
            }
            else
            {
                // After a single replace, the cursor moves to the next match in an editable cell,
                // and findNext sets the status text.
                findNext(findString, true);
            }
            return nFields;
        }

        /// <summary>
        /// Asks whether to save unsaved changes; false when the user cancels or the save fails.
        /// </summary>
        private bool saveOrDiscardChanges()
        {
            // With nothing changed, the user is not asked.
            if (!m_pFileManager.dataUpdated())
            {
                return true;
            }
            DialogResult result = MessageBox.Show(this, "Save the changes?", Text,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // No discards the changes and returns true. Yes returns whatever save() returns.
            // Cancel, or closing the box, returns false.
            return result == DialogResult.No || (result == DialogResult.Yes && save());
        }

        /// <summary>
        /// Runs a grid update so that the values it puts into cells are not taken as edits.
        /// </summary>
        private void updateGrid(MethodInvoker update)
        {
            m_bUpdatingGrid = true;
            try
            {
                update();
            }
            finally
            {
                // The flag is cleared in finally, so an exception thrown by the update, such as
                // the ArgumentException that findNext swallows, does not leave later user edits
                // ignored.
                m_bUpdatingGrid = false;
            }
        }

        #endregion

        #region Window

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!string.IsNullOrEmpty(m_strStartFolder))
            {
                // The result is not checked; a failure shows only in the status label.
                openFolder(m_strStartFolder);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // A close that is already cancelled stays cancelled, and because of the short-circuit
            // the user is not asked about saving in that case.
            e.Cancel = e.Cancel || !saveOrDiscardChanges();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            UserSettings settings = UserSettings.getInstance();
            // When the window is maximized or minimized, RestoreBounds gives its normal size and
            // place, so those values are saved instead.
            Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            // StartPosition must be Manual for the saved Location to be honoured when the
            // constructor applies it.
            settings.FormStartType = FormStartPosition.Manual;
            settings.FormStartPosition = bounds.Location;
            settings.FormStartSize = bounds.Size;
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn column in dataGridView.Columns)
            {
                columns.Add(column);
            }
            // Sorting by DisplayIndex saves the order the user sees. For example, columns shown as
            // path, type, objectname are saved in that order, and the constructor gives them
            // display indexes 0, 1 and 2.
            columns.Sort(delegate(DataGridViewColumn a, DataGridViewColumn b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });
            settings.DataGridViewColumnOrder = columns.ConvertAll(delegate(DataGridViewColumn c) { return c.Name; });
            settings.Save();
            // FileManager is disposed only after the settings have been saved.
            m_pFileManager.Dispose();
            base.OnFormClosed(e);
        }

        #endregion

        #region Menu

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    openFolder(dialog.SelectedPath);
                }
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited, so its value goes through
            // CellValueChanged into the edit manager before the data is written.
            dataGridView.EndEdit();
            save();
        }

        private void saveToNewFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView.EndEdit();
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    saveToNewFolder(dialog.SelectedPath);
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Drops any uncommitted cell text first, so it cannot be committed over the value the
            // undo restores.
            dataGridView.CancelEdit();
            m_pEditManager.undoEdit(1);
        }

        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView.CancelEdit();
            m_pEditManager.redoEdit(1);
        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showFindAndReplace(false);
        }

        private void replaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showFindAndReplace(true);
        }

        private void showFindAndReplace(bool bReplace)
        {
            FindAndReplace findAndReplace = FindAndReplace.getSkeleton();
            findAndReplace.highLightReplaceTab(bReplace);
            if (dataGridView.CurrentCell != null)
            {
                // A cell whose value is not a string passes null.
                findAndReplace.initFindString(dataGridView.CurrentCell.Value as string);
            }
            if (!findAndReplace.Visible)
            {
                // The dialog is shown only once; later calls switch its tab, update its find text
                // and bring it to the front.
                findAndReplace.Show(this);
            }
            findAndReplace.Activate();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (About about = new About())
            {
                about.ShowDialog(this);
            }
        }

        #endregion

        #region Events

        private void fileManager_SearchFolderSet(object sender, EventArgs e)
        {
            FileEventArgs args = e as FileEventArgs;
            if (args != null && args.FileNames != null && args.FileNames.Count > 0)
            {
                // The first entry of FileNames is taken as the folder being searched.
                string folder = args.FileNames[0];
                BeginInvoke(new MethodInvoker(delegate { statusLabel.Text = "Searching " + folder; }));
            }
        }

        private void fileManager_WFset(object sender, EventArgs e)
        {
            // The form's controls must be used on the UI thread, so the tree and grid update is
            // queued there.
            BeginInvoke(new MethodInvoker(delegate
            {
                updateGrid(delegate { m_pUpdateUIManager.handleWFSetEvent(sender, e); });
                // The status reports the number of XML files found and the working folder.
                statusLabel.Text = m_pFileManager.getFolderXMLFileNames().Count + " shortcut file(s) in " + m_pFileManager.WorkingFolder;
            }));
        }

        private void fileManager_CleanupUI(object sender, EventArgs e)
        {
            updateGrid(delegate { m_pUpdateUIManager.handleTree_updateWorkingFolder(null, null); });
        }

        private void fileManager_FileSaved(object sender, EventArgs e)
        {
            FileEventArgs args = e as FileEventArgs;
            if (args != null)
            {
                m_savedFiles = args.FileNames;
            }
        }

        private void editManager_fieldChanged(object sender, EventArgs e)
        {
            updateGrid(delegate { m_pUpdateUIManager.handleEditEvent(sender, e); });
        }

        private void editManager_stackChanged(object sender, EventArgs e)
        {
            // Undo and Redo are enabled to match the edit manager's stacks after every push or
            // pop.
            undoToolStripMenuItem.Enabled = m_pEditManager.undoable();
            redoToolStripMenuItem.Enabled = m_pEditManager.redoable();
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            updateGrid(delegate { m_pUpdateUIManager.handleTreeEvent(sender, e); });
        }

        /// <summary>
        /// A value the user commits becomes an edit; a rejected one is replaced by the stored value.
        /// </summary>
        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Negative indexes come from header cells and are ignored.
            if (m_bUpdatingGrid || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            XmlDataGridViewRow row = dataGridView.Rows[e.RowIndex] as XmlDataGridViewRow;
            if (row == null)
            {
                return;
            }
            string columnName = dataGridView.Columns[e.ColumnIndex].Name;
            // The new value goes to the edit manager by column name, and the row's Id identifies
            // the shortcut.
            m_pEditManager.editUiComponent(row.Id, columnName, row.Cells[e.ColumnIndex].Value as string);
            // Calling the fieldChanged handler redraws the cell from stored data, so a value that
            // setUiComponentValue turned down is replaced by the stored one.
            editManager_fieldChanged(this, new EditFieldEventArgs(row.Id,
                UiComponetDBMapping.getUiComponentDBMapping().getMappingByName(columnName)));
        }

        /// <summary>
        /// A use-to-match choice is committed as soon as it is picked.
        /// </summary>
        private void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView.IsCurrentCellDirty && dataGridView.CurrentCell is DataGridViewComboBoxCell)
            {
                // A combo box cell only raises CellValueChanged once it is committed, so the
                // choice is committed here without waiting for the user to leave the cell.
                dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void findAndReplace_FindNextClicked(object sender, EventArgs e)
        {
            FindEventArgs args = e as FindEventArgs;
            if (args != null)
            {
                // Find Next from the dialog searches all cells, while the search after a single
                // replace looks only at editable ones.
                findNext(args.FindString, false);
            }
        }

        private void findAndReplace_ReplaceClicked(object sender, EventArgs e)
        {
            ReplaceEventArgs args = e as ReplaceEventArgs;
            if (args != null)
            {
                replace(args.FindString, args.ReplaceString, false);
            }
        }

        private void findAndReplace_ReplaceAllClicked(object sender, EventArgs e)
        {
            ReplaceEventArgs args = e as ReplaceEventArgs;
            if (args != null)
            {
                replace(args.FindString, args.ReplaceString, true);
            }
        }

        #endregion
    }
}
