/*
 * Exercises the data core without the main window. A ShortcutFolder is opened into a DBManager,
 * which yields the FileManager, and an EditManager edits that same DBManager. An UpdateUIManager
 * mirrors the data into a bare TreeView and grid. The constructor subscribes the UI manager to
 * EditManager's fieldChanged event before building the tree, so every edit in a test also reaches
 * the tree and the grid. Shortcuts are looked up by their current object name, so after a rename
 * or replace a test must search by the new name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Civil3D.ExternalXMLEditor;
using Xunit;

namespace ShortcutEditor.Tests
{
    public class CoreTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so every test gets its own folder, database
        /// and managers, and all field initializers run before the constructor opens the folder.
        /// </summary>
        private readonly ShortcutFolder m_folder = new ShortcutFolder();
        private readonly DBManager m_db = new DBManager();
        private readonly FileManager m_files;
        private readonly EditManager m_edits;
        private readonly TreeView m_tree = new TreeView();
        /// <summary>
        /// The grid comes from ShortcutFolder.Grid, because the tests read cells by column name,
        /// such as usetomatch and objectname.
        /// </summary>
        private readonly DataGridView m_grid = ShortcutFolder.Grid();
        private readonly UpdateUIManager m_ui;

        public CoreTests()
        {
            // Opening loads each shortcut file into m_db, and the tree below is built from the
            // file names this FileManager returns.
            m_files = m_folder.Open(m_db);
            m_edits = new EditManager(m_db);
            m_ui = new UpdateUIManager(m_db, m_tree, m_grid);
            // The subscription must come before any edit, or renames would not reach the tree
            // nodes and grid cells that the tests check.
            m_edits.fieldChanged += m_ui.handleEditEvent;
            m_ui.handleTree_buildTree(m_files.WorkingFolder, m_files.getFolderXMLFileNames());
        }

        public void Dispose()
        {
            m_files.Dispose();
            m_folder.Dispose();
        }

        private DBShortcutData Shortcut(string objectName)
        {
            // The search runs over all loaded files, so Single throws when no shortcut or more
            // than one has the name. Assert.NotNull on this result therefore works as an existence
            // check.
            return m_files.getFolderXMLFileNames().SelectMany(f => m_db.getShortcutDataList(f))
                .Single(s => s.getField("Object*name").FieldValue == objectName);
        }

        private TreeNode Category(string key)
        {
            // Category nodes hang under the WorkingFolder root and are keyed by object type, for
            // example AeccDbSurface.
            return m_tree.Nodes["WorkingFolder"].Nodes[key];
        }

        [Fact]
        public void FolderSearchFindsXmlAndC3dDataInSubfoldersAndSkipsFilesWithoutShortcuts()
        {
            // Only bare file names are compared, after sorting, so search order and subfolder
            // depth don't matter. A file without shortcuts is simply absent from the four.
            IEnumerable<string> names = m_files.getFolderXMLFileNames().Select(Path.GetFileName).OrderBy(n => n);
            Assert.Equal(new[] { "CL.c3dData", "CLO.xml", "CO.xml", "EG.xml" }, names);
        }

        [Fact]
        public void LoadedShortcutSplitsFileIntoPathAndNameAndReadsUseFlagsAndType()
        {
            DBShortcutData eg = Shortcut("EG");
            // The stored file name is split: the path field holds the folder, here
            // Project\Surfaces, and the name field holds EG.dwg alone.
            Assert.Equal(Path.Combine(m_folder.Project, "Surfaces"), eg.getField("File*path").FieldValue);
            Assert.Equal("EG.dwg", eg.getField("File*name").FieldValue);
            Assert.IsType<DBBooleanField>(eg.getField("Object*useName"));
            Assert.Equal("True", eg.getField("Object*useName").FieldValue);
            Assert.Equal("False", eg.getField("Object*useHandle").FieldValue);
            Assert.Equal("7", eg.getField("Object*id").FieldValue);
            Assert.Equal("aeccdbsurface", eg.Type);
            // Type holds the lower-case element type, and an offset keeps its own type even though
            // the tree files it under Alignments.
            Assert.Equal("aeccdbalignmentoffset", Shortcut("CL Offset").Type);
            Assert.False(eg.modified);
        }

        [Fact]
        public void TreeShowsEachShortcutUnderItsCategoryAndAnObjectNameEditRenamesItsNode()
        {
            Assert.Equal(new[] { "EG" }, Category("AeccDbSurface").Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "CL Offset", "CL Road" },
                Category("AeccDbAlignment").Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t));
            // A category with no shortcuts still has a node, just with no children.
            Assert.Empty(Category("AeccDbVAlignment").Nodes);

            // Selecting the surface category shows its one shortcut in the grid.
            m_ui.handleTreeEvent(m_tree, new TreeViewEventArgs(Category("AeccDbSurface")));
            Assert.Equal(1, m_grid.Rows.Count);
            Assert.Equal("Use name", m_grid.Rows[0].Cells["usetomatch"].Value);

            // A use-to-match cell without a value, as for a shortcut without use flags, keeps
            // none when the column's choices are refreshed.
            m_grid.Rows[0].Cells["usetomatch"].Value = null;
            // The refresh reports success, fills the cell with its three choices and leaves the
            // null value null.
            Assert.True(m_ui.handleGrid_udpateEditComboBoxCell("usetomatch"));
            Assert.Null(m_grid.Rows[0].Cells["usetomatch"].Value);
            Assert.Equal(3, ((DataGridViewComboBoxCell)m_grid.Rows[0].Cells["usetomatch"]).Items.Count);

            DBShortcutData eg = Shortcut("EG");
            // The column name objectname maps to the Object*name field. The fieldChanged event
            // then renames the node keyed by the shortcut id and updates the grid row.
            m_edits.editUiComponent(eg.id, "objectname", "Existing Ground");
            Assert.Equal("Existing Ground", Category("AeccDbSurface").Nodes[eg.id.ToString()].Text);
            Assert.Equal("Existing Ground", m_grid.Rows[0].Cells["objectname"].Value);

            // An alignment offset sits under Alignments and its node follows a rename too.
            DBShortcutData offset = Shortcut("CL Offset");
            m_edits.editUiComponent(offset.id, "objectname", "Offset Left");
            Assert.Equal("Offset Left", Category("AeccDbAlignment").Nodes[offset.id.ToString()].Text);
        }

        [Fact]
        public void EditCanBeUndoneAndRedoneAndRejectedValuesChangeNothing()
        {
            DBShortcutData eg = Shortcut("EG");
            // surfaces2 is a folder that holds EG.dwg, so the path edit passes the check that the
            // folder contains the drawing.
            string surfaces2 = m_folder.Drawing("Surfaces2", "EG.dwg");

            m_edits.editUiComponent(eg.id, "path", surfaces2);
            Assert.Equal(surfaces2, eg.getField("File*path").FieldValue);
            Assert.True(eg.modified);
            Assert.True(m_edits.undoable());

            // Undoing the only edit also clears modified, so modified follows the difference from
            // the loaded state, not whether any edit ever happened.
            m_edits.undoEdit(1);
            Assert.Equal(Path.Combine(m_folder.Project, "Surfaces"), eg.getField("File*path").FieldValue);
            Assert.False(eg.modified);
            Assert.True(m_edits.redoable());

            m_edits.redoEdit(1);
            Assert.Equal(surfaces2, eg.getField("File*path").FieldValue);
            // Undone again so that the rejection checks start with an unmodified shortcut and an
            // empty history.
            m_edits.undoEdit(1);

            // A folder that does not hold the drawing, a source file with a slash, an empty name and
            // an unknown use-to-match choice are all rejected.
            m_edits.editUiComponent(eg.id, "path", Path.Combine(m_folder.Project, "Alignments"));
            m_edits.editUiComponent(eg.id, "sourcefile", "Surfaces/EG.dwg");
            m_edits.editUiComponent(eg.id, "objectname", "   ");
            m_edits.editUiComponent(eg.id, "usetomatch", "Use neither");
            // Each rejected edit must leave both the modified flag and the undo history untouched.
            Assert.False(eg.modified);
            Assert.False(m_edits.undoable());

            m_edits.editUiComponent(eg.id, "usetomatch", "Use both");
            // Use both sets useHandle as well as useName.
            Assert.Equal("True", eg.getField("Object*useHandle").FieldValue);
        }

        [Fact]
        public void ReplaceAcrossShortcutsIsOneUndoStep()
        {
            IList<Guid> ids = new List<Guid>();
            // Collects, into the list passed by ref, the ids of every shortcut under the alignment
            // category.
            m_ui.handleTree_getShortcutDataIds(ref ids, Category("AeccDbAlignment"));

            // Matching ignores case: cl plus a space finds CL plus a space in both names, the rest
            // of each name is kept, and the count of changed fields is returned.
            Assert.Equal(2, m_edits.replaceUiComponent(ids, "cl ", "Main "));
            Assert.Equal("Main Road", Shortcut("Main Road").getField("Object*name").FieldValue);
            Assert.NotNull(Shortcut("Main Offset"));

            // A single undo restores both names, leaving nothing further to undo.
            m_edits.undoEdit(1);
            Assert.False(m_edits.undoable());
            Assert.NotNull(Shortcut("CL Road"));
            Assert.NotNull(Shortcut("CL Offset"));

            Assert.Equal(0, m_edits.replaceUiComponent(ids, "nowhere", "x"));
            // A search with no match returns 0, while an empty search text returns -1.
            Assert.Equal(-1, m_edits.replaceUiComponent(ids, "", "x"));
        }

        [Fact]
        public void SaveWritesTheChangedFileWithUseFlagsAsNumbersAndClearsTheModifiedState()
        {
            DBShortcutData eg = Shortcut("EG");
            string egFile = m_files.getFolderXMLFileNames().Single(f => f.EndsWith("EG.xml"));
            string clFile = m_files.getFolderXMLFileNames().Single(f => f.EndsWith("CL.c3dData"));
            // The untouched file's write time is taken first, to show that saving rewrites only
            // the files that changed.
            DateTime clWritten = File.GetLastWriteTimeUtc(clFile);
            m_edits.editUiComponent(eg.id, "usetomatch", "Use handle");
            Assert.True(m_files.dataUpdated());

            Assert.True(m_files.applyChanges());

            Assert.False(m_files.dataUpdated());
            XmlDocument doc = new XmlDocument();
            doc.Load(egFile);
            XmlElement obj = (XmlElement)doc.SelectSingleNode("/ProjectInfo/Shortcuts/Shortcut/Criteria/Object");
            // Use flags are written as numbers, -1 for true and 0 for false, not as the True/False
            // text held in memory.
            Assert.Equal("0", obj.GetAttribute("useName"));
            Assert.Equal("-1", obj.GetAttribute("useHandle"));
            Assert.Equal("7", obj.GetAttribute("id"));
            Assert.Equal("EG", obj.GetAttribute("name"));
            // Path and name are joined back with a backslash into the single File name attribute.
            Assert.Equal(eg.getField("File*path").FieldValue + "\\EG.dwg",
                doc.SelectSingleNode("//Criteria/File/@name").Value);
            // The project description, which the editor does not edit, is kept in the saved file.
            Assert.Equal("Demo project", doc.SelectSingleNode("/ProjectInfo/ProjectDesc").InnerText);
            Assert.Equal(clWritten, File.GetLastWriteTimeUtc(clFile));
        }

        [Fact]
        public void SaveToNewFolderWritesOneFilePerShortcutInTheShortcutsLayout()
        {
            string target = Path.Combine(m_folder.Root, "copy");
            Directory.CreateDirectory(target);
            m_edits.editUiComponent(Shortcut("EG").id, "objectname", "EG2");

            Assert.True(m_files.applyChangesToNewFolder(target, GasteinXmlFormat.getInstance()));

            // Files go under _Shortcuts, in one subfolder per category.
            string[] surfaces = Directory.GetFiles(Path.Combine(target, "_Shortcuts", "Surfaces"));
            Assert.Single(surfaces);
            // Each file name starts with the object name, an underscore and the shortcut id, and
            // uses the edited name EG2.
            Assert.StartsWith("EG2_" + Shortcut("EG2").id, Path.GetFileName(surfaces[0]));
            Assert.Equal(2, Directory.GetFiles(Path.Combine(target, "_Shortcuts", "Alignments")).Length);
            Assert.Single(Directory.GetFiles(Path.Combine(target, "_Shortcuts", "Corridors")));
            XmlDocument doc = new XmlDocument();
            doc.Load(surfaces[0]);
            Assert.Equal("EG2", doc.SelectSingleNode("//Criteria/Object/@name").Value);
            // Writing to a new folder also clears the unsaved state.
            Assert.False(m_files.dataUpdated());
        }
    }
}
