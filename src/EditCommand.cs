namespace Autodesk.Civil3D.ExternalXMLEditor
{
  /// <summary>
  /// Edit commands are all derived from this Abstract Class.  
  /// 
  /// execute() - is used to execute this command  
  /// unexecute() - is used to roll back this command 
  /// getDescription() - simple description used to debug purposes
  /// isValid() - can be used to check if the values stored in an command is valid.
  ///             IMPORTANT: this should be used to check if the stored values are valid
  ///             this is only used for debugging purposes. and is not required.
  /// setEventHandler() - sets an external Event Handler which can do some actions based on what this command
  ///                     has completed. 
  ///                     For instance -> there is an EditorEventHandler that updates the GridView with new values
  ///                                  -> each derived Edit Command should call this method on execute and unexecute.
  ///  
  /// </summary>
  interface EditCommand
  {
    void execute();
    /// <summary>
    /// Rolls back the matching execute, leaving the data as it was before that call.
    /// </summary>
    void unExecute();

    /// <summary>
    /// gets a simple description of this command 
    /// e.g. "Edit command Changes value from \"" + m_oldValue + "\" to \"" + m_newValue  
    /// + "\" in property " + m_propertyName
    /// This simple description is mostly only used for debugging purposes
    /// </summary>
    string getDescription();
    
    /// <summary>
    /// we can set a delegate on execute call
    /// </summary>
    void setEventHandler(EditorEventHandler eventHandler);

    /// <summary>
    /// Checks only the values stored in the command. Nothing requires calling it before execute.
    /// </summary>
    bool isValid();
  }
}
