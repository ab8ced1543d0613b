using System;
using System.Collections.Generic;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    #region EditCommandDispatcher
    /// <summary>
    /// Dispatcher for Edit Commands
    /// </summary>
    internal class EditCommandDispatcher
    {
        public EditCommandDispatcher()
        {
            m_skRedoStack = new Stack<EditCommand>();
            m_skUndoStack = new Stack<EditCommand>();
        }

        /// <summary>
        /// Dispatch the input command.
        /// </summary>
        /// <param name="newCommand">command to dispatch.</param>
        public void executeCommand(EditCommand newCommand)
        {
            if ((null == m_skUndoStack) || (null == m_skRedoStack))
            {
                return;
            }

            // Catch anything.
            try
            {
                if (null != newCommand)
                {
                    // The command is pushed before execute runs, so one that throws stays on the
                    // undo stack, and the exception is swallowed below.
                    m_skUndoStack.Push(newCommand);
                    // Any new edit discards the redo history.
                    m_skRedoStack.Clear();
                    newCommand.execute();
                }
            }
            catch (Exception)
            {
                // Custom handling. Currently nothing to do first.
            }
        }

        /// <summary>
        /// Undo a few steps.
        /// </summary>
        /// <param name="nSteps">Number of steps to Undo.</param>
        public void undo(int nSteps)
        {
            // A count outside 1 to stack size does nothing at all rather than undoing part of it.
            // The most recent command is undone first.
            if ((nSteps > 0) && (nSteps <= m_skUndoStack.Count))
            {
                while (nSteps > 0)
                {
                    EditCommand lastUndo = m_skUndoStack.Pop();
                    // The command moves to the redo stack before unExecute runs, so redo replays
                    // it in reverse order of undo.
                    m_skRedoStack.Push(lastUndo);
                    --nSteps;
                    if (null != lastUndo)
                    {
                        lastUndo.unExecute();
                    }
                }
            }
        }

        /// <summary>
        /// Redo a few steps.
        /// </summary>
        /// <param name="nSteps">Number of steps to redo.</param>
        public void redo(int nSteps)
        {
            // Same all-or-nothing range rule as undo.
            if ((nSteps > 0) && (nSteps <= m_skRedoStack.Count))
            {
                while (nSteps > 0)
                {
                    EditCommand lastRedo = m_skRedoStack.Pop();
                    m_skUndoStack.Push(lastRedo);
                    --nSteps;
                    if (null != lastRedo)
                    {
                        lastRedo.execute();
                    }
                }
            }
        }

        /// <summary>
        /// Part of design, not used.
        /// </summary>
        /// <returns></returns>
        public IList<string> getUndoStringList()
        {
            return null;
        }

        /// <summary>
        /// Part of design, not used.
        /// </summary>
        /// <returns></returns>
        public IList<string> getRedoStringList()
        {
            return null;
        }

        /// <summary>
        /// Operation depth.
        /// </summary>
        /// <returns></returns>
        public int getUndoStackCount()
        {
            if (null != m_skUndoStack)
            {
                return m_skUndoStack.Count;
            }
            return 0;
        }
        /// <summary>
        /// Operation depth.
        /// </summary>
        /// <returns></returns>
        public int getRedoStackCount()
        {
            if (null != m_skRedoStack)
            {
                return m_skRedoStack.Count;
            }
            return 0;
        }

        #region Data Members.
        private Stack<EditCommand> m_skUndoStack;
        private Stack<EditCommand> m_skRedoStack;
        #endregion
    }
    #endregion


    #region EditFieldCommand
    /// <summary>
    /// EditFieldCommand class. Encapsulate a edit operation.
    /// </summary>
    internal class EditFieldCommand : EditCommand
    {
        /// <summary>
        /// Raised after every execute and unExecute that writes the field.
        /// </summary>
        public event EditorEventHandler commandExecuted;

        /// <param name="shortcutData"></param>
        /// <param name="mapping"></param>
        /// <param name="newComponentValue"></param>
        public EditFieldCommand(DBShortcutData shortcutData, IUiComponentDbFieldMapping mapping,
                                string newComponentValue)
        {
            // Validate input.
            if ((shortcutData != null) && (mapping != null) && !string.IsNullOrEmpty(newComponentValue))
            {
                // With invalid input every member stays null, isValid returns false, and execute
                // and unExecute do nothing.
                m_mapping = mapping;
                // The old value is captured at construction, not at execute, and is what undo
                // writes back.
                m_oldComponentValue = m_mapping.getUiComponentValue(shortcutData);
                m_shortcutData = shortcutData;
                m_newComponentValue = newComponentValue;
            }
        }

        /// <param name="shortcutData"></param>
        /// <param name="mapping"></param>
        /// <param name="strFind"> string to search</param>
        /// <param name="strReplace"> string to replace </param>
        public EditFieldCommand(DBShortcutData shortcutData, IUiComponentDbFieldMapping mapping,
            string strFind, string strReplace)
        {
            // Validate input.
            if ((shortcutData != null) && (mapping != null) && !string.IsNullOrEmpty(strFind))
            {
                m_mapping = mapping;
                m_oldComponentValue = m_mapping.getUiComponentValue(shortcutData);
                m_shortcutData = shortcutData;
                // The new value is computed once here, with every occurrence of strFind replaced.
                m_newComponentValue = FindNReplace_CaseInsensitive(m_oldComponentValue, strFind, strReplace);
            }
        }

        /// <summary>
        /// Implement <c>EditCommand.execute</c>
        /// </summary>
        public void execute()
        {
            // Both values must be non-empty, so a field that started empty is never written by
            // this command.
            if ((m_mapping != null) && (m_shortcutData != null) &&
                (!string.IsNullOrEmpty(m_newComponentValue)) &&
                (!string.IsNullOrEmpty(m_oldComponentValue)))
            {
                //Now perform the change.
                m_mapping.setUiComponentValue(m_shortcutData, m_newComponentValue, false);
                
                // notify the edit event.
                if (commandExecuted != null)
                {
                    // The shortcut id and mapping let listeners refresh just the affected field.
                    EditFieldEventArgs arg = new EditFieldEventArgs(m_shortcutData.id,m_mapping);
                    commandExecuted(this, arg);
                }
            }
        }

        /// <summary>
        /// Implement <c>EditCommand.unExecute</c>
        /// </summary>
        public void unExecute()
        {
            if ((m_mapping != null) && (m_shortcutData != null) &&
                (!string.IsNullOrEmpty(m_newComponentValue)) &&
                (!string.IsNullOrEmpty(m_oldComponentValue)))
            {
                //Now perform the change.
                m_mapping.setUiComponentValue(m_shortcutData, m_oldComponentValue, true);
                
                // notify the edit event.
                if (commandExecuted != null)
                {
                    EditFieldEventArgs arg = new EditFieldEventArgs(m_shortcutData.id, m_mapping);
                    commandExecuted(this, arg);
                }
            }
        }

        /// <summary>
        /// Implement <c>EditCommand.getDescription</c>
        /// </summary>
        /// <returns></returns>
        public string getDescription()
        {
            return null;
        }

        /// <summary>
        /// Observer pattern.
        /// </summary>
        /// <param name="eventHandler"></param>
        public void setEventHandler(EditorEventHandler eventHandler)
        {
            if (eventHandler != null)
            {
                commandExecuted += eventHandler;
            }
        }

        /// <summary>
        /// Unit Test.
        /// </summary>
        /// <returns></returns>
        public bool isValid()
        {
            // Also fails when the mapping rejects the new value for this shortcut, so only
            // applicable edits get queued.
            if ((m_mapping == null) || (m_shortcutData == null) ||
                string.IsNullOrEmpty(m_oldComponentValue) || 
                string.IsNullOrEmpty(m_newComponentValue) || 
                !m_mapping.validateUiComponentValue(m_newComponentValue, m_shortcutData))
            {
                return false;    
            }
            return true;
        }


        /// <summary>
        /// Replace a given target string(case insensitive) with a given new string.
        /// The replace action is kept being performed until there is no target string in the original string.
        /// </summary>
        /// <param name="strSource">The original string to be checked.</param>
        /// <param name="strFind">The string to be found.</param>
        /// <param name="strReplace">The string to be replaced.</param>
        /// <returns> The modified string.</returns>
        private string FindNReplace_CaseInsensitive(string strSource, string strFind, string strReplace)
        {
            string strRet = null;
            if (string.IsNullOrEmpty(strSource) || string.IsNullOrEmpty(strFind))
            {
                return strRet;
            }
            // Matching is ordinal and case-insensitive. Recursing on the text after each match
            // keeps inserted text from being rescanned: "AbcABC", "abc" to "x" gives "xx", and
            // "aa", "a" to "aa" gives "aaaa". A null or empty replacement deletes matches, and
            // emptying the whole value makes the command invalid. Recursion depth equals the
            // number of matches.
            int nIndex = strSource.IndexOf(strFind, StringComparison.OrdinalIgnoreCase);
            if (nIndex < 0)
            {
                strRet = strSource;
                return strRet;
            }
            // Sbustring before found.
            strRet = strSource.Substring(0, nIndex);
            // Replacement.
            strRet += strReplace;
            // Find next.
            strRet += FindNReplace_CaseInsensitive(strSource.Substring(nIndex + strFind.Length), strFind, strReplace);
            return strRet;
        }

        private IUiComponentDbFieldMapping m_mapping;
        private DBShortcutData m_shortcutData;
        private string m_newComponentValue;
        private string m_oldComponentValue;
    }
    #endregion
}
