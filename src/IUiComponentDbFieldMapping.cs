namespace Autodesk.Civil3D.ExternalXMLEditor
{
  /// <summary>
  /// Binds one grid column to shortcut data fields. getUiComponentName must equal the grid column
  /// name, because cells are filled through getMappingByName(columnName) and refreshed through
  /// Columns[getUiComponentName()]. A null value from getUiComponentValue leaves the cell empty.
  /// </summary>
  public interface IUiComponentDbFieldMapping
  {
    /// <summary>
    /// gets the value of the UI component value based on the shortcutdata object
    /// </summary>
    /// <param name="shortcutData">the database shortcutdata object</param>
    /// <returns>UI component value</returns>
    string getUiComponentValue(DBShortcutData shortcutData);

    /// <summary>
    /// sets the UI Component value into the database shortcut data object.
    /// this is used during execute command of the IEditCommand object.
    /// </summary>
    /// <param name="shortcutData">shortcutdata object which was sent when IUIComponentDbFieldmapping object was created</param>
    /// <param name="componentValue">UI component value</param>
    bool setUiComponentValue(DBShortcutData shortcutData, string componentValue, bool bIsUndo);

    /// <summary>
    /// Validates if the UI component values set by user would we correct or not.  This is used before executing a command.
    /// </summary>
    /// <param name="componentValue">UI component value which is being set</param>
    /// <param name="shortcutData">shortcutdata object to be verified against</param>
    /// <returns>'true' if the ui component can be associated to this particular shortcut otherwise 'false'</returns>
    bool validateUiComponentValue(string componentValue, DBShortcutData shortcutData);

    /// <summary>
    /// UI component filed is used as the key to get the appropriate mapping
    /// </summary>
    /// <returns>UI component field which is used to get this mapping</returns>
    string getUiComponentName();
  }
}
