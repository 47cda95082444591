/*
 * A shared form that loads and saves five mail settings for the logged-in user's company, stored
 * as MailServer rows in m_code_name. A derived class passes five key names in a fixed order: host,
 * port, ID, password, SSL. On Load, it finds the company of user strParam and fills each control
 * whose key matches a row. Save replaces each key's row with the current value. strParam must be
 * set before the form is shown, because Save reuses the company found at Load.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;

namespace L_Note
{
    /// <summary>
    /// メール設定（送信・受信の共通部分）：ログインユーザーの会社の m_code_name（A05_CLASS 'MailServer'）に
    /// ホスト・ポート・ID・パスワード・SSL を、派生クラスが渡すキー名（A05_NAME）で表示・保存する
    /// </summary>
    public class FormMailConfBase : Form
    {
        public string strParam;
        /// <summary>
        /// Positions 0 to 3 match boxes and position 4 is the SSL flag; the values array in Save
        /// follows the same order.
        /// </summary>
        private string[] keys;
        /// <summary>
        /// Holds the raw ExecuteScalar result, which is null when strParam matches no user.
        /// </summary>
        private object company;
        protected TextBox textBoxHOST = new TextBox();
        protected TextBox textBoxPORT = new TextBox();
        protected TextBox textBoxID = new TextBox();
        protected TextBox textBoxPWD = new TextBox { UseSystemPasswordChar = true };
        protected CheckBox checkBoxSSL = new CheckBox { Text = "SSL" };
        protected Button buttonSAVE = new Button { Text = "保存" };
        private TextBox[] boxes;

        /// <summary>
        /// Exactly five keys are expected, since Save reads a five-item values array at each key's
        /// index.
        /// </summary>
        public FormMailConfBase(string title, params string[] keys)
        {
            this.keys = keys;
            Text = title;
            ClientSize = new System.Drawing.Size(300, 190);
            string[] labels = { "ホスト", "ポート", "ユーザーID", "パスワード" };
            boxes = new[] { textBoxHOST, textBoxPORT, textBoxID, textBoxPWD };
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new System.Drawing.Point(10, 13 + i * 30), AutoSize = true });
                boxes[i].SetBounds(100, 10 + i * 30, 180, 23);
            }
            checkBoxSSL.SetBounds(100, 130, 80, 23);
            buttonSAVE.SetBounds(190, 152, 90, 28);
            buttonSAVE.Click += new EventHandler(buttonSAVE_Click);
            Controls.AddRange(new Control[] { textBoxHOST, textBoxPORT, textBoxID, textBoxPWD, checkBoxSSL, buttonSAVE });
            Load += new EventHandler(FormMailConfBase_Load);
        }

        private void FormMailConfBase_Load(object sender, EventArgs e)
        {
            using (var con = new SQLiteConnection("Data Source=" + Program.DbFile()))
            {
                con.Open();
                SQLiteCommand cmd = con.CreateCommand();
                cmd.CommandText = "SELECT A04_COMPANY FROM m_user WHERE A04_ID = @A04_ID;";
                cmd.Parameters.AddWithValue("A04_ID", strParam);
                // With no matching user, company is null, and comparing A05_COMPANY to NULL
                // matches no settings, so every box stays empty.
                company = cmd.ExecuteScalar();
                cmd.CommandText = "SELECT A05_NAME,A05_SHORT_NAME FROM m_code_name WHERE A05_COMPANY = @A05_COMPANY AND A05_CLASS = 'MailServer';";
                // The earlier A04_ID parameter stays on the command, but the new SQL uses only
                // A05_COMPANY.
                cmd.Parameters.AddWithValue("A05_COMPANY", company);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Names not in keys give -1 and are skipped, so send and receive rows in
                        // the same MailServer class do not mix.
                        int i = Array.IndexOf(keys, reader["A05_NAME"].ToString());
                        if (i == 4)
                        {
                            // Checked only by the exact text "true", which is what Save writes.
                            checkBoxSSL.Checked = reader["A05_SHORT_NAME"].ToString() == "true";
                        }
                        else if (i >= 0)
                        {
                            boxes[i].Text = reader["A05_SHORT_NAME"].ToString();
                        }
                    }
                }
            }
        }

        private void buttonSAVE_Click(object sender, EventArgs e)
        {
            // Follows the order of keys; the checkbox is stored as the text "true" or "false".
            string[] values = { textBoxHOST.Text, textBoxPORT.Text, textBoxID.Text, textBoxPWD.Text, checkBoxSSL.Checked ? "true" : "false" };
            using (var con = new SQLiteConnection("Data Source=" + Program.DbFile()))
            {
                con.Open();
                SQLiteCommand cmd = con.CreateCommand();
                // Deleting and then inserting for each key leaves a single row for that key
                // whether or not one existed before.
                cmd.CommandText = "DELETE FROM m_code_name WHERE A05_COMPANY = @A05_COMPANY AND A05_CLASS = 'MailServer' AND A05_NAME = @A05_NAME;"
                                + "INSERT INTO m_code_name (A05_COMPANY,A05_CLASS,A05_NAME,A05_SHORT_NAME) VALUES (@A05_COMPANY,'MailServer',@A05_NAME,@A05_SHORT_NAME);";
                for (int i = 0; i < keys.Length; i++)
                {
                    // Parameters are rebuilt for each key, e.g. pass 0 writes keys[0] with the
                    // host text and pass 4 writes the SSL text.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("A05_COMPANY", company);
                    cmd.Parameters.AddWithValue("A05_NAME", keys[i]);
                    cmd.Parameters.AddWithValue("A05_SHORT_NAME", values[i]);
                    cmd.ExecuteNonQuery();
                }
            }
            // Closes after all five keys are written; a database error before then throws out of
            // this handler instead.
            Close();
        }
    }
}
