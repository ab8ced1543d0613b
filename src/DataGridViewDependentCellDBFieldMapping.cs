/*
 * Links one data grid column to one named field of a DBShortcutData record, reading the raw field
 * value for display and writing the trimmed cell text back. A value is accepted only after it is
 * joined with the current value of another column, found by name in the shared UiComponetDBMapping
 * registry, and the joined location is found to exist through FileManager.FileInfoWithSysVar.
 * Columns named "path" or "sourcefile" also face extra rules on slashes and spaces. Validation
 * runs before writes, except during undo.
 */
using System;
using System.Linq;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    public class DataGridViewDependentCellDBFieldMapping : IUiComponentDbFieldMapping
    {
        private string m_strFieldName;
        private string m_strColumnName;

        /// <summary>
        /// Column whose own mapping supplies the other half of the location; it is looked up by
        /// name on every validation, so its current value is used.
        /// </summary>
        private string m_strDependentColumnName;

        /// <summary>
        /// True puts the dependent column's value before this cell's value; false puts it after.
        /// </summary>
        private bool m_bPrefix;

        public DataGridViewDependentCellDBFieldMapping(string columnName, string fieldName, string
            strDependentColumn, bool bPrefix)
        {
            m_strFieldName = fieldName;
            m_strColumnName = columnName;
            m_strDependentColumnName = strDependentColumn;
            m_bPrefix = bPrefix;
        }

        public string getUiComponentValue(DBShortcutData shortcutData)
        {
            string strColumnValue = null;

            // Returns null when no field name is set, there is no record, or the record lacks the
            // field.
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

        public bool setUiComponentValue(DBShortcutData shortcutData, string componentValue, bool bIsUndo)
        {
            bool bRetVal = false;
            // When bIsUndo is true validation is skipped, so a prior value can be restored even if
            // it would now fail the checks.
            if (string.IsNullOrEmpty(m_strFieldName) || shortcutData == null || (!bIsUndo &&
                false == validateUiComponentValue(componentValue, shortcutData)))
            {
                return bRetVal;
            }

            DBField dbField = new DBField(m_strFieldName, componentValue.Trim());
            // setField returning -1 means the write failed; any other result counts as success.
            bRetVal = (-1 != shortcutData.setField(dbField, bIsUndo));

            return bRetVal;
        }

        public bool validateUiComponentValue(string componentValue, DBShortcutData shortcutData)
        {
            bool bIsValid = false;

            // Whitespace-only text is rejected, and both column names must be set before a
            // location can be built.
            if (string.IsNullOrEmpty(componentValue) || string.IsNullOrEmpty(componentValue.Trim()) ||
                string.IsNullOrEmpty(m_strColumnName) || string.IsNullOrEmpty(m_strDependentColumnName)
                || shortcutData == null)
            {
                return bIsValid;
            }

            string strLocation = componentValue;

            IUiComponentDbFieldMapping dependentMapping =
                UiComponetDBMapping.getUiComponentDBMapping().getMappingByName(m_strDependentColumnName);
            // Without a non-empty dependent value there is no location to check, so the cell is
            // invalid.
            if (dependentMapping == null || string.IsNullOrEmpty(dependentMapping.getUiComponentValue(shortcutData)))
            {
                return bIsValid;
            }

            // Example: with a dependent value of "C:\Data" and a cell value of "a.xml", prefix
            // gives "C:\Data\a.xml" and suffix gives "a.xml\C:\Data".
            if (m_bPrefix == true)
            {
                strLocation = dependentMapping.getUiComponentValue(shortcutData) + "\\" + componentValue;
            }
            else
            {
                strLocation = componentValue + "\\" + dependentMapping.getUiComponentValue(shortcutData);
            }

            if (!string.IsNullOrEmpty(strLocation))
            {
                try
                {
                    // Existence is checked on the joined location, while the checks below look
                    // only at the cell text.
                    FileManager.FileInfoWithSysVar fileInfo = new FileManager.FileInfoWithSysVar(strLocation);
                    bIsValid = fileInfo.Exists;
                    if (bIsValid)
                    {
                        if (string.Compare(m_strColumnName, "path", StringComparison.Ordinal) == 0)
                        {
                            // A path must not end in a slash, and must have no "//", mixed slash
                            // pairs, or a space beside a slash; "\\" is allowed only at index 0,
                            // so "\\server\share" passes but "C:\\dir" fails.
                            bIsValid = (componentValue[componentValue.Length - 1] != '\\') &&
                                       ((componentValue[componentValue.Length - 1] != '/') &&
                                        ((!componentValue.Contains(@"\\")) || (componentValue.LastIndexOf(@"\\", StringComparison.Ordinal) ==0)) &&
                                        ((!componentValue.Contains(@"//"))) &&
                                        ((!componentValue.Contains(@"\/"))) &&
                                        ((!componentValue.Contains(@"/\"))) &&
                                        ((!componentValue.Contains(@" \")))   &&
                                        ((!componentValue.Contains(@" /"))) &&
                                        ((!componentValue.Contains(@"\ "))) &&
                                        ((!componentValue.Contains(@"/ "))));
                        }

                        if (string.Compare(m_strColumnName, "sourcefile", StringComparison.Ordinal) == 0)
                        {
                            // A source file must be a bare name: any slash or backslash makes it
                            // invalid.
                            for (int i = 0; i < componentValue.Length; ++i)
                            {
                                if ((componentValue[i] == '\\') || (componentValue[i] == '/'))
                                {
                                    bIsValid = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                // Invalid file path. (Could throw ArgumentException, for empty or 
                // NULL-character-containing filepath on
                // which it was called.)
                catch (Exception)
                {
                    bIsValid = false;
                }
            }

            return bIsValid;
        }

        public string getUiComponentName()
        {
            return m_strColumnName;
        }
    }
}
