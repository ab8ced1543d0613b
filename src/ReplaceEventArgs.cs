using System;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// Event args for the string to replace.
    /// </summary>
    public class ReplaceEventArgs : EventArgs
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="strToFind"></param>
        /// <param name="strToReplace"></param>
        /// <param name="bForAll"></param>
        public ReplaceEventArgs(string strToFind, string strToReplace, bool bForAll)
        {
            m_strToFind = strToFind;
            m_strToReplace = strToReplace;
            // The replace string may be null or empty, in which case matches are deleted.
            // ReplaceAll is only carried here and has no effect inside this class.
            m_bReplaceAll = bForAll;
        }

        /// <summary>
        /// Expose the variable.
        /// </summary>
        /// <returns></returns>
        public string FindString
        {
            get { return m_strToFind; }
        }

        /// <summary>
        /// Expose the variable.
        /// </summary>
        /// <returns></returns>
        public string ReplaceString
        {
            get { return m_strToReplace; }
        }

        /// <summary>
        /// Expose the variable.
        /// </summary>
        /// <returns></returns>
        public bool ReplaceAll
        {
            get { return m_bReplaceAll; }
        }

        private bool m_bReplaceAll;
        private string m_strToFind;
        private string m_strToReplace;
    }
}
