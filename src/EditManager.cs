using System;
using System.Collections.Generic;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// EditManager class that hold DBManager and command stack.
    /// </summary>
    internal class EditManager
    {
        /// <summary>
        /// Command stack is empty and the top of stack changed.
        /// </summary>
        public event EditorEventHandler stackChanged;

        /// <summary>
        /// A field in certain shortcut changed.
        /// </summary>
        public event EditorEventHandler fieldChanged;

        /// <param name="pDbManager"></param>
        public EditManager(DBManager pDbManager)
        {
            // The dispatcher is replaced on refresh, so its stacks live only until then.
            m_pDbManager = pDbManager;
            m_pEditCommandDispatcher = new EditCommandDispatcher();
        }

        /// <summary>
        /// Edit a field of shortcut.
        /// </summary>
        /// <param name="shortcutDataId">Id of shortcut in query.</param>
        /// <param name="componentName">UI component's name.</param>
        /// <param name="componentValue">New value of the field.</param>
        public void editUiComponent(Guid shortcutDataId, string componentName, string componentValue)
        {
            // Rejects an empty id, an empty component name or an empty new value before any
            // lookup.
            if ((m_pDbManager == null) || (m_pEditCommandDispatcher == null) || 
                (shortcutDataId.Equals(System.Guid.Empty)) || 
                string.IsNullOrEmpty(componentName) || string.IsNullOrEmpty(componentValue))
            {
                return;
            }

            try
            {

                DBShortcutData scData = m_pDbManager.getShortcutData(shortcutDataId);
                IUiComponentDbFieldMapping fdMapping =
                                        UiComponetDBMapping.getUiComponentDBMapping().getMappingByName(componentName);


                // Construct command and execute.
                EditFieldCommand pFieldCommand = new EditFieldCommand(scData, fdMapping, componentValue);
                // Commands failing isValid are never pushed, so an unknown shortcut, unknown
                // mapping or rejected value leaves the undo stack unchanged.
                if (pFieldCommand.isValid())
                {
                    // Attached before execute so the first execution already raises fieldChanged.
                    // The subscriber list is taken as it is now, so later subscribers are not
                    // reached by this command.
                    pFieldCommand.setEventHandler(fieldChanged);
                    // Push the command.
                    m_pEditCommandDispatcher.executeCommand(pFieldCommand);
                    // Refresh Undo/Redo Menu.
                    if (stackChanged != null)
                    {
                        // stackChanged always carries a null argument; listeners should query
                        // undoable and redoable instead.
                        StackEventArgs arg = null;
                        stackChanged(this, arg);
                    }
                }
            }
            catch (Exception)
            {
                // Nothing special.
            }
        }

        /// <summary>
        /// Replace the findValue with the replaceValue.
        /// </summary>
        /// <param name="listSCId"></param>
        /// <param name="findValue"></param>
        /// <param name="replaceValue"></param>
        /// <returns></returns>
        public int replaceUiComponent(IList<Guid> listSCId, string findValue, string replaceValue)
        {
            // Returns -1 for rejected input or an exception, 0 when nothing changed, otherwise the
            // number of fields changed.
            int nNumFields = -1;
            if ( (m_pDbManager == null) || (m_pEditCommandDispatcher == null) || 
                (listSCId==null) || (listSCId.Count==0) ||
                string.IsNullOrEmpty(findValue))
            {
                return nNumFields;
            }

            try
            {
                IList<DBShortcutData> scDataList = m_pDbManager.getShortcutDataList(listSCId);

                IList<IUiComponentDbFieldMapping> mappingList = getFindNReplaceMappingList();


                // Construct command and execute.
                BatchEditCommand pBatchCommand = new BatchEditCommand(scDataList, mappingList, findValue, replaceValue);
                // From here, an invalid batch reports 0 rather than -1.
                nNumFields = 0;
                if (pBatchCommand.isValid())
                {
                    pBatchCommand.setEventHandler(fieldChanged);

                    // Push the command.
                    m_pEditCommandDispatcher.executeCommand(pBatchCommand);
                    nNumFields = pBatchCommand.FieldsModified;
                    // Refresh Undo/Redo Menu.
                    if (stackChanged != null)
                    {
                        StackEventArgs arg = null;
                        stackChanged(this, arg);
                    }
                }
            }
            catch (Exception)
            {
                nNumFields = -1;
            }
            return nNumFields;
        }


        /// <summary>
        /// Get list of mapping for Find&amp;Replace.
        /// </summary>
        private IList<IUiComponentDbFieldMapping> getFindNReplaceMappingList()
        {
            // Built once on first use and reused for every later replace.
            if (m_findNreplaceMappingList == null)
            {
                // Some fields are automatically changed when another field changes
                // Field modification order in FindNReplace should follow this list

                m_findNreplaceMappingList = new List<IUiComponentDbFieldMapping>();
                // List order is the order in which fields are changed within each shortcut, and
                // both execute and undo depend on it.
                m_findNreplaceMappingList.Add(new DataGridViewSingleCellDBFieldMapping("objectname", "Object*name"));
                
                // Changing path will change sourcefile.
                m_findNreplaceMappingList.Add(new DataGridViewDependentCellDBFieldMapping("path", "File*path", "sourcefile", false));
                // Changing sourcefile will change path.
                m_findNreplaceMappingList.Add(new DataGridViewDependentCellDBFieldMapping("sourcefile", "File*name", "path", true));
                
                m_findNreplaceMappingList.Add(new DataGridViewUsetomatchCellDBFieldMapping("usetomatch", "Object*useName", "Object*useHandle"));
            }

            return m_findNreplaceMappingList;
        }


        /// <summary>
        /// Refresh edit stack after save.
        /// </summary>
        public void refresh()
        {
            // A fresh dispatcher drops both stacks, so edits made before this point can no longer
            // be undone or redone.
            m_pEditCommandDispatcher = new EditCommandDispatcher();
            
            // Refresh Undo/Redo Menu.
            if (stackChanged != null)
            {
                StackEventArgs arg = null;
                stackChanged(this, arg);
            }
        }

        /// <summary>
        /// Undo the edit from command.
        /// </summary>
        /// <param name="nSteps"></param>
        public void undoEdit(int nSteps)
        {
            if (m_pEditCommandDispatcher == null)
            {
                return;
            }
            m_pEditCommandDispatcher.undo(nSteps);

            // Refresh Undo/Redo Menu.
            if (stackChanged != null)
            {
                StackEventArgs arg = null;
                stackChanged(this, arg);
            }
        }

        /// <summary>
        /// Redo the undone.
        /// </summary>
        /// <param name="nSteps"></param>
        public void redoEdit(int nSteps)
        {
            if (m_pEditCommandDispatcher == null)
            {
                return;
            }
            m_pEditCommandDispatcher.redo(nSteps);
            // Refresh Undo/Redo Menu.
            if (stackChanged != null)
            {
                StackEventArgs arg = null;
                stackChanged(this, arg);
            }
        }

        /// <summary>
        /// Can undo/redo?
        /// </summary>
        /// <returns></returns>
        public bool undoable()
        {
            bool bUndoable = false;
            if (m_pEditCommandDispatcher == null)
            {
                return bUndoable;
            }
            // True while at least one command sits on the undo stack.
            return m_pEditCommandDispatcher.getUndoStackCount() > 0;
        }

        /// <summary>
        /// Redo?
        /// </summary>
        /// <returns></returns>
        public bool redoable()
        {
            bool bRedoable = false;
            if (m_pEditCommandDispatcher == null)
            {
                return bRedoable;
            }
            return m_pEditCommandDispatcher.getRedoStackCount() > 0;
        }

        private DBManager m_pDbManager;

        private EditCommandDispatcher m_pEditCommandDispatcher;

        private IList<IUiComponentDbFieldMapping> m_findNreplaceMappingList;
    }  
}
