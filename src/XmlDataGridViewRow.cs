/*
 * Grid row tied to a Guid given at construction; the Id can be read but not changed later.
 */
using System.Windows.Forms;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    using System;

    public class XmlDataGridViewRow : DataGridViewRow
    {
        private Guid m_id = Guid.Empty;

        public XmlDataGridViewRow(Guid id)
        {
            m_id = id;
        }

        public Guid Id
        {
            get
            {
                return m_id;
            }
        }
    }
}
