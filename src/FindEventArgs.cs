using System;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// Event args for the string to find.
    /// </summary>
    public class FindEventArgs : EventArgs
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="strToFind"></param>
        public FindEventArgs(string strToFind)
        {
            // Stored as given, possibly null or empty; replaceUiComponent returns -1 for a null or
            // empty find string.
            m_strToFind = strToFind;
        }

        /// <summary>
        /// Expose the variable.
        /// </summary>
        /// <returns></returns>
        public string FindString
        {
            get { return m_strToFind; }
        }

        private string m_strToFind;
    }
}
