/*
 * Declares an event delegate with the standard sender and EventArgs signature.
 */
using System;
using System.Windows.Forms;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
  public delegate void EditorEventHandler(object sender, EventArgs e);
}
