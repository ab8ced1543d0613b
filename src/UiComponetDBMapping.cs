using System;
using System.Collections.Generic;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// Holds one mapping per grid column, found by the column's name.
    /// </summary>
    public class UiComponetDBMapping
    {
        private static UiComponetDBMapping m_gUiComponentDBMapping = null;

        private IList<IUiComponentDbFieldMapping> m_listOfMappings;

        /// <summary>
        /// Created once on the first call.
        /// </summary>
        public static UiComponetDBMapping getUiComponentDBMapping()
        {
            if (m_gUiComponentDBMapping == null)
            {
                m_gUiComponentDBMapping = new UiComponetDBMapping();
            }
            return m_gUiComponentDBMapping;
        }

        private UiComponetDBMapping()
        {
            // Column names as in UserSettings' default column order.
            m_listOfMappings = new List<IUiComponentDbFieldMapping>();
            m_listOfMappings.Add(new DataGridViewSingleCellDBFieldMapping("type", "Object*type"));
            m_listOfMappings.Add(new DataGridViewSingleCellDBFieldMapping("objectname", "Object*name"));
            m_listOfMappings.Add(new DataGridViewDependentCellDBFieldMapping("path", "File*path", "sourcefile", false));
            m_listOfMappings.Add(new DataGridViewDependentCellDBFieldMapping("sourcefile", "File*name", "path", true));
            m_listOfMappings.Add(new DataGridViewUsetomatchCellDBFieldMapping("usetomatch", "Object*useName", "Object*useHandle"));
        }

        /// <summary>
        /// Returns null for an unknown name.
        /// </summary>
        public IUiComponentDbFieldMapping getMappingByName(string componentName)
        {
            foreach (IUiComponentDbFieldMapping mapping in m_listOfMappings)
            {
                if (string.Compare(mapping.getUiComponentName(), componentName, StringComparison.Ordinal) == 0)
                {
                    return mapping;
                }
            }
            return null;
        }
    }
}
