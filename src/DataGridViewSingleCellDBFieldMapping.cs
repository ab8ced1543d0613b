namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// Maps a grid cell to one stored string field, as the object name column does.
    /// </summary>
    public class DataGridViewSingleCellDBFieldMapping : IUiComponentDbFieldMapping
    {
        private string m_strFieldName;
        private string m_strColumnName;

        public DataGridViewSingleCellDBFieldMapping(string columnName, string fieldName)
        {
            m_strFieldName = fieldName;
            m_strColumnName = columnName;
        }

        public string getUiComponentValue(DBShortcutData shortcutData)
        {
            string strColumnValue = null;
            if (string.IsNullOrEmpty(m_strFieldName) || shortcutData == null)
            {
                return strColumnValue;
            }

            DBField dbField = shortcutData.getField(m_strFieldName);
            if (dbField != null)
            {
                strColumnValue = dbField.FieldValue;
            }

            return strColumnValue;
        }

        /// <summary>
        /// During undo validation is skipped so a previous value is always restored; the value is
        /// trimmed before it is stored.
        /// </summary>
        public bool setUiComponentValue(DBShortcutData shortcutData, string componentValue, bool bIsUndo)
        {
            bool bRetVal = false;
            if (string.IsNullOrEmpty(m_strFieldName) || shortcutData == null ||
                (!bIsUndo && false == validateUiComponentValue(componentValue, shortcutData)))
            {
                return bRetVal;
            }

            DBField dbField = new DBField(m_strFieldName, componentValue.Trim());
            // setField signals failure with -1, so any other result counts as success.
            bRetVal = (-1 != shortcutData.setField(dbField, bIsUndo));

            return bRetVal;
        }

        /// <summary>
        /// Any value that is not empty or white space is accepted.
        /// </summary>
        public bool validateUiComponentValue(string componentValue, DBShortcutData shortcutData)
        {
            return !string.IsNullOrEmpty(componentValue) && !string.IsNullOrEmpty(componentValue.Trim()) &&
                   shortcutData != null;
        }

        public string getUiComponentName()
        {
            return m_strColumnName;
        }
    }
}
