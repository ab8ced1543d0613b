/*
 * Provides a single shared Find/Replace dialog with a Find tab and a Replace tab. The dialog does
 * no searching itself: its buttons raise events carrying the typed text, and a subscriber acts on
 * them. getSkeleton returns the one instance, rebuilding it after disposal. Switching tabs copies
 * the search text between the two find boxes and moves focus, the Enter button and the Escape
 * button to the visible tab. Find and replace buttons are enabled only while their find box holds
 * text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.Civil3D.ExternalXMLEditor
{
    /// <summary>
    /// FindAndReplace class.
    /// This class creates a find and replace form dialog to find or replace text in
    /// a TextBox.
    /// </summary>
    public class FindAndReplace : Form
    {
        // Single Instance of FindAndReplace
        private static FindAndReplace m_gFindAndReplace = null;

        /// <summary>
        /// Find and Create Skeleton form
        /// </summary>
        public static FindAndReplace getSkeleton()
        {
            // Create form if non-existent
            if (m_gFindAndReplace == null || m_gFindAndReplace.IsDisposed)
            {
                // A non-null but disposed form means the dialog was closed. A new form is built
                // and the old form's subscribers are re-added to it, so callers that subscribed
                // once keep receiving clicks.
                if (m_gFindAndReplace != null)
                {
                    FindAndReplace oTempFindAndReplace = new FindAndReplace();
                    oTempFindAndReplace.FindNextClicked += m_gFindAndReplace.FindNextClicked;
                    oTempFindAndReplace.ReplaceClicked += m_gFindAndReplace.ReplaceClicked;
                    oTempFindAndReplace.ReplaceAllClicked += m_gFindAndReplace.ReplaceAllClicked;
                    // The old form is replaced only after its handler lists have been read, since
                    // they are read from that instance.
                    m_gFindAndReplace = oTempFindAndReplace;
                }
                else
                {
                    m_gFindAndReplace = new FindAndReplace();
                }
            }
            return m_gFindAndReplace;
        }

        #region Event Handlers
        /// <summary>
        /// These events are raised only when at least one handler is attached. The find event
        /// carries a FindEventArgs and both replace events carry a ReplaceEventArgs.
        /// </summary>
        public event EditorEventHandler FindNextClicked;
        public event EditorEventHandler ReplaceClicked;
        public event EditorEventHandler ReplaceAllClicked;

        #endregion

        /// <summary>
        /// Constructor - starts with Single Instance of FindAndReplace
        /// </summary>
        private FindAndReplace()
        {
            // initButton must run after InitializeComponent because it refers to controls created
            // there.
            InitializeComponent();
            initButton();
        }

        private void initButton()
        {
            ActiveControl = findTextBox1;
            AcceptButton = this.findNextButton1;
            this.CancelButton = this.cancelButton1;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Highlight Replace Tab
        /// </summary>
        public void highLightReplaceTab(bool bHightlightReplaceTab)
        {
            // The tab is switched only when the requested tab is not already selected. Focus, the
            // Enter button and the Escape button then move to that tab's controls.
            if (bHightlightReplaceTab && tabControl.SelectedTab.Name.Equals(findTabPage.Name))
            {
                tabControl.SelectTab(replaceTabPage.Name);
                ActiveControl = findTextBox2;
                AcceptButton = this.findNextButton2;
                this.CancelButton = this.cancelButton2;
            }
            else if (!bHightlightReplaceTab && tabControl.SelectedTab.Name.Equals(replaceTabPage.Name))
            {
                tabControl.SelectTab(findTabPage.Name);
                ActiveControl = findTextBox1;
                AcceptButton = this.findNextButton1;
                this.CancelButton = this.cancelButton1;
            }
        }

        /// <summary>
        /// Initialize find string
        /// </summary>
        public void initFindString(string findString)
        {
            // A null or empty string leaves both boxes unchanged, so the previous search stays.
            // Otherwise the text is fully selected, so typing overwrites it.
            if (!String.IsNullOrEmpty(findString))
            {
                findTextBox1.Text = findTextBox2.Text = findString;
                findTextBox1.SelectionStart =
                    findTextBox2.SelectionStart = 0;
                findTextBox1.SelectionLength =
                    findTextBox2.SelectionLength = findString.Length;
            }
        }



        #region Event Listener Methods

        /// <summary>
        /// Changes default button/delegate and copies text to other tab depending on tab
        /// </summary>
        private void tab_Changed(object sender, TabControlEventArgs e)
        {
            // A tab without a name matches neither branch, so nothing is done.
            if (String.IsNullOrEmpty(e.TabPage.Name))
                return;

            if (e.TabPage.Name.Equals(findTabPage.Name))
            {
                ActiveControl = findTextBox1;
                AcceptButton = this.findNextButton1;
                this.CancelButton = this.cancelButton1;
                // The search string follows the user across tabs. For example, typing "abc" on
                // Replace and then switching to Find shows "abc" selected in findTextBox1.
                findTextBox1.Text = findTextBox2.Text;
                if (!String.IsNullOrEmpty(findTextBox1.Text))
                {
                    findTextBox1.SelectionStart = 0;
                    findTextBox1.SelectionLength = findTextBox1.Text.Length;
                }
            }
            else if (e.TabPage.Name.Equals(replaceTabPage.Name))
            {
                ActiveControl = findTextBox2;
                AcceptButton = this.findNextButton2;
                this.CancelButton = this.cancelButton2;
                findTextBox2.Text = findTextBox1.Text;
                if (!String.IsNullOrEmpty(findTextBox2.Text))
                {
                    findTextBox2.SelectionStart = 0;
                    findTextBox2.SelectionLength = findTextBox2.Text.Length;
                }
            }

        }

        /// <summary>
        /// Handler for find next button. Uses the text box of the selected tab.
        /// </summary>
        private void findNextButton_Click(object sender, EventArgs e)
        {
            if (FindNextClicked != null)
            {
                // One handler serves both find buttons, so the text box is chosen by the selected
                // tab.
                FindEventArgs findArgs = new(
                    tabControl.SelectedTab.Name.Equals(findTabPage.Name) ? findTextBox1.Text : findTextBox2.Text);
                FindNextClicked(this, findArgs);
            }
        }

        /// <summary>
        /// Handler for replace button.
        /// </summary>
        private void replaceButton_Click(object sender, EventArgs e)
        {
            if (ReplaceClicked != null)
            {
                // Both replace handlers read findTextBox2, because replacing is only offered on
                // the Replace tab. The false flag marks a single replacement; Replace All passes
                // true.
                ReplaceEventArgs replaceArgs = new(findTextBox2.Text, replaceTextBox.Text, false);
                ReplaceClicked(this, replaceArgs);
            }
        }

        /// <summary>
        /// Handler for replace all button.
        /// </summary>
        private void replaceAllButton_Click(object sender, EventArgs e)
        {
            if (ReplaceAllClicked != null)
            {
                ReplaceEventArgs replaceAllArgs = new(findTextBox2.Text, replaceTextBox.Text, true);
                ReplaceAllClicked(this, replaceAllArgs);
            }
        }

        /// <summary>
        /// Handler for cancel button. Just closes the dialog box.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Both cancel buttons also have DialogResult.Cancel set.
            this.Close();
        }

        /// <summary>
        /// Control enable state based on text box 1
        /// </summary>
        private void findTextBox1_TextChanged(object sender, EventArgs e)
        {
            // An empty find box disables the button, so it cannot be clicked with an empty search.
            findNextButton1.Enabled = !String.IsNullOrEmpty(findTextBox1.Text);
        }

        /// <summary>
        /// Control enable state based on text box 2
        /// </summary>
        private void findTextBox2_TextChanged(object sender, EventArgs e)
        {
            findNextButton2.Enabled = !String.IsNullOrEmpty(findTextBox2.Text);
            // Replace and Replace All depend only on the find text. An empty replacement is still
            // allowed, which replaces matches with nothing.
            replaceAllButton.Enabled = replaceButton.Enabled = !String.IsNullOrEmpty(findTextBox2.Text);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            // The base Form cleanup runs whether or not disposing is true.
            base.Dispose(disposing);
        }

        #region InitializeComponent

        /// <summary>
        /// Text, sizes and positions come from the form's resource file through ApplyResources.
        /// Only behaviour is wired here: the tab Selected event goes to tab_Changed, and each
        /// button's Click goes to its handler. Both find-next buttons share findNextButton_Click,
        /// and both cancel buttons share cancelButton_Click.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FindAndReplace));
            tabControl = new TabControl();
            findTabPage = new TabPage();
            FindLabel1 = new Label();
            cancelButton1 = new Button();
            findNextButton1 = new Button();
            findTextBox1 = new TextBox();
            replaceTabPage = new TabPage();
            ReplaceLabel = new Label();
            FindLabel2 = new Label();
            replaceAllButton = new Button();
            replaceButton = new Button();
            cancelButton2 = new Button();
            findNextButton2 = new Button();
            replaceTextBox = new TextBox();
            findTextBox2 = new TextBox();
            tabControl.SuspendLayout();
            findTabPage.SuspendLayout();
            replaceTabPage.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl
            // 
            resources.ApplyResources(tabControl, "tabControl");
            tabControl.Controls.Add(findTabPage);
            tabControl.Controls.Add(replaceTabPage);
            tabControl.HotTrack = true;
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.SizeMode = TabSizeMode.FillToRight;
            tabControl.Selected += new TabControlEventHandler(tab_Changed);
            // 
            // findTabPage
            // 
            findTabPage.Controls.Add(FindLabel1);
            findTabPage.Controls.Add(cancelButton1);
            findTabPage.Controls.Add(findNextButton1);
            findTabPage.Controls.Add(findTextBox1);
            resources.ApplyResources(findTabPage, "findTabPage");
            findTabPage.Name = "findTabPage";
            findTabPage.UseVisualStyleBackColor = true;
            // 
            // FindLabel1
            // 
            resources.ApplyResources(FindLabel1, "FindLabel1");
            FindLabel1.Name = "FindLabel1";
            // 
            // cancelButton1
            // 
            resources.ApplyResources(cancelButton1, "cancelButton1");
            cancelButton1.DialogResult = DialogResult.Cancel;
            cancelButton1.Name = "cancelButton1";
            cancelButton1.UseVisualStyleBackColor = true;
            cancelButton1.Click += new EventHandler(cancelButton_Click);
            // 
            // findNextButton1
            // 
            resources.ApplyResources(findNextButton1, "findNextButton1");
            findNextButton1.DialogResult = DialogResult.Yes;
            findNextButton1.Name = "findNextButton1";
            findNextButton1.UseVisualStyleBackColor = true;
            findNextButton1.Click += new EventHandler(findNextButton_Click);
            // 
            // findTextBox1
            // 
            resources.ApplyResources(findTextBox1, "findTextBox1");
            findTextBox1.Name = "findTextBox1";
            findTextBox1.TextChanged += new EventHandler(findTextBox1_TextChanged);
            // 
            // replaceTabPage
            // 
            replaceTabPage.Controls.Add(ReplaceLabel);
            replaceTabPage.Controls.Add(FindLabel2);
            replaceTabPage.Controls.Add(replaceAllButton);
            replaceTabPage.Controls.Add(replaceButton);
            replaceTabPage.Controls.Add(cancelButton2);
            replaceTabPage.Controls.Add(findNextButton2);
            replaceTabPage.Controls.Add(replaceTextBox);
            replaceTabPage.Controls.Add(findTextBox2);
            resources.ApplyResources(replaceTabPage, "replaceTabPage");
            replaceTabPage.Name = "replaceTabPage";
            replaceTabPage.UseVisualStyleBackColor = true;
            // 
            // ReplaceLabel
            // 
            resources.ApplyResources(ReplaceLabel, "ReplaceLabel");
            ReplaceLabel.Name = "ReplaceLabel";
            // 
            // FindLabel2
            // 
            resources.ApplyResources(FindLabel2, "FindLabel2");
            FindLabel2.Name = "FindLabel2";
            // 
            // replaceAllButton
            // 
            resources.ApplyResources(replaceAllButton, "replaceAllButton");
            replaceAllButton.DialogResult = DialogResult.Yes;
            replaceAllButton.Name = "replaceAllButton";
            replaceAllButton.UseVisualStyleBackColor = true;
            replaceAllButton.Click += new EventHandler(replaceAllButton_Click);
            // 
            // replaceButton
            // 
            resources.ApplyResources(replaceButton, "replaceButton");
            replaceButton.DialogResult = DialogResult.Yes;
            replaceButton.Name = "replaceButton";
            replaceButton.UseVisualStyleBackColor = true;
            replaceButton.Click += new EventHandler(replaceButton_Click);
            // 
            // cancelButton2
            // 
            resources.ApplyResources(cancelButton2, "cancelButton2");
            cancelButton2.DialogResult = DialogResult.Cancel;
            cancelButton2.Name = "cancelButton2";
            cancelButton2.UseVisualStyleBackColor = true;
            cancelButton2.Click += new EventHandler(cancelButton_Click);
            // 
            // findNextButton2
            // 
            resources.ApplyResources(findNextButton2, "findNextButton2");
            findNextButton2.DialogResult = DialogResult.Yes;
            findNextButton2.ForeColor = SystemColors.ControlText;
            findNextButton2.Name = "findNextButton2";
            findNextButton2.UseVisualStyleBackColor = true;
            findNextButton2.Click += new EventHandler(findNextButton_Click);
            // 
            // replaceTextBox
            // 
            resources.ApplyResources(replaceTextBox, "replaceTextBox");
            replaceTextBox.Name = "replaceTextBox";
            // 
            // findTextBox2
            // 
            resources.ApplyResources(findTextBox2, "findTextBox2");
            findTextBox2.Name = "findTextBox2";
            findTextBox2.TextChanged += new EventHandler(findTextBox2_TextChanged);
            // 
            // FindAndReplace
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FindAndReplace";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Show;
            tabControl.ResumeLayout(false);
            findTabPage.ResumeLayout(false);
            findTabPage.PerformLayout();
            replaceTabPage.ResumeLayout(false);
            replaceTabPage.PerformLayout();
            ResumeLayout(false);

        }

        #endregion

        private IContainer components;
        private TabControl tabControl;
        private TabPage findTabPage;
        private TabPage replaceTabPage;
        private Button replaceAllButton;
        private Button replaceButton;
        private TextBox replaceTextBox;
        /// <summary>
        /// The two find boxes are public, so code outside the form can read or set them directly.
        /// </summary>
        public TextBox findTextBox1;
        public TextBox findTextBox2;
        private Button cancelButton1;
        private Button cancelButton2;
        private Button findNextButton1;
        private Button findNextButton2;
        private Label FindLabel1;
        private Label FindLabel2;
        private Label ReplaceLabel;

    }

}
