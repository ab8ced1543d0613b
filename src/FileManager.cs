/*
 * Loads the XML shortcut files found under a working folder into a DBManager store and writes
 * edited shortcut data back out as XML. openWorkingFolder clears earlier state and queues
 * findFiles on the thread pool; findFiles recursively collects .xml and .c3dData files and passes
 * each to loadFileIntoDB. loadFileIntoDB caches the element tree under the "shortcuts" node
 * (schemaToDBNode) and turns each child element into a DBShortcutData whose fields are keyed
 * "element" + separator + "attribute" (parseDataToDB, addFieldsToShortcut). applyChanges and
 * applyChangesToNewFolder go the other way: parseDBToData walks a DBNode tree and rebuilds
 * elements from the fields whose prefix matches each element name. Events let the UI approve or
 * cancel each searched folder, reset itself, learn the loaded file list and hear which files were
 * saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Threading;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// IDisposable so that Dispose runs cleanUp, which removes this manager's shortcuts from the DB
    /// manager and disposes every cached XmlFile.
    /// </summary>
    public class FileManager : IDisposable
    {
        #region Member variables

        /// <summary>
        /// Store of DBShortcutData, looked up by file path through getShortcutDataList; the
        /// constructor creates its own when given null, so it is set from construction on.
        /// </summary>
        private DBManager m_pDbManager;
        //The working folder name to access the external xml data files
        private string m_workingFolder;
        //Keep all the .xml files' names within the directories and sub-directories
        private List<string> m_folderFileNames;
        //Cache all external Xml files
        private Dictionary<string, XmlFile> m_dictXmlFile;
        //Keep all the roots of the DB trees in cache
        private Dictionary<string, DBNode> m_dictFileRootNode;
        //All the known xml file format.
        private List<IKnownXmlFormat> m_availableFormats;
        #endregion

        //Constructor
        public FileManager(DBManager pDbManager)
        {
            // A null argument gives this manager a private DBManager, so shortcuts loaded here are
            // then not visible to any other holder of a DBManager.
            if (pDbManager == null)
            {
                m_pDbManager = new DBManager();
            }
            else
            {
                m_pDbManager = pDbManager;
            }

            m_folderFileNames = new List<string>();
            m_dictXmlFile = new Dictionary<string, XmlFile>();
            m_dictFileRootNode = new Dictionary<string, DBNode>();
            m_availableFormats = new List<IKnownXmlFormat>();
            // The single registered format; nodeToSchema lets each entry in this list update a
            // shortcut before it is written.
            m_availableFormats.Add(GasteinXmlFormat.getInstance());
        }

        #region Dispose method

        /// <summary>
        /// Same cleanup as opening a new folder, minus the CleanupUI event and the new search.
        /// </summary>
        public void Dispose()
        {
            cleanUp();
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Joins element and attribute names into field keys, e.g. element "Object" and attribute
        /// "type" give "Object*type"; several lookups below write keys such as
        /// "Object*parentHandleHigh" literally, which match only while this value is "*".
        /// </summary>
        private string m_separator = "*"; // CIVIL_NET-103285
        /// <summary>
        /// Read-only so other classes can build the same field keys without being able to change
        /// them.
        /// </summary>
        public string Separator
        {
            get { return m_separator; }
        }

        /// <summary>
        /// Lower-cased with any trailing backslash removed by openWorkingFolder; null before a
        /// folder is opened and after cleanUp.
        /// </summary>
        public string WorkingFolder { get { return m_workingFolder; } }
        #endregion

        #region Public methods

        #region cleanup folder
        /// <summary>
        /// Resets the manager to its empty state; it is run at the start of openWorkingFolder and
        /// by Dispose. Shortcut removal must come before the name list is cleared, because that
        /// list is the only record of which files' shortcuts this manager put into the DB manager.
        /// </summary>
        private void cleanUp()
        {
            if (m_folderFileNames != null)
            {
                if (m_pDbManager != null)
                {
                    foreach (String fileName in m_folderFileNames)
                    {
                        // removeShortcutData is called only for files that still have at least one
                        // shortcut in the store.
                        IList<DBShortcutData> scList = m_pDbManager.getShortcutDataList(fileName);
                        if (scList != null && scList.Count != 0)
                        {
                            m_pDbManager.removeShortcutData(fileName);
                        }
                    }
                }

                m_folderFileNames.Clear();
            }
            if (m_dictXmlFile != null)
            {
                foreach (KeyValuePair<string, XmlFile> kvp in m_dictXmlFile)
                {
                    if (kvp.Value != null)
                    {
                        // Each cached XmlFile is disposed before the dictionary is emptied, since
                        // clearing alone would drop the references without releasing them.
                        kvp.Value.Dispose();
                    }
                }

                m_dictXmlFile.Clear();
            }

            if (m_dictFileRootNode != null)
            {
                m_dictFileRootNode.Clear();
            }

            // Marks that no folder is open; WorkingFolder returns null from here until the next
            // successful openWorkingFolder.
            m_workingFolder = null;
        }


        #endregion

        #region getter - get all opened(in memory) xml files
        /// <summary>
        /// Returns the live member list rather than a copy, so callers see names added later by the
        /// background search and the Clear done by cleanUp.
        /// </summary>
        public IList<string> getFolderXMLFileNames()
        {
            IList<string> fileList = null;

            if (m_folderFileNames == null)
            {
                // Only reachable if the field has been nulled, since the constructor creates the
                // list.
                throw (new Exception("FileManager.getFolderXMLFileNames - member variable not initialized!"));
            }
            fileList = m_folderFileNames;

            return fileList;
        }
        #endregion

        #region check if data updated
        /// <summary>
        /// True as soon as one loaded file has a modified shortcut; the loop stops at the first
        /// hit, and an empty or absent file list gives false.
        /// </summary>
        public bool dataUpdated()
        {
            bool fModified = false;

            if (m_folderFileNames == null || m_folderFileNames.Count == 0)
            {
                return fModified;
            }

            foreach (string fileName in m_folderFileNames)
            {
                if (fileModified(fileName))
                {
                    fModified = true;
                    break;
                }
            }

            return fModified;
        }
        #endregion

        #region open working folder
        /// <summary>
        /// set path and find files
        /// </summary>
        /// <param name="workerInput">the working folder and the event to signal</param>
        /// <returns>true means the path is valid</returns>
        public bool openWorkingFolder(WorkerInputs workerInput)
        {
            // True means only that the folder exists and the search was queued; files are loaded
            // later on a pool thread, and callers learn of completion through the AutoEvent and
            // the WFset event.
            bool retVal = false;
            if (workerInput == null || String.IsNullOrEmpty(workerInput.Folder))
            {
                return retVal;
            }

            string pathName = workerInput.Folder;
            // Runs before the existence check, so even a call with a missing folder discards the
            // previously loaded files and their shortcuts.
            cleanUp();
            // update when find files
            if (CleanupUI != null)
            {
                // Raised with null sender and null arguments, so handlers must not rely on either.
                CleanupUI(null, null);
            }

            try
            {
                if (Directory.Exists(pathName))
                {
                    // Only the stored WorkingFolder is lowered; findFiles searches input.Folder,
                    // so loaded file paths keep their original case. Example: "C:\Data\" is stored
                    // as "c:\data".
                    m_workingFolder = pathName.ToLower();
                    // pathName is non-empty by the guard above, so taking its last character
                    // cannot go out of range.
                    if (String.Compare(m_workingFolder.Substring(m_workingFolder.Length - 1, 1), @"\", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_workingFolder = m_workingFolder.Substring(0, m_workingFolder.Length - 1);
                    }

                    // The same WorkerInputs object is handed to findFiles, which reads both the
                    // folder and the event to signal from it.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(findFiles), workerInput);

                    retVal = true;
                }
            }
            catch (Exception)
            {
                // Any exception from the directory check or the queueing is reported as an invalid
                // path rather than thrown.
                retVal = false;
            }
          
            return retVal;
        }

        /// <summary>
        /// search the working folder and load the files found
        /// </summary>
        /// <param name="obj">WorkerInputs</param>
        private void findFiles(Object obj)
        {
            // Pool callbacks receive an Object, so anything other than WorkerInputs ends the work
            // without signalling.
            WorkerInputs input = obj as WorkerInputs;
            if (input == null)
            {
                return;
            }

            bool bCancelled = false;
            AutoResetEvent autoEvent = input.AutoEvent;
            String folder = input.Folder;

            // Without an AutoEvent nothing is searched or loaded, yet WFset below is still raised
            // with the now empty file list.
            if (!String.IsNullOrEmpty(folder) && autoEvent != null)
            {
                // Null here means the folder vanished or the search hit an exception at the top
                // level.
                List<string> retList = findFilesInDir(folder, out bCancelled);

                if (retList != null)
                {
                    foreach (string tempFile in retList)
                    {
                        // Only files that load without error join m_folderFileNames; failed ones
                        // are never listed or saved back.
                        if (loadFileIntoDB(tempFile))
                        {
                            m_folderFileNames.Add(tempFile);
                        }
                    }
                }
                // Set after all loading finishes, so a thread waiting on it sees the complete file
                // list; it is set on cancellation too.
                autoEvent.Set();
            }

            // A cancelled search raises no WFset, so handlers never receive a partial list through
            // it.
            if (WFset != null && !bCancelled)
            {
                FileEventArgs fileSetArgs = new FileEventArgs(m_folderFileNames, bCancelled);
                WFset(this, fileSetArgs);
            }

        }

        /// <summary>
        /// search all xml files in sub-dir
        /// </summary>
        /// <param name="sourceDir">source directory</param>
        /// <param name="bCancelled">true when the search was cancelled</param>
        private List<string> findFilesInDir(string sourceDir, out bool bCancelled)
        {
            // Recursive search: each directory's own .xml and .c3dData files come first, followed
            // by those of its subdirectories in GetDirectories order. All of the work runs inside
            // the SearchFolderSet check, so with no handler attached an empty list is returned.
            bCancelled = false;
            List<string> folder_fileNames = null;
            List<string> aggregatedCvtFileNames = new List<string>();

            if (sourceDir == null || !Directory.Exists(sourceDir))
            {
                return folder_fileNames;
            }

            folder_fileNames = new List<string>();


            try
            {
                if (SearchFolderSet != null)
                {
                    aggregatedCvtFileNames.Clear();
                    // Raised once per directory visited, the nested ones included, so the handler
                    // can show progress and set CancelFlag to stop the whole search.
                    aggregatedCvtFileNames.Add(sourceDir);
                    FileEventArgs searchFolderArgs = new FileEventArgs(aggregatedCvtFileNames, bCancelled);
                    SearchFolderSet(this, searchFolderArgs);

                    bCancelled = searchFolderArgs.CancelFlag;
                    if (searchFolderArgs.CancelFlag)
                    {
                        // The list is still empty at this point, so a cancel on this directory
                        // contributes no files.
                        return folder_fileNames;
                    }

                    // Get all the .xml and .c3dData files
                    string[] patterns = "*.xml;*.c3dData".Split(';');
                    // GetFiles is not recursive; subdirectories are reached by the recursive call
                    // below.
                    foreach (string pattern in patterns)
                    {
                        foreach (var file in Directory.GetFiles(sourceDir, pattern))
                        {
                            folder_fileNames.Add(file);
                        }
                    }

                    foreach (var folder in Directory.GetDirectories(sourceDir))
                    {
                        // Reparse points such as junctions and symbolic links are not descended
                        // into, so a link back to a parent cannot make the recursion loop.
                        if ((File.GetAttributes(folder) & FileAttributes.ReparsePoint) != FileAttributes.ReparsePoint)
                        {
                            // The out flag is shared down the recursion: a cancel inside a
                            // subfolder keeps the files gathered so far and returns straight up
                            // through every level.
                            List<string> tempList = findFilesInDir(folder, out bCancelled);
                            if (tempList != null && tempList.Count != 0)
                            {
                                folder_fileNames.AddRange(tempList);
                            }

                            if (bCancelled)
                            {
                                return folder_fileNames;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // An exception anywhere at this level, such as an unreadable directory, drops this
                // level's whole list and returns null; the parent's null check then skips just
                // this subtree.
                if (folder_fileNames != null)
                {
                    folder_fileNames.Clear();
                    folder_fileNames = null;
                }
            }

            return folder_fileNames;

        }
        #endregion

        #region apply changes to a new folder

        /// <summary>
        /// Writes each shortcut of every loaded file as its own file in folderName, with the format
        /// choosing the file name and supplying the template tree. Returns true once the format
        /// yields a root DBNode, whatever the outcome of the individual writes.
        /// </summary>
        public bool applyChangesToNewFolder(string folderName, IKnownXmlFormat format)
        {
            bool ret = false;
            if (String.IsNullOrEmpty(folderName) || !Directory.Exists(folderName) || format == null)
            {
                return ret;
            }

            if (m_folderFileNames != null && m_folderFileNames.Count > 0) // The initial folder has xml file(s)
            {
                // prepareSave is called only when the original folder produced files; getDBNode is
                // queried in either case.
                format.prepareSave(folderName);
            }

            // parse the xmlFFile objects to DBNode objects
            DBNode rootDBNode = format.getDBNode();
            // Without a template tree nothing can be written, so the method stops before touching
            // any shortcut.
            if (rootDBNode == null)
            {
                return ret;
            }

            ret = true;
            // Files are visited in the search order, and within a file the shortcuts in store
            // order.
            foreach (String fileName in m_folderFileNames)
            {
                IList<DBShortcutData> scList = m_pDbManager.getShortcutDataList(fileName);
                if (scList != null && scList.Count != 0)
                {
                    for (int i = 0; i < scList.Count; i++)
                    {
                        DBShortcutData scData = scList[i];
                        if (scData != null)
                        {

                            // CIVIL_NET-102910: No Fields for Vault object
                            // Look for parentFile in the shortcut list 
                            // in the case that the parentAlignmentGeometryFileName is
                            // not an absolute path name but a file handle.
                            DBField fieldParentFileNameFromDB = scData.getField("Object" + m_separator + "parentAlignmentGeometryFileName");
                            // When the parent alignment file name is a key that has shortcuts in
                            // the store, it is replaced by that shortcut's folder and file name.
                            // Example: path "c:\p" and name "b.dwg" give "c:\p\b.dwg"; with
                            // several matching shortcuts the last one wins.
                            if (fieldParentFileNameFromDB != null && !String.IsNullOrEmpty(fieldParentFileNameFromDB.FieldValue))
                            {
                                IList<DBShortcutData> sois = m_pDbManager.getShortcutDataList(fieldParentFileNameFromDB.FieldValue);
                                if (sois != null && sois.Count != 0)
                                {
                                    foreach (DBShortcutData soi in sois)
                                    {
                                        DBField fileName_FromDB = soi.getField("File" + m_separator + "name"); // no need to get the name first
                                        DBField fileFolder_FromDB = soi.getField("File" + m_separator + "path"); // no need to get the name first

                                        // The same field is fetched again and written back through
                                        // setField, so the store holds the rewritten value.
                                        DBField fileNameField = scData.getField("Object" + m_separator + "parentAlignmentGeometryFileName");
                                        if (fileNameField != null)
                                        {
                                            fileNameField.FieldValue = fileFolder_FromDB.FieldValue + "\\" + fileName_FromDB.FieldValue;
                                            scData.setField(fileNameField);
                                        }
                                    }
                                }
                            }

                            // A fresh document for each shortcut, because every shortcut is saved
                            // to its own XmlFile.
                            XmlDocument xmlDoc = new XmlDocument();
                            XmlFile xmlFile = format.getXmlFile(folderName, scData);
                            if (xmlDoc != null && xmlFile != null)
                            {
                                xmlDoc.PreserveWhitespace = true;

                                // Built with version "1.0", then its text is replaced by the
                                // declaration kept from the loaded file when there is one.
                                XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
                                if (!String.IsNullOrEmpty(xmlFile.Declaration))
                                {
                                    xmldecl.InnerText = xmlFile.Declaration;
                                }
                                // DocumentElement is still null here, and InsertBefore with a null
                                // reference node appends, giving the order declaration, comment,
                                // then ProjectInfo.
                                xmlDoc.InsertBefore(xmldecl, xmlDoc.DocumentElement);
                                if (!String.IsNullOrEmpty(xmlFile.Comment))
                                {
                                    XmlComment comment = xmlDoc.CreateComment(xmlFile.Comment);
                                    xmlDoc.InsertBefore(comment, xmlDoc.DocumentElement);
                                }

                                // Unlike nodeToSchema, this path writes the ProjectInfo wrapper
                                // and its ProjectDesc child in every case.
                                XmlElement projInf = xmlDoc.CreateElement("ProjectInfo");
                                xmlDoc.AppendChild(projInf);
                                XmlElement projDesc = xmlDoc.CreateElement("ProjectDesc");
                                projDesc.InnerText = xmlFile.ProjDesc;
                                projInf.AppendChild(projDesc);

                                // The root element is named after the template's root node and
                                // placed under ProjectInfo.
                                XmlElement ele = xmlDoc.CreateElement(rootDBNode.Name);

                                projInf.AppendChild(ele);
                                // A file is written only when the template root has exactly one
                                // child, which serves as the pattern for every shortcut.
                                if (rootDBNode.ChildNodes.Count == 1)
                                {
                                    // The shortcut is updated against the target file name before
                                    // its fields are turned into XML.
                                    GasteinXmlFormat.getInstance().updateShortcutData(ref scData, xmlFile.FileName, true);
                                    if (parseDBToData(scData, rootDBNode.ChildNodes[0], ref ele, ref xmlDoc))
                                    {
                                        // The modified flag is cleared only when conversion
                                        // succeeded, while the document is saved either way.
                                        scData.resetModifiedFlag();
                                    }
                                    xmlFile.saveXml(xmlDoc);
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }
        #endregion

        #region Save data into file (nodeToSchema)
        /// <summary>
        /// Rebuilds and saves each loaded file that has a modified shortcut, using the cached tree
        /// and the original XmlFile. The return value is that of the last file processed, and stays
        /// false when no file was modified.
        /// </summary>
        public bool applyChanges()
        {
            bool ret = false;

            if (m_pDbManager == null || m_dictXmlFile == null || m_dictXmlFile.Count == 0
                || m_folderFileNames == null || m_folderFileNames.Count == 0)
            {
                return ret;
            }

            IList<string> filesSaved = new List<string>();
            foreach (string fileName in m_folderFileNames)
            {
                if (fileModified(fileName))
                {
                    // Recorded before any save attempt, so FileSaved also lists files whose
                    // conversion or save returned false.
                    filesSaved.Add(fileName);
                    IList<DBShortcutData> scList = m_pDbManager.getShortcutDataList(fileName);
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.PreserveWhitespace = true;

                    if (scList != null && scList.Count != 0 && xmlDoc != null)
                    {
                        ret = nodeToSchema(fileName, scList, ref xmlDoc);
                        if (ret)
                        {
                            // nodeToSchema has just indexed this dictionary with the same key, so
                            // the key is present here.
                            XmlFile xmlFile = m_dictXmlFile[fileName];
                            if (xmlFile != null)
                            {
                                ret = xmlFile.saveXml(xmlDoc);
                            }
                            else
                            {
                                ret = false;
                            }
                        }
                    }
                }
            }

            // tell other object (such as page editor) that readonly (legacy) files have been saved to new locations as sc3dData files
            // (Prevents overwriting of the new files.)
            if (FileSaved != null)
            {
                // Raised even when no file was modified, in that case with an empty list and the
                // cancel flag false.
                FileEventArgs fileSavedArgs = new FileEventArgs(filesSaved, false);
                FileSaved(this, fileSavedArgs);
            }

            return ret;
        }
        #endregion

        #endregion

        #region Private methods

        #region check if data modified
        /// <summary>
        /// True when at least one stored shortcut for the file has its modified flag set; a missing
        /// manager, empty name or no shortcuts give false.
        /// </summary>
        private bool fileModified(string fileName)
        {
            bool updated = false;
            if (m_pDbManager != null && !String.IsNullOrEmpty(fileName))
            {
                IList<DBShortcutData> scList = m_pDbManager.getShortcutDataList(fileName);

                if (scList != null)
                {
                    foreach (DBShortcutData scData in scList)
                    {
                        if (scData.modified)
                        {
                            updated = true;
                            break;
                        }
                    }
                }
            }

            return updated;
        }
        #endregion

        #region load a file into DB
        /// <summary>
        /// Load sequence for one file: open it through XmlFile, cache its element tree, create its
        /// shortcuts in the store, and only if all succeed cache the XmlFile under the searched
        /// path.
        /// </summary>
        private bool loadFileIntoDB(string xmlFileName)
        {
            bool ret = false;
            if (m_pDbManager == null || m_dictXmlFile == null || String.IsNullOrEmpty(xmlFileName))
            {
                return ret;
            }

            // A null result returns false without any cleanup, since nothing has been created yet.
            XmlFile xmlFile = XmlFile.createXmlFile(xmlFileName);
            if (xmlFile != null)
            {
                XmlDocument doc = xmlFile.loadXml();
                if (doc != null)
                {
                    // The && means parseDataToDB runs only after the tree was cached, so no
                    // shortcuts are created for a file without a valid "shortcuts" node.
                    ret = schemaToDBNode(xmlFileName, doc);
                    ret = ret && parseDataToDB(doc, m_pDbManager, xmlFile);
                    if (ret)
                    {
                        // Only fully loaded files are cached here, and applyChanges reads this
                        // dictionary to find where to save.
                        m_dictXmlFile.Add(xmlFileName, xmlFile);
                    }
                }

                if (!ret)
                {
                    // Failed loads release their XmlFile and drop any shortcuts already created,
                    // since only successful ones are cached and removed in cleanUp.
                    xmlFile.Dispose();
                    m_pDbManager.removeShortcutData(xmlFileName);
                }
            }

            return ret;
        }
        #endregion

        #region load xml file into cache

        /// <summary>
        /// Finds the first "shortcuts" element in the document and caches a DBNode tree built from
        /// it under fileName; false when no such element exists or the tree reports invalid.
        /// </summary>
        private bool schemaToDBNode(string fileName, XmlDocument xmlDoc)
        {
            bool ret = false;
            if (String.IsNullOrEmpty(fileName) || xmlDoc == null || m_dictFileRootNode == null)
            {
                return ret;
            }

            XmlNode rootNode = getShortcutsNode(xmlDoc.DocumentElement);
            if (rootNode != null)
            {
                // The null parent makes this node the root of the cached tree.
                DBNode root = new DBNode(null, rootNode);
                if (root != null && root.IsValid)
                {
                    ret = true;
                    m_dictFileRootNode.Add(fileName, root);
                }
            }

            return ret;
        }

        /// <summary>
        /// Rebuilds one file's XML from its shortcuts. The i-th child of the cached root is the
        /// template for the i-th shortcut, so the counts must match: a file loaded with 3 shortcut
        /// elements has 3 children and needs exactly 3 shortcuts, otherwise nothing is written and
        /// false is returned.
        /// </summary>
        private bool nodeToSchema(string fileName, IList<DBShortcutData> scDataList, ref XmlDocument xmlDoc)
        {
            bool ret = false;
            if (m_dictFileRootNode == null || m_dictFileRootNode.Count == 0 || String.IsNullOrEmpty(fileName)
                || m_dictXmlFile == null || m_dictXmlFile.Count == 0 || scDataList == null || scDataList.Count == 0 || xmlDoc == null)
            {
                return ret;
            }

            // The indexer requires a cached tree under this exact name; applyChanges passes names
            // from m_folderFileNames.
            DBNode rootDBNode = m_dictFileRootNode[fileName];
            if (rootDBNode == null || rootDBNode.ChildNodes == null || rootDBNode.ChildNodes.Count != scDataList.Count)
            {
                return ret;
            }
            XmlFile xmlFile = m_dictXmlFile[fileName];
            if (xmlFile == null)
            {
                return ret;
            }

            // Here a declaration is written only when the loaded file had one, unlike
            // applyChangesToNewFolder which creates one every time.
            if (!String.IsNullOrEmpty(xmlFile.Declaration))
            {
                XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", null, null);
                xmldecl.InnerText = xmlFile.Declaration;
                xmlDoc.InsertBefore(xmldecl, xmlDoc.DocumentElement);
            }
            if (!String.IsNullOrEmpty(xmlFile.Comment))
            {
                XmlComment comment = xmlDoc.CreateComment(xmlFile.Comment);
                xmlDoc.InsertBefore(comment, xmlDoc.DocumentElement);
            }
            // Named after the cached root, which schemaToDBNode built from the "shortcuts"
            // element.
            XmlElement root = xmlDoc.CreateElement(rootDBNode.Name);

            // ProjectInfo might not exist
            if (xmlFile.ProjDesc == null)
            {
                xmlDoc.AppendChild(root);
            }
            else
            {
                XmlElement projInf = xmlDoc.CreateElement("ProjectInfo");
                xmlDoc.AppendChild(projInf);
                XmlElement projDesc = xmlDoc.CreateElement("ProjectDesc");
                projDesc.InnerText = xmlFile.ProjDesc;
                projInf.AppendChild(projDesc);

                projInf.AppendChild(root);
            }

            // Every shortcut is converted in list order, and each new element is appended under
            // the same root.
            for (int i = 0; i < scDataList.Count; i++)
            {
                DBShortcutData scData = scDataList[i];
                // Each registered format may adjust the shortcut for this file name before its
                // fields are read.
                for (int n = 0; n < m_availableFormats.Count; n++)
                {
                    IKnownXmlFormat format = m_availableFormats[n];
                    if (format != null)
                    {
                        format.updateShortcutData(ref scData, fileName);
                    }
                }

                // The assignment in the condition makes the method's result that of the last
                // shortcut; IndexOf pairs the shortcut with the template child at its list
                // position.
                if (ret = parseDBToData(scData, rootDBNode.ChildNodes[scDataList.IndexOf(scData)], ref root, ref xmlDoc))
                {
                    scData.resetModifiedFlag();
                }
            }

            return ret;
        }

        /// <summary>
        /// Depth-first search in document order, matching the element name "shortcuts"
        /// case-insensitively; returns the first match, or null.
        /// </summary>
        private XmlNode getShortcutsNode(XmlNode curNode)
        {
            if (curNode == null)
            {
                return null;
            }

            if (curNode.NodeType == XmlNodeType.Element && String.Compare(curNode.Name, "shortcuts", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return curNode;
            }

            foreach (XmlNode subNode in curNode.ChildNodes)
            {
                XmlNode retNode = getShortcutsNode(subNode);
                if (retNode != null)
                {
                    return retNode;
                }
            }

            return null;
        }

        /// <summary>
        /// find shortcut data
        /// </summary>
        /// <param name="doc">xml doc</param>
        /// <param name="dbManager"></param>
        /// <param name="newFile"></param>
        /// <returns>true for success</returns>
        private bool parseDataToDB(XmlDocument doc, DBManager dbManager, XmlFile newFile)
        {
            bool ret = false;

            if (doc == null || dbManager == null || newFile == null)
            {
                return ret;
            }

            XmlNode curNode = getShortcutsNode(doc.DocumentElement);

            if (curNode != null)
            {
                foreach (XmlNode scNode in curNode.ChildNodes)
                {
                    if (scNode.NodeType == XmlNodeType.Element && !String.IsNullOrEmpty(scNode.Name))
                    {
                        DBShortcutData scData = DBShortcutData.createShortcutData(dbManager, newFile.FileName);
                        if (scData != null)
                        {
                            addFieldsToShortcut(scNode, ref scData);
                            // A shortcut counts as valid only with a non-empty id and at least one
                            // field.
                            ret = !scData.id.Equals(Guid.Empty) && scData.getAllFields().Count != 0;
                            // Runs after the fields are in, because the type is read from the
                            // Object*type field.
                            setDataShortcutType(ref scData);
                        }
                        if (!ret)
                        {
                            break;
                        }
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// Sets Type to "unknown" and then, if Object*type matches a known name case-insensitively,
        /// to that name in lower case. Surfaces match by prefix and need more than 13 characters:
        /// "AeccDbSurfaceTin" gives "aeccdbsurface", while exactly "AeccDbSurface" matches nothing
        /// and stays "unknown".
        /// </summary>
        private void setDataShortcutType(ref DBShortcutData shortcutData)
        {
            if (shortcutData == null)
            {
                return;
            }
            shortcutData.Type = "unknown";
            DBField _type = shortcutData.getField("Object" + m_separator + "type");
            if (_type == null || String.IsNullOrEmpty(_type.FieldValue))
            {
                return;
            }
            string typeValue = _type.FieldValue;

            if (!String.IsNullOrEmpty(typeValue))
            {
                if (String.Compare(typeValue, "aeccdbalignment", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    shortcutData.Type = "aeccdbalignment";
                }
                else if (String.Compare(typeValue, "aeccdbalignmentoffset", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    shortcutData.Type = "aeccdbalignmentoffset";
                }
                else if (String.Compare(typeValue, "aeccdbalignmentcurbreturn", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    shortcutData.Type = "aeccdbalignmentcurbreturn";
                }
                else if (String.Compare(typeValue, "aeccdbalignmentmisc", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    shortcutData.Type = "aeccdbalignmentmisc";
                }
                else if (String.Compare(typeValue, "aeccdbalignmentrail", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    shortcutData.Type = "aeccdbalignmentrail";
                }
                else if (String.Compare(typeValue, "aeccdbnetwork", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    shortcutData.Type = "aeccdbnetwork";
                }
                else if (String.Compare(typeValue, "aeccdbvalignment", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    shortcutData.Type = "aeccdbvalignment";
                }
                else if (String.Compare(typeValue, "aeccdbviewframegroup", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    shortcutData.Type = "aeccdbviewframegroup";
                }
                else if (typeValue.Length > 13 && String.Compare(typeValue.Substring(0, 13), "aeccdbsurface", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    shortcutData.Type = "aeccdbsurface";
                }
                else if (String.Compare(typeValue, "aeccdbpressurepipenetwork", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    shortcutData.Type = "aeccdbpressurepipenetwork";
                }
                else if (String.Compare(typeValue, "aeccdbcorridor", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    shortcutData.Type = "aeccdbcorridor";
                }
                else if (String.Compare(typeValue, "aeccdbpond", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    shortcutData.Type = "aeccdbpond";
                }
            }
        }

        /// <summary>
        /// call by parseDataToDB
        /// </summary>
        private void addFieldsToShortcut(XmlNode scNode, ref DBShortcutData dataSC)
        {
            // Adds a field "element*attribute" for every attribute of this element, then recurses
            // so nested elements add to the same shortcut. File names are split into path and
            // name, "use"-prefixed attributes become booleans, "color" becomes an integer, and
            // Vault attributes copy parent handles from other loaded shortcuts.
            if (scNode == null || dataSC == null)
            {
                return;
            }

            // An exception, such as int.Parse on a non-numeric value, ends this element's
            // processing and keeps the fields already added; each recursive call has its own try,
            // so siblings of a failing child are still processed.
            try
            {
                foreach (XmlAttribute nodeAttr in scNode.Attributes)
                {
                    // CIVIL_NET-95753 - DSSysVar not supported
                    // Strip the $ variables and reconnect the fileName.
                    if ((!String.IsNullOrEmpty(scNode.Name) && !String.IsNullOrEmpty(nodeAttr.Name)))
                    {
                        // The file element's name attribute is stored as separate File*path and
                        // File*name fields; parseDBToData joins them back together on save.
                        if (String.Compare(scNode.Name, "file", StringComparison.OrdinalIgnoreCase) == 0 && String.Compare(nodeAttr.Name, "name", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // Strip out the file/path variables separately
                            if ((! String.IsNullOrEmpty(nodeAttr.Value)) && (nodeAttr.Value.Contains("$")))
                            {
                                // Values containing "$" are split by hand on "\" or, failing that,
                                // "/". Example: "$Proj\sub\a.dwg" splits into three parts,
                                // building the path "$Proj\sub" (no separator after the last
                                // folder) and the name "a.dwg".
                                string _path_FromDB = null;
                                string _name_FromDB = null;

                                // strip out the $ variables after replacing the directory separator with a known symbol
                                string[] pathParts = nodeAttr.Value.Split(new char[] { '\\' });
                                if (pathParts.Length <= 1)
                                {
                                    pathParts = nodeAttr.Value.Split(new char[] { '/' });
                                }
                                if (pathParts.Length <= 1) // if it is still one part then the value is probably null
                                {
                                    // A "$" value with no separator skips the rest of this
                                    // attribute, including the FileInfoWithSysVar handling below.
                                    continue;
                                }

                                int partIdx = 0;
                                for (; partIdx < pathParts.Length - 1; partIdx++)
                                {
                                    string pathSep = pathParts.Length - 2 != partIdx ? @"\" : null;
                                    _path_FromDB += pathParts[partIdx] + pathSep;
                                }
                                _name_FromDB = pathParts[partIdx];
                                dataSC.addField(new DBField("File" + m_separator + "path", _path_FromDB));
                                dataSC.addField(new DBField("File" + m_separator + "name", _name_FromDB));

                            }
                            // Every file name, "$" or not, is also passed through
                            // FileInfoWithSysVar, which expands a leading %DSSysVar% and puts it
                            // back into the directory for saving and display.
                            FileInfoWithSysVar fileInfo = new FileInfoWithSysVar(nodeAttr.Value);
                            if (fileInfo != null)
                            {
                                dataSC.addField(new DBField("File" + m_separator + "path", fileInfo.DirectoryNameForSaveAndDisplay));
                                dataSC.addField(new DBField("File" + m_separator + "name", fileInfo.Name));
                            }
                        }
                        else
                        {
                            // First three characters, so "useStyle" gives "use"; a name shorter
                            // than three characters is taken whole.
                            string newFieldName = nodeAttr.Name.Substring(0, Math.Min(3, nodeAttr.Name.Length));
                            if (!String.IsNullOrEmpty(newFieldName) && String.Compare(newFieldName, "use", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // Any non-zero integer is true, so "-1" and "1" both load as true;
                                // on save parseDBToData writes true as "-1" and false as "0".
                                bool boolVal = (int.Parse(nodeAttr.Value) == 0 ? false : true);
                                dataSC.addField(new DBBooleanField(scNode.Name + m_separator + nodeAttr.Name, boolVal));
                            }
                            else if (String.Compare(nodeAttr.Name, "color", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                int value = int.Parse(nodeAttr.Value);
                                dataSC.addField(new DBIntField(scNode.Name + m_separator + nodeAttr.Name, value, 0, 256));
                            }
                            else
                            {
                                // Every other attribute is kept as a plain string field under the
                                // same element*attribute key.
                                dataSC.addField(new DBField(scNode.Name + m_separator + nodeAttr.Name, nodeAttr.Value));
                            }

                            // CIVIL_NET-102910: No Fields for Vault object
                            // unset the handle values for the Vault 
                            if (String.Compare(scNode.Name, "Vault", StringComparison.OrdinalIgnoreCase) == 0 && String.Compare(nodeAttr.Name, "parentAlignmentGeometryHandleHigh", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // A positive Vault parent handle is copied into
                                // Object*parentHandleHigh, and the modified flag is cleared so the
                                // copy made during loading is not reported by dataUpdated as a
                                // user edit.
                                if (int.Parse(nodeAttr.Value) > 0)
                                {
                                    DBField parentHandleHigh = dataSC.getField("Object*parentHandleHigh"); 
                                    parentHandleHigh.FieldValue = nodeAttr.Value;
                                    dataSC.setField(parentHandleHigh); 
                                    dataSC.resetModifiedFlag();
                                }
                            }
                            else if (String.Compare(scNode.Name, "Vault", StringComparison.OrdinalIgnoreCase) == 0 && String.Compare(nodeAttr.Name, "parentAlignmentGeometryHandleLow", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // Same handling as the high part, for the low part of the parent
                                // handle.
                                if (int.Parse(nodeAttr.Value) > 0)
                                {
                                    DBField parentHandleLow = dataSC.getField("Object*parentHandleLow");
                                    parentHandleLow.FieldValue = nodeAttr.Value;
                                    dataSC.setField(parentHandleLow); 
                                    dataSC.resetModifiedFlag();
                                }
                            }
                            else if (String.Compare(scNode.Name, "Vault", StringComparison.OrdinalIgnoreCase) == 0 && String.Compare(nodeAttr.Name, "parentXMLFilename", StringComparison.OrdinalIgnoreCase) == 0)
                            {

                                // Look for parentFile in the shortcut list 
                                // in the case that the parentAlignmentGeometryFileName is
                                // not an absolute path name but a file handle.
                                IList<DBShortcutData> sois = m_pDbManager.getShortcutDataList(nodeAttr.Value);
                                // The referenced file's shortcuts are found only if that file was
                                // loaded earlier in this search, since the store holds only files
                                // processed so far.
                                if (sois != null && sois.Count != 0)
                                {
                                    foreach (DBShortcutData soi in sois)
                                    {
                                        // Each of the two parent handle parts and the parent file
                                        // name is updated if present or added if absent; with
                                        // several matching shortcuts, the values of the last one
                                        // remain.
                                        DBField parentLow_fromDB = soi.getField("Object" + m_separator + "handleLow"); 
                                                      
                                        if (parentLow_fromDB != null && !String.IsNullOrEmpty(parentLow_fromDB.FieldValue))
                                        {
                                            DBField handleLow = dataSC.getField("Object*parentAlignmentGeometryHandleLow"); 
                                            if (handleLow != null)
                                            {
                                                handleLow.FieldValue = parentLow_fromDB.FieldValue;
                                                dataSC.setField(handleLow);
                                            }
                                            else
                                            {
                                                DBField handleLowString = new DBField("Object*parentAlignmentGeometryHandleLow", parentLow_fromDB.FieldValue);
                                                dataSC.addField(handleLowString);
                                            }
                                        }

                                        DBField parentHigh_fromDB = soi.getField("Object" + m_separator + "handleHigh");
                                        if (parentHigh_fromDB != null && !String.IsNullOrEmpty(parentHigh_fromDB.FieldValue))
                                        {
                                            DBField handleHigh = dataSC.getField("Object*parentAlignmentGeometryHandleHigh");
                                            if (handleHigh != null)
                                            {
                                                handleHigh.FieldValue = parentHigh_fromDB.FieldValue;
                                                dataSC.setField(handleHigh);
                                            }
                                            else
                                            {
                                                DBField handleHighString = new DBField("Object*parentAlignmentGeometryHandleHigh", parentHigh_fromDB.FieldValue);
                                                dataSC.addField(handleHighString);
                                            }
                                        }

                                        DBField fileName_FromDB = soi.getField("File" + m_separator + "name"); // no need to get the name first
                                        if (fileName_FromDB != null && !String.IsNullOrEmpty(fileName_FromDB.FieldValue))
                                        {
                                            DBField fileNameField = dataSC.getField("Object*parentAlignmentGeometryFileName");
                                            if (fileNameField != null)
                                            {
                                                // The attribute value itself is stored, not the
                                                // matching shortcut's name; applyChangesToNewFolder
                                                // later swaps it for a folder and file name.
                                                fileNameField.FieldValue = nodeAttr.Value;
                                                dataSC.setField(fileNameField);
                                            }
                                            else
                                            {
                                                DBField newFileName = new DBField("Object*parentAlignmentGeometryFileName", nodeAttr.Value);
                                                dataSC.addField(newFileName);
                                            }
                                        }


                                        // Cleared after each copy so that values filled in during
                                        // loading do not mark the shortcut as changed.
                                        dataSC.resetModifiedFlag();
                                    }
                                }
                                    
                            }
                        }
                    }
                }


                // Child elements add their attributes to the same shortcut, which is how one
                // shortcut element with nested elements becomes one flat field list.
                foreach (XmlNode subNode in scNode.ChildNodes)
                {
                    addFieldsToShortcut(subNode, ref dataSC);
                }
            }
            catch (Exception)
            {

            }

        }
        #endregion

        #region save data to schema
        /// <summary>
        /// call by applyChanges
        /// </summary>
        private bool parseDBToData(DBShortcutData scData, DBNode currentDBNode,
                                   ref XmlElement parentNode, ref XmlDocument newDoc)
        {
            // Appends an element for currentDBNode under parentNode and writes as attributes every
            // field whose prefix matches the element name case-insensitively, then recurses into
            // the template's children. Every call scans the whole field list, and when children
            // exist the result is that of the last child.
            bool ret = false;
            if (scData == null || currentDBNode == null || parentNode == null || String.IsNullOrEmpty(currentDBNode.Name))
            {
                return ret;
            }

            XmlElement curXmlElem = newDoc.CreateElement(currentDBNode.Name);
            parentNode.AppendChild(curXmlElem);

            IList<DBField> fieldList = scData.getAllFields();
            if (fieldList == null)
            {
                return ret;
            }

            ret = true;
            foreach (DBField field in fieldList)
            {
                string fieldName = field.FieldName;
                string fieldValue = field.FieldValue;
                if (!String.IsNullOrEmpty(fieldName))
                {
                    // Splits at the first separator: "Object*type" gives element "Object" and
                    // attribute "type".
                    int separatorIdx = fieldName.IndexOf(m_separator, StringComparison.Ordinal);
                    if (separatorIdx != -1)
                    {
                        string nodeName = fieldName.Substring(0, separatorIdx);
                        string nodeAttrName = fieldName.Substring(separatorIdx + 1);
                        if (!String.IsNullOrEmpty(nodeName) && !String.IsNullOrEmpty(nodeAttrName) && String.Compare(nodeName, curXmlElem.Name, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // Reset for each matching field and set back to true only when an
                            // attribute is actually written.
                            ret = false;
                            // The shortcut name is Shortcut*name if that field exists, otherwise
                            // folder\file:object. Example: "c:\p", "a.dwg" and "Align1" give
                            // "c:\p\a.dwg:Align1". The break ends this element's field loop; child
                            // elements are still written by the recursion below.
                            if (String.Compare(nodeName, "shortcut", StringComparison.OrdinalIgnoreCase) == 0 && String.Compare(nodeAttrName, "name", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                DBField tempProp = scData.getField("Shortcut" + m_separator + "name");
                                if (tempProp != null)
                                {
                                    curXmlElem.SetAttribute(nodeAttrName, tempProp.FieldValue);
                                    ret = true;
                                }
                                else if (scData.getField("File" + m_separator + "path") != null && scData.getField("File" + m_separator + "name") != null && scData.getField("Object" + m_separator + "name") != null)
                                {
                                    string myFilePath = scData.getField("File" + m_separator + "path").FieldValue;
                                    string myFileName = scData.getField("File" + m_separator + "name").FieldValue;
                                    string myShortcutName = scData.getField("Object" + m_separator + "name").FieldValue;
                                    curXmlElem.SetAttribute(nodeAttrName, myFilePath + "\\" + myFileName + ":" + myShortcutName);
                                    ret = true;
                                }
                                break;
                            }
                            if (String.Compare(nodeName, "file", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                if (String.Compare(nodeAttrName, "path", StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    // The path is written as part of the name attribute, so
                                    // skipping this field keeps the file element from getting a
                                    // separate path attribute.
                                    continue; // don't save the file name as 2 attributes
                                }
                                if (String.Compare(nodeAttrName, "name", StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    if (scData.getField("File" + m_separator + "path") != null && scData.getField("File" + m_separator + "name") != null)
                                    {
                                        string myFilePath = scData.getField("File" + m_separator + "path").FieldValue;
                                        string myFileName = scData.getField("File" + m_separator + "name").FieldValue;
                                        // Rejoins the fields addFieldsToShortcut split apart, e.g.
                                        // "c:\p" and "a.dwg" give "c:\p\a.dwg"; the break then
                                        // ends this element's field loop.
                                        curXmlElem.SetAttribute(nodeAttrName, myFilePath + @"\" + myFileName);
                                        ret = true;
                                    }
                                    break;
                                }
                            }

                            string newNodeAttrName = nodeAttrName.Substring(0, Math.Min(3, nodeAttrName.Length));
                            if (!String.IsNullOrEmpty(newNodeAttrName) && String.Compare(newNodeAttrName, "use", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // Reverses the load-time parse: a stored "true" is written as
                                // "-1", anything else as "0".
                                fieldValue = (String.Compare(field.FieldValue, "true", StringComparison.OrdinalIgnoreCase) == 0 ? "-1" : "0");
                            }
                            curXmlElem.SetAttribute(nodeAttrName, fieldValue);
                            ret = true;
                        }
                    }
                }
            }

            // Each template child produces one nested element, built from the same shortcut's
            // field list.
            if (currentDBNode.ChildNodes != null)
            {
                foreach (DBNode childNode in currentDBNode.ChildNodes)
                {
                    ret = parseDBToData(scData, childNode, ref curXmlElem, ref newDoc);
                }
            }

            return ret;

        }


        #endregion

        #region debug purpose
        /// <summary>
        /// Deletes from disk every file in the loaded list that still exists; a failed delete is
        /// ignored and the loop moves on. The list itself and the cached data are left unchanged.
        /// </summary>
        public void removeOpenedFiles()
        {
            if (m_folderFileNames == null)
            {
                return;
            }

            foreach (string oneFile in m_folderFileNames)
            {
                if (!String.IsNullOrEmpty(oneFile) && File.Exists(oneFile))
                {
                    try
                    {
                        File.Delete(oneFile);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

        }
        #endregion

        #endregion

        #region events
        /// <summary>
        /// Raised by findFiles after a search that was not cancelled, carrying the list of loaded
        /// files.
        /// </summary>
        public event EditorEventHandler WFset;
        /// <summary>
        /// Raised once for each directory about to be searched; setting CancelFlag on the arguments
        /// stops the search.
        /// </summary>
        public event EditorEventHandler SearchFolderSet;
        /// <summary>
        /// Raised by openWorkingFolder right after cleanUp, before the folder is checked, with null
        /// sender and null arguments.
        /// </summary>
        public event EditorEventHandler CleanupUI;
        /// <summary>
        /// Raised at the end of applyChanges with the names of the files it attempted to save.
        /// </summary>
        public event EditorEventHandler FileSaved;

        #endregion

        #region nested class

        /// <summary>
        /// Wraps a FileInfo whose name may begin with the %DSSysVar% placeholder. The placeholder
        /// is replaced by the DSSYSVAR environment variable to build the real path, and
        /// DirectoryNameForSaveAndDisplay puts the placeholder back in place of that folder.
        /// </summary>
        public class FileInfoWithSysVar
        {
            FileInfo m_fileInfo;
            private string m_sDirectoryNameOfSysVar = string.Empty;
            private const string SUPPORTED_SYSTEM_VARIABLE = "DSSysVar";
            private const string PLACE_HOLDER = "%" + SUPPORTED_SYSTEM_VARIABLE + "%";

            public FileInfoWithSysVar(string fileName)
            {
                string theFileName = fileName;
                // Ordinal comparison, so the placeholder must appear at the very start with
                // exactly this casing.
                if (theFileName.StartsWith(PLACE_HOLDER, StringComparison.Ordinal))
                {
                    string theDSSysVarFolfer = string.Empty;
                    try
                    {
                        // If the variable is unset, DirectoryInfo throws on the null value; the
                        // catch leaves the stored root empty, and the placeholder then stays in
                        // the file name.
                        theDSSysVarFolfer = Environment.GetEnvironmentVariable(SUPPORTED_SYSTEM_VARIABLE.ToUpper());
                        // keep the normalized full name of the system variable's folder
                        System.IO.DirectoryInfo theRootDir = new System.IO.DirectoryInfo(theDSSysVarFolfer);
                        // The normalized full name is kept so its length can later be cut off the
                        // front of the resolved directory name.
                        m_sDirectoryNameOfSysVar = theRootDir.FullName;

                    }
                    catch (Exception)
                    { }
                    if (theDSSysVarFolfer != null && theDSSysVarFolfer != string.Empty)
                    {
                        // Example: with DSSYSVAR set to "d:\root", "%DSSysVar%\a\b.xml" becomes
                        // "d:\root\a\b.xml".
                        theFileName = theDSSysVarFolfer + theFileName.Substring(PLACE_HOLDER.Length);
                    }
                }
                m_fileInfo = new FileInfo(theFileName);
            }

            public string DirectoryNameForSaveAndDisplay
            {
                get {
                    // A non-empty root means the placeholder was resolved in the constructor and
                    // should be restored here.
                    if (m_sDirectoryNameOfSysVar != string.Empty)
                    {
                        // Cuts the resolved root off the front of the directory: with root
                        // "d:\root" and file "d:\root\a\b.xml", the directory "d:\root\a" becomes
                        // "%DSSysVar%\a".
                        return PLACE_HOLDER + m_fileInfo.DirectoryName.Substring(m_sDirectoryNameOfSysVar.Length);
                    }
                    else
                    {
                        // Names without the placeholder report the plain directory of the file.
                        return m_fileInfo.DirectoryName;
                    }
                }
            }

            public string DirectoryName
            {
                get { return m_fileInfo.DirectoryName; }
            }
            public string Name
            {
                get { return m_fileInfo.Name; }
            }
            public bool Exists
            {
                get { return m_fileInfo.Exists; }
            }

        }
        #endregion
    }
}
