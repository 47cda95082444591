/*
 * These are the main form's handlers for building a task's participant list, adding, updating,
 * deleting and querying tasks, editing long content, opening the mail dialogs and accepting
 * dropped files. Form controls are validated and then written through SQLite commands on db_file,
 * touching t_task, t_participant and t_mail, keyed by the task number held in textBox1. An empty
 * textBox1 means no task is loaded: adding requires it to be empty, while update, delete and mail
 * sending refuse it. Participant entries are plain strings in the form "(ID) name 作業予定工数[ n 分]",
 * written by buttonPARTICIPANT_Click and split back apart by the duplicate check and by
 * UpdateTaskRecors, so the format must change in all three places together. sw_Screen 0 makes the
 * first add or inquiry click call ReDefScreen(1) and set it to 2.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace L_Note
{
    public partial class FormMain : Form
    {
        private void buttonPARTICIPANT_Click(object sender, EventArgs e)
        {
            // Holds the length of the text before the first ')' minus one, so Substring(1, intStr)
            // yields the ID between the brackets; for "(u01) Taro" the first piece is "(u01",
            // length 4, intStr 3, giving "u01".
            Int32 intStr = 0;
            // A participant needs a user ID from the selected user; with none the handler stops
            // before touching the list.
            if (textBoxUSERID.Text.Length == 0)
            {
                MessageBox.Show("上記ユーザから参加者を選択してください。", "参加者", MessageBoxButtons.OK,
                           MessageBoxIcon.Hand);
                return;
            }
            // Duplicates are found by ID only, by comparing the bracketed ID of every existing
            // entry; two different users with the same displayed name are both accepted.
            for (int intLoop = 0;intLoop < listBoxPARTICIPANT.Items.Count; intLoop++)
            {
                String[] stringList;
                stringList = listBoxPARTICIPANT.Items[intLoop].ToString().Split(')');
                intStr = stringList[0].ToString().Length - 1;
                if (stringList[0].Substring(1, intStr) == textBoxUSERID.Text)
                {
                    MessageBox.Show("このユーザ「" + comboBoxUSER.Text + "」は既に参加済みです。", "参加者", MessageBoxButtons.OK,
                          MessageBoxIcon.Hand);
                    return;
                }
            }
            // n stays 0 when the hours box is empty, so the entry shows "[ 0 分]"; non-numeric text
            // rejects the whole add.
            int n = 0;
            if (textBoxSMANHOUR.Text.Length != 0)
            {
                if (int.TryParse(textBoxSMANHOUR.Text, out n) == false)
                {
                    MessageBox.Show("作業予定工数は数字以外が入力されています。", "参加者", MessageBoxButtons.OK,
                      MessageBoxIcon.Hand);
                    return;
                }
            }
            // This exact layout is parsed back on save: ID between '(' and ')', and the minutes
            // between "[ " and " 分]"; a user name containing '[' would shift the split used for
            // the hours.
            listBoxPARTICIPANT.Items.Add("(" + textBoxUSERID.Text + ") " + comboBoxUSER.Text + " 作業予定工数[ " + n + " 分]");
            // Only the hours box is cleared, so the same user stays selected and a second click is
            // caught by the duplicate check.
            textBoxSMANHOUR.Text = null;
        }
        private void buttonNONPARTICIPANT_Click(object sender, EventArgs e)
        {
            // SelectedItem is null when nothing in the participant list is highlighted.
            if (listBoxPARTICIPANT.SelectedItem == null)
            {
                MessageBox.Show("不参加者とするユーザを参加者一覧より選択してください。", "参加者", MessageBoxButtons.OK,
                           MessageBoxIcon.Hand);
                return;
            }
            // This only changes the list box; t_participant is rewritten from the list when
            // UpdateTaskRecors runs.
            listBoxPARTICIPANT.Items.RemoveAt(listBoxPARTICIPANT.SelectedIndex);
        }
        private void buttonADD01_Click(object sender, EventArgs e)
        {
            // Adding needs key_login_Level1 equal to 1; any other value only shows the
            // no-permission message.
            if (key_login_Level1 == 1)
            {
                // With sw_Screen 0 the first click only calls ReDefScreen(1) and moves sw_Screen
                // to 2 without saving; later clicks run AddTaskRecors and call ReDefScreen(0) only
                // when it returns true.
                if (sw_Screen == 0)
                {
                    ReDefScreen(1);
                    sw_Screen = 2;
                }
                else
                {
                    if (AddTaskRecors(0) == true)
                        ReDefScreen(0);
                }
                
            }
            else
            {
                MessageBox.Show("権限がありません", "追加", MessageBoxButtons.OK,
                     MessageBoxIcon.Information);

            }
        }
        private void buttonUPDATE01_Click(object sender, EventArgs e)
        {
            if (key_login_Level1 == 1)
            {
                // ReDefScreen(0) runs only on a true result, so validation failures, a cancelled
                // confirmation or a database error leave the screen as it was.
                if (UpdateTaskRecors(0) == true)
                    ReDefScreen(0);
            }
            else
            {
                MessageBox.Show("権限がありません", "更新", MessageBoxButtons.OK,
                     MessageBoxIcon.Information);

            }
        }
        private void buttonDEL01_Click(object sender, EventArgs e)
        {
            if (key_login_Level1 == 1)
            {
                // DelTaskRecors returns false only for a missing task number or a cancelled
                // confirmation, so the screen is redefined after a database error too.
                if (DelTaskRecors(0) == true)
                    ReDefScreen(0);
            }
            else
            {
                MessageBox.Show("権限がありません", "削除", MessageBoxButtons.OK,
                     MessageBoxIcon.Information);

            }
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            // A true result from DispRecod(1) is treated here as an error: the message is shown
            // and ReDefScreen(1) is skipped.
            if (DispRecod(1) == true)
            {
                MessageBox.Show("システムエラー", "初期データ表示", MessageBoxButtons.OK,
                                                                     MessageBoxIcon.Information);
                return;
            }
            ReDefScreen(1);
        }

        private void buttonINQ01_Click(object sender, EventArgs e)
        {
            // Same first-click pattern as the add button, but both date pickers are unchecked
            // before ReDefScreen(1); InqTaskRecors runs whatever sw_Screen was.
            if (sw_Screen == 0)
            {
                dateTimePickerSDATE.Checked = false;
                dateTimePickerEDATE.Checked = false;
                ReDefScreen(1);
                sw_Screen = 2;
            }
            InqTaskRecors(0);
        }
 
        #region メインモジュール       
        /// <summary>
        /// メインデータベース新規作成
        /// </summary>
        /// <returns></returns>
        private bool AddTaskRecors(int intIn)
        {
            // A filled task number means an existing task is loaded, so it cannot be added again
            // as new.
            if (textBox1.Text.Length != 0)
            {
                MessageBox.Show("登録済みタスクNo:" + textBox1.Text + " が指定されておりす。", "データ新規登録", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }
            // Checks run in order tag, subject, dates, completion date, and the first failure
            // shows its message and returns false.
            if (comboBoxTAG.SelectedIndex == -1)
            {
                MessageBox.Show("タグが指定されていません。", "データ更新", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }
            if (textBoxSUBJECT.Text.Length == 0)
            {
                MessageBox.Show("件名が入力されていません。", "データ新規登録", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }

            // The picker text is joined directly to the zero-padded hour and minute plus ":00", so
            // hour 9 and minute 5 append "09:05:00"; DateTime.Parse then reads the combined
            // string.
            DateTime dateSTime = DateTime.Parse(dateTimePickerSDATE.Text + (numericUpDownSTIME_HH.Value.ToString("00")) + ":" + (numericUpDownSTIME_MM.Value.ToString("00") + ":00"));
            DateTime dateETime = DateTime.Parse(dateTimePickerEDATE.Text + (numericUpDownETIME_HH.Value.ToString("00")) + ":" + (numericUpDownETIME_MM.Value.ToString("00") + ":00"));
            // CompareTo returns 1 only when the start is later than the end, so equal start and
            // end times are accepted.
            if (dateSTime.CompareTo(dateETime) == 1)
            {
                MessageBox.Show("開始日が終了日より遅くなっています。", "データ新規登録", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }
            if (dateTimePickerCompleteDate.Checked == true)
            {
                // Only status index 4 may carry a completion date; a checked completion picker
                // with any other status is refused.
                if (comboBoxSTATUS.SelectedIndex != 4)
                {
                    MessageBox.Show("完了していないのに完了日が設定されています。", "データ新規登録", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return false;
                }       
            // 完了日が開始日より前の場合の処理
                dateSTime = DateTime.Parse(dateTimePickerSDATE.Text + "00:00:00");
                dateETime = DateTime.Parse(dateTimePickerCompleteDate.Text + "00:00:00");
                // Both sides are compared at midnight, so a completion on the start day passes
                // even if the start time is later in that day.
                if (dateSTime.CompareTo(dateETime) == 1)
                {
                    MessageBox.Show("開始日が完了日より遅くなっています。", "データ更新", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return false;
                }
            }
            // The placeholder caption is cleared from both folder labels before AddRecod runs.
            if (labelHOLDER.Text == "参照先フォルダー名")
            {
                labelHOLDER.Text = null;
                labelHOLDERKEEP.Text = null;
            }
            // 登録処理
            if (this.AddRecod(0) == true)                          // MAIN更新
            {
                // 登録完了メッセージ
                if (DispRecod(1) == true)
                {
                    // The message appears only when DispRecod(1) returns true after a successful
                    // AddRecod.
                    MessageBox.Show("TURE", "データ新規登録処理", MessageBoxButtons.OK,
                                                                         MessageBoxIcon.Information);
                }
            }
            else
            {
                // A false result from AddRecod returns false, so the caller skips ReDefScreen(0).
                return false;
            }
            // Once the task is saved this returns true, whatever DispRecod returned.
            return true;
        }
        /// <summary>
        /// メインデータベース更新
        /// </summary>
        /// <returns></returns>
        private bool UpdateTaskRecors(int intIn)
        {
            // lngSQua is the task number parsed from textBox1 and is the key for both the t_task
            // update and the participant rewrite.
            long lngSQua;
            // Updating requires a loaded task.
            if (textBox1.Text.Length == 0)
            {
                MessageBox.Show("更新タスクが指定されておりません。", "データ更新", MessageBoxButtons.OK,
                                      MessageBoxIcon.Hand);
                return false;
            }
            // Unlike the add path, the start/end check runs before the tag and subject checks, so
            // a bad date range is reported first.
            DateTime dateSTime = DateTime.Parse(dateTimePickerSDATE.Text + (numericUpDownSTIME_HH.Value.ToString("00")) + ":" + (numericUpDownSTIME_MM.Value.ToString("00") + ":00"));
            DateTime dateETime = DateTime.Parse(dateTimePickerEDATE.Text + (numericUpDownETIME_HH.Value.ToString("00")) + ":" + (numericUpDownETIME_MM.Value.ToString("00") + ":00"));
            if (dateSTime.CompareTo(dateETime) == 1)
            {
                MessageBox.Show("開始日が終了日より遅くなっています。", "データ更新", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }
            if (comboBoxTAG.SelectedIndex == -1)
            {
                MessageBox.Show("タグが指定されていません。", "データ更新", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }
            if (textBoxSUBJECT.Text.Length == 0)
            {
                MessageBox.Show("件名が入力されていません。", "データ更新", MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }
            if (dateTimePickerCompleteDate.Checked == true)
            {
                if (comboBoxSTATUS.SelectedIndex != 4)
                {
                    MessageBox.Show("完了していないのに完了日が設定されています。", "データ更新", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return false;
                }
                // 完了日が開始日より前の場合の処理
                dateSTime = DateTime.Parse(dateTimePickerSDATE.Text + "00:00:00");
                dateETime = DateTime.Parse(dateTimePickerCompleteDate.Text + "00:00:00");
                if (dateSTime.CompareTo(dateETime) == 1)
                {
                    MessageBox.Show("開始日が完了日より遅くなっています。", "データ更新", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return false;
                }
            }
            // Cancel returns false before any file copy or database write.
            if ((MessageBox.Show("登録タスクNo:" + textBox1.Text + " の更新を行いますよろしいですか？", "更新", MessageBoxButtons.OKCancel,
                   MessageBoxIcon.Question) == DialogResult.Cancel))
            {
                return false;
            }
            // コピー処理呼び出し
            if (labelHOLDER.Text.Length != 0 & labelHOLDER.Text != "" & labelHOLDER.Text != "参照先フォルダー名")
            {
                // The folder copy runs before the database work and outside the try block, so it
                // happens even if the update later fails.
                this.HolderFileCopy(labelHOLDER.Text);
            }
            // The connection is created for this call only; the using block disposes it even when
            // the catch returns early.
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + this.db_file))
            {
                try
                {
                    conn.Open();
                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        //--t_task
                        lngSQua = Int64.Parse(textBox1.Text);
                        // The task number is inserted into the SQL as text; Int64.Parse above sits
                        // inside the try, so non-numeric text ends in the catch message.
                        command.CommandText = "UPDATE t_task SET "
                                    + "B01_START_DATE = @B01_START_DATE, "
                                    + "B01_START_WEEK = @B01_START_WEEK, "
                                    + "B01_START_TIME = @B01_START_TIME, "
                                    + "B01_PLACE = @B01_PLACE, "
                                    + "B01_END_DATE = @B01_END_DATE, "
                                    + "B01_END_WEEK = @B01_END_WEEK, "
                                    + "B01_END_TIME = @B01_END_TIME, "
                                    + "B01_COMPLETE_DATE = @B01_COMPLETE_DATE, "
                                    + "B01_SUBJECT = @B01_SUBJECT, "
                                    + "B01_CONTENT = @B01_CONTENT, "
                                    + "B01_TAG = @B01_TAG, "
                                    + "B01_PRIORITY = @B01_PRIORITY, "
                                    + "B01_STATUS = @B01_STATUS, "
                                    + "B01_ATTACH_FILE = @B01_ATTACH_FILE, "
                                    + "B01_UTIMESTAMP = @B01_UTIMESTAMP, "
                                    + "B01_UID = @B01_UID "
                                    + "WHERE B01_NO = " + lngSQua;
                        // All parameters are created first and given values by name below; the
                        // update statement binds only the names it mentions.
                        command.Parameters.Add("B01_START_DATE", DbType.String);                    // 開始日（年月日時分秒）
                        command.Parameters.Add("B01_START_WEEK", DbType.Int16);                     // 開始曜日
                        command.Parameters.Add("B01_START_TIME", DbType.String);                    // 開始時分
                        command.Parameters.Add("B01_PLACE", DbType.String);                         // 場所
                        command.Parameters.Add("B01_END_DATE", DbType.String);                      // 終了日（年月日時分秒）
                        command.Parameters.Add("B01_END_WEEK", DbType.Int16);                       // 終了曜日
                        command.Parameters.Add("B01_END_TIME", DbType.String);                      // 終了時分
                        command.Parameters.Add("B01_COMPLETE_DATE", DbType.String);                 // 完了日
                        command.Parameters.Add("B01_REMINDER_DATE", DbType.String);                 // リマインダ日
                        command.Parameters.Add("B01_REMINDER_TIME", DbType.String);                 // リマインダ時分
                        command.Parameters.Add("B01_REMINDER_EMAIL", DbType.String);                // リマインダ用メール指定
                        command.Parameters.Add("B01_SUBJECT", DbType.String);                       // 件名
                        command.Parameters.Add("B01_CONTENT", DbType.String);                       // 内容
                        command.Parameters.Add("B01_TAG", DbType.Int32);                            // TAG指定（Αα「・他：３」＼／Ββ「・急：２」　Γγ「・特：１」）
                        command.Parameters.Add("B01_PRIORITY", DbType.Int32);                       // 優先度
                        command.Parameters.Add("B01_STATUS", DbType.Int64);                         // 状態(1；管理 2;依頼 3;作業 4;保留 5;完了）
                        command.Parameters.Add("B01_ATTACH_FILE", DbType.String);                   // 添付ファイル指定
                        command.Parameters.Add("B01_UTIMESTAMP", DbType.String);                    // 更新年月日時分秒
                        command.Parameters.Add("B01_UID", DbType.String);                           // ユーザＩＤ
                        // dateSTime is reused as a scratch value for the start date, end date,
                        // completion date and timestamp in turn.
                        dateSTime = DateTime.Parse(dateTimePickerSDATE.Text);
                        // 開始日（年月日時分秒）
                        command.Parameters["B01_START_DATE"].Value = (Convert.ToString(dateSTime).Replace("/", "-")).Substring(0, 11)
                            + (numericUpDownSTIME_HH.Value.ToString("00") + ":" + (numericUpDownSTIME_MM.Value.ToString("00") + ":00"));
                        // 開始曜日（0〜6）
                        command.Parameters["B01_START_WEEK"].Value = dateSTime.DayOfWeek;
                        // 開始時分
                        command.Parameters["B01_START_TIME"].Value = ((numericUpDownSTIME_HH.Value.ToString("00")) + ":"
                                                                    +  (numericUpDownSTIME_MM.Value.ToString("00")) + ":00");
                        // 場所
                        command.Parameters["B01_PLACE"].Value = Convert.ToString(textBoxPLACE.Text);
                        // The end date overwrites the start value; the weekday stored for each is
                        // DayOfWeek, Sunday 0 to Saturday 6. Start and end text keep the first 11
                        // characters of the culture-formatted date with '/' changed to '-' (the
                        // date and following space for a yyyy/MM/dd culture) and then append the
                        // HH:mm:00 from the spinners.
                        dateSTime = DateTime.Parse(dateTimePickerEDATE.Text);
                        // 終了日（年月日時分秒）
                        command.Parameters["B01_END_DATE"].Value = (Convert.ToString(dateSTime).Replace("/", "-")).Substring(0, 11)
                            + (numericUpDownETIME_HH.Value.ToString("00") + ":" + (numericUpDownETIME_MM.Value.ToString("00") + ":00"));
                        // 終了曜日（0〜6）
                        command.Parameters["B01_END_WEEK"].Value = dateSTime.DayOfWeek;
                        // 終了時分
                        command.Parameters["B01_END_TIME"].Value = ((numericUpDownETIME_HH.Value.ToString("00")) + ":"
                                                                    + (numericUpDownETIME_MM.Value.ToString("00")) + ":00");
                        //　完了日
                        if (dateTimePickerCompleteDate.Checked == true)
                        {
                            // The completion date is stored as the full culture string with '/'
                            // changed to '-', time part included, not cut to 11 characters like
                            // start and end.
                            dateSTime = DateTime.Parse(dateTimePickerCompleteDate.Text);
                            command.Parameters["B01_COMPLETE_DATE"].Value = Convert.ToString(dateSTime).Replace("/", "-");
                        }
                        else
                        {
                            command.Parameters["B01_COMPLETE_DATE"].Value = null;
                        }                        
                        // 件名
                        command.Parameters["B01_SUBJECT"].Value = textBoxSUBJECT.Text.ToString();
                        // 内容（画面上の内容）
                        command.Parameters["B01_CONTENT"].Value = richTextBoxCONTENT.Text.ToString();
                        // TAG指定（Αα「・他：３」＼／Ββ「・急：２」　Γγ「・特：１」）
                        command.Parameters["B01_TAG"].Value = comboBoxTAG.SelectedValue;
                        // 優先度
                        command.Parameters["B01_PRIORITY"].Value = numericUpDownPRIORITY.Value;
                        // 状態(1；管理 2;依頼 3;作業 4;保留 5;完了）
                        if (comboBoxSTATUS.SelectedIndex != -1)
                        {
                            // SelectedValue must be numeric text; with no status selected the
                            // parameter is given no value here.
                            command.Parameters["B01_STATUS"].Value = Int64.Parse(comboBoxSTATUS.SelectedValue.ToString());
                        }
                        // 添付ファイル指定
                        if (key_login_Level3 == 1) // 指定ファイル(保存先フォルダーの変更を可能とする。）
                        {
                            // Only key_login_Level3 users store the folder label as shown; others
                            // store labelHOLDERKEEP, the folder captured at display time, and fall
                            // back to labelHOLDER only when it is empty.
                            command.Parameters["B01_ATTACH_FILE"].Value = labelHOLDER.Text.ToString();
                        }
                        else
                        {
                            if (labelHOLDERKEEP.Text.Length != 0)                                   // 表示時のフォルダー格納用
                            {
                                command.Parameters["B01_ATTACH_FILE"].Value = labelHOLDERKEEP.Text.ToString();
                            }
                            else
                            {
                                command.Parameters["B01_ATTACH_FILE"].Value = labelHOLDER.Text.ToString();
                            }
                        }
                        // 更新年月日
                        dateSTime = DateTime.Now;
                        // The update timestamp uses the same culture format with '/' changed to
                        // '-'.
                        command.Parameters["B01_UTIMESTAMP"].Value = Convert.ToString(dateSTime).Replace("/", "-");
                        // ユーザＩＤ
                        command.Parameters["B01_UID"].Value = Key_login_ID;

                        // No transaction is opened, so this task update and each participant
                        // statement below take effect one at a time as they run.
                        command.ExecuteNonQuery();
                        //--t_participant
                        command.CommandText = "DELETE FROM t_participant "
                            + " WHERE B03_NO = " + lngSQua + "; ";
                        // All participant rows for the task are removed and rebuilt from the list
                        // box, so the list is the whole participant set; an empty list leaves
                        // none.
                        command.ExecuteNonQuery();

                        String stringListSingle = null;
                        String[] stringlistPerson = null;
                        Int32 intStr = 0;
                        // The same command object is reused, so the t_task parameters stay in its
                        // collection beside the B03 ones.
                        command.CommandText = "INSERT INTO t_participant("
                            + "B03_NO,"                                                             // No
                            + "B03_ID,"                                                             // ユーザＩＤ
                            + "B03_S_MAN_HOUR,"                                                     // 作業予定工数
                            + "B03_UID"                                                             // ユーザＩＤ
                            + ") VALUES ("
                            + "@B03_NO,"
                            + "@B03_ID,"
                            + "@B03_S_MAN_HOUR,"
                            + "@B03_UID"
                            + ")";
                        command.Parameters.Add("B03_NO", DbType.Int64);                             // No
                        command.Parameters.Add("B03_ID", DbType.String);                            // ユーザＩＤ
                        command.Parameters.Add("B03_S_MAN_HOUR", DbType.Int32);                     // 作業予定工数
                        command.Parameters.Add("B03_UID", DbType.String);                           // ユーザＩＤ
                        // Each item is parsed twice: on ')' for the ID and on '[' for the hours.
                        for (int intLoop = 0;intLoop < listBoxPARTICIPANT.Items.Count;intLoop++)    // 参加者の抽出
                        {
                            // 「(ユーザＩＤ) ユーザ氏名 作業予定工数[ n 分]）」を分解
                            command.Parameters["B03_NO"].Value = lngSQua;
                            stringListSingle = listBoxPARTICIPANT.Items[intLoop].ToString();
                            stringlistPerson = stringListSingle.Split(')');
                            intStr = stringlistPerson[0].ToString().Length - 1;
                            command.Parameters["B03_ID"].Value = stringlistPerson[0].Substring(1, intStr);
                            stringlistPerson = stringListSingle.Split('[');
                            // For "(u01) Taro 作業予定工数[ 30 分]" the piece after '[' is " 30 分]",
                            // length 6, so intStr is 3 and Substring(1, 3) gives "30 ", which
                            // int.Parse accepts with its trailing space.
                            intStr = stringlistPerson[1].ToString().Length - 3;
                            // A blank hours slice stores 0 instead of calling int.Parse.
                            if (string.IsNullOrWhiteSpace(stringlistPerson[1].Substring(1, intStr)))
                            {
                                command.Parameters["B03_S_MAN_HOUR"].Value = 0;
                            }
                            else
                            {
                                command.Parameters["B03_S_MAN_HOUR"].Value = int.Parse(stringlistPerson[1].Substring(1, intStr));
                            }
                            // B03_UID records the logged-in user who saved, not the participant.
                            command.Parameters["B03_UID"].Value = Key_login_ID;
                            command.ExecuteNonQuery();
                        }               // Task参加者の登録
                    }
                    conn.Close();
                }
                catch (Exception er)
                {
                    // Any failure, whether parsing, SQL or a participant insert, shows this
                    // message with the exception text and returns false without redisplaying the
                    // list.
                    MessageBox.Show("既に登録されていると思われます。詳しくは右記メッセージをお読みください " + er.Message, "DB作成", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return false;
                }
            }

            // 一覧再表示
            if (DispRecod(1) == true)
            {
                MessageBox.Show("システムエラー", "MAIN", MessageBoxButtons.OK,
                                                                     MessageBoxIcon.Information);
            }
            return true;
        }
        /// <summary>
        /// メインデータベース削除
        /// </summary>
        /// <returns></returns>
        private bool DelTaskRecors(int intIn)
        {
            // Deleting requires a loaded task.
            if (this.textBox1.Text.Length == 0)
            {
                MessageBox.Show("削除タスクが指定されておりません。", "データ削除", MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                return false;
            }

            // Cancel returns false before the database is opened.
            if ((MessageBox.Show("タスクNo:" + this.textBox1.Text + " の削除を行いますよろしいですか？", "削除", MessageBoxButtons.OKCancel,
                   MessageBoxIcon.Question) == DialogResult.Cancel))
            {
                return false;
            }

            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + this.db_file))
            {
                try
                {
                    conn.Open();
                    using (SQLiteCommand command = conn.CreateCommand())
                    {
                        //--t_ｔask
                        Int64 lngSQua = 0;
                        // Parsing sits inside the try, so a non-numeric task number reaches the
                        // catch message.
                        lngSQua = Int64.Parse(this.textBox1.Text);
                        // The task row, its participants and its mail rows are deleted by the same
                        // number, in that order.
                        command.CommandText = "DELETE FROM t_task "
                            + "WHERE B01_NO = " + lngSQua + ";";
                        command.ExecuteNonQuery();
                        //--t_participant
                        command.CommandText = "DELETE FROM t_participant "
                            + "WHERE B03_NO = " + lngSQua + ";";
                        command.ExecuteNonQuery();
                        //--t_mail
                        command.CommandText = "DELETE FROM t_mail "
                            + "WHERE B04_NO = " + lngSQua + ";";
                        command.ExecuteNonQuery();
                    }
                    conn.Close();
                }
                catch (Exception er)
                {
                    // Execution continues after the message, so the list is redisplayed and the
                    // method returns true even when a delete failed.
                    MessageBox.Show("既に削除されていると思われます。詳しくは右記メッセージをお読みください " + er.Message, "DB作成", MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                }
            }
            // 一覧再表示
            if (DispRecod(1) == true)
            {
                MessageBox.Show("TURE", "初期データ登録", MessageBoxButtons.OK,
                                                                     MessageBoxIcon.Information);
            }
            // strDatagridRowNo is set back to "0" once the task is gone.
            strDatagridRowNo = "0";
            return true;
        }
        /// <summary>
        /// 複数行備考欄のダブルクリックで拡大表示
        /// </summary>
        private void richTextBoxCONTENT_DoubleClick(object sender, EventArgs e)
        {
            // The dialog is modal, and its strParam is copied back into the content box whatever
            // way it was closed.
            FormEditText frmIout = new FormEditText();
            frmIout.strParam = this.richTextBoxCONTENT.Text;
            frmIout.strParam1 = this.textBoxSUBJECT.Text;
            frmIout.ShowDialog();
            this.richTextBoxCONTENT.Text = frmIout.strParam;
            frmIout.Dispose();                                                  // メモリ解放
        }

        /// <summary>
        /// メール対象者メンテナンス
        /// </summary>
        private void buttonMAILCONF_Click(object sender, EventArgs e)
        {
            // Mail-recipient maintenance is open to level 1 or level 2 users; the form is shown
            // modelessly and not disposed here.
            if (key_login_Level1 == 1 || key_login_Level2 == 1)
            {
                FormMAILCONF frmIout = new FormMAILCONF();
                frmIout.strParam = Key_login_ID;
                frmIout.Show();
            }
            else
            {
                MessageBox.Show("権限がありません", "マスタメンテ", MessageBoxButtons.OK,
                     MessageBoxIcon.Information);

            }
        }

        /// <summary>
        /// 送信メール登録機能
        /// </summary>
        private void buttonSEND_Click(object sender, EventArgs e)
        {
            // Sending needs a loaded task because its number is passed to the mail dialog.
            if (this.textBox1.Text.Length == 0)
            {
                MessageBox.Show("メール送信を行う為のタスクが指定されておりません。", "メール送信", MessageBoxButtons.OK,
                           MessageBoxIcon.Hand);
                return;
            }
            if (key_login_Level1 == 1 || key_login_Level2 == 1)
            {
                FormMAILDETAIL frmIout = new FormMAILDETAIL();
                frmIout.strParam = Key_login_ID;
                // The company key and task number are converted with int.Parse, which throws on
                // non-numeric text or a task number beyond the Int32 range.
                frmIout.intCompany = int.Parse(key_login_COMPANY);
                frmIout.intNo = int.Parse(this.textBox1.Text);
                frmIout.ShowDialog();
                // After the modal dialog closes, the mail grid for the task is reloaded to show
                // any mail it registered.
                if (textBox1.Text.Length != 0)
                {
                    DataGridMailList(Int64.Parse(this.textBox1.Text));
                }
                frmIout.Dispose();                                                  // メモリ解放
            }
            else
            {
                MessageBox.Show("権限がありません", "タスク操作", MessageBoxButtons.OK,
                     MessageBoxIcon.Information);

            }
        }

        private void dataGridViewMail_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // ヘッダーは除く
            if (e.RowIndex != -1)
            {
                // Opening a mail entry needs level 1 or level 2; the level 1 flag is also passed
                // to the detail form.
                if (key_login_Level1 == 1 || key_login_Level2 == 1)
                {
                    DataGridViewRow senderGrid = (DataGridViewRow)dataGridViewMail.Rows[e.RowIndex];
                    FormMAILDETAILDISP frmIout = new FormMAILDETAILDISP();
                    frmIout.strParam = Key_login_ID;
                    frmIout.intLogin_Level1 = key_login_Level1;
                    frmIout.intCompany = int.Parse(key_login_COMPANY);
                    frmIout.intNo = int.Parse(this.textBox1.Text);
                    // The clicked row's B04_ISSU_RESV_DATE cell is passed as text, alongside the
                    // task number, so the detail form can look up that entry.
                    frmIout.strIssu_resv_date = senderGrid.Cells["B04_ISSU_RESV_DATE"].Value.ToString();
                    frmIout.ShowDialog();
                    if (textBox1.Text.Length != 0)
                    {
                        // The mail grid is reloaded after the dialog so its changes appear.
                        DataGridMailList(Int64.Parse(this.textBox1.Text));
                    }
                    frmIout.Dispose();                                              // メモリ解放
                }
                else
                {
                    MessageBox.Show("権限がありません", "タスク操作", MessageBoxButtons.OK,
                         MessageBoxIcon.Information);

                }
            }
        }
        #endregion


        #region サブモジュール
        /// <summary>
        /// 照会処理
        /// </summary>
        private bool InqTaskRecors(int intIn)
        {
            // dataGridViewTASKの表示行を解放する
            for (int intLoop = dataGridViewTASK.Rows.Count - 1; intLoop >= 0; intLoop--)
            {
                // Rows are removed from the last index down, so earlier indices stay valid while
                // the count shrinks.
                dataGridViewTASK.Rows.RemoveAt(intLoop);
            }
            dataGridViewTASK.ClearSelection();              // 選択状態表示を解除する
            // View表示準備
            DispLine(1);
            return true;
        }
        /// <summary>
        /// コントロールへのファイルのドロップ
        /// </summary>
        private void listBoxHOLDER_DragDrop(object sender, DragEventArgs e)
        {
            // 保存先の存在チェック
            if (labelHOLDER.Text.Length == 0 | labelHOLDER.Text == "" | labelHOLDER.Text == "参照先フォルダー名")
            {
                // Dropping is refused while the folder label is empty or still shows its
                // placeholder caption.
                System.Windows.Forms.MessageBox.Show("保存先フォルダーが指定されていません", "添付ファイル", System.Windows.Forms.MessageBoxButtons.OK,
                       System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            // FileDrop data is an array of full paths; they are only listed in the box here, and
            // no file is copied by this handler.
            string[] body = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            //リストボックスにドロップしたファイルを表示する
            listBoxHOLDER.Items.AddRange(body);
        }
        #endregion
    }
}
