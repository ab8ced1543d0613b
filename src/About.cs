/*
 * Shows a fixed-size dialog whose labels are filled from the product constants once the designer
 * has built the controls.
 */
using System.Windows.Forms;
using Autodesk.Belretec;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    internal partial class About : Form
    {

        public About()
        {
            InitializeComponent();
            // This must run after InitializeComponent, which creates okButton. It makes the OK
            // button the focused, accept and cancel button, so Enter and Escape both click it.
            initButton();
            labelProductName.Text = AssemblyInformation.ProductName;
            labelVersion.Text = "Version " + AssemblyInformation.ProductVersion;
            labelCopyright.Text = AssemblyInformation.CopyrightNotice;
        }

        /// <summary>
        /// Initialization.
        /// </summary>
        private void initButton()
        {
            this.ActiveControl = okButton;
            this.AcceptButton = okButton;
            this.CancelButton = okButton;

            StartPosition = FormStartPosition.CenterParent;
        }




    }
}
