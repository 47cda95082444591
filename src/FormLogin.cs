/*
 * Looks up the typed user ID and password in m_user in the SQLite file given by Program.DbFile().
 * On a matching row it builds a FormMain and loads it with that row's ID, company and level
 * values. The caller gets the result through Main and a DialogResult of OK. When no row matches,
 * an error message appears and the form stays open for another try.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;

namespace L_Note
{
    /// <summary>
    /// ログイン：m_user のユーザーIDとパスワードを照合し、そのユーザーの権限で FormMain を用意する
    /// </summary>
    public class FormLogin : Form
    {
        /// <summary>
        /// Stays null until a login succeeds, so the caller should read it only after the dialog
        /// returns OK.
        /// </summary>
        internal FormMain Main;
        private TextBox textBoxID = new TextBox();
        private TextBox textBoxPWD = new TextBox { UseSystemPasswordChar = true };
        private Button buttonLOGIN = new Button { Text = "ログイン" };

        public FormLogin()
        {
            Text = "L_Note ログイン";
            ClientSize = new System.Drawing.Size(260, 110);
            Controls.Add(new Label { Text = "ユーザーID", Location = new System.Drawing.Point(10, 13), AutoSize = true });
            Controls.Add(new Label { Text = "パスワード", Location = new System.Drawing.Point(10, 43), AutoSize = true });
            textBoxID.SetBounds(90, 10, 150, 23);
            textBoxPWD.SetBounds(90, 40, 150, 23);
            buttonLOGIN.SetBounds(150, 72, 90, 28);
            buttonLOGIN.Click += new EventHandler(buttonLOGIN_Click);
            Controls.AddRange(new Control[] { textBoxID, textBoxPWD, buttonLOGIN });
            // Pressing Enter in either text box triggers the login button.
            AcceptButton = buttonLOGIN;
        }

        private void buttonLOGIN_Click(object sender, EventArgs e)
        {
            using (var con = new SQLiteConnection("Data Source=" + Program.DbFile()))
            {
                con.Open();
                SQLiteCommand cmd = con.CreateCommand();
                // The ID and password are passed as parameters, so the typed text is compared as a
                // value and never becomes part of the SQL.
                cmd.CommandText = "SELECT * FROM m_user WHERE A04_ID = @A04_ID AND A04_PASSWORD = @A04_PASSWORD;";
                cmd.Parameters.AddWithValue("A04_ID", textBoxID.Text);
                cmd.Parameters.AddWithValue("A04_PASSWORD", textBoxPWD.Text);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    // Only the first matching row is used; no row at all means the ID or password
                    // did not match.
                    if (!reader.Read())
                    {
                        MessageBox.Show("ユーザーIDまたはパスワードが違います。", "ログイン", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    Main = new FormMain();
                    Main.Key_login_ID = reader["A04_ID"].ToString();
                    Main.key_login_COMPANY = reader["A04_COMPANY"].ToString();
                    Main.key_login_Level1 = Convert.ToInt32(reader["A04_LEVEL1"]);
                    Main.key_login_Level2 = Convert.ToInt32(reader["A04_LEVEL2"]);
                    Main.key_login_Level3 = Convert.ToInt32(reader["A04_LEVEL3"]);
                    Main.key_login_Level5 = Convert.ToInt32(reader["A04_LEVEL5"]);
                    Main.key_login_Level6 = Convert.ToInt32(reader["A04_LEVEL6"]);
                }
            }
            // Setting DialogResult on a modal form closes it and returns OK to ShowDialog; this
            // line is reached only after the reader and connection have been disposed.
            DialogResult = DialogResult.OK;
        }
    }
}
