/*
 * Edits one day's work-hour record in t_man_hour for task intNo and user userID. A null
 * strIssu_resv_date means a new record: the time pickers are prefilled from intStartTime and
 * intEndTime, and Register inserts a row. Otherwise the form loads the row whose first ten date
 * characters equal strIssu_resv_date, and Register updates that row or Delete removes it. The
 * shared Command helper binds the task number, user and old date to every statement. An intStatus
 * of 1 disables every input.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;

namespace L_Note
{
    /// <summary>
    /// 作業工数実績：タスク intNo のユーザー userID の1日分（t_man_hour）を登録・更新・削除する
    /// </summary>
    public class FormMANHOUR : Form
    {
        /// <summary>
        /// intStartTime and intEndTime are HHMM integers, e.g. 930 for 09:30. strIssu_resv_date,
        /// when set, is yyyy-MM-dd text that is compared with the first ten characters of B05_DATE.
        /// </summary>
        public string strParam; public string userID; public int intCompany; public int intNo; public string strIssu_resv_date; public int intStatus; public int intStartTime; public int intEndTime;
        private DateTimePicker dateTimePickerDATE = new DateTimePicker();
        /// <summary>
        /// All four time pickers come from one factory, so each shows only hours and minutes with
        /// spin buttons.
        /// </summary>
        private DateTimePicker dateTimePickerSTART_WORK = Time();
        private DateTimePicker dateTimePickerEND_WORK = Time();
        private DateTimePicker dateTimePickerSTART_WORKING = Time();
        private DateTimePicker dateTimePickerEND_WORKING = Time();
        private TextBox textBoxA_MAN_HOUR = new TextBox();
        private TextBox textBoxJOB = new TextBox();
        private TextBox textBoxCOMMENT = new TextBox { Multiline = true };
        private Button buttonENTRY = new Button { Text = "登録" };
        private Button buttonDELETE = new Button { Text = "削除" };

        public FormMANHOUR()
        {
            Text = "作業工数実績";
            ClientSize = new System.Drawing.Size(400, 265);
            string[] captions = { "年月日", "就業時間", "就労時間", "実工数(分)", "作業内容", "コメント" };
            for (int i = 0; i < captions.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Location = new System.Drawing.Point(10, 13 + 30 * i), AutoSize = true });
            }
            Controls.Add(new Label { Text = "～", Location = new System.Drawing.Point(170, 43), AutoSize = true });
            Controls.Add(new Label { Text = "～", Location = new System.Drawing.Point(170, 73), AutoSize = true });
            dateTimePickerDATE.SetBounds(90, 10, 150, 23);
            dateTimePickerSTART_WORK.SetBounds(90, 40, 75, 23);
            dateTimePickerEND_WORK.SetBounds(190, 40, 75, 23);
            dateTimePickerSTART_WORKING.SetBounds(90, 70, 75, 23);
            dateTimePickerEND_WORKING.SetBounds(190, 70, 75, 23);
            textBoxA_MAN_HOUR.SetBounds(90, 100, 75, 23);
            textBoxJOB.SetBounds(90, 130, 300, 23);
            textBoxCOMMENT.SetBounds(90, 160, 300, 60);
            buttonENTRY.SetBounds(210, 228, 85, 28);
            buttonDELETE.SetBounds(305, 228, 85, 28);
            buttonENTRY.Click += new EventHandler(buttonENTRY_Click);
            buttonDELETE.Click += new EventHandler(buttonDELETE_Click);
            Load += new EventHandler(FormMANHOUR_Load);
            Controls.AddRange(new Control[] { dateTimePickerDATE, dateTimePickerSTART_WORK, dateTimePickerEND_WORK, dateTimePickerSTART_WORKING,
                dateTimePickerEND_WORKING, textBoxA_MAN_HOUR, textBoxJOB, textBoxCOMMENT, buttonENTRY, buttonDELETE });
        }

        private static DateTimePicker Time()
        {
            // Only the time of day of these pickers is compared or saved; their date part plays no
            // role.
            return new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm", ShowUpDown = true };
        }

        // 既存の1件（intNo, userID, strIssu_resv_date の日）を選ぶコマンド
        private SQLiteCommand Command(SQLiteConnection con, string sql)
        {
            // Binds the three key values that identify the existing record; callers add any other
            // parameters after this returns.
            SQLiteCommand cmd = con.CreateCommand();
            cmd.CommandText = sql;
            cmd.Parameters.AddWithValue("B05_NO", intNo);
            cmd.Parameters.AddWithValue("B05_ID", userID);
            cmd.Parameters.AddWithValue("OLD_DATE", strIssu_resv_date);
            return cmd;
        }

        private void FormMANHOUR_Load(object sender, EventArgs e)
        {
            // 新規は就業時間・就労時間ともタスクの開始・終了時分（HHMM）
            dateTimePickerSTART_WORK.Value = dateTimePickerSTART_WORKING.Value = DateTime.Today.AddMinutes(intStartTime / 100 * 60 + intStartTime % 100);
            // HHMM is split with integer division and remainder; e.g. 1730 gives 17*60+30 = 1050
            // minutes, which is 17:30 today.
            dateTimePickerEND_WORK.Value = dateTimePickerEND_WORKING.Value = DateTime.Today.AddMinutes(intEndTime / 100 * 60 + intEndTime % 100);
            // Deleting is possible only when an existing record was opened.
            buttonDELETE.Enabled = strIssu_resv_date != null;
            if (strIssu_resv_date != null)
            {
                using (var con = new SQLiteConnection("Data Source=" + Program.DbFile()))
                {
                    con.Open();
                    using (SQLiteDataReader reader = Command(con, "SELECT * FROM t_man_hour WHERE B05_NO = @B05_NO AND B05_ID = @B05_ID AND SUBSTR(B05_DATE,1,10) = @OLD_DATE;").ExecuteReader())
                    {
                        // Each row read overwrites every control, so if several rows share the
                        // same day, the last one read is what appears.
                        while (reader.Read())
                        {
                            // The date picker comes from the key text passed in, not from the
                            // row's B05_DATE.
                            dateTimePickerDATE.Value = DateTime.Parse(strIssu_resv_date);
                            // Stored HH:mm text parses to that time on today's date, and the
                            // time-only pickers use just the time part.
                            dateTimePickerSTART_WORK.Value = DateTime.Parse(reader["B05_START_WORK"].ToString());
                            dateTimePickerEND_WORK.Value = DateTime.Parse(reader["B05_END_WORK"].ToString());
                            dateTimePickerSTART_WORKING.Value = DateTime.Parse(reader["B05_START_WORKING"].ToString());
                            dateTimePickerEND_WORKING.Value = DateTime.Parse(reader["B05_END_WORKING"].ToString());
                            textBoxA_MAN_HOUR.Text = reader["B05_A_MAN_HOUR"].ToString();
                            textBoxJOB.Text = reader["B05_JOB"].ToString();
                            textBoxCOMMENT.Text = reader["B05_COMMENT"].ToString();
                        }
                    }
                }
            }
            // 完了タスク・他ユーザーの実績は参照のみ
            if (intStatus == 1)
            {
                // Only intStatus is tested here. Controls lists the form's direct children, so
                // every picker, text box and both buttons are disabled while the labels stay
                // enabled.
                foreach (Control c in Controls)
                {
                    c.Enabled = c is Label;
                }
            }
        }

        private void buttonENTRY_Click(object sender, EventArgs e)
        {
            int n;
            // Only times of day are compared, so equal start and end times pass, while 23:00 to
            // 00:00 is rejected.
            if (dateTimePickerEND_WORK.Value.TimeOfDay < dateTimePickerSTART_WORK.Value.TimeOfDay)
            {
                MessageBox.Show("就業時間の終了が開始より前になっています。", "作業工数実績", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (dateTimePickerEND_WORKING.Value.TimeOfDay < dateTimePickerSTART_WORKING.Value.TimeOfDay)
            {
                MessageBox.Show("就労時間の終了が開始より前になっています。", "作業工数実績", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // n becomes the actual minutes, e.g. "90" gives 90; a negative number also parses and
            // is accepted.
            if (int.TryParse(textBoxA_MAN_HOUR.Text, out n) == false)
            {
                MessageBox.Show("実工数は数字以外が入力されています。", "作業工数実績", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // 予定工数はそのユーザーの t_participant の予定（無ければ 0）
            string strSql = strIssu_resv_date == null
                ? "INSERT INTO t_man_hour (B05_NO,B05_ID,B05_DATE,B05_S_MAN_HOUR,B05_START_WORK,B05_END_WORK,B05_START_WORKING,B05_END_WORKING,B05_A_MAN_HOUR,B05_JOB,B05_COMMENT)" +
                  " VALUES (@B05_NO,@B05_ID,@B05_DATE,IFNULL((SELECT B03_S_MAN_HOUR FROM t_participant WHERE B03_NO = @B05_NO AND B03_ID = @B05_ID),0)," +
                  "@B05_START_WORK,@B05_END_WORK,@B05_START_WORKING,@B05_END_WORKING,@B05_A_MAN_HOUR,@B05_JOB,@B05_COMMENT);"
                : "UPDATE t_man_hour SET B05_DATE = @B05_DATE, B05_START_WORK = @B05_START_WORK, B05_END_WORK = @B05_END_WORK, B05_START_WORKING = @B05_START_WORKING," +
                  " B05_END_WORKING = @B05_END_WORKING, B05_A_MAN_HOUR = @B05_A_MAN_HOUR, B05_JOB = @B05_JOB, B05_COMMENT = @B05_COMMENT" +
                  " WHERE B05_NO = @B05_NO AND B05_ID = @B05_ID AND SUBSTR(B05_DATE,1,10) = @OLD_DATE;";
            using (var con = new SQLiteConnection("Data Source=" + Program.DbFile()))
            {
                con.Open();
                // Command adds the key parameters and the rest follow. For UPDATE, OLD_DATE picks
                // the row while B05_DATE may move it to another day.
                SQLiteCommand cmd = Command(con, strSql);
                // Stored as yyyy-MM-dd so that SUBSTR(B05_DATE,1,10) equals this same text in
                // later lookups.
                cmd.Parameters.AddWithValue("B05_DATE", dateTimePickerDATE.Value.ToString("yyyy-MM-dd"));
                cmd.Parameters.AddWithValue("B05_START_WORK", dateTimePickerSTART_WORK.Value.ToString("HH:mm"));
                cmd.Parameters.AddWithValue("B05_END_WORK", dateTimePickerEND_WORK.Value.ToString("HH:mm"));
                cmd.Parameters.AddWithValue("B05_START_WORKING", dateTimePickerSTART_WORKING.Value.ToString("HH:mm"));
                cmd.Parameters.AddWithValue("B05_END_WORKING", dateTimePickerEND_WORKING.Value.ToString("HH:mm"));
                cmd.Parameters.AddWithValue("B05_A_MAN_HOUR", n);
                cmd.Parameters.AddWithValue("B05_JOB", textBoxJOB.Text);
                cmd.Parameters.AddWithValue("B05_COMMENT", textBoxCOMMENT.Text);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (SQLiteException)
                {
                    // Every SQLiteException from the insert or update shows this same message, and
                    // the form stays open. An update that matches no row raises nothing and closes
                    // normally.
                    MessageBox.Show("この日の作業工数実績は既に登録されています。", "作業工数実績", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            // Reached only after the statement ran without an exception.
            Close();
        }

        private void buttonDELETE_Click(object sender, EventArgs e)
        {
            // Cancel stops here; OK goes on to delete every row that matches the key.
            if (MessageBox.Show("作業工数実績（" + strIssu_resv_date + "）の削除を行いますよろしいですか？", "削除", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }
            using (var con = new SQLiteConnection("Data Source=" + Program.DbFile()))
            {
                con.Open();
                // Deletes every row for this task, user and day prefix; when no row matches,
                // nothing happens and the form still closes.
                Command(con, "DELETE FROM t_man_hour WHERE B05_NO = @B05_NO AND B05_ID = @B05_ID AND SUBSTR(B05_DATE,1,10) = @OLD_DATE;").ExecuteNonQuery();
            }
            Close();
        }
    }
}
