using System;
using System.Collections.Generic;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// Command stack event args.
    /// </summary>
    internal class StackEventArgs : EventArgs
    {
        /// <summary>
        /// Custom ctor.
        /// </summary>
        /// <param name="undoActionNames"></param>
        /// <param name="redoActionNames"></param>
        public StackEventArgs(IList<string> undoActionNames, IList<string> redoActionNames)
        {
            // EditManager raises stackChanged with null instead of an instance of this class, so
            // handlers must not dereference the argument.
            m_undoActionNames = undoActionNames;
            m_redoActionNames = redoActionNames;
        }

        /// <summary>
        /// Expose data member.
        /// </summary>
        public IList<string> undoActionNames
        {
            get { return m_undoActionNames; }
        }

        /// <summary>
        /// Expose data member.
        /// </summary>
        public IList<string> redoActionNames
        {
            get { return m_redoActionNames; }
        }

        private IList<string> m_undoActionNames;
        private IList<string> m_redoActionNames;
    }
}
