using System.Windows.Forms;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    internal partial class About : Form
    {

        public About()
        {
            InitializeComponent();
            initButton();
        }

        /// <summary>
        /// Initialization.
        /// </summary>
        private void initButton()
        {
            // Making OK the active, accept and cancel button lets both Enter and Esc close the
            // dialog.
            this.ActiveControl = okButton;
            this.AcceptButton = okButton;
            this.CancelButton = okButton;

            StartPosition = FormStartPosition.CenterParent;
        }




    }
}
