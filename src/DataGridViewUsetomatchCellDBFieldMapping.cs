/*
 * Shows two boolean fields of a shortcut record as one grid cell with three choices, taken from
 * resource strings: both, name only, or handle only. Reading parses both fields and picks the
 * matching string. Writing matches the cell text against the same strings and stores both flags
 * together. Validation accepts only those three strings, ignoring case.
 */
using System;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    // This class maps a DataGridView cell containing "Use To Match:" data into
    // two boolean Shortcut XML fields 
    // <useName> and <useHandle>
    public class DataGridViewUsetomatchCellDBFieldMapping : IUiComponentDbFieldMapping
    {
        /// <summary>
        /// Field names of the two booleans inside the record; both must be non-empty for reads or
        /// writes to do anything.
        /// </summary>
        private string m_strUseName;
        private string m_strUseHandle;
        private string m_strColumnName;

        public DataGridViewUsetomatchCellDBFieldMapping(string columnName, string useName, string useHandle)
        {
            m_strUseName = useName;
            m_strUseHandle = useHandle;
            m_strColumnName = columnName;
        }

        public string getUiComponentValue(DBShortcutData shortcutData)
        {
            string strColumnValue = null;
            if (string.IsNullOrEmpty(m_strUseName) || string.IsNullOrEmpty(m_strUseHandle)
                || shortcutData == null)
            {
                return strColumnValue;
            }

            // The "as" cast yields null for a missing or non-boolean field, and then the method
            // returns null.
            DBBooleanField dbUseName = shortcutData.getField(m_strUseName) as DBBooleanField;
            DBBooleanField dbUseHandle = shortcutData.getField(m_strUseHandle) as DBBooleanField;

            if (dbUseName != null && dbUseHandle != null)
            {
                bool bIsUseName = false;
                bool bIsUseHandle = false;

                try
                {
                    // bool.Parse throws on text that is not a boolean literal, so a bad stored
                    // value ends in the catch and the method returns null.
                    bIsUseName = bool.Parse(dbUseName.FieldValue);
                    bIsUseHandle = bool.Parse(dbUseHandle.FieldValue);

                    if (bIsUseName & bIsUseHandle)
                    {
                        strColumnValue = Resource.DataGridUseToMatch_Useboth;
                    }
                    else if (bIsUseName)
                    {
                        strColumnValue = Resource.DataGridUseToMatch_UseName;
                    }
                    else if (bIsUseHandle)
                    {
                        strColumnValue = Resource.DataGridUseToMatch_UseHandle;
                    }
                    else
                    {
                        // Both flags false has no choice of its own and is shown as the "use both"
                        // choice.
                        strColumnValue = Resource.DataGridUseToMatch_Useboth;
                    }
                }
                catch (Exception)
                {
                    // The value in the DBShortcutData wasn't properly set, so we return null.
                }
            }

            return strColumnValue;
        }

        /*
         Useboth       useName true     useHandle true
         UseName       useName true     useHandle false
         UseHandle     useName false    useHandle true
         */
        public bool setUiComponentValue(DBShortcutData shortcutData, string componentValue, bool bIsUndo)
        {
            bool bRetVal = false;
            // During undo validation is skipped, so any text reaches the matching below.
            if (string.IsNullOrEmpty(m_strUseName) || string.IsNullOrEmpty(m_strUseHandle) || shortcutData == null
                || (!bIsUndo && false == validateUiComponentValue(componentValue, shortcutData)))
            {
                return bRetVal;
            }

            try
            {
                bool bUseName = false, bUseHandle = false;

                if (String.Compare(componentValue, Resource.DataGridUseToMatch_Useboth, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    bUseName = true;
                    bUseHandle = true;
                }
                else if (String.Compare(componentValue, Resource.DataGridUseToMatch_UseName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    bUseName = true;
                    bUseHandle = false;
                }
                else if (String.Compare(componentValue, Resource.DataGridUseToMatch_UseHandle, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    bUseName = false;
                    bUseHandle = true;
                }

                // If no choice matched, which can only happen during undo, both flags stay false,
                // nothing is written and false is returned.
                if (bUseName | bUseHandle)
                {
                    DBField dbUseName = new DBBooleanField(m_strUseName, bUseName);
                    DBField dbUseHandle = new DBBooleanField(m_strUseHandle, bUseHandle);

                    // The && stops after a failed first write, so the handle field is left
                    // untouched when the name field cannot be set.
                    bRetVal = ((-1 != shortcutData.setField(dbUseName, bIsUndo)) && (-1 != shortcutData.setField(dbUseHandle, bIsUndo)));
                }
            }
            catch (Exception)
            {
            }

            return bRetVal;
        }

        public bool validateUiComponentValue(string componentValue, DBShortcutData shortcutData)
        {
            // shortcutData is not used; only the text is compared, ignoring case, with the three
            // choices.
            return (String.Compare(componentValue, Resource.DataGridUseToMatch_Useboth, StringComparison.OrdinalIgnoreCase) == 0
              || String.Compare(componentValue, Resource.DataGridUseToMatch_UseName, StringComparison.OrdinalIgnoreCase) == 0
              || String.Compare(componentValue, Resource.DataGridUseToMatch_UseHandle, StringComparison.OrdinalIgnoreCase) == 0);
        }

		public string getUiComponentName()
		{
			return m_strColumnName;
		}
    }
}
