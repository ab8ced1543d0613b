/*
 * Keeps the main window's position, size and start mode and the grid column order in one lazily
 * created instance shared by the process. getInstance reads a per-user file with
 * DataContractSerializer on the first call, keeping the defaults when the file is absent or
 * unreadable, and Save writes the current values back, creating any folders it needs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Autodesk.Belretec;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
  /// <summary>
  /// The attribute lets DataContractSerializer write every field, private ones included, without
  /// data-contract attributes.
  /// </summary>
  [Serializable]
  class UserSettings
  {
    private Point m_formStartPosition = new Point(0,0);
    private Size m_formStartSize = new Size(600,400);
    private FormStartPosition m_formStartType = System.Windows.Forms.FormStartPosition.CenterScreen;
    private List<string> m_dataGridViewColumnOrder = new List<string>();
    
    private static UserSettings m_userSettings = null;
    private static string m_fileName = "ShortcutEditorSettings.dat";

    private UserSettings()
    {
      // Default grid column order by column name; a loaded file replaces it.
      m_dataGridViewColumnOrder.AddRange(new string[] { "type", "objectname", "path", "sourcefile", "usetomatch" });
    }

    /// <summary>
    /// The path is local application data, then a vendor and a tool folder, the product version and
    /// m_fileName, so each version keeps its own file. Any failure is swallowed and leaves the
    /// default instance. Later calls return the cached instance without reading again.
    /// </summary>
    public static UserSettings getInstance()
    {
      if (m_userSettings == null)
      {
        m_userSettings = new UserSettings();

        Stream reader = null;
        try
        {
          // get the file path 
          string strSettingsFile = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
          strSettingsFile += @"\Autodesk\C3D ShortcutEditor\";
          strSettingsFile += AssemblyInformation.ProductVersion;
          strSettingsFile += @"\";
          strSettingsFile += m_fileName;

          if (File.Exists(strSettingsFile))
          {
            reader = File.Open(strSettingsFile, FileMode.Open, FileAccess.Read);
            if (reader != null)
            {
              DataContractSerializer serializer = new DataContractSerializer(typeof(UserSettings));
              if (serializer != null)
              {
                m_userSettings = serializer.ReadObject(reader) as UserSettings;
              }
            }
          }
        }
        catch (Exception)
        {       
        }

        if (reader != null)
          reader.Close();
      }

      return m_userSettings;
    }

    /// <summary>
    /// Creates each missing folder level in turn, then overwrites the file via FileMode.Create.
    /// Every exception is swallowed, so a failed save is silent and the values in memory stay as
    /// they were.
    /// </summary>
    public void Save()
    {
      Stream writer = null;
      try
      {
        // get the file path 
        string strSettingsFile = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        // make sure the Autodesk Application data folder exist
        strSettingsFile += @"\Autodesk";
        if (!Directory.Exists(strSettingsFile))
        {
          Directory.CreateDirectory(strSettingsFile);
        }

        // make sure the Civil 3D External Editor application data folder exist
        strSettingsFile = strSettingsFile + @"\C3D ShortcutEditor";
        if (!Directory.Exists(strSettingsFile))
        {
          Directory.CreateDirectory(strSettingsFile);
        }

        // make sure the path exist for storing versioned data
        strSettingsFile = strSettingsFile + @"\" + AssemblyInformation.ProductVersion;
        if (!Directory.Exists(strSettingsFile))
        {
          Directory.CreateDirectory(strSettingsFile);
        }

        strSettingsFile = strSettingsFile + @"\" + m_fileName;

        // overwrite the existing, if any.
        writer = File.Open(strSettingsFile, FileMode.Create);
        if (writer != null)
        {
          DataContractSerializer serializer = new DataContractSerializer(typeof(UserSettings));
          if (serializer != null)
          {
            serializer.WriteObject(writer, this);
          }
          writer.Close();
        }
      }
      catch (Exception)
      {
      }
    }

    public Point FormStartPosition 
    { 
      get 
      { 
        return m_formStartPosition; 
      }
      set
      {
        m_formStartPosition = value;
      }
    }

    public Size FormStartSize 
    { 
      get 
      {
        return m_formStartSize; 
      }
      set
      {
        m_formStartSize = value;
      }
    }

    public FormStartPosition FormStartType 
    { 
      get
      {
        return m_formStartType;
      }
      set
      {
        m_formStartType = value;
      }
    }

    /// <summary>
    ///  Column show order.
    /// </summary>
    public List<string> DataGridViewColumnOrder
    {
      // The list itself is returned, so changes made through it are what Save writes.
      get
      {
        return m_dataGridViewColumnOrder;
      }
      set
      {
        m_dataGridViewColumnOrder = value;
      }
    }
  }
}
