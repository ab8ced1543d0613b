/*
 * Drives the main window as Program creates it. Each test opens a MainForm with a fresh project
 * folder as the folder argument, then pumps window messages until the surface category shows its
 * shortcut. Tests edit cells by setting their values, click menu items with PerformClick, and call
 * the form's find, replace and save methods, then check the grid, tree and status label. Test
 * parallelization is off for the assembly, and one test sets a process-wide environment variable.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Civil3D.ExternalXMLEditor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ShortcutEditor.Tests
{
    /// <summary>
    /// Each job through the main window as Program creates it, opened on a folder argument.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        private readonly ShortcutFolder m_folder = new ShortcutFolder();
        private readonly MainForm m_form;

        public MainFormTests()
        {
            // The project folder is passed the way Program passes the first command-line argument.
            m_form = new MainForm(m_folder.Project);
            m_form.Show();
            // The surface category having its one node is the sign that loading has finished.
            PumpUntil(() => Category("AeccDbSurface").Nodes.Count == 1);
        }

        public void Dispose()
        {
            // Disposed without closing, which would ask about unsaved changes.
            m_form.Dispose();
            m_folder.Dispose();
        }

        private static void PumpUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Messages are pumped in 10 ms steps for at most 20 seconds. The final assert then
            // fails the test instead of letting it hang when the condition never became true.
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(20))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condition());
        }

        private TreeNode Category(string key)
        {
            return m_form.treeView.Nodes["WorkingFolder"].Nodes[key];
        }

        private DataGridViewCell Cell(string objectName, string column)
        {
            // Rows are found by their objectname cell, so Single throws if no row or several rows
            // show that name. The NotNull checks below rely on this to prove a row exists.
            return m_form.dataGridView.Rows.Cast<DataGridViewRow>()
                .Single(r => (string)r.Cells["objectname"].Value == objectName).Cells[column];
        }

        private void Select(string category)
        {
            // Setting SelectedNode raises the tree's selection handling, which refills the grid
            // with that category.
            m_form.treeView.SelectedNode = Category(category);
        }

        [Fact]
        public void OpeningAFolderArgumentFillsTreeGridAndStatusLine()
        {
            // After opening, the grid holds four rows and the status line counts four shortcut
            // files.
            Assert.Equal(4, m_form.dataGridView.Rows.Count);
            Assert.StartsWith("4 shortcut file(s)", m_form.statusLabel.Text);
            Assert.Equal(2, Category("AeccDbAlignment").Nodes.Count);
        }

        [Fact]
        public void SelectingACategoryShowsItsShortcuts()
        {
            Select("AeccDbAlignment");
            Assert.Equal(new[] { "CL Offset", "CL Road" }, m_form.dataGridView.Rows.Cast<DataGridViewRow>()
                .Select(r => (string)r.Cells["objectname"].Value).OrderBy(n => n));
        }

        [Fact]
        public void EditedCellChangesTheDataAndARejectedValueShowsTheStoredOneAgain()
        {
            // A folder that doesn't hold the drawing is rejected: the cell shows the stored path
            // again and there is nothing to undo.
            Cell("EG", "path").Value = Path.Combine(m_folder.Project, "Nowhere");
            Assert.Equal(Path.Combine(m_folder.Project, "Surfaces"), Cell("EG", "path").Value);
            Assert.False(m_form.undoToolStripMenuItem.Enabled);

            Cell("EG", "usetomatch").Value = "Use both";
            Assert.True(m_form.undoToolStripMenuItem.Enabled);
            Assert.Equal("Use both", Cell("EG", "usetomatch").Value);
        }

        [Fact]
        public void UndoAndRedoMenuItemsRestoreTheCellAndTheTree()
        {
            Cell("EG", "objectname").Value = "Ground";
            // The rename reaches the tree node as soon as the cell value is set.
            Assert.Equal("Ground", Category("AeccDbSurface").Nodes[0].Text);

            m_form.undoToolStripMenuItem.PerformClick();
            Assert.Equal("EG", Category("AeccDbSurface").Nodes[0].Text);
            // After undo, the row is found under its old name again.
            Assert.NotNull(Cell("EG", "objectname"));
            Assert.False(m_form.undoToolStripMenuItem.Enabled);
            Assert.True(m_form.redoToolStripMenuItem.Enabled);

            m_form.redoToolStripMenuItem.PerformClick();
            Assert.NotNull(Cell("Ground", "objectname"));
        }

        [Fact]
        public void FindNextMovesToTheNextMatchAndSaysWhenThereIsNone()
        {
            // Partial, lower-case text finds Main Corridor, and the grid's current cell moves onto
            // the match.
            Assert.True(m_form.findNext("main corr", false));
            Assert.Equal("Main Corridor", m_form.dataGridView.CurrentCell.Value);

            Assert.False(m_form.findNext("no such text", false));
            // A miss returns false and names the searched text in the status line.
            Assert.Contains("no such text", m_form.statusLabel.Text);
        }

        [Fact]
        public void ReplaceAllChangesEveryShortcutUnderTheSelectedNodeAsOneStep()
        {
            Select("AeccDbAlignment");
            // With the alignment category selected, only the two shortcuts under it change, and
            // the surface keeps EG.
            Assert.Equal(2, m_form.replace("CL", "Main", true));
            Assert.Equal("2 field(s) replaced", m_form.statusLabel.Text);
            Assert.NotNull(Cell("Main Road", "objectname"));
            Assert.Equal("EG", Category("AeccDbSurface").Nodes[0].Text);

            // One undo restores both names.
            m_form.undoToolStripMenuItem.PerformClick();
            Assert.NotNull(Cell("CL Road", "objectname"));
            Assert.NotNull(Cell("CL Offset", "objectname"));
        }

        [Fact]
        public void SaveWritesTheFileAndClearsTheEditHistory()
        {
            Cell("EG", "objectname").Value = "Ground";
            Assert.True(m_form.save());

            Assert.StartsWith("Saved ", m_form.statusLabel.Text);
            Assert.EndsWith("EG.xml", m_form.statusLabel.Text);
            // Saving clears the edit history, so the undo item is disabled.
            Assert.False(m_form.undoToolStripMenuItem.Enabled);
            Assert.Contains("name=\"Ground\"", File.ReadAllText(Path.Combine(m_folder.Project, "_Shortcuts", "Surfaces", "EG.xml")));
            // A second save with nothing changed returns false.
            Assert.False(m_form.save());
            Assert.Equal("No changes to save", m_form.statusLabel.Text);
        }

        [Fact]
        public void SaveToNewFolderWritesTheShortcutsLayout()
        {
            string target = Path.Combine(m_folder.Root, "copy");
            Directory.CreateDirectory(target);
            Assert.True(m_form.saveToNewFolder(target));
            Assert.Equal("Saved to " + target, m_form.statusLabel.Text);
            Assert.Single(Directory.GetFiles(Path.Combine(target, "_Shortcuts", "Surfaces")));
        }

        [Fact]
        public void ClosingWritesTheWindowAndColumnSettings()
        {
            string appData = Path.Combine(m_folder.Root, "appdata");
            // Pointing XDG_DATA_HOME into the test root makes the settings file land where it is
            // searched for after closing.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", appData);
            // Moving usetomatch to the front makes the order differ from the default, so the saved
            // order proves that the current order is written.
            m_form.dataGridView.Columns["usetomatch"].DisplayIndex = 0;
            string[] order = m_form.dataGridView.Columns.Cast<DataGridViewColumn>()
                .OrderBy(c => c.DisplayIndex).Select(c => c.Name).ToArray();
            Assert.NotEqual("type,objectname,path,sourcefile,usetomatch", string.Join(",", order));
            // Close, unlike Dispose, writes the settings. Nothing was edited here, so there are no
            // unsaved changes to ask about.
            m_form.Close();

            string settings = File.ReadAllText(Directory.GetFiles(appData, "ShortcutEditorSettings.dat", SearchOption.AllDirectories).Single());
            // Column names are read back from the string elements, in the order they were saved.
            Assert.Equal(order, Regex.Matches(settings, "<a:string>(\\w+)</a:string>").Cast<Match>().Select(m => m.Groups[1].Value));
            // Window settings are written alongside the column order.
            Assert.Contains("Manual", settings);
        }
    }
}
