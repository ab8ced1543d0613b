using System.Collections.Generic;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// BatchCommand class.  Encapsulate a batch of edit commands to be joined into a single command.
    /// </summary>
    internal class BatchEditCommand : EditCommand
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="scDataList">shortcut datas to be edited.</param>
        /// <param name="mappingList">mapping between components and fields.</param>
        /// <param name="strFind">string to be found.</param>
        /// <param name="strReplace">string to be replaced.</param>
        public BatchEditCommand(IList<DBShortcutData> scDataList,
                             IList<IUiComponentDbFieldMapping> mappingList,
                             string strFind, string strReplace)
        {
            // The list must exist before init runs, because a null list makes every step return
            // early with no commands.
            m_listofEditCommand = new List<EditCommand>();
            init(scDataList, mappingList, strFind, strReplace);
        }

        /// <summary>
        /// expose property
        /// </summary>
        public int DataShortcutsFound
        {
            get { return m_nShortcutsFound; }
        }

        /// <summary>
        /// expose property
        /// </summary>
        public int FieldsModified
        {
            get 
            {
                if (m_listofEditCommand != null)
                {
                    return m_listofEditCommand.Count; 
                }
                // Counts queued field commands, one per changed field rather than per shortcut; -1
                // appears only if the list is null.
                return -1;
            }
        }

        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="scDataList"></param>
        /// <param name="mappingList"></param>
        /// <param name="strFind"></param>
        /// <param name="strReplace"></param>
        private void init(IList<DBShortcutData> scDataList,
                             IList<IUiComponentDbFieldMapping> mappingList,
                             string strFind, string strReplace)
        {
            // Reset to empty.
            if ((m_listofEditCommand != null) && (m_listofEditCommand.Count > 0))
            {
                m_listofEditCommand.Clear();
            }

            // Builds the child commands and returns the shortcuts that matched, or null when the
            // input was rejected.
            IList<DBShortcutData> pDataShortcutsOccured = constructSingleCommand(scDataList, 
                                                                                mappingList, 
                                                                                strFind, 
                                                                                strReplace);
            // -1 marks rejected input (null or empty lists, empty find string), while 0 means the
            // search ran and nothing matched.
            m_nShortcutsFound = (pDataShortcutsOccured == null) ? -1 : pDataShortcutsOccured.Count;
        }

        /// <summary>
        /// Construct/add command for each field that string occured. 
        /// Construct/add command for each shortcut that string occured.
        /// </summary>
        /// <param name="scDataList"></param>
        /// <param name="mappingList"></param>
        /// <param name="strFind"></param>
        /// <param name="strReplace"></param>
        /// <returns> List of DataShortcuts that found the targeted string </returns>
        private IList<DBShortcutData> constructSingleCommand(IList<DBShortcutData> scDataList, 
                                                            IList<IUiComponentDbFieldMapping> mappingList, 
                                                                string strFind, string strReplace)
        {

            IList<DBShortcutData> pOccurDataShortcuts = null;

            // Validate input.
            if ( (scDataList == null) || (scDataList.Count == 0) || 
                 (mappingList == null) || (mappingList.Count == 0) ||
                 string.IsNullOrEmpty(strFind) || (m_listofEditCommand == null))
            {
                return pOccurDataShortcuts;
            }

            // Allocate memory for occured shortcuts.
            pOccurDataShortcuts = new List<DBShortcutData>();

            foreach (DBShortcutData dbData in scDataList)
            {
                if (dbData == null)
                {
                    // Null entries come from unknown ids in DBManager.getShortcutDataList and are
                    // skipped.
                    continue;
                }

                bool bShortcutOccured = false;
                
                foreach (IUiComponentDbFieldMapping mp in mappingList)
                {
                    // Go through the list of mapping.
                    string pUiValue= mp.getUiComponentValue(dbData);
                    if (string.IsNullOrEmpty(pUiValue))
                    {
                        continue;
                    }
                    // The match test is case-insensitive. A shortcut counts as found even when its
                    // command is later dropped by isValid, so DataShortcutsFound can exceed the
                    // number of shortcuts actually changed.
                    if (!pUiValue.ToLower().Contains(strFind.ToLower()))
                    {
                        continue;
                    }

                    bShortcutOccured = true;

                    // Organize command for this field change.
                    EditFieldCommand editCmd = new EditFieldCommand(dbData, mp, strFind, strReplace);
                    // Add to list when found something and the new value is different.
                    if (editCmd.isValid())
                    {
                        // Save it for batch processing.
                        appendCommand(editCmd);
                    }
                }//end foreach

                // Each shortcut is added at most once, however many of its fields matched.
                if (bShortcutOccured)
                {
                    pOccurDataShortcuts.Add(dbData);
                }
            }//end foreach

            return pOccurDataShortcuts;
        }

        /// <summary>
        /// Append a edit command to my queue.
        /// </summary>
        /// <param name="pCmd"></param>
        private void appendCommand(EditCommand pCmd)
        {
            if (m_listofEditCommand != null)
            {
                m_listofEditCommand.Add(pCmd);
            }
        }

        /// <summary>
        /// Implements <c>EditCommand.execute</c>
        /// </summary>
        public void execute()
        {
            if (null == m_listofEditCommand)
            {
                return;
            }

            foreach (EditCommand editCmd in m_listofEditCommand)
            {
                if (null != editCmd)
                {
                   // Children run in list order: shortcut by shortcut, and within each shortcut in
                   // mapping order, which dependent fields rely on.
                   editCmd.execute();                    
                }
            }
        }

        /// <summary>
        /// Implements <c>EditCommand.unExecute</c>
        /// </summary>
        public void unExecute()
        {
            if (null == m_listofEditCommand)
            {
                return;
            }

            // Bottom to top.
            for (int i = m_listofEditCommand.Count - 1; i >= 0; i--)
            {
                // Walking backwards restores each field to the value captured before its own
                // command, so a field touched by a later dependent change is rolled back in the
                // right order.
                EditCommand editCmd = m_listofEditCommand[i];
                if (null != editCmd)
                {
                    editCmd.unExecute();
                }
            }
        }

        /// <summary>
        /// Implements <c>EditCommand.getDescription</c>
        /// </summary>
        /// <returns></returns>
        public string getDescription()
        {
            return null;
        }

        /// <summary>
        /// Oberserver.
        /// </summary>
        /// <param name="eventHandler"></param>
        public void setEventHandler(EditorEventHandler eventHandler)
        {
            if ((eventHandler == null) || (m_listofEditCommand == null))
            {
                return;
            }

            foreach (EditCommand pCmd in m_listofEditCommand)
            {
                // Only EditFieldCommand raises commandExecuted, so a batch fires one event per
                // changed field. The handler reaches only commands already queued, so call this
                // after construction.
                if (pCmd is EditFieldCommand)
                {
                    ((EditFieldCommand)pCmd).commandExecuted += eventHandler;
                }
            }

        }

        /// <summary>
        /// UT.
        /// </summary>
        /// <returns></returns>
        public bool isValid()
        {
            // A search that matched text but produced no acceptable change leaves the list empty
            // and is invalid; the caller then reports 0 fields.
            return ((m_listofEditCommand != null) &&
                    (m_listofEditCommand.Count > 0) &&
                    (m_nShortcutsFound != -1));
        }

        private List<EditCommand> m_listofEditCommand;
        private int m_nShortcutsFound = -1;

    }

}
