/*
 * Opens the About and Find and Replace dialogs on their own and checks their controls by name.
 * Find searches nested containers and returns the first match.
 */
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Civil3D.ExternalXMLEditor;
using Xunit;

namespace ShortcutEditor.Tests
{
    public class DialogTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            // Indexing with [0] throws when no control has the name, which fails the test.
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void AboutShowsProductVersionAndCopyrightWithLogoAndOk()
        {
            using (About about = new About())
            {
                // Shown first, so the form's load handling has run before its controls are
                // checked.
                about.Show();
                Assert.Equal("OK", Find<Button>(about, "okButton").Text);
                // The OK button is also the accept button, so pressing Enter presses it.
                Assert.Same(about.AcceptButton, Find<Button>(about, "okButton"));
                PictureBox logo = Find<PictureBox>(about, "logoPictureBox");
                Assert.NotNull(logo.Image);
                Assert.Equal(new Size(96, 96), logo.Size);
                Assert.Equal("Autodesk Civil 3D", Find<Label>(about, "labelProductName").Text);
                Assert.Contains("13.9.1308.0", Find<Label>(about, "labelVersion").Text);
                Assert.StartsWith("©", Find<Label>(about, "labelCopyright").Text);
            }
        }

        [Fact]
        public void FindAndReplaceLaysOutBothTabsAndEnablesButtonsOnlyWithFindText()
        {
            FindAndReplace dialog = FindAndReplace.getSkeleton();
            try
            {
                dialog.Show();
                Assert.Equal("Find and Replace", dialog.Text);
                Button replaceAll = Find<Button>(dialog, "replaceAllButton");
                Assert.Equal("Replace All", replaceAll.Text);
                Assert.Equal("Replace with:", Find<Label>(dialog, "ReplaceLabel").Text);
                Assert.NotEqual(Find<Button>(dialog, "replaceButton").Location, replaceAll.Location);
                // Find Next and Replace All both start disabled while there is no find text.
                Assert.False(Find<Button>(dialog, "findNextButton1").Enabled);
                Assert.False(replaceAll.Enabled);

                dialog.highLightReplaceTab(true);
                // Setting the find text enables the buttons. Clearing findTextBox2 afterwards
                // disables Replace All again, so enabling follows the text on each change.
                dialog.initFindString("EG");
                Assert.True(replaceAll.Enabled);
                Assert.True(Find<Button>(dialog, "findNextButton1").Enabled);
                dialog.findTextBox2.Text = "";
                Assert.False(replaceAll.Enabled);
            }
            finally
            {
                dialog.Close();
            }
        }
    }
}
