/*
 * Keeps a tree view of shortcut data and a grid of its fields in step with a DBManager.
 * handleTree_buildTree creates a root node keyed "WorkingFolder" with one category node per object
 * type prefix, then handleTree_updateWorkingFolder fills each category with one child per shortcut
 * whose Name is its Guid text; later updates find the root by that key, so the build must come
 * first. Selecting a tree node collects the Guids under it and rebuilds the grid with one
 * XmlDataGridViewRow per shortcut, each cell filled through the IUiComponentDbFieldMapping named
 * like its column. Edit events refresh one tree caption and one grid cell, and working-folder
 * events reload the categories.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
  public class UpdateUIManager
  {
    // ShortcutData object name DBField unique id
    private const string m_strObjectName = "Object*name";

    // ShortcutData object type DBField unique id
    private const string m_strObjectType = "Object*type";

    // DBManager used in building the UI components
    private DBManager m_pDbManager = null;

    // TreeView used to display ShortcutData details per Working folder
    private TreeView m_pTreeView = null;

    // GridView used to update ShortcutDatas
    private DataGridView m_pGridView = null;

    /// <summary>
    /// The references are stored without checks; the entry points that use the tree or grid return
    /// early when that control is null.
    /// </summary>
    public UpdateUIManager(DBManager pDbManager, TreeView treeView, DataGridView gridView)
    {
      m_pDbManager = pDbManager;
      m_pTreeView = treeView;
      m_pGridView = gridView;
    }

    #region Tree View handling methods

    /// <summary>
    /// Rebuilds from nothing: clears nodes and images, registers the icons, adds the root with its
    /// empty categories, then hands filling to handleTree_updateWorkingFolder. Returns false only
    /// when there is no tree; a failure while filling does not change the result.
    /// </summary>
    public bool handleTree_buildTree(string workingFolderPath, IList<string> xmlFileNames)
    {
      if (m_pTreeView == null)
        return false;

      // clean the tree 
      m_pTreeView.Nodes.Clear();

      // An existing ImageList is kept and emptied, so a rebuild starts from just the nine icons
      // added below.
      if (m_pTreeView.ImageList != null)
          m_pTreeView.ImageList.Images.Clear();
      else
          m_pTreeView.ImageList = new ImageList();

      // create tree with category branch for display of all the object types

      TreeNode workingFolderNode;

      #region Build image list for Treeview

      Bitmap folderIcon = Resource.Folder;
      // White pixels become transparent so the icon blends with the tree background; the
      // view-frame group icon uses Silver instead.
      folderIcon.MakeTransparent(Color.White);

      Bitmap surfaceIcon = Resource.Surface;
      surfaceIcon.MakeTransparent(Color.White);

      Bitmap alignmentIcon = Resource.Alignment;
      alignmentIcon.MakeTransparent(Color.White);

      Bitmap profileIcon = Resource.VAlignment;
      profileIcon.MakeTransparent(Color.White);

      Bitmap pipeNetworkIcon = Resource.PipeNetwork;
      pipeNetworkIcon.MakeTransparent(Color.White);

      Bitmap viewFrameGroupIcon = Resource.ViewFrameGroup;
      viewFrameGroupIcon.MakeTransparent(Color.Silver);

      Bitmap pressurePipeNetworkIcon = Resource.PressurePipeNetwork;
      pressurePipeNetworkIcon.MakeTransparent(Color.White);
    
      Bitmap corridorIcon = Resource.Corridor;
      corridorIcon.MakeTransparent(Color.White);

      Bitmap pondIcon = Resource.Pond;
      pondIcon.MakeTransparent(Color.White);

      // The keys must equal the category Names set in handleTree_buildTree_Categories, because
      // each node's ImageKey is its Name; "WorkingFolder" is also the root's lookup key.
      m_pTreeView.ImageList.Images.Add("WorkingFolder", folderIcon);
      m_pTreeView.ImageList.Images.Add("AeccDbSurface", surfaceIcon);
      m_pTreeView.ImageList.Images.Add("AeccDbAlignment", alignmentIcon);
      m_pTreeView.ImageList.Images.Add("AeccDbVAlignment", profileIcon);
      m_pTreeView.ImageList.Images.Add("AeccDbNetwork", pipeNetworkIcon);
      m_pTreeView.ImageList.Images.Add("AeccDbViewFrameGroup", viewFrameGroupIcon);
      m_pTreeView.ImageList.Images.Add("AeccDbPressurePipeNetwork", pressurePipeNetworkIcon);
      m_pTreeView.ImageList.Images.Add("AeccDbCorridor", corridorIcon);
      m_pTreeView.ImageList.Images.Add("AeccDbPond", pondIcon);

      #endregion

      workingFolderNode = new TreeNode();
      workingFolderNode.ImageKey = workingFolderNode.SelectedImageKey = "WorkingFolder";
      // This Name is the key handleTree_updateWorkingFolder and handleTree_getTreeNode use to find
      // the root; the caption set here is replaced there with the folder path appended.
      workingFolderNode.Name = workingFolderNode.ImageKey;
      workingFolderNode.ToolTipText = workingFolderNode.Text = Resource.TreeNodeRoot;

      // The categories are added empty; their children come from the update call below.
      IList<TreeNode> nodeList = handleTree_buildTree_Categories();
      if (nodeList != null)
      {
        foreach (TreeNode node in nodeList)
        {
          workingFolderNode.Nodes.Add(node);
        }
      }

      m_pTreeView.Nodes.Add(workingFolderNode);

      // load & display all existing ShortcutDatas
      this.handleTree_updateWorkingFolder(workingFolderPath, xmlFileNames);

      return true;
    }

    /// <summary>
    /// Reloads every category's children from the given XML files without recreating the
    /// categories. Returns false when the tree or root is missing, when there are no categories, or
    /// when any category could not be fully filled. Afterwards the grid must show everything under
    /// the root: if the root is already selected the grid is rebuilt here, otherwise the root is
    /// selected so the TreeView raises its selection events instead.
    /// </summary>
    public bool handleTree_updateWorkingFolder(string workingFolderPath, IList<string> xmlFileNames)
    {
      bool bRet = false;

      // RefreshShortcuts from the given xml file

      if (m_pTreeView == null)
        return bRet;

      // look for the root 
      if (!m_pTreeView.Nodes.ContainsKey("WorkingFolder"))
        return bRet;

      TreeNode workingFolderNode = m_pTreeView.Nodes["WorkingFolder"];
      if (workingFolderNode == null)
        return bRet;

      // update the root node caption
      string path = null;
      // Example: folder "D:\Proj" gives the caption Resource.TreeNodeRoot + " (D:\Proj)"; a null
      // or empty folder leaves path null, and concatenating null adds nothing.
      if (workingFolderPath != null && workingFolderPath.Length > 0)
        path = " (" + workingFolderPath + ")";
      workingFolderNode.ToolTipText = workingFolderNode.Text = Resource.TreeNodeRoot + path;

      // clean the categories 
      if (workingFolderNode.Nodes.Count > 0)
      {
        // categories added
        bRet = true;
        foreach (TreeNode node in workingFolderNode.Nodes)
        {
          // Old children go first so a reload keeps no stale or doubled nodes from the previous
          // load.
          node.Nodes.Clear();

          // Each category is a collection of all the shortcut datas of that type
          if (!handleTree_buildTree_Category(node, xmlFileNames))
          {
            bRet = false;
          }

          node.Collapse();
        }
      }
      workingFolderNode.Expand();

      // rebuild the grid
      if (workingFolderNode.IsSelected)
      {
        // Walks the whole root subtree, so the grid lists every loaded shortcut across all
        // categories.
        IList<Guid> guidList = new List<Guid>();
        handleTree_getShortcutDataIds(ref guidList, workingFolderNode);
        handleGrid_prepareGrid(guidList);
      }
      else
      {
        m_pTreeView.SelectedNode = workingFolderNode;
      }

      return bRet;
    }

    /// <summary>
    /// List order is display order. Each Name is the type prefix passed to getShortcutDataList and
    /// compared with the start of DBShortcutData.Type in handleTree_getTreeNode, and it doubles as
    /// the image key.
    /// </summary>
    private IList<TreeNode> handleTree_buildTree_Categories()
    {
      List<TreeNode> treeNodeList = new List<TreeNode>();

      TreeNode node;

      // Name, ImageKey and SelectedImageKey share one type prefix; Text and ToolTipText share a
      // caption from Resource.
      node = new TreeNode();
      node.ImageKey = node.SelectedImageKey = "AeccDbSurface";
      node.Name = node.ImageKey;
      node.ToolTipText = node.Text = Resource.TreeNodeSurfaces;
      treeNodeList.Add(node);

      node = new TreeNode();
      node.ImageKey = node.SelectedImageKey = "AeccDbAlignment";
      node.Name = node.ImageKey;
      node.ToolTipText = node.Text = Resource.TreeNodeAlignments;
      treeNodeList.Add(node);

      node = new TreeNode();
      node.ImageKey = node.SelectedImageKey = "AeccDbVAlignment";
      node.Name = node.ImageKey;
      node.ToolTipText = node.Text = Resource.TreeNodeProfiles;
      treeNodeList.Add(node);

      node = new TreeNode();
      node.ImageKey = node.SelectedImageKey = "AeccDbPond";
      node.Name = node.ImageKey;
      node.ToolTipText = node.Text = Resource.TreeNodePonds;
      treeNodeList.Add(node);

      node = new TreeNode();
      node.ImageKey = node.SelectedImageKey = "AeccDbNetwork";
      node.Name = node.ImageKey;
      node.ToolTipText = node.Text = Resource.TreeNodePipeNetworks;
      treeNodeList.Add(node);

      node = new TreeNode();
      node.ImageKey = node.SelectedImageKey = "AeccDbPressurePipeNetwork";
      node.Name = node.ImageKey;
      node.ToolTipText = node.Text = Resource.TreeNodePressurePipeNetworks;
      treeNodeList.Add(node);
      
      node = new TreeNode();
      node.ImageKey = node.SelectedImageKey = "AeccDbCorridor";
      node.Name = node.ImageKey;
      node.ToolTipText = node.Text = Resource.TreeNodeCorridors;
      treeNodeList.Add(node);

      node = new TreeNode();
      node.ImageKey = node.SelectedImageKey = "AeccDbViewFrameGroup";
      node.Name = node.ImageKey;
      node.ToolTipText = node.Text = Resource.TreeNodeVFGroups;
      treeNodeList.Add(node);

      return treeNodeList;
    }

    /// <summary>
    /// Adds one child per shortcut of this category returned for each XML file, in file order.
    /// Returns false when the manager or node is missing, or when a shortcut lacks the
    /// "Object*name" field; that shortcut is skipped and the rest are still added. A null file list
    /// counts as success with nothing added. Example: two files returning 3 and 2 surfaces give 5
    /// children; if one of them has no name field, 4 children and false.
    /// </summary>
    private bool handleTree_buildTree_Category(TreeNode categoryNode, IList<string> xmlFileNames)
    { 
      bool bRet = false;
      if (m_pDbManager == null || categoryNode == null)
        return bRet;

      if (xmlFileNames == null)
        return true;

      bRet = true;
      foreach (string xmlFileName in xmlFileNames)
      {
        IList<DBShortcutData> shortcutDatas = m_pDbManager.getShortcutDataList(xmlFileName, categoryNode.Name);
        if (shortcutDatas != null)
        {
          foreach(DBShortcutData data in shortcutDatas)
          {
            DBField nameDBField = data.getField(m_strObjectName);
            if (nameDBField != null)
            {
              TreeNode shortcutNode = new TreeNode();
              // The Guid text as Name is what handleTree_getShortcutDataIds parses back and what
              // handleTree_getTreeNode searches for.
              shortcutNode.Name = data.id.ToString();
              shortcutNode.Text = shortcutNode.ToolTipText = nameDBField.FieldValue;
              shortcutNode.ImageKey = shortcutNode.SelectedImageKey = categoryNode.ImageKey;
              categoryNode.Nodes.Add(shortcutNode);
            }
            else
            {
              bRet = false;
            }
          }
        }
      }

      return bRet;
    }

    /// <summary>
    /// Finds a shortcut node through the root, the category whose name begins its type, and its
    /// id. Returns null when any level is missing.
    /// </summary>
    private TreeNode handleTree_getTreeNode(string category, Guid id)
    {
      TreeNode pTreeNode = null;
      if (m_pTreeView != null && m_pTreeView.Nodes.ContainsKey("WorkingFolder"))
      {
        TreeNode workingFolderNode = m_pTreeView.Nodes["WorkingFolder"];
        if (workingFolderNode != null)
        {
          // Every category is tested without stopping at the first hit, so the last matching
          // category wins. Example: a Type "AeccDbSurfaceX" compares its first 13 characters with
          // "AeccDbSurface" and matches.
          foreach (TreeNode categoryNode in workingFolderNode.Nodes)
          {
            // The same prefix test that getShortcutDataList filled the category with, so an
            // alignment offset is found under Alignments.
            if (string.Compare(category, 0, categoryNode.Name, 0, categoryNode.Name.Length, StringComparison.InvariantCultureIgnoreCase) == 0 &&
              categoryNode.Nodes.ContainsKey(id.ToString()))
            {
              pTreeNode = categoryNode.Nodes[id.ToString()];
            }
          }
        }
      }
      return pTreeNode;
    }

    /// <summary>
    /// Refreshes one shortcut node's caption from the manager's current "Object*name" value. Both
    /// the type and name fields must exist, though the node lookup uses DBShortcutData.Type.
    /// Returns false when the manager, the data, either field or the node is missing.
    /// </summary>
    private bool handleTree_updateTreeNode(Guid shortcutDataId)
    {
      bool bRet = false;
      if (m_pDbManager == null) 
        return bRet;

      DBShortcutData pDBShortcutData = m_pDbManager.getShortcutData(shortcutDataId);
      if (pDBShortcutData == null)
        return bRet;

      DBField typeDBField = pDBShortcutData.getField(m_strObjectType);
      DBField nameDBField = pDBShortcutData.getField(m_strObjectName);
      if (typeDBField == null || nameDBField == null)
        return bRet;

      TreeNode pTreeNode = this.handleTree_getTreeNode(pDBShortcutData.Type, pDBShortcutData.id);
      if (pTreeNode != null)
      {
        pTreeNode.Text = pTreeNode.ToolTipText = nameDBField.FieldValue;
        bRet = true;
      }

      return bRet;
    }

    /// <summary>
    /// Depth-first collection: the node's own Name is parsed as a Guid, then each child is visited
    /// in display order. Root and category Names are not Guid text, so the converter throws into
    /// the empty catch and only shortcut nodes add ids. Example: selecting a category with two
    /// shortcuts yields their two ids; selecting one shortcut yields its id alone. Ids are appended
    /// to the caller's list and duplicates are kept.
    /// </summary>
    public void handleTree_getShortcutDataIds(ref IList<Guid> guidList, TreeNode selectedNode)
    {
      if (selectedNode == null || guidList == null)
        return;
      
      Guid id = Guid.Empty;
      try
      {
          id = (Guid)System.ComponentModel.TypeDescriptor.GetConverter(id).ConvertFrom(selectedNode.Name);
          if (id != Guid.Empty)
          {
              guidList.Add(id);
          }
      }
      catch (Exception)
      {
      }

      TreeNodeCollection treeNodeCollection = selectedNode.Nodes;
      if (treeNodeCollection != null)
      {
          foreach (TreeNode treeNode in treeNodeCollection)
          {
              handleTree_getShortcutDataIds(ref guidList, treeNode);
          }
      }
    }
    #endregion

    #region Grid View handling methods

    /// <summary>
    /// Makes the named column of the row with this id the grid's current cell and returns that
    /// row's index, or -1 when the id is empty, the column is unknown or no row has the id. The
    /// index is returned even if moving the current cell fails.
    /// </summary>
    public int handleGrid_selectCell(Guid guid, string cellName)
    {
      int iRow = -1;
      if (guid == Guid.Empty || m_pGridView == null || cellName == null)
        return iRow;

      if (!m_pGridView.Columns.Contains(cellName))
        return iRow;

      DataGridViewRow row = handleGrid_findRow(guid);
      if (row != null)
      {
        iRow = row.Index;
        if (row.Cells[cellName] != null && row.Cells[cellName] != m_pGridView.CurrentCell)
        {
          // setting the current cell will throw an exception when the grid goes out of sync
          // eat it up so that the call to find text continues to look for furthur ShortcutData
          try
          {
            m_pGridView.CurrentCell = row.Cells[cellName];
          }
          catch (Exception)
          {
          }
        }
      }

      return iRow;
    }

    /// <summary>
    /// Find-next entry point: searches onward from the current cell, then selects the hit. Returns
    /// whether a match was found.
    /// </summary>
    public bool handleGrid_findReplaceCell(string findString, bool bEditableCellOnly)
    {
      bool bRet = false;
      if (m_pGridView == null)
        return bRet;

      Guid currentId = Guid.Empty;
      string currentCell = null;
      if (m_pGridView.CurrentCell != null)
      {
        XmlDataGridViewRow row = m_pGridView.CurrentCell.OwningRow as XmlDataGridViewRow;
        DataGridViewColumn col = m_pGridView.CurrentCell.OwningColumn;
        if (row != null)
          currentId = row.Id;
        if (col != null)
          currentCell = col.Name;

        // An id without a column, or a column without an id, is turned into a search from the top
        // of the grid.
        if (currentId == Guid.Empty)
          currentCell = null;
        if (currentCell == null)
          currentId = Guid.Empty;
      }

      // if current row selection fails, find the next ShortcutData that contains the search string
      Guid nextId = Guid.Empty;
      string nextCell = null;
      bRet = handleGrid_findCell(findString, currentId, currentCell, out nextId, out nextCell, bEditableCellOnly);
      // Retry from the top only when a real starting point was used and the root, the node with no
      // parent, is selected; e.g. searching past the last match with the root selected returns to
      // the first match from row 0.
      if (currentId != Guid.Empty && bRet == false && m_pTreeView.SelectedNode != null
        && m_pTreeView.SelectedNode.Parent == null)
      {
        bRet = handleGrid_findCell(findString, Guid.Empty, null, out nextId, out nextCell, bEditableCellOnly);
      }

      // A match that handleGrid_selectCell cannot locate (-1) is reported as ArgumentException
      // rather than false.
      if (bRet && handleGrid_selectCell(nextId, nextCell) < 0)
      {
        throw new ArgumentException("Invalid input");
      }

      return bRet;
    }

    /// <summary>
    /// Finds the first cell after (currentId, currentCell) whose text contains findString, ignoring
    /// case, and reports its row id and column name. Order: the text of the cell being edited after
    /// its selection, then the remaining columns of the starting row, then every column of each
    /// later row. Hidden columns are skipped, and read-only ones when bEditableCellOnly is set.
    /// Rows before the starting row are not searched. Returns false for a null grid or search
    /// string, or when nothing matches.
    /// </summary>
    public bool handleGrid_findCell(string findString, Guid currentId, string currentCell,
      out Guid nextId, out string nextCell, bool bEditableCellOnly)
    {
      bool bRet = false;
      nextId = Guid.Empty;
      nextCell = null;

      if (m_pGridView == null || findString == null)
        return bRet;

      #region find the next ShortcutData that contains the search string

      // start in the current cell, find all instances of the search string in the current cell,
      // followed by other cells in the current row.
      // followed by all instances of the search string in remaining rows.
      // set the ret to true; so the caller can reset the current cell/row

      // get current cell column index
      int iColCurrCell = -1;
      // Example: current column "path" at index 2 gives 2, so the row scan starts at column 3;
      // with no current column it is -1 and starts at column 0.
      if (currentCell != null && m_pGridView.Columns.Contains(currentCell))
      {
        iColCurrCell = m_pGridView.Columns[currentCell].Index;
      }

      // get current row Index
      int iRowCurrCell = 0;
      // An empty or unknown id leaves iRowCurrCell at 0, so the scan covers the whole grid.
      XmlDataGridViewRow row = handleGrid_findRow(currentId) as XmlDataGridViewRow;
      if (row != null)
      {
        iRowCurrCell = row.Index;
      }

      // if current cell in edit mode, look for the edit text in the cell.
      if (m_pGridView.CurrentCell != null && m_pGridView.IsCurrentCellInEditMode && m_pGridView.EditingControl != null)
      {
        DataGridViewTextBoxEditingControl editingTextCell = m_pGridView.EditingControl as DataGridViewTextBoxEditingControl;
        DataGridViewComboBoxEditingControl editingComboCell = m_pGridView.EditingControl as DataGridViewComboBoxEditingControl;

        // Searching from the end of the selection moves past the text already found; e.g. in
        // "abcabc" with the first "abc" selected, IndexOf starts at 3 and finds the second copy.
        int selectionStart = 0;
        if (editingTextCell != null)
          selectionStart = editingTextCell.SelectionStart + editingTextCell.SelectionLength;
        if (editingComboCell != null)
          selectionStart = editingComboCell.SelectionStart + editingComboCell.SelectionLength;

        if (m_pGridView.EditingControl.Text.IndexOf(findString, selectionStart, StringComparison.OrdinalIgnoreCase) >= 0)
        {
          nextId = currentId;
          nextCell = currentCell;
          bRet = true;
        }

        // ignore combo cells that are not drop down
        if (editingComboCell != null && editingComboCell.DropDownStyle != ComboBoxStyle.DropDown)
        {
          bRet = false;
        }
      }

      // look for the next instances of the search string
      for (int iRow = iRowCurrCell; bRet == false && iRow < m_pGridView.Rows.Count; iRow++)
      {
        // find the current cell and all other instances of search string in the current row
        row = m_pGridView.Rows[iRow] as XmlDataGridViewRow;
        // Only the starting row begins after the current column; iColCurrCell is reset to -1 after
        // each row, so later rows start at column 0.
        for (int col = iColCurrCell + 1; col < m_pGridView.Columns.Count; col++)
        {
          if (bEditableCellOnly && m_pGridView.Columns[col].ReadOnly == true)
            continue;

          if (!m_pGridView.Columns[col].Visible)
            continue;

          DataGridViewCell cell = row.Cells[col];
          if (cell != null)
          {
            // Only string values are compared. ToLower on both sides matches case-insensitively
            // under the current culture, unlike the ordinal test used for the editing text.
            string cellString = cell.Value as string;
            if (cellString != null && cellString.ToLower().Contains(findString.ToLower()))
            {
              nextId = row.Id;
              nextCell = m_pGridView.Columns[col].Name;
              bRet = true;
              break;
            }
          }
        }

        // look from the first column
        iColCurrCell = -1;
      }

      #endregion

      return bRet;
    }

    /// <summary>
    /// Replaces all grid rows with one row per id in guidList, in list order. Returns false when
    /// the grid or list is null, or when an id gives no row or a row whose cell count differs from
    /// the column count; those ids are left out and the others still added.
    /// </summary>
    private bool handleGrid_prepareGrid(IList<Guid> guidList)
    {
      bool bRet = false;
      if (m_pGridView == null || guidList == null)
        return bRet;

      // pending changes may break things...so roll 'em back
      if (m_pGridView.IsCurrentCellInEditMode)
      {
        // CancelEdit drops the pending value and EndEdit leaves edit mode, so the unfinished edit
        // is not written into a row about to be removed.
        m_pGridView.CancelEdit();
        m_pGridView.EndEdit();
      }

      // just in case rows are visible, any events will be invalid after this point
      foreach (DataGridViewRow row in m_pGridView.Rows)
      {
        row.Dispose();
      }

      // clear the rows
      m_pGridView.Rows.Clear();

      bRet = true;
      foreach (Guid guid in guidList)
      {
        // create a new row with the shortcutData id for each row
        DataGridViewRow row = handleGrid_prepareRow(guid);

        // all cells must be non zero to be added to the grid
        if (row != null && row.Cells.Count == m_pGridView.Columns.Count)
        {
          // An exception from Rows.Add is swallowed; that id simply gets no row and the result is
          // unchanged.
          try
          {
            m_pGridView.Rows.Add(row);
          }
          catch (Exception)
          {
          }
        }
        else
        {
          bRet = false;
        }
      }

      return bRet;
    }

    /// <summary>
    /// Builds a detached XmlDataGridViewRow tagged with the id, with one cell per grid column in
    /// column order from handleGrid_prepareCell. Returns null for an empty id, an unknown shortcut,
    /// or when every cell value is null because no column's mapping produced a value. A column
    /// whose cell could not be made is skipped, which makes the count check in
    /// handleGrid_prepareGrid reject the row.
    /// </summary>
    private DataGridViewRow handleGrid_prepareRow(Guid guid)
    {
      if (guid == Guid.Empty)
        return null;

      DBShortcutData shortcutData = m_pDbManager.getShortcutData(guid);
      if (shortcutData == null)
        return null;

      XmlDataGridViewRow row = new XmlDataGridViewRow(guid);

      if (row != null)
      {
        foreach (DataGridViewColumn column in m_pGridView.Columns)
        {
          if (column != null)
          {
            DataGridViewCell pCell = handleGrid_prepareCell(shortcutData, column.Name);
            if (pCell != null)
            {
              row.Cells.Add(pCell);
            }
          }
        }
      }

      // empty row due to missing mapping
      bool bEmpty = true;
      foreach (DataGridViewCell cell in row.Cells)
      {
        if (cell.Value != null)
        {
          bEmpty = false;
          break;
        }
      }
      if (bEmpty)
        row = null;

      return row;
    }

    /// <summary>
    /// Clones the column's CellTemplate so the new cell has the column's cell type and settings,
    /// then sets Value from the mapping registered under the column name. Returns null if the data
    /// or name is null, the column is missing or the clone is not a cell; without a mapping the
    /// cell keeps a null value.
    /// </summary>
    private DataGridViewCell handleGrid_prepareCell(DBShortcutData shortcutData, string columnName)
    {
      DataGridViewCell cell = null;
      if (shortcutData == null || columnName == null)
        return cell;

      if (!m_pGridView.Columns.Contains(columnName))
        return cell;

      cell = m_pGridView.Columns[columnName].CellTemplate.Clone() as DataGridViewCell;
      if (cell == null)
        return cell;

      // find the field mapping, if non the cell value is null and DgvCell Not added to the grid
      IUiComponentDbFieldMapping mapping = null;
      if (UiComponetDBMapping.getUiComponentDBMapping() != null)
      {
        mapping = UiComponetDBMapping.getUiComponentDBMapping().getMappingByName(columnName);
      }

      if (mapping != null)
      {
        string value = mapping.getUiComponentValue(shortcutData);
        if (value != null)
        {
          DataGridViewComboBoxCell comboCell = cell as DataGridViewComboBoxCell;
          // A combo cell can only show a value that is among its Items, so a missing value is
          // inserted first; e.g. "Old" absent from the template list becomes item 0.
          if (comboCell != null && comboCell.Items.IndexOf(value) < 0)
          {
            // add the missing value to the list
            comboCell.Items.Insert(0, value);
          }
        }

        // An exception from setting Value is swallowed and the cell keeps its cloned value, which
        // can leave the whole row counted as empty.
        try
        {
          cell.Value = value;
        }
        catch (Exception)
        {
        }
      }

      return cell;
    } 

    /// <summary>
    /// Copies the column template's current item list into that column's combo cell in every row,
    /// keeping each row's value by putting it first when the new list lacks it. Selected cells are
    /// left alone. Returns true only for a combo column where every row has a combo cell there;
    /// with no rows that is true.
    /// </summary>
    public bool handleGrid_udpateEditComboBoxCell(string columnName)
    {
      bool bRet = false;
      if (m_pGridView == null)
        return bRet;

      if (columnName == null || !m_pGridView.Columns.Contains(columnName))
        return bRet;

      if (m_pGridView.Columns[columnName] != null)
      {
        DataGridViewComboBoxCell templateCell = m_pGridView.Columns[columnName].CellTemplate as DataGridViewComboBoxCell;
        if (templateCell != null)
        {
          bRet = true;
          foreach (DataGridViewRow row in m_pGridView.Rows)
          {
            DataGridViewComboBoxCell editComboBoxCell = row.Cells[columnName] as DataGridViewComboBoxCell;
            bRet &= (editComboBoxCell != null);
            if (editComboBoxCell != null && editComboBoxCell.Selected == false)
            {
              string rowCellValue = editComboBoxCell.Value as string;

              // Value is cleared before the list is swapped and restored afterwards, so the cell
              // holds no value while its items are replaced.
              editComboBoxCell.Value = null;
              editComboBoxCell.Items.Clear();
              editComboBoxCell.Items.AddRange(templateCell.Items);

              // if there in no new string to the list
              if (rowCellValue != null && templateCell.Items.IndexOf(rowCellValue) < 0)
                editComboBoxCell.Items.Insert(0, rowCellValue);
              
              editComboBoxCell.Value = rowCellValue;
            }
          }
        }
      }

      return bRet;
    }

    /// <summary>
    /// Linear search for the XmlDataGridViewRow whose Id matches; returns null for an empty id, a
    /// null grid or no match, and passes over rows of other types.
    /// </summary>
    private DataGridViewRow handleGrid_findRow(Guid shortcutId)
    {
      DataGridViewRow ret = null;
      
      if (shortcutId == Guid.Empty || m_pGridView == null)
        return ret;

      foreach (DataGridViewRow row in m_pGridView.Rows)
      {
        XmlDataGridViewRow xmlRow = row as XmlDataGridViewRow;
        if (xmlRow != null && xmlRow.Id == shortcutId)
        {
          ret = row;
          break;
        }
      }

      return ret;
    }

    /// <summary>
    /// Re-reads the shortcut from the manager and writes the mapping's value into the cell of that
    /// row under the mapping's column. Nothing changes when the row is not shown, the new value is
    /// null or empty, or it equals the displayed text. For combo columns the cell's list is rebuilt
    /// from the template, with the new value put first if absent, as in handleGrid_prepareCell.
    /// </summary>
    private void handleGrid_updateGrid(Guid shortcutId, IUiComponentDbFieldMapping mapping)
    {
      if (m_pDbManager == null || m_pGridView == null || shortcutId == Guid.Empty || 
        mapping == null || m_pGridView.Columns.Count == 0 ||
        m_pGridView.Columns[mapping.getUiComponentName()] == null)
        return;
      
      // find the view row
      DataGridViewRow viewRow = this.handleGrid_findRow(shortcutId);
      if (viewRow != null && viewRow.Cells[m_pGridView.Columns[mapping.getUiComponentName()].Index] != null)
      {
        // get the view cell 
        DataGridViewCell viewCell = viewRow.Cells[m_pGridView.Columns[mapping.getUiComponentName()].Index];
        string currentValue = viewCell.Value as string;
        string value = null;
        XmlDataGridViewRow xmlRow = viewRow as XmlDataGridViewRow;
        if (xmlRow != null)
        {
          DBShortcutData shortcutData = m_pDbManager.getShortcutData(xmlRow.Id);
          if (shortcutData != null)
          {
            // if the value is different
            value = mapping.getUiComponentValue(shortcutData);
            if (!string.IsNullOrEmpty(value) && !value.Equals(currentValue))
            {
              // get the template cell 
              DataGridViewComboBoxCell templateCell = m_pGridView.Columns[mapping.getUiComponentName()].CellTemplate as DataGridViewComboBoxCell;
              DataGridViewComboBoxCell comboCell = viewCell as DataGridViewComboBoxCell;
              if (comboCell != null && templateCell != null)
              {
                comboCell.Value = null;
                comboCell.Items.Clear();
                comboCell.Items.AddRange(templateCell.Items);

                // if there in no new string to the list
                if (templateCell.Items.IndexOf(value) < 0)
                  comboCell.Items.Insert(0, value);
              }
              viewCell.Value = value;
            }
          }
        }
      }
    }
    #endregion

    #region Handle Events

    /// <summary>
    /// Ignores events from any other TreeView, then lists in the grid every shortcut under the
    /// selected node: the root shows all of them, a category its type, a shortcut node one row.
    /// </summary>
    public void handleTreeEvent(object sender, TreeViewEventArgs e)
    {
      TreeView treeView = sender as TreeView;
      if (treeView == null || treeView != m_pTreeView)
        return;

      TreeNode selectedNode = e.Node;
      if (selectedNode == null)
        return;

      IList<Guid> guidList = new List<Guid>();
      handleTree_getShortcutDataIds(ref guidList, selectedNode);
      handleGrid_prepareGrid(guidList);
    }

    /// <summary>
    /// Handles only EditFieldEventArgs with an id and a mapping. A mapping whose UI name is
    /// "objectname" also refreshes the tree caption through handleTree_updateTreeNode; every such
    /// edit then refreshes the grid cell.
    /// </summary>
    public void handleEditEvent(object sender, EventArgs e)
    {
      EditFieldEventArgs fieldEventArgs = e as EditFieldEventArgs;
      if (fieldEventArgs != null && fieldEventArgs.ShortcutId != Guid.Empty && fieldEventArgs.Mapping != null)
      {
        Guid shortcutId = fieldEventArgs.ShortcutId;
        if (fieldEventArgs.Mapping.getUiComponentName().Equals("objectname") && shortcutId != Guid.Empty)
        {
          this.handleTree_updateTreeNode(shortcutId);
        }
        handleGrid_updateGrid(shortcutId, fieldEventArgs.Mapping);
      }
    }
    #endregion

    #region FileManager event handler

    /// <summary>
    /// Expects a FileManager sender with FileEventArgs; reloads the tree, and through it the grid,
    /// for the manager's current working folder and the event's file names. Other sender or
    /// argument types are ignored.
    /// </summary>
    public void handleWFSetEvent(object sender, EventArgs e)
    {
      FileManager fileManager = sender as FileManager;
      FileEventArgs fileEventArgs = e as FileEventArgs;
      if (fileManager != null && fileEventArgs != null)
      {
        // happens when the folder or files in file manager is changed 
        string wf = fileManager.WorkingFolder;
        this.handleTree_updateWorkingFolder(wf, fileEventArgs.FileNames);
      }
    }
    #endregion
  }
}
