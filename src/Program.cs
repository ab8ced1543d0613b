using System;
using System.Windows.Forms;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    static class Program
    {
        /// <summary>
        /// Starts the editor; a folder given as the first argument is opened at start.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args.Length > 0 ? args[0] : null));
        }
    }
}
