/*
 * Combo box cell with a flag recording whether a navigation key was pressed; other code must set
 * and read it.
 */
using System.Windows.Forms;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    public class XmlDataGridViewComboBoxCell : DataGridViewComboBoxCell
    {
        private bool m_NavigationKeyPressed = false;
        public bool NavigationKeyPressed
        {
            get
            {
                return m_NavigationKeyPressed;
            }
            set
            {
                m_NavigationKeyPressed = value;
            }
        }
    }

}
