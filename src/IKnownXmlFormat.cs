using System;
using System.Xml;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
  /// <summary>
  /// One implementation per shortcut XML file format. Shortcuts are read into DBShortcutData and
  /// written back through updateShortcutData, because the display names that identify fields differ
  /// between format versions.
  /// </summary>
  public interface IKnownXmlFormat
  {
    /// <summary>
    /// Gets all the Shortcut data in the following structure.
    /// BRANCHNODE: ID + TYPE
    /// FIELD NODE OBJECTNAME : actual point NAME
    /// FIEDL NODE OBJECTTYPE :  type of the actual Point that gets created
    /// ---------------------others are fields ------------------------
    /// The Shortcut Data contains mapping information of the Object and XmlFile.
    /// Mappinng uses the Attributes of DBNodes created. and 
    /// 
    /// 
    /// NOTE: Shortcut data will not be populated for some objects, because we cannot create the user interface to modify the Values.
    ///       Eg. Survey shortcuts, these are invalid Shortcuts.
    ///       This method needs to be overloaded where we check if the creation of the Shortcut is possible.
    /// </summary>
    /// <returns>Database structure</returns>
    XmlFile getXmlFile(string folderName, DBShortcutData scData);

    DBNode getDBNode();

    /// <summary>
    /// Since we are writing out to a version 8 XML file, we need to clones of the directory to store the same data in a 
    /// version 7 XML file format for it to be backward compatible in Civil 3D 2007 there by in Civil 3D 2008 SHortcuts.
    /// </summary>
    /// <param name="folderName">folder where these files exist</param>
    void prepareSave(string folderName);

    /// <summary>
    /// Data Sent by the UI for the Save Command
    /// Typically the Display Name of the item is used to Index. on the Save routine.  
    /// Since the display name is specific to only the Xml File type and not generic, we cannot do a unified Save routine.
    /// This parameter gives the index name.  
    /// e.g. Profiles - the display name is "Object*Profile name" in the Version 7 XML and  it is "Property*Profile_name=Profile Name" in the Version 8 XML. 
    /// 
    /// We could do a search for a match of all of the possibe display name strings to determine the file format and the shortcut data.
    /// The preferred solution is to use this display only field to identify the shortcut data.
    /// </summary>
    /// <param name="scData">ShortcutData retrieved from the UI.</param>
    /// <param name="filename">The file name to look into for modifying an existing ShortcutData.</param>
    /// <param name="bForceUpdate">Overrides the missing Shortcut Data errors and creates a new Shortcut data 
    /// in the given file and folder.</param>
    /// <returns>True if the Shortcut Data was Pushed into the correct File Format.</returns>
    bool updateShortcutData(ref DBShortcutData scData, string filename, bool bForceUpdate = false);
  }
}
