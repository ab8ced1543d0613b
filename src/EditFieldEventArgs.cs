using System;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// Class definition for Edit UI components called by edit command.
    /// </summary>
    internal class EditFieldEventArgs : EventArgs
    {
        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="shortcutId"></param>
        /// <param name="mapping"></param>
        public EditFieldEventArgs(Guid shortcutId, IUiComponentDbFieldMapping mapping)
        {
            // The id identifies the edited shortcut and the mapping the edited field; an unset id
            // stays Guid.Empty.
            m_shortcutId = shortcutId;
            m_mapping = mapping;
        }

        /// <summary>
        /// Expose variables.
        /// </summary>
        public IUiComponentDbFieldMapping Mapping
        {
            get { return m_mapping; }
        }

        public Guid ShortcutId
        {
            get { return m_shortcutId; }
        }

        private IUiComponentDbFieldMapping m_mapping;
        private Guid m_shortcutId = Guid.Empty;
    }
}
