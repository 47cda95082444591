/*
 * Shows one t_mail row in read-only boxes. The row is found by the task number intNo plus the
 * exact stored date text strIssu_resv_date, both of which the caller sets before the form loads.
 * If no row matches, every box stays empty, and the Close button simply closes the form.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;

namespace L_Note
{
    /// <summary>
    /// メール詳細表示：t_mail のタスクNo（intNo）と送受日時（strIssu_resv_date）のメールを表示する
    /// </summary>
    public class FormMAILDETAILDISP : Form
    {
        /// <summary>
        /// intNo and strIssu_resv_date together form the lookup key, and the date text must equal
        /// B04_ISSU_RESV_DATE character for character, in the format FormMAILDETAIL stores.
        /// </summary>
        public string strParam; public int intLogin_Level1; public int intCompany; public int intNo; public string strIssu_resv_date;
        private TextBox textBoxDATE = new TextBox { ReadOnly = true };
        private TextBox textBoxFROM = new TextBox { ReadOnly = true };
        private TextBox textBoxTO = new TextBox { ReadOnly = true };
        private TextBox textBoxCC = new TextBox { ReadOnly = true };
        private TextBox textBoxTITLE = new TextBox { ReadOnly = true };
        private TextBox textBoxCONTENT = new TextBox { ReadOnly = true, Multiline = true, ScrollBars = ScrollBars.Vertical };
        private TextBox textBoxATTACH = new TextBox { ReadOnly = true };
        private Button buttonCLOSE = new Button { Text = "閉じる" };

        public FormMAILDETAILDISP()
        {
            Text = "メール詳細";
            ClientSize = new System.Drawing.Size(460, 390);
            // Labels and boxes are paired by index, six of each, placed 30 pixels apart from y=10.
            string[] labels = { "送受日時", "発信者", "宛先", "CC", "件名", "内容" };
            TextBox[] boxes = { textBoxDATE, textBoxFROM, textBoxTO, textBoxCC, textBoxTITLE, textBoxCONTENT };
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new System.Drawing.Point(10, 13 + i * 30), AutoSize = true });
                boxes[i].SetBounds(80, 10 + i * 30, 370, 23);
            }
            Controls.Add(new Label { Text = "添付", Location = new System.Drawing.Point(10, 323), AutoSize = true });
            // Set after the loop so the content box keeps the position the loop gave it (y=160)
            // but grows to 150 pixels high, ending at 310, just above the attachment row at 320.
            textBoxCONTENT.Height = 150;
            textBoxATTACH.SetBounds(80, 320, 370, 23);
            buttonCLOSE.SetBounds(360, 352, 90, 28);
            buttonCLOSE.Click += new EventHandler(buttonCLOSE_Click);
            // A TextBox[] can be passed where Control[] is expected because C# reference arrays
            // are covariant.
            Controls.AddRange(boxes);
            Controls.AddRange(new Control[] { textBoxATTACH, buttonCLOSE });
            Load += new EventHandler(FormMAILDETAILDISP_Load);
        }

        private void FormMAILDETAILDISP_Load(object sender, EventArgs e)
        {
            using (var con = new SQLiteConnection("Data Source=" + Program.DbFile()))
            {
                con.Open();
                SQLiteCommand cmd = con.CreateCommand();
                cmd.CommandText = "SELECT * FROM t_mail WHERE B04_NO = @B04_NO AND B04_ISSU_RESV_DATE = @B04_ISSU_RESV_DATE;";
                cmd.Parameters.AddWithValue("B04_NO", intNo);
                cmd.Parameters.AddWithValue("B04_ISSU_RESV_DATE", strIssu_resv_date);
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    // If several rows match, only the first one read is shown.
                    if (reader.Read())
                    {
                        textBoxDATE.Text = reader["B04_ISSU_RESV_DATE"].ToString();
                        textBoxFROM.Text = reader["B04_ID"].ToString();
                        textBoxTO.Text = reader["B04_TO"].ToString();
                        textBoxCC.Text = reader["B04_CC"].ToString();
                        textBoxTITLE.Text = reader["B04_TITLE"].ToString();
                        textBoxCONTENT.Text = reader["B04_CONTENT"].ToString();
                        textBoxATTACH.Text = reader["B04_ATTACH"].ToString();
                    }
                }
            }
        }

        private void buttonCLOSE_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
