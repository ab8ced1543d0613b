using System;
using System.Collections.Generic;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// One shortcut: a type, a list of uniquely named fields, an id fixed at construction, and a
    /// counter of unsaved edits.
    /// </summary>
    public class DBShortcutData
    {

        /// <summary>
        /// Get shortcut type.
        /// </summary>
        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        #region Constructor and static methods.
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="ownerDB">shortcut manager.</param>
        /// <param name="xmlFileName">file to create the shortcut.</param>
        /// <returns> newly created shortcut.</returns>
        public static DBShortcutData createShortcutData(DBManager ownerDB, string xmlFileName)
        {
            // The protected constructor forces creation through here, which also registers the new
            // shortcut with the manager under the file name; null if either argument is null.
            DBShortcutData scData=null;
            // Validate input.
            if ( (ownerDB != null) && (xmlFileName != null))
            {
                scData = new DBShortcutData();
                ownerDB.addShortcutData(scData, xmlFileName);
            }
            return scData;
        }

        /// <summary>
        /// Cstor.
        /// </summary>
        protected DBShortcutData()
        {
            m_listOfFields = new List<DBField>();
            m_id = System.Guid.NewGuid();
        }
        #endregion


        /// <summary>
        /// Get list of shortcut fields.
        /// </summary>
        public IList<DBField> getFieldList(IList<string> fieldNameList)
        {
            // Result lines up with the requested names, with null for a missing name. Unlike
            // getField, these are the stored instances, not copies.
            IList<DBField> dbfields = null;
            if (null!=fieldNameList)
            {
                dbfields = new List<DBField>();
                foreach (string fieldName in fieldNameList)
                {
                    int nIdx = findDBFieldIndex(fieldName);
                    if (nIdx >= 0)
                    {
                        dbfields.Add(m_listOfFields[nIdx]);
                    }
                    else
                    {
                        // Align item with the index.
                        dbfields.Add(null);
                    }
                }
            }
            return dbfields;
        }

        /// <summary>
        /// Get all the fields defined.
        /// </summary>
        /// <returns></returns>
        public IList<DBField> getAllFields()
        {
            return m_listOfFields;
        }

        /// <summary>
        /// Get index of the field with certain name.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        private int findDBFieldIndex(string fieldName)
        {
            int nIndex = -1;

            if (m_listOfFields != null)
            {
                nIndex = m_listOfFields.FindIndex(delegate(DBField localField)
                {
                    // Names match exactly and case-sensitively; addField keeps names unique, so
                    // the first hit is the only one.
                    return localField.FieldName == fieldName;
                });
            }
            return nIndex;
        }


        /// <summary>
        /// Verifies whether the shortcut contains the field.
        /// </summary>
        /// <param name="checkField">Specified field in the verification.</param>
        /// <returns>true if the shortcut contains the field.</returns>
        public bool containField(DBField checkField)
        {
            bool bHas = false;
            if (null != checkField)
            {
                int nIndex = findDBFieldIndex(checkField.FieldName);
                if (nIndex >= 0)
                {
                    // True only when a field of the same name holds an equal value string.
                    bHas = (m_listOfFields[nIndex].FieldValue == checkField.FieldValue);
                }
            }
            return bHas;
        }

        /// <summary>
        /// Get a field with certain name.
        /// </summary>
        /// <param name="fieldName">field name to identify the member.</param>
        /// <returns>DBField with name</returns>
        public DBField getField(string fieldName)
        {
            DBField pField = null;
            int nIdx = findDBFieldIndex(fieldName);
            if (nIdx >= 0)
            {
                // A copy is returned, so changing it has no effect until it is passed back to
                // setField.
                pField = m_listOfFields[nIdx].clone();
            }
            return pField;
        }


        /// <summary>
        /// Set the new field.
        /// </summary>
        /// <param name="newField"> the new value of the field.</param>
        /// <param name="bIsUndo"> a flag indicating whether in Undo process </param>
        /// <returns> the index at which field was set. </returns>
        public int setField(DBField newField, bool bIsUndo = false)
        {
            int nIndex = -1;
            if (null != newField)
            {
                // Only an existing field can be replaced; an unknown name returns -1 and leaves
                // the counter unchanged.
                nIndex = findDBFieldIndex(newField.FieldName);
                if ((nIndex >= 0) && (nIndex < m_listOfFields.Count))
                {
                    m_listOfFields[nIndex] = newField;
                    if (!bIsUndo)
                    {
                        // Each edit adds 1 and each undo subtracts 1, so two edits and one undo
                        // leave 1, still modified, and undoing both returns to 0.
                        ++m_iModifiedCount;
                    }
                    else
                    {
                        --m_iModifiedCount;
                    }
                }
            }
            return nIndex;               
        }

        /// <summary>
        /// Add a new field.
        /// </summary>
        /// <param name="newField">The new field to be added.</param>
        /// <returns>true if successfully added.</returns>
        public bool addField(DBField newField)
        {
            bool bSuccess = false;
            if ( (null!=newField) &&
                 (findDBFieldIndex(newField.FieldName)==-1))
            {
                // A duplicate name is rejected with false, which keeps findDBFieldIndex
                // unambiguous.
                m_listOfFields.Add(newField);
                bSuccess = true;
            }
            return bSuccess;
        }

        /// <summary>
        /// Called when save successful.
        /// </summary>
        public void resetModifiedFlag()
        {
            // After this, undoing an edit made before the reset drives the counter negative, which
            // still reads as modified.
            m_iModifiedCount = 0;
        }

        /// <summary>
        /// Check if it was changed.
        /// </summary>
        public bool modified
        {
            get { return (m_iModifiedCount != 0); }
        }

        /// <summary>
        /// Return 
        /// </summary>
        public Guid id
        {
            get{ return m_id;}
        }

        #region Data Member
        /// <summary>
        /// Shortcut type.
        /// </summary>
        protected string m_type;

        /// <summary>
        /// The list of fields in the shortcut.
        /// </summary>
        protected List<DBField> m_listOfFields;


        /// <summary>
        /// Modified count ( +/- 1 at a time)
        /// </summary>
        protected int m_iModifiedCount=0;

        /// <summary>
        /// ID assigned to identify myself.
        /// </summary>
        private Guid m_id = System.Guid.Empty;
        #endregion
    }
}
