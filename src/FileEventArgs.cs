using System;
using System.Collections.Generic;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// File operation event args.
    /// </summary>
    public class FileEventArgs : EventArgs
    {
        /// <summary>
        /// Custom ctor.
        /// </summary>
        /// <param name="fileNames"></param>
        /// <param name="bCancel"></param>
        public FileEventArgs(IList<string> fileNames, bool bCancel)
        {
            m_fileNames = fileNames;
            // The list is kept as passed, not copied. CancelFlag is settable so a handler can veto
            // the file operation.
            m_bFlag = bCancel;
        }

        /// <summary>
        /// Expose file to operated.
        /// </summary>
        public IList<string>FileNames
        {
            get { return m_fileNames; }
        }

        /// <summary>
        /// Cancelation.
        /// </summary>
        public bool CancelFlag
        {
            get { return m_bFlag; }
            set { m_bFlag = value; }
        }

        private IList<string> m_fileNames;
        private bool m_bFlag;
    }
}
