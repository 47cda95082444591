/*
 * The label shows the full path of the database now in use. The folder button opens a folder
 * dialog; on OK it copies the current database there under the same file name, records that path
 * as the conf's new last line for Program.DbFile to pick up, and closes the form with OK.
 * Cancelling the folder dialog leaves this form open.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace L_Note
{
    /// <summary>
    /// 共有フォルダ：選んだフォルダにデータベースが無ければ複写し、そのデータベースを conf\DB_conf.txt の最終行にする
    /// </summary>
    public class Form_shareHolder : Form
    {
        private Button buttonHOLDER = new Button { Text = "フォルダ選択" };
        private Button buttonCANCEL = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel };

        public Form_shareHolder()
        {
            Text = "共有フォルダ";
            ClientSize = new System.Drawing.Size(420, 110);
            Controls.Add(new Label { Text = "現在のデータベース\n" + Path.GetFullPath(Program.DbFile()), Location = new System.Drawing.Point(10, 13), AutoSize = true });
            buttonHOLDER.SetBounds(220, 72, 90, 28);
            buttonCANCEL.SetBounds(320, 72, 90, 28);
            buttonHOLDER.Click += new EventHandler(buttonHOLDER_Click);
            Controls.AddRange(new Control[] { buttonHOLDER, buttonCANCEL });
            CancelButton = buttonCANCEL;
        }

        private void buttonHOLDER_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { Description = "データベースを共有するフォルダを選んでください。" })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                string strDbFile = Path.Combine(dialog.SelectedPath, Path.GetFileName(Program.DbFile()));
                // An existing file with that name is kept untouched and used as it is, not
                // overwritten.
                if (!File.Exists(strDbFile))
                {
                    File.Copy(Program.DbFile(), strDbFile);
                }
                // Relative path, resolved against the working directory, as in Program.DbFile.
                string strConf = Path.Combine("conf", "DB_conf.txt");
                // Appending keeps the earlier paths in the file; only the last line is read.
                File.WriteAllLines(strConf, File.ReadAllLines(strConf).Concat(new[] { strDbFile }));
            }
            // Reached only after OK; setting DialogResult ends the modal form, which the tests use
            // to tell OK from Cancel.
            DialogResult = DialogResult.OK;
        }
    }
}
