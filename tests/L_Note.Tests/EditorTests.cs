/*
 * UI tests for the note editor, the license dialog and the shared-folder form, run through Ui.Run
 * or Ui.RunMain; handlers queued with d.Then act on the forms that the called handlers open
 * modally, and the asserts run after those forms close.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace L_Note.Tests
{
    public class EditorTests
    {
        [Fact]
        public void EditorHandsTypedTextBackToContent()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                Ui.Get<TextBox>(main, "textBoxSUBJECT").Text = "件名";
                Ui.Get<RichTextBox>(main, "richTextBoxCONTENT").Text = "一行目";
                string title = null;
                // This handler gets the editor opened by the double-click: it records the title,
                // appends a second line and closes, so the asserts check that the title came from
                // the subject box and the added line reached richTextBoxCONTENT.
                d.Then(f =>
                {
                    title = f.Text;
                    f.Controls.OfType<RichTextBox>().Single().AppendText("\n二行目");
                    f.Close();
                });
                Ui.Call(main, "richTextBoxCONTENT_DoubleClick", null, EventArgs.Empty);
                Assert.Equal("件名", title);
                Assert.Equal("一行目\n二行目", Ui.Get<RichTextBox>(main, "richTextBoxCONTENT").Text);
            });
        }

        [Fact]
        public void LicenseShowsNameAndVersionAndCloses()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                string text = null;
                // The single label holds both lines; pressing OK ends the modal dialog so the menu
                // handler returns.
                d.Then(f => { text = f.Controls.OfType<Label>().Single().Text; Dialogs.Press(f, DialogResult.OK); });
                Ui.Call(main, "ライセンスToolStripMenuItem_Click", null, EventArgs.Empty);
                // Two spaces come before バージョン as Form_license builds it, and 1.0.0 is the
                // assembly version.
                Assert.StartsWith("L_Note  バージョン 1.0.0", text);
                Assert.Contains("Copyright", text);
            });
        }

        /// <summary>Opens Form_shareHolder, picks folder in its FolderBrowserDialog (null: Cancel) and returns the conf's last line.</summary>
        private static string Pick(Dialogs d, string folder)
        {
            // On Cancel buttonHOLDER_Click returns without setting DialogResult, so the form is
            // still visible and is closed here; on OK it has already closed itself.
            d.Then(f => { Ui.Get<Button>(f, "buttonHOLDER").PerformClick(); if (f.Visible) { f.Close(); } });
            d.Then(f =>
            {
                // The second handler drives the folder dialog opened by that click, pressing its
                // own OK or Cancel button.
                var browser = Ui.Get<FolderBrowserDialog>(f, "owner");
                if (folder != null) { browser.SelectedPath = folder; }
                Ui.Get<Button>(browser, folder == null ? "cancelButton" : "okButton").PerformClick();
            });
            new Form_shareHolder().ShowDialog();
            // Read after the form closes, relative to the working directory like the form's own
            // write.
            return File.ReadAllLines(Path.Combine("conf", "DB_conf.txt")).Last();
        }

        [Fact]
        public void ShareHolderCopiesDatabaseOnceAndCancelKeepsConf()
        {
            Ui.Run(dir =>
            {
                using (var d = new Dialogs())
                {
                    string db = Program.DbFile();
                    // Cancel leaves the conf's last line on the current database.
                    Assert.Equal(db, Pick(d, null));
                    string share = Directory.CreateDirectory(Path.Combine(dir, "share")).FullName;
                    string shared = Path.Combine(share, "L_Note.db");
                    Assert.Equal(shared, Pick(d, share));
                    // The missing file was created by copying, so both databases hold identical
                    // bytes.
                    Assert.Equal(File.ReadAllBytes(db), File.ReadAllBytes(shared));

                    string other = Directory.CreateDirectory(Path.Combine(dir, "other")).FullName;
                    // An L_Note.db already in the folder must survive: the form only appends its
                    // path to the conf and does not copy over it.
                    File.WriteAllText(Path.Combine(other, "L_Note.db"), "kept");
                    Assert.Equal(Path.Combine(other, "L_Note.db"), Pick(d, other));
                    Assert.Equal("kept", File.ReadAllText(Path.Combine(other, "L_Note.db")));
                }
            });
        }
    }
}
