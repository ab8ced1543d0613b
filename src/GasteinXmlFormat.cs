using System;
using System.Windows;
using System.Windows.Forms;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    public class GasteinXmlFormat : IKnownXmlFormat
    {
        public const string directoryBackSlah = @"\";
        public const string shortcutsFolderName = "_Shortcuts";
        const string alignmentFolderName = "Alignments";
        const string pipenetworksFolderName = "PipeNetworks";
        const string profilesFolderName = "Profiles";
        const string surfacesFolderName = "Surfaces";
        const string viewframegroupsFolderName = "ViewframeGroups";
        const string prpnetworksFolderName = "PressurePipeNetworks";
        const string pondsFolderName = "Ponds";
        const string corridorsFolderName = "Corridors";
        static GasteinXmlFormat gGasteinXmlFormat = null;
        DBNode m_dbNode = null;
        public static GasteinXmlFormat getInstance()
        {
            if (gGasteinXmlFormat == null)
            {
                gGasteinXmlFormat = new GasteinXmlFormat();
            }
            return gGasteinXmlFormat;
        }

        private GasteinXmlFormat()
        {
            DBNode dbParentNode = null;
            m_dbNode = DBNode.createDBNode(ref dbParentNode, "Shortcuts");
            if (m_dbNode != null)
            {
                DBNode dbShortcutNode = DBNode.createDBNode(ref m_dbNode, "Shortcut");
                if (dbShortcutNode != null)
                {
                    DBNode.createDBNode(ref dbShortcutNode, "DwgRelPath");
                    DBNode criteriaNode = DBNode.createDBNode(ref dbShortcutNode, "Criteria");
                    if (criteriaNode != null)
                    {
                        DBNode.createDBNode(ref criteriaNode, "File");
                        DBNode.createDBNode(ref criteriaNode, "Object");
                        DBNode.createDBNode(ref criteriaNode, "DisplayProperties");
                    }
                }
            }
        }

        #region IKnownXmlFormat interface implementation
        public void prepareSave(string folderName)
        {
            if (!string.IsNullOrEmpty(folderName))
            {
                try
                {
                    string shortcutsFolderPath = folderName + directoryBackSlah + shortcutsFolderName;
                    if (!System.IO.Directory.Exists(shortcutsFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(shortcutsFolderPath);
                    }
                    string subFolderPath = shortcutsFolderPath + directoryBackSlah + alignmentFolderName;
                    if (!System.IO.Directory.Exists(subFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(subFolderPath);
                    }
                    subFolderPath = shortcutsFolderPath + directoryBackSlah + pipenetworksFolderName;
                    if (!System.IO.Directory.Exists(subFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(subFolderPath);
                    }
                    subFolderPath = shortcutsFolderPath + directoryBackSlah + profilesFolderName;
                    if (!System.IO.Directory.Exists(subFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(subFolderPath);
                    }
                    subFolderPath = shortcutsFolderPath + directoryBackSlah + surfacesFolderName;
                    if (!System.IO.Directory.Exists(subFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(subFolderPath);
                    }
                    subFolderPath = shortcutsFolderPath + directoryBackSlah + viewframegroupsFolderName;
                    if (!System.IO.Directory.Exists(subFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(subFolderPath);
                    }
                    subFolderPath = shortcutsFolderPath + directoryBackSlah + prpnetworksFolderName;
                    if (!System.IO.Directory.Exists(subFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(subFolderPath);
                    }
                    subFolderPath = shortcutsFolderPath + directoryBackSlah + pondsFolderName;
                    if (!System.IO.Directory.Exists(subFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(subFolderPath);
                    }
                    subFolderPath = shortcutsFolderPath + directoryBackSlah + corridorsFolderName;
                    if (!System.IO.Directory.Exists(subFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(subFolderPath);
                    }
                }
                catch (Exception)
                {
                    //Eat and return nothing
                }
            }
        }

        public DBNode getDBNode()
        {
            return m_dbNode;
        }

        public XmlFile getXmlFile(string folderName, DBShortcutData scData)
        {
            XmlFile xmlFile = null;

            if (!string.IsNullOrEmpty(folderName) && scData != null)
            {
                string pathName = getPathName(folderName, scData.Type);
                if (!string.IsNullOrEmpty(pathName))
                {
                    DBField fileNameField = scData.getField("Object*name");
                    // Object*name may not be in criteria in some cases
                    // try getting the directory name
                    string fileName = pathName + directoryBackSlah;
                    if (fileNameField != null && !string.IsNullOrEmpty(fileNameField.FieldValue))
                    {
                        fileName += (fileNameField.FieldValue + "_");
                    }
                    else
                    {
                        try
                        {
                            System.IO.DirectoryInfo pathInfo = new System.IO.DirectoryInfo(pathName);
                            fileName += (pathInfo.Name + "_");
                        }
                        catch (Exception)
                        {
                            //Just eat it and return nothing
                        }
                    }
                    fileName += (scData.id.ToString() + ".xml");
                    xmlFile = XmlFile.createNewXmlFile(fileName);

                    if (xmlFile != null)
                    {
                        xmlFile.Comment = "PLEASE DO NOT EDIT THIS FILE!";
                    }
                }
            }
            return xmlFile;
        }

        public bool updateShortcutData(ref DBShortcutData scData, string filename, bool bForceUpdate)
        {
            bool bUpdated = false;
            DBField targetPathField = scData.getField("DwgRelPath*path");
            DBField fileName = scData.getField("File*name");
            DBField filepathName = scData.getField("File*path");
            if ((targetPathField != null || bForceUpdate) && filepathName != null &&
                fileName != null && !string.IsNullOrEmpty(filename))
            {
                string parentPathName = null;

                FileManager.FileInfoWithSysVar pathInfo = new FileManager.FileInfoWithSysVar(System.IO.Path.Combine(filepathName.FieldValue, fileName.FieldValue));
                string folderName = pathInfo.DirectoryName;

                string trgRelPath = null;
                try
                {
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(filename);
                    System.IO.DirectoryInfo parentFolder = fileInfo.Directory;
                    if (parentFolder.Parent != null &&
                        parentFolder.Parent.Parent != null &&
                        parentFolder.Parent.Parent.Parent != null)
                    {
                        parentPathName = parentFolder.Parent.Parent.Parent.FullName;
                    }
                    if (!string.IsNullOrEmpty(parentPathName) && !string.IsNullOrEmpty(folderName))
                    {
                        try
                        {
                            folderName = System.IO.Path.GetFullPath(folderName);
                            parentPathName = System.IO.Path.GetFullPath(parentPathName);
                        }
                        catch
                        {
                            //Do nothing
                        }

                        trgRelPath = getRelativePath(folderName, parentPathName);
                        if (!string.IsNullOrEmpty(trgRelPath))
                        {
                            trgRelPath += directoryBackSlah;
                            trgRelPath += fileName.FieldValue;
                        }
                    }

                    if (trgRelPath == null)
                    {
                        trgRelPath = "";
                    }
                    if (bForceUpdate || string.Compare(targetPathField.FieldValue, trgRelPath, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        DBField targetPathField1 = new DBField("DwgRelPath*path", trgRelPath);
                        if (targetPathField != null)
                        {
                            scData.setField(targetPathField1, false);
                        }
                        else
                        {
                            scData.addField(targetPathField1);
                        }
                        bUpdated = true;
                    }
                }
                catch (Exception)
                {
                    //Just eat it and step aside to do nothing
                }
            }
            return bUpdated;
        }

        public bool isGasteinShortcutFolder(string folderName)
        {
            bool bGasteinFolder = false;

            if (!string.IsNullOrEmpty(folderName) && System.IO.Directory.Exists(folderName))
            {
                try
                {
                    System.IO.DirectoryInfo folderInfoExtracted = new System.IO.DirectoryInfo(folderName);
                    if (string.Compare(folderInfoExtracted.Name, GasteinXmlFormat.shortcutsFolderName, StringComparison.OrdinalIgnoreCase) == 0 &&
                        System.IO.Directory.Exists(folderName + directoryBackSlah + alignmentFolderName) &&
                        System.IO.Directory.Exists(folderName + directoryBackSlah + profilesFolderName) &&
                        System.IO.Directory.Exists(folderName + directoryBackSlah + surfacesFolderName) &&
                        System.IO.Directory.Exists(folderName + directoryBackSlah + pipenetworksFolderName) &&
                        System.IO.Directory.Exists(folderName + directoryBackSlah + viewframegroupsFolderName) &&
                        System.IO.Directory.Exists(folderName + directoryBackSlah + prpnetworksFolderName))
                    {
                        bGasteinFolder = true;
                    }
                }
                catch (Exception)
                {
                    //Eat
                }
            }
            return bGasteinFolder;
        }

        #endregion IKnownXmlFormat interface implementation

        #region private methods
        private string getPathName(string folderName, string typeName)
        {
            string pathName = folderName;
            pathName += (directoryBackSlah + shortcutsFolderName + directoryBackSlah);

            if (string.Compare(typeName, 0, "aeccdbalignment", 0, 15, StringComparison.OrdinalIgnoreCase) == 0)
            {
                pathName += alignmentFolderName;
            }
            else if (string.Compare(typeName, "aeccdbnetwork", StringComparison.OrdinalIgnoreCase) == 0)
            {
                pathName += pipenetworksFolderName;
            }
            else if (string.Compare(typeName, "aeccdbvalignment", StringComparison.OrdinalIgnoreCase) == 0)
            {
                pathName += profilesFolderName;
            }
            else if (string.Compare(typeName, "aeccdbviewframegroup", StringComparison.OrdinalIgnoreCase) == 0)
            {
                pathName += viewframegroupsFolderName;
            }
            else if (string.Compare(typeName, "aeccdbsurface", StringComparison.OrdinalIgnoreCase) == 0)
            {
                pathName += surfacesFolderName;
            }
            else if (string.Compare(typeName, "aeccdbpressurepipenetwork", StringComparison.OrdinalIgnoreCase) == 0)
            {
                pathName += prpnetworksFolderName;
            }
            else if (string.Compare(typeName, "aeccdbcorridor", StringComparison.OrdinalIgnoreCase) == 0)
            {
                pathName += corridorsFolderName;
            }
            else if (string.Compare(typeName, "aeccdbpond", StringComparison.OrdinalIgnoreCase) == 0)
            {
                pathName += pondsFolderName;
            }
            else
            {
                pathName = null;
            }

            return pathName;
        }

        private string getRelativePath(string relativeTo, string absolutePath)
        {
            if (string.IsNullOrEmpty(relativeTo) || string.IsNullOrEmpty(absolutePath))
            {
                return null;
            }
            else if (relativeTo == absolutePath)
            {
                //Shortcuts and dwg/data is in same folder
                return ".";
            }
            string[] splitAbsolutePath = absolutePath.Split(directoryBackSlah.ToCharArray());
            string[] splitRelativeTo = relativeTo.Split(directoryBackSlah.ToCharArray());

            int splitMax = splitAbsolutePath.Length;
            if (splitAbsolutePath.Length > splitRelativeTo.Length)
            {
                splitMax = splitRelativeTo.Length;
            }

            int iMatchedText = -1;
            for (int i = 0; i < splitMax; i++)
            {
                if (string.Compare(splitAbsolutePath[i], splitRelativeTo[i], StringComparison.OrdinalIgnoreCase) != 0)
                {
                    break;
                }
                else
                {
                    iMatchedText = i;
                }
            }
            if (iMatchedText == -1)
            {
                return null;
            }

            string backNavigation = "";
            for (int i = (iMatchedText + 1); i < splitAbsolutePath.Length; i++)
            {
                if (splitAbsolutePath[i].Length > 0)
                {
                    //navigate to back or different PATH now
                    backNavigation += ".." + directoryBackSlah;
                }
            }
            if (backNavigation.Length == 0)
            {
                backNavigation += ("." + directoryBackSlah);
            }

            for (int i = (iMatchedText + 1); i < splitRelativeTo.Length; i++)
            {
                //Navigate normally
                backNavigation += (splitRelativeTo[i] + directoryBackSlah);
            }
            return backNavigation.TrimEnd(directoryBackSlah.ToCharArray());
        }
        #endregion private methods
    }
}
