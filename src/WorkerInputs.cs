/*
 * Bundles an AutoResetEvent with a folder name so the two travel as one object; both are set once
 * in the constructor and exposed only through read-only properties.
 */
using System.Threading;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    public class WorkerInputs
    {
        private AutoResetEvent m_autoResetEvent;
        private string m_strFolderName;

        public WorkerInputs(AutoResetEvent autoEvent, string strName)
        {
            m_autoResetEvent = autoEvent;
            m_strFolderName = strName;
        }

        public AutoResetEvent AutoEvent
        {
            get
            {
                return m_autoResetEvent;
            }
        }

        public string Folder
        {
            get
            {
                return m_strFolderName;
            }
        }
    }
}
