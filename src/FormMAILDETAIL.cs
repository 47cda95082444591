/*
 * Sends one mail over SMTP using the MailServer rows stored in m_code_name for company intCompany.
 * After Send returns, it records the mail in t_mail under task intNo, with B04_ISSU_RESV_F set to
 * 0 and strParam as B04_CID. The caller sets these three fields before showing the form. A failure
 * while loading settings, sending or inserting shows one error message and leaves the form open.
 * Only a full success closes it.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;

namespace L_Note
{
    /// <summary>
    /// メール送信：会社の送信設定（m_code_name 'MailServer'）で SMTP 送信し、タスクの送信メールとして t_mail に登録する
    /// </summary>
    public class FormMAILDETAIL : Form
    {
        /// <summary>
        /// intCompany selects which company's send settings are used; intNo becomes B04_NO and
        /// strParam becomes B04_CID of the stored row.
        /// </summary>
        public string strParam; public int intCompany; public int intNo;
        private TextBox textBoxTO = new TextBox();
        private TextBox textBoxCC = new TextBox();
        private TextBox textBoxTITLE = new TextBox();
        private TextBox textBoxCONTENT = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical };
        private TextBox textBoxATTACH = new TextBox();
        private Button buttonATTACH = new Button { Text = "参照" };
        private Button buttonSEND = new Button { Text = "送信" };

        public FormMAILDETAIL()
        {
            Text = "メール送信";
            ClientSize = new System.Drawing.Size(460, 330);
            // The four labels sit 30 pixels apart starting at y=13, so the last one lands at y=103
            // beside the 150-pixel content box that starts at y=100.
            string[] labels = { "宛先", "CC", "件名", "内容" };
            for (int i = 0; i < labels.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new System.Drawing.Point(10, 13 + i * 30), AutoSize = true });
            }
            Controls.Add(new Label { Text = "添付", Location = new System.Drawing.Point(10, 263), AutoSize = true });
            textBoxTO.SetBounds(70, 10, 380, 23);
            textBoxCC.SetBounds(70, 40, 380, 23);
            textBoxTITLE.SetBounds(70, 70, 380, 23);
            textBoxCONTENT.SetBounds(70, 100, 380, 150);
            textBoxATTACH.SetBounds(70, 260, 315, 23);
            buttonATTACH.SetBounds(390, 259, 60, 25);
            buttonSEND.SetBounds(360, 292, 90, 28);
            buttonATTACH.Click += new EventHandler(buttonATTACH_Click);
            buttonSEND.Click += new EventHandler(buttonSEND_Click);
            Controls.AddRange(new Control[] { textBoxTO, textBoxCC, textBoxTITLE, textBoxCONTENT, textBoxATTACH, buttonATTACH, buttonSEND });
        }

        private void buttonATTACH_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Only one attachment path is kept; choosing another file replaces it.
                    textBoxATTACH.Text = dialog.FileName;
                }
            }
        }

        private void buttonSEND_Click(object sender, EventArgs e)
        {
            // Only an empty To box is rejected here; an address MailMessage cannot parse throws a
            // FormatException and is handled by the catch below.
            if (textBoxTO.Text.Length == 0)
            {
                MessageBox.Show("宛先が入力されていません。", "メール送信", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            try
            {
                using (var con = new SQLiteConnection("Data Source=" + Program.DbFile()))
                {
                    con.Open();
                    SQLiteCommand cmd = con.CreateCommand();
                    // Maps each A05_NAME to its A05_SHORT_NAME; if a name appears twice, the row
                    // read last wins.
                    var conf = new Dictionary<string, string>();
                    cmd.CommandText = "SELECT A05_NAME,A05_SHORT_NAME FROM m_code_name WHERE A05_COMPANY = @A05_COMPANY AND A05_CLASS = 'MailServer';";
                    cmd.Parameters.AddWithValue("A05_COMPANY", intCompany);
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            conf[reader["A05_NAME"].ToString()] = reader["A05_SHORT_NAME"].ToString();
                        }
                    }
                    // A key missing from conf throws KeyNotFoundException, and a non-numeric port
                    // makes int.Parse throw; either error goes to the catch before anything is
                    // sent or stored.
                    using (var message = new MailMessage(conf["FromID_Send"], textBoxTO.Text, textBoxTITLE.Text, textBoxCONTENT.Text))
                    using (var smtp = new SmtpClient(conf["Host_Send"], int.Parse(conf["Port_Send"])))
                    {
                        if (textBoxCC.Text.Length != 0)
                        {
                            // MailAddressCollection.Add accepts a comma-separated list, so several
                            // CC addresses can be typed into the one box.
                            message.CC.Add(textBoxCC.Text);
                        }
                        if (textBoxATTACH.Text.Length != 0)
                        {
                            message.Attachments.Add(new Attachment(textBoxATTACH.Text));
                        }
                        // An empty stored password leaves Credentials unset, so the client
                        // connects without logging in.
                        if (conf["FromPWD_Send"].Length != 0)
                        {
                            smtp.Credentials = new NetworkCredential(conf["FromID_Send"], conf["FromPWD_Send"]);
                        }
                        // SSL is turned on only by the exact text "true", which FormMailConfBase
                        // writes; any other text, including "True", leaves it off.
                        smtp.EnableSsl = conf["SSL_Send"] == "true";
                        smtp.Send(message);
                    }
                    // One timestamp parameter fills both B04_ISSU_RESV_DATE and B04_CTIMESTAMP, so
                    // the two columns always match.
                    cmd.CommandText = "INSERT INTO t_mail(B04_NO,B04_ISSU_RESV_DATE,B04_ISSU_RESV_F,B04_ID,B04_TO,B04_CC,B04_TITLE,B04_CONTENT,B04_ATTACH,B04_CTIMESTAMP,B04_CID) VALUES (@B04_NO,@B04_ISSU_RESV_DATE,0,@B04_ID,@B04_TO,@B04_CC,@B04_TITLE,@B04_CONTENT,@B04_ATTACH,@B04_ISSU_RESV_DATE,@B04_CID);";
                    // Removes the company parameter left over from the settings query before the
                    // insert adds its own parameters.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("B04_NO", intNo);
                    // The text uses the current culture's default DateTime format, with every
                    // slash replaced by a hyphen; FormMAILDETAILDISP later finds the mail by
                    // comparing against this exact text.
                    cmd.Parameters.AddWithValue("B04_ISSU_RESV_DATE", Convert.ToString(DateTime.Now).Replace("/", "-"));
                    cmd.Parameters.AddWithValue("B04_ID", conf["FromID_Send"]);
                    cmd.Parameters.AddWithValue("B04_TO", textBoxTO.Text);
                    cmd.Parameters.AddWithValue("B04_CC", textBoxCC.Text);
                    cmd.Parameters.AddWithValue("B04_TITLE", textBoxTITLE.Text);
                    cmd.Parameters.AddWithValue("B04_CONTENT", textBoxCONTENT.Text);
                    cmd.Parameters.AddWithValue("B04_ATTACH", textBoxATTACH.Text);
                    cmd.Parameters.AddWithValue("B04_CID", strParam);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Settings, SMTP and insert errors all end here. If Send succeeded but the insert
                // failed, the mail has already gone out and no t_mail row exists for it.
                MessageBox.Show("メール送信エラー " + ex.Message, "メール送信", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Reached only after the mail was sent and its row was inserted.
            Close();
        }
    }
}
