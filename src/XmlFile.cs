/*
 * Wraps one XML file on disk together with the stream used to read or write it. createXmlFile
 * opens an existing .xml or .c3dData file read-only, and createNewXmlFile records only a path.
 * loadXml checks the first few elements for a shortcuts element, recording the declaration,
 * comment and projectdesc on the way, then parses the whole stream. saveXml replaces the file's
 * contents with a document. Each load or save closes the stream, so loadXml yields a document only
 * once per object.
 */
using System;
using System.Xml;
using System.IO;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    public class XmlFile : IDisposable
    {
        // Summary:
        //    Disposes all the resources used by this object.
        public void Dispose()
        {
            releaseLock();
            m_strXMLFileName = null;
            m_strDeclaration = null;
            m_strComment = null;
            m_strProjectDesc = null;
        }

        public static XmlFile createXmlFile(string fileName)
        {
            XmlFile xmlFile = null;
            try
            {
                FileInfo fileInfo = new FileInfo(fileName);
                // A null name throws inside the FileInfo constructor and is caught below, so the
                // result is null, just as for a missing file or any other extension.
                if (fileName != null && fileInfo.Exists)
                {
                    if (string.Compare(fileInfo.Extension, ".xml", StringComparison.OrdinalIgnoreCase) == 0 ||
                        string.Compare(fileInfo.Extension, ".c3dData", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Read access with FileShare.ReadWrite lets other processes keep using the
                        // file while it is held; because this stream cannot write, saveXml opens
                        // its own.
                        FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        if (fileStream != null)
                        {
                            xmlFile = new XmlFile(fileName, fileStream, false);
                        }
                    }
                }
            }
            catch (Exception)
            {
                xmlFile = null;
            }
            return xmlFile;
        }

        public static XmlFile createNewXmlFile(string fileName)
        {
            XmlFile xmlFile = null;
            try
            {
                // No stream is opened and nothing touches the disk here; the file first appears
                // when saveXml creates it.
                xmlFile = new XmlFile(fileName, null, true);
            }
            catch (Exception)
            {
                xmlFile = null;
            }
            return xmlFile;
        }
        /// <summary>
        /// Passing isNewFile as true makes loadXml and validate refuse to read, even if a stream is
        /// given.
        /// </summary>
        protected XmlFile(string fileName, FileStream fileStream, bool isNewFile)
        {
            m_strXMLFileName = fileName;
            m_fileStream = fileStream;
            m_bIsNewFile = isNewFile;
        }

        string m_strXMLFileName;
        string m_strProjectDesc;
        string m_strDeclaration;
        string m_strComment;
        FileStream m_fileStream = null;
        bool m_bIsNewFile = false;

        public string FileName
        {
            get
            {
                return m_strXMLFileName;
            }
        }

        public string ProjDesc
        {
            get
            {
                return m_strProjectDesc;
            }
        }

        public string Declaration
        {
            get
            {
                return m_strDeclaration;
            }
        }

        public string Comment
        {
            get
            {
                return m_strComment;
            }
            set
            {
                m_strComment = value;
            }
        }

        public XmlDocument loadXml()
        {
            XmlDocument loadedDoc = null;
            XmlReader tempReader = null;
            try
            {
                // Returns null for new files and for any second call, because the first call
                // releases and nulls the stream.
                if (m_fileStream != null && m_bIsNewFile == false)
                {
                    tempReader = XmlReader.Create(m_fileStream);

                    if (validate(tempReader) == true)
                    {
                        loadedDoc = new XmlDocument();
                        // validate has already consumed part of the stream, so Position is reset
                        // to 0 and the document is parsed again from the first byte.
                        tempReader.MoveToContent();
                        m_fileStream.Position = 0;
                        loadedDoc.Load(m_fileStream);
                    }
                    //Close or release file after loading
                    releaseLock();
                }
            }
            catch (Exception)
            {
                loadedDoc = null;
                releaseLock();
            }
            return loadedDoc;
        }

        /// <summary>
        /// validate checks the count only after inspecting each element, so up to four elements are
        /// examined: a shortcuts element at the fourth start tag still passes, but one at the fifth
        /// does not.
        /// </summary>
        int m_nElementsToCheck = 3;
        private bool validate(XmlReader reader)
        {
            bool bValidFile = false;
            if (reader == null || m_bIsNewFile == true)
            {
                return bValidFile;
            }

            try
            {
                int i = 0;
                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;
                    switch (nType)
                    {
                        case XmlNodeType.Element:
                            i++;
                            if (!string.IsNullOrEmpty(reader.Name))
                            {

                                if (string.Compare(reader.Name, "projectdesc", StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    // ReadElementString moves the reader past the end tag, so the
                                    // shortcuts check below sees the following node; a projectdesc
                                    // with child elements throws here, and the catch marks the
                                    // file invalid.
                                    m_strProjectDesc = reader.ReadElementString(reader.Name);
                                }

                                // Scanning stops at the first shortcuts element, so comments or a
                                // declaration after it are not recorded.
                                if (string.Compare(reader.Name, "shortcuts", StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    //Since there is no scope to get back to parent element,
                                    //then valid xml file indicates check is complete
                                    bValidFile = true;

                                }
                            }
                            break;
                        case XmlNodeType.Comment:
                            m_strComment = reader.Value;
                            break;
                        case XmlNodeType.XmlDeclaration:
                            // Value holds the declaration's inner text, for example version="1.0"
                            // encoding="utf-8", without the angle brackets or the xml keyword.
                            m_strDeclaration = reader.Value;
                            break;
                    }
                    if (bValidFile || i > m_nElementsToCheck)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
                bValidFile = false;
            }
            return bValidFile;
        }

        public bool saveXml(XmlDocument newDoc)
        {
            bool bRet = false;
            // Only newDoc's content reaches the file; the Comment, Declaration and ProjDesc held
            // by this object are not written.
            if (newDoc == null)
            {
                return bRet;
            }

            try
            {
                if (m_fileStream == null || !m_fileStream.CanWrite)
                {
                    // FileMode.Create truncates an existing file. This runs when no writable stream
                    // is held: for new files, after loadXml has released its stream, and in place of
                    // the read-only stream createXmlFile opened.
                    releaseLock();
                    m_fileStream = new FileStream(m_strXMLFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                }
                //Clear the stream as XmlDocument will overwrite but not erase
                m_fileStream.Position = 0;
                m_fileStream.SetLength(0);
                newDoc.Save(m_fileStream);

                //Close or release file after saving
                releaseLock();
                // The method reports true only after the document is written and the stream
                // closed, which flushes it to disk.
                bRet = true;
            }
            catch (Exception)
            {
                bRet = false;
            }
            return bRet;
        }

        private void releaseLock()
        {
            if (m_fileStream != null)
            {
                m_fileStream.Close();
                // Nulling the field lets saveXml, loadXml and Dispose tell that no stream is held,
                // and makes repeated calls harmless.
                m_fileStream = null;
            }
        }
    }
}
