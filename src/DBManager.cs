using System;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// DBManager class that holds shortcut data
    /// </summary>
    public class DBManager
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        public DBManager()
        {
            // Two indexes are kept in step: id to shortcut, and lower-cased file name to that
            // file's ids. Add and remove update both.
            m_dictShortcuts = new Dictionary<Guid, DBShortcutData>();
            m_dictFileNames = new Dictionary<string, IList<Guid>>();
        }

        /// <summary>
        /// Get a shortcut.
        /// </summary>
        /// <param name="shortcutId"></param>
        /// <returns></returns>
        public DBShortcutData getShortcutData(Guid shortcutId)
        {
            DBShortcutData dbData=null;
            if (m_dictShortcuts.ContainsKey(shortcutId))
            {
                dbData = m_dictShortcuts[shortcutId];
            }
            return dbData;
        }

        /// <summary>
        /// Add a new shortcut.
        /// </summary>
        /// <param name="newShortcut"></param>
        /// <param name="xmlFileName"></param>
        /// <returns></returns>
        public Guid addShortcutData(DBShortcutData newShortcut, string xmlFileName)
        {
            // Guid.Empty is returned for a null shortcut, a null file name, an empty id, or an id
            // already stored; a duplicate is not added to the file list again.
            Guid shorcutId = System.Guid.Empty;
            
            // validate input.
            if ((null == newShortcut) || (null == xmlFileName) || (System.Guid.Empty == newShortcut.id))
            {
                return shorcutId;
            }
            
            // File names are lower-cased, so names differing only in case share one group, and
            // every lookup must lower-case the same way.
            string tmpFileName = xmlFileName.ToLower();
            if (!m_dictShortcuts.ContainsKey(newShortcut.id))
            {
                shorcutId = newShortcut.id;
                m_dictShortcuts.Add(shorcutId, newShortcut);

                if(m_dictFileNames.ContainsKey(tmpFileName))
                {
                    // List already exists.
                    m_dictFileNames[tmpFileName].Add(shorcutId);
                }
                else
                {
                    // Create a new list.
                    IList<Guid> newShortcutList = new List<Guid>();
                    newShortcutList.Add(shorcutId);
                    m_dictFileNames.Add(tmpFileName, newShortcutList);
                }

            }
            return shorcutId;
        }

        /// <summary>
        /// Remove a doc.
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <returns></returns>
        public bool removeShortcutData(string xmlFileName)
        {
            bool bRemoved = false;

            // Validate input.
            if (null == xmlFileName)
            {
                return bRemoved;
            }
            // Removing a file drops all of its shortcuts from both maps; false means the file was
            // not known.
            string tmpFileName = xmlFileName.ToLower();
            if (m_dictFileNames.ContainsKey(tmpFileName))
            {
                //get the Guid list of the documents corresponding to tmpFileName
                IList<Guid> scGuids = m_dictFileNames[tmpFileName];
                if (scGuids != null)
                {
                    //for each shortcut in tmpFileName
                    foreach (Guid id in scGuids)
                    {
                        if (m_dictShortcuts.ContainsKey(id))
                        {
                            //set the corresponding object to Null
                            m_dictShortcuts[id]=null;
                            
                            //remove the item with the guid from ShortCutList
                            m_dictShortcuts.Remove(id);
                        }
                    }
                }

                //set the value to null in document
                m_dictFileNames[tmpFileName]=null;
                //remove the file
                m_dictFileNames.Remove(tmpFileName);

                bRemoved = true;
            }

            return bRemoved;
        }

        /// <summary>
        /// Check the guids to see whether they exits.
        /// </summary>
        /// <param name="shortcutIds"></param>
        /// <returns></returns>
        public IList<DBShortcutData> getShortcutDataList(IList<Guid> shortcutIds)
        {
            IList<DBShortcutData> dbDataList = null;
            if (null != shortcutIds)
            {
                dbDataList = new List<DBShortcutData>();
                foreach (Guid id in shortcutIds)
                {
                    // Unknown ids give null entries in the same position, so the result lines up
                    // index for index with the input ids.
                    dbDataList.Add(getShortcutData(id));
                }
            }
            return dbDataList;
        }

        /// <summary>
        /// Get list of all shortcuts.
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <param name="shortcutType"></param>
        /// <returns></returns>
        public IList<DBShortcutData> getShortcutDataList(string xmlFileName, string shortcutType = null)
        {
            IList<DBShortcutData> dbDataList=null;
            if (null != xmlFileName)
            {
                string tmpFileName = xmlFileName.ToLower();
                if (m_dictFileNames.ContainsKey(tmpFileName))
                {
                    IList<Guid> guids = m_dictFileNames[tmpFileName];
                    dbDataList = getShortcutDataList(guids);

                    // A null type skips filtering; an unknown file name returns null, not an empty
                    // list.
                    if (shortcutType != null)
                    {
                        dbDataList = filterShortcutDataList(dbDataList, shortcutType);
                    }
                }
            }
            return dbDataList;
        }

        /// <summary>
        /// Get shortcut list with certain type.
        /// This function is used when we want to retrieve shortcut list
        /// from MasterList on specified path.
        /// </summary>
        /// <param name="masterList"></param>
        /// <param name="shortcutType"></param>
        /// <returns></returns>
        private IList<DBShortcutData> filterShortcutDataList(IList<DBShortcutData> masterList, string shortcutType)
        {
            // Obviously, if nothing specified, everything passes.
            if (null == shortcutType)
            {
                return masterList;
            }

            IList<DBShortcutData> filteredDataList = null;

            if (null != masterList)
            {
                // The type test is a case-insensitive invariant-culture comparison of at most the
                // filter's length, so it acts as a prefix match: type "Surface" passes filter
                // "Surf", and an empty filter passes any non-null type.
                foreach (DBShortcutData pData in masterList)
                {
                    //if type valid.
                    if ((null != pData.Type) &&
                        string.Compare(pData.Type, 0, shortcutType, 0, shortcutType.Length, true, CultureInfo.InvariantCulture) == 0)
                    {
                        // Create if necessary.
                        if (null == filteredDataList)
                        {
                            filteredDataList = new List<DBShortcutData>();
                        }

                        // Add to list.
                        filteredDataList.Add(pData);
                    }
                }//end foreach
            }
            // Null, not an empty list, when no shortcut matches.
            return filteredDataList;
        }

        #region Data Member
        /// <summary>
        /// Map between Id and DBShortcutData.
        /// </summary>
        protected Dictionary<Guid, DBShortcutData> m_dictShortcuts;

        /// <summary>
        /// Map between file name and shortcut list.
        /// </summary>
        protected Dictionary<string, IList<Guid>> m_dictFileNames;
        #endregion
    }
}
