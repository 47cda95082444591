using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using S22.Imap;
using System.Net.Security;
using System.Net.Mail;
using System.Linq;

namespace L_Note
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Inserts a task from the form fields, then one t_participant row per list entry, all for
        /// the logged-in ID. It then copies the listed files into the attachment folder and records
        /// the new task number. It returns false only when a database step fails.
        /// </summary>
        private bool AddRecod(int intIn)
        {
            // データベース ---
            long sw_task = 0;
            using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + this.db_file))
            {
                try
                {
                    cn.Open();
                    using (SQLiteCommand cmd = cn.CreateCommand())
                    {
                        cmd.CommandText = "INSERT INTO t_task(B01_START_DATE,B01_START_WEEK,B01_START_TIME,B01_PLACE,B01_END_DATE,B01_END_WEEK,B01_END_TIME,B01_COMPLETE_DATE,B01_SUBJECT,B01_CONTENT,B01_TAG,B01_PRIORITY,B01_STATUS,B01_ATTACH_FILE,B01_CID) VALUES (@B01_START_DATE,@B01_START_WEEK,@B01_START_TIME,@B01_PLACE,@B01_END_DATE,@B01_END_WEEK,@B01_END_TIME,@B01_COMPLETE_DATE,@B01_SUBJECT,@B01_CONTENT,@B01_TAG,@B01_PRIORITY,@B01_STATUS,@B01_ATTACH_FILE,@B01_CID)";
                        cmd.Parameters.Add("B01_START_DATE", DbType.String);
                        cmd.Parameters.Add("B01_START_WEEK", DbType.Int16);
                        cmd.Parameters.Add("B01_START_TIME", DbType.String);
                        cmd.Parameters.Add("B01_PLACE", DbType.String);
                        cmd.Parameters.Add("B01_END_DATE", DbType.String);
                        cmd.Parameters.Add("B01_END_WEEK", DbType.Int16);
                        cmd.Parameters.Add("B01_END_TIME", DbType.String);
                        cmd.Parameters.Add("B01_COMPLETE_DATE", DbType.String);
                        cmd.Parameters.Add("B01_REMINDER_DATE", DbType.String);
                        cmd.Parameters.Add("B01_REMINDER_TIME", DbType.String);
                        cmd.Parameters.Add("B01_REMINDER_EMAIL", DbType.String);
                        cmd.Parameters.Add("B01_SUBJECT", DbType.String);
                        cmd.Parameters.Add("B01_CONTENT", DbType.String);
                        cmd.Parameters.Add("B01_TAG", DbType.Int32);
                        cmd.Parameters.Add("B01_PRIORITY", DbType.Int32);
                        cmd.Parameters.Add("B01_STATUS", DbType.Int64);
                        cmd.Parameters.Add("B01_ATTACH_FILE", DbType.String);
                        cmd.Parameters.Add("B01_CID", DbType.String);
                        // ではフォームで入力された値を各フィールドにバインドさせます。
                        DateTime cWk = System.DateTime.Parse(this.dateTimePickerSDATE.Text);
                        // Convert.ToString uses the current culture, so this relies on its short
                        // date being ten characters followed by a space, as in yyyy/MM/dd. The
                        // slashes become hyphens, the first 11 characters keep the date and the
                        // space, and the spinner time is appended as HH:mm:00.
                        cmd.Parameters["B01_START_DATE"].Value = Convert.ToString(cWk).Replace("/", "-").Substring(0, 11) + this.numericUpDownSTIME_HH.Value.ToString("00") + ":" + this.numericUpDownSTIME_MM.Value.ToString("00") + ":00";
                        cmd.Parameters["B01_START_WEEK"].Value = cWk.DayOfWeek;
                        cmd.Parameters["B01_START_TIME"].Value = this.numericUpDownSTIME_HH.Value.ToString("00") + ":" + this.numericUpDownSTIME_MM.Value.ToString("00") + ":00";
                        cmd.Parameters["B01_PLACE"].Value = Convert.ToString(this.textBoxPLACE.Text);

                        cWk = System.DateTime.Parse(this.dateTimePickerEDATE.Text);
                        cmd.Parameters["B01_END_DATE"].Value = Convert.ToString(cWk).Replace("/", "-").Substring(0, 11) + this.numericUpDownETIME_HH.Value.ToString("00") + ":" + this.numericUpDownETIME_MM.Value.ToString("00") + ":00";
                        cmd.Parameters["B01_END_WEEK"].Value = cWk.DayOfWeek;
                        cmd.Parameters["B01_END_TIME"].Value = this.numericUpDownETIME_HH.Value.ToString("00") + ":" + this.numericUpDownETIME_MM.Value.ToString("00") + ":00";
                        if (this.dateTimePickerCompleteDate.Checked)
                        {
                            cWk = System.DateTime.Parse(this.dateTimePickerCompleteDate.Text);
                            cmd.Parameters["B01_COMPLETE_DATE"].Value = Convert.ToString(cWk).Replace("/", "-");
                        }

                        cmd.Parameters["B01_SUBJECT"].Value = this.textBoxSUBJECT.Text.ToString();
                        cmd.Parameters["B01_CONTENT"].Value = this.richTextBoxCONTENT.Text.ToString();
                        cmd.Parameters["B01_TAG"].Value = this.comboBoxTAG.SelectedValue;
                        cmd.Parameters["B01_PRIORITY"].Value = this.numericUpDownPRIORITY.Value;
                        cmd.Parameters["B01_ATTACH_FILE"].Value = this.labelHOLDER.Text.ToString();
                        cmd.Parameters["B01_CID"].Value = this.Key_login_ID;

                        if (this.comboBoxSTATUS.SelectedIndex == -1)
                        {
                            cmd.Parameters["B01_STATUS"].Value = 0;
                        }
                        else
                        {
                            cmd.Parameters["B01_STATUS"].Value = long.Parse(this.comboBoxSTATUS.SelectedValue.ToString());
                        }
                        cmd.ExecuteNonQuery();

                        // The new task is taken to be the row with the highest B01_NO. Every
                        // participant row below is keyed by this number, so no other insert into
                        // t_task may land between the insert and this read.
                        cmd.CommandText = "select max(B01_NO) FROM t_task;";
                        using (SQLiteDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                // The column is looked up by the literal expression text because
                                // the select gives it no alias.
                                sw_task = long.Parse(dr["max(B01_NO)"].ToString());
                            }
                        }

                        //メンバー情報登録
                        string wREC = null;
                        string[] wSTR = null;
                        int wLen = 0;

                        // The same command is reused, so the t_task parameters stay in the
                        // collection. Only the @B03 names appear in this statement.
                        cmd.CommandText = "INSERT INTO t_participant(B03_NO,B03_ID,B03_S_MAN_HOUR,B03_CID) VALUES (@B03_NO,@B03_ID,@B03_S_MAN_HOUR,@B03_CID)";
                        cmd.Parameters.Add("B03_NO", DbType.Int64);
                        cmd.Parameters.Add("B03_ID", DbType.String);
                        cmd.Parameters.Add("B03_S_MAN_HOUR", DbType.Int32);
                        cmd.Parameters.Add("B03_CID", DbType.String);

                        for (int i = 0; i < this.listBoxPARTICIPANT.Items.Count; i++)
                        {
                            cmd.Parameters["B03_NO"].Value = sw_task;

                            wREC = this.listBoxPARTICIPANT.Items[i].ToString();
                            // The participant entry must start with "(ID)". Splitting on ')'
                            // leaves "(ID" first, and Substring(1, Length - 1) drops the '(' so
                            // only the ID remains. For example, "(A01" has length 4, and
                            // Substring(1, 3) gives "A01".
                            wSTR = wREC.Split(')');
                            wLen = wSTR[0].ToString().Length - 1;
                            cmd.Parameters["B03_ID"].Value = wSTR[0].Substring(1, wLen);

                            // The hours are taken from the text after the first '['. The first
                            // character is skipped and the last two are dropped. For example,
                            // "x12yz" has length 5, so wLen is 2 and Substring(1, 2) gives "12".
                            // An entry without '[' throws here.
                            wSTR = wREC.Split('[');
                            wLen = wSTR[1].ToString().Length - 3;
                            // Blank hours are stored as 0. Non-numeric text throws into the catch
                            // below.
                            if (String.IsNullOrWhiteSpace(wSTR[1].Substring(1, wLen)))
                            {
                                cmd.Parameters["B03_S_MAN_HOUR"].Value = 0;
                            }
                            else
                            {
                                cmd.Parameters["B03_S_MAN_HOUR"].Value = int.Parse(wSTR[1].Substring(1, wLen));
                            }
                            cmd.Parameters["B03_CID"].Value = this.Key_login_ID;

                            cmd.ExecuteNonQuery();
                        }
                    }
                    cn.Close();
                }
                catch (Exception edb)
                {
                    // No transaction wraps these inserts. Rows written before the failure stay in
                    // the database, including the task row when a participant entry fails.
                    System.Windows.Forms.MessageBox.Show("登録エラーです。詳しくは右記メッセージをお読みください " + edb.Message, "Main", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return false;
                }
            }

            // Files are copied only when the label holds a path and not the placeholder caption.
            if (this.labelHOLDER.Text.Length != 0 & this.labelHOLDER.Text != "" & this.labelHOLDER.Text != "参照先フォルダー名")
            {
                HolderFileCopy(this.labelHOLDER.Text);
            }
            // This stays 0 when the max query returns no row.
            this.strDatagridRowNo = sw_task.ToString();
            return true;
        }

        private void buttonUPHOLDER_Click(object sender, System.EventArgs e)
        {
            //次のフォルダ位置の表示
            string Xholder = this.labelHOLDER.Text;
            string wholder = null;
            int xstr = 0;
            int wc = 0;

            if (Xholder.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("フォルダーが指定されておりません。", "書庫", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            else
            {
                // Finds the index of the last directory separator. The search starts at index 1,
                // so a separator at index 0 is never counted, and wc stays 0 when none is found.
                // For "C:\a\b" the separators are at 2 and 4, so wc is 4 and the parent is "C:\a".
                while (true)
                {
                    xstr = Xholder.IndexOf(Path.DirectorySeparatorChar, xstr + 1);
                    if (xstr == -1)
                    {
                        break;
                    }
                    wc = xstr;
                }

                // A last separator within the first four characters counts as the top. For
                // example, "C:\a" has its separator at 2, so the path is never cut back to "C:".
                if (wc <= 3)
                {
                    System.Windows.Forms.MessageBox.Show("これ以上、上にはフォルダーはありません。", "書庫", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
                else
                {
                    // フォルダを遡る
                    wholder = Xholder.Substring(0, wc);
                    this.labelHOLDER.Text = wholder;

                    // フォルダー リスト
                    if (HolderList(1) != true)
                    {
                        System.Windows.Forms.MessageBox.Show("ファイルが存在しません", "書庫", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                }
            }

            //親フォルダへ戻るボタンの表示制御
            if (this.labelHOLDER.Text.Length <= this.labelHOLDERKEEP.Text.Length)
            {
                if (this.key_login_Level3 == 1)
                {
                    this.buttonUPHOLDER.Enabled = true;
                }
                else
                {
                    this.buttonUPHOLDER.Enabled = false;
                }
            }
            else
            {
                this.buttonUPHOLDER.Enabled = true;
            }
        }

        private void listBoxHOLDER_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.listBoxHOLDER.SelectedItem == null)
            {
                System.Windows.Forms.MessageBox.Show("ファイルの指定がありません", "添付ファイル", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            else if (Path.GetExtension(this.listBoxHOLDER.SelectedItem.ToString()) == "")
            {
                if (System.IO.Directory.Exists(this.listBoxHOLDER.SelectedItem.ToString()) == false)
                {
                    System.Windows.Forms.MessageBox.Show("ファイルが存在しません", "添付ファイル", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    // フォルダー確定
                    this.labelHOLDER.Text = this.listBoxHOLDER.SelectedItem.ToString();
                    this.listBoxHOLDER.Items.Clear();

                    // フォルダー リスト
                    foreach (string item in System.IO.Directory.GetDirectories(this.labelHOLDER.Text))
                    {
                        this.listBoxHOLDER.Items.Add(item);
                    }

                    foreach (string item in System.IO.Directory.GetFiles(this.labelHOLDER.Text))
                    {
                        this.listBoxHOLDER.Items.Add(item);
                    }

                    buttonUPHOLDER.Enabled = true;
                }
            }
            else
            {
                // Files are opened only when checkBoxEXTFILE is checked. Otherwise a double-click
                // on a file does nothing.
                if (this.checkBoxEXTFILE.Checked)
                {
                    Process.Start(this.listBoxHOLDER.SelectedItem.ToString());
                }
            }
        }

        private void buttonHOLDER_Click(object sender, EventArgs e)
        {
            this.folderBrowserDialog1.Description = "フォルダーを選択してください。";
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                this.labelHOLDER.Text = this.folderBrowserDialog1.SelectedPath;

                // フォルダー リスト
                if (HolderList(1) != true)
                {
                    System.Windows.Forms.MessageBox.Show("ファイルが存在しません", "添付ファイル", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
            }
            else
            {
                // The label then holds a message instead of a path, so later Directory.Exists
                // checks on it fail.
                this.labelHOLDER.Text = "フォルダーの指定がありません。";
            }
        }

        /// <summary>
        /// Returns false and leaves the list untouched when the label is not an existing folder.
        /// Otherwise it lists the subfolders and then the files.
        /// </summary>
        private bool HolderList(int intIn)
        {
            // フォルダー リスト
            if (System.IO.Directory.Exists(this.labelHOLDER.Text) != true)
            {
                // パスが存在しない
                return false;
            }

            this.listBoxHOLDER.Items.Clear();

            foreach (string item in System.IO.Directory.GetDirectories(this.labelHOLDER.Text))
            {
                this.listBoxHOLDER.Items.Add(item);
            }

            foreach (string item in System.IO.Directory.GetFiles(this.labelHOLDER.Text))
            {
                this.listBoxHOLDER.Items.Add(item);
            }

            return true;
        }

        /// <summary>
        /// Runs the SQL passed in by the caller. That SQL must return B01_ATTACH_FILE,
        /// B01_UTIMESTAMP and B01_NO. For each task whose folder exists, it finds the newest write
        /// time among the folder's direct subfolders and files, without recursing. If that time is
        /// later than B01_UTIMESTAMP, the stored value is raised to it. The return value is the
        /// newest time found for the last row read, or null.
        /// </summary>
        private String HolderUpdChk(string strKey_TASK)
        {
            string wAttach_File = null;
            string wWrite_Clock = null;
            string wUpd_Clock = null;
            using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + this.db_file))
            {
                try
                {
                    // Sqliteに接続（ファイル名を指定）
                    cn.Open();
                    // t_taskのSQLを発行する
                    SQLiteCommand cmd = cn.CreateCommand();
                    // A second command is needed so the UPDATE can run while the reader is still
                    // open on the same connection.
                    SQLiteCommand cmd_upd = cn.CreateCommand();
                    cmd.CommandText = strKey_TASK;
                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // This is reset for each row so that one task's newest time is never
                            // compared against another task's timestamp.
                            wUpd_Clock = null;

                            wAttach_File = dr["B01_ATTACH_FILE"].ToString();
                            if (wAttach_File.Length != 0 && System.IO.Directory.Exists(wAttach_File))
                            {
                                // フォルダーの更新日検索
                                foreach (string dir in System.IO.Directory.GetDirectories(wAttach_File))
                                {
                                    // Times round-trip through culture strings, so the comparisons
                                    // below work at whole-second precision.
                                    wWrite_Clock = System.IO.File.GetLastWriteTime(dir).ToString();
                                    if (wUpd_Clock == null || DateTime.Parse(wWrite_Clock) > DateTime.Parse(wUpd_Clock))
                                    {
                                        wUpd_Clock = wWrite_Clock;
                                    }
                                }

                                // ファイルの更新日検索
                                foreach (var file in System.IO.Directory.GetFiles(wAttach_File))
                                {
                                    wWrite_Clock = System.IO.File.GetLastWriteTime(file).ToString();
                                    if (wUpd_Clock == null || DateTime.Parse(wWrite_Clock) > DateTime.Parse(wUpd_Clock))
                                    {
                                        wUpd_Clock = wWrite_Clock;
                                    }
                                }
                            }
                            //更新日が更新されている場合（ファイル変更を更新時にしたたtimestampを更新する）
                            if (wUpd_Clock != null)
                            {
                                // B01_UTIMESTAMP must be parseable. An empty value throws and ends
                                // the scan through the catch.
                                if (DateTime.Parse(wUpd_Clock) > DateTime.Parse(dr["B01_UTIMESTAMP"].ToString()))
                                {
                                    cmd_upd.CommandText = "UPDATE t_task SET B01_UTIMESTAMP = @B01_UTIMESTAMP WHERE B01_NO = @B01_NO;";
                                    // cmd_upd is reused for every row, so the parameters are
                                    // cleared before being added again.
                                    cmd_upd.Parameters.Clear();
                                    cmd_upd.Parameters.Add("B01_UTIMESTAMP", DbType.String);
                                    cmd_upd.Parameters["B01_UTIMESTAMP"].Value = wUpd_Clock.Replace("/", "-");
                                    cmd_upd.Parameters.AddWithValue("B01_NO", dr["B01_NO"]);
                                    cmd_upd.ExecuteNonQuery();
                                }
                            }

                        }
                        cn.Close();
                    }
                }
                catch (Exception edb)
                {
                    System.Windows.Forms.MessageBox.Show("読み取りエラーです。詳しくは右記メッセージをお読みください " + edb.Message, "添付ファイル更新日チェック", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return wUpd_Clock;
                }
            }
            return wUpd_Clock;
        }

        //登録済みファイルを指定したフォルダーにコピー登録を行う
        private bool HolderFileCopy(string strKey_Path)
        {
            string wSrcHolder = null;
            string wFname = null;

            try
            {
                for (int i = 0; i < this.listBoxHOLDER.Items.Count; i++)
                {
                    wSrcHolder = this.listBoxHOLDER.Items[i].ToString();
                    // The length check keeps Substring(0, strKey_Path.Length) in range. Entries
                    // that already start with the target path are inside it and are not copied.
                    if (wSrcHolder.Length > strKey_Path.Length)
                    {
                        // コピー先のフォルダーにファイルがあるかチェック
                        if (wSrcHolder.Substring(0, strKey_Path.Length) != strKey_Path)
                        {
                            // The copy keeps only the last path segment as the file name.
                            wFname = wSrcHolder.Split(Path.DirectorySeparatorChar).Last();
                            File.Copy(wSrcHolder, strKey_Path + Path.DirectorySeparatorChar + wFname, true);
                        }
                    }
                    else
                    {
                        // コピー先のフォルダにファイルがありそうな場合
                        wFname = wSrcHolder.Split(Path.DirectorySeparatorChar).Last();
                        File.Copy(wSrcHolder, strKey_Path + Path.DirectorySeparatorChar + wFname, true);
                    }
                }
            }
            catch (Exception eFile)
            {
                System.Windows.Forms.MessageBox.Show("ファイルコピーエラー " + eFile.Message, "添付ファイル", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        private void buttonATTACHDEL_Click(object sender, EventArgs e)
        {
            try
            {
                // 削除対象確認
                if (this.listBoxHOLDER.SelectedIndex == -1)
                {
                    System.Windows.Forms.MessageBox.Show("削除対象ファイルが指定されていません。", "書庫", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }

                // On OK, a directory is deleted recursively with its contents, and anything else
                // is deleted as a file.
                if (System.Windows.Forms.MessageBox.Show("（" + this.listBoxHOLDER.SelectedItem.ToString() + "）を削除します？", "書庫", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                else
                {
                    //対象がディレクトリーの場合必要
                    //   http://stackoverflow.com/questions/6391527/exception-access-is-denied-to-file-io-directory-delete
                    if ((File.GetAttributes(this.listBoxHOLDER.SelectedItem.ToString()) & FileAttributes.Directory) == FileAttributes.Directory)
                        Directory.Delete(this.listBoxHOLDER.SelectedItem.ToString(), true);
                    else
                        File.Delete(this.listBoxHOLDER.SelectedItem.ToString());
                    // The entry is removed from the list only after the delete succeeded. On an
                    // exception the list is left as it was.
                    this.listBoxHOLDER.Items.RemoveAt(this.listBoxHOLDER.SelectedIndex);
                }
            }
            catch (Exception eFile)
            {
                System.Windows.Forms.MessageBox.Show("ファイル削除エラー " + eFile.Message, "書庫", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            return;
        }

        //画面切り替え
        private bool ReDefScreen(int intIn)
        {
            System.Console.WriteLine("フォームX座標 = {0}", this.Left);
            System.Console.WriteLine("フォームY座標 = {0}", this.Top);
            System.Console.WriteLine("フォームの横幅 = {0}", this.Width);
            System.Console.WriteLine("フォームの高さ = {0}", this.Height);

            if (intIn == 0)
            {

                // With BoundsSpecified.Height only the height is applied: 320 for the compact
                // layout, 780 for the expanded one. Any intIn other than 0 selects the expanded
                // layout.
                this.SetBounds(26, 0, 1100, 320, BoundsSpecified.Height);
                this.AutoScroll = false;
                this.sw_Screen = 0;
            }
            else
            {
                this.SetBounds(26, 0, 1100, 780, BoundsSpecified.Height);
                this.AutoScroll = false;
                this.sw_Screen = 1;
            }
            return true;
        }

        private void ライセンスToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form_license f_license = new Form_license();
            f_license.ShowDialog();
            // A form shown with ShowDialog is not disposed on close, so it is disposed here.
            f_license.Dispose();
        }

        private void ドキュメントToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.docs-site.example/l_note/description.html");
        }

        private void labelHOLDER_Click(object sender, EventArgs e)
        {

        }

        private void 共有ホルダToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form_shareHolder f_shareHolder = new Form_shareHolder();
            f_shareHolder.ShowDialog();
            f_shareHolder.Dispose();
            
            // Cancel keeps the new shared-folder settings but skips the restart that reloads them.
            if (System.Windows.Forms.MessageBox.Show("再ログインをいたします。よろしいですか？", "共有フォルダ設置", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }

            //再起動
            Application.Restart();
            return;

            if (DispRecod(1))
            {
                System.Windows.Forms.MessageBox.Show("TURE", "データ表示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }

        private void タスク表示項目ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void comboBoxSTATUS_SelectedIndexChanged(object sender, EventArgs e)
        {
            //完了ならば完了日時を設定、それ以外は完了日時を解除
            if (this.comboBoxSTATUS.SelectedIndex == 4)
            {
                if (this.dateTimePickerCompleteDate.Checked == false)
                {
                    this.dateTimePickerCompleteDate.Value = System.DateTime.Now.ToLocalTime();
                    this.dateTimePickerCompleteDate.Checked = true;
                }
            }
            else
            {
                this.dateTimePickerCompleteDate.Checked = false;
            }
        }

        private void OpenHolder(object sender, EventArgs e)
        {
            if (this.labelHOLDER.Text.Length != 0)
            {
                try
                {
                    // Passing a folder path to Process.Start opens it in the shell. A missing
                    // folder shows the message below.
                    Process.Start(this.labelHOLDER.Text);
                }
                catch(Exception eFile)
                {
                    Console.WriteLine(eFile.Message);
                    System.Windows.Forms.MessageBox.Show("該当フォルダーが存在しません。 ", "フォルダー", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
        }

        private bool MailImap(int intIn)
        {
            //
            // IMAPサーバー情報取得
            //
            try
            {
                // 設定ファイル利用
                int sw_task = 0;
                string strIn;
                string strDbFile = null;

                // 文字列の読み込む際StreamReaderを使用しています
                var reader7 = new StreamReader(@"conf\DB_conf.txt");

                // 指定された場所からデータを読み込む
                while ((strIn = reader7.ReadLine()) != null)
                {
                    strDbFile = strIn;
                    sw_task++;
                }
                // リソースを開放すする
                reader7.Close();
                Console.ReadLine();

                // An empty config file falls back to the current database.
                if (strDbFile == null)
                {
                    strDbFile = this.db_file;
                }

                //登録準備
                using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + strDbFile))
                {
                    cn.Open();
                    SQLiteCommand cmd = cn.CreateCommand();
                    string Mserch = null;
                    // host is reset, but port, user, pass and booMailSSL keep values from earlier
                    // calls when their rows are absent.
                    host = null;

                    cmd.CommandText = "SELECT A05_NAME,A05_SHORT_NAME FROM m_code_name WHERE A05_COMPANY = @A05_COMPANY AND A05_CLASS = 'MailServer';";
                    cmd.Parameters.AddWithValue("A05_COMPANY", this.key_login_COMPANY);
                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {  
                            Mserch = dr["A05_NAME"].ToString();
                            switch (Mserch)
                            {
                                case "Host_Receiv":
                                    host = dr["A05_SHORT_NAME"].ToString();
                                    break;

                                case "Port_Receiv":
                                    // An empty port value keeps the previous port.
                                    if(dr["A05_SHORT_NAME"].ToString().Length == 0)
                                    {
                                        break;
                                    }
                                    port = int.Parse(dr["A05_SHORT_NAME"].ToString());
                                    break;

                                case "ToID_Receiv":
                                    user = dr["A05_SHORT_NAME"].ToString();
                                    break;

                                case "ToPWD_Receiv":
                                    pass = dr["A05_SHORT_NAME"].ToString();
                                    break;

                                case "SSL_Receiv":
                                    // Only the exact text "true" turns SSL on.
                                    if (dr["A05_SHORT_NAME"].ToString() == "true")
                                    {
                                        booMailSSL = true;
                                    }
                                    else
                                    {
                                        booMailSSL = false;
                                    }
                                    break;
                            }
                        }
                    }
                    cn.Close();
                }
            }
            catch (Exception imapch)
            {
                Console.WriteLine(imapch.Message);
                System.Windows.Forms.MessageBox.Show("メール設定ファイルに不具合発生", "メール受信処理", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }

            //ホスト設定が空白ならば何もせずに戻る
            if (this.host != null && this.host.Length != 0 && this.host != "")
            {
                if (intIn == 0)
                {   //List画面が開かれた初回はメッセージを出力する
                    System.Windows.Forms.MessageBox.Show("メール自動受信開始します ", "メール受信処理", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                return true;
            }

            //存在しないSSLサーバーへの設定なら例外へ飛ぶ
            try
            {
                //
                // IMAPサーバー接続とユーザー認証
                //
                using (ImapClient Client = new ImapClient(host, port, user, pass, AuthMethod.Login, booMailSSL))
                {
                    //
                    // 未読メールを処理
                    //
                    IEnumerable<uint> uids = Client.Search(SearchCondition.Unseen());
                    foreach (MailMessage message in Client.GetMessages(uids, FetchOptions.Normal, true, this.FromMailbox))
                    {
                        string from = message.From.ToString();
                        string to = message.To.ToString();
                        string cc = message.CC.ToString();
                        string subject = message.Subject;
                        string bodytext = message.Body.ToString();
                        //UTF-8でデコードする様に対応
                        message.BodyEncoding.ToString();
                        // A missing or unparseable Date header throws into the outer catch, which
                        // reports bad mail settings.
                        DateTime ISSU_RESV_DATE = System.DateTime.Parse(message.Headers.Get("Date").ToString());
                        Byte[] encbuff = System.Text.Encoding.UTF8.GetBytes(bodytext);
                        bodytext = System.Text.Encoding.UTF8.GetString(encbuff);

                        string attach = null;
                        foreach (Attachment attachment in message.Attachments)
                        {
                            // Attachment paths are joined with ';' and no leading separator, for
                            // example "a;b".
                            attach = (attach == null ? "" : attach + ";") + this.SaveMailAttachment(attachment, ISSU_RESV_DATE);
                        }


                        //SQLite接続
                        using (SQLiteConnection cn = new SQLiteConnection("Data Source=" + this.db_file))
                        {
                            try
                            {
                                cn.Open();
                                using (SQLiteCommand cmd = cn.CreateCommand())
                                {
                                    cmd.CommandText = "INSERT INTO t_mail(B04_NO,B04_ISSU_RESV_DATE,B04_ISSU_RESV_F,B04_ID,B04_TO,B04_CC,B04_TITLE,B04_CONTENT,B04_ATTACH,B04_CTIMESTAMP,B04_CID,B04_UTIMESTAMP,B04_UID) VALUES (@B04_NO,@B04_ISSU_RESV_DATE,@B04_ISSU_RESV_F,@B04_ID,@B04_TO,@B04_CC,@B04_TITLE,@B04_CONTENT,@B04_ATTACH,@B04_CTIMESTAMP,@B04_CID,@B04_UTIMESTAMP,@B04_UID)";
                                    cmd.Parameters.Add("B04_NO", DbType.Int64);
                                    cmd.Parameters.Add("B04_ISSU_RESV_DATE", DbType.String);
                                    cmd.Parameters.Add("B04_ISSU_RESV_F", DbType.Int16);
                                    cmd.Parameters.Add("B04_ID", DbType.String);
                                    cmd.Parameters.Add("B04_TO", DbType.String);
                                    cmd.Parameters.Add("B04_CC", DbType.String);
                                    cmd.Parameters.Add("B04_TITLE", DbType.String);
                                    cmd.Parameters.Add("B04_CONTENT", DbType.String);
                                    cmd.Parameters.Add("B04_ATTACH", DbType.String);
                                    cmd.Parameters.Add("B04_CTIMESTAMP", DbType.String);
                                    cmd.Parameters.Add("B04_CID", DbType.String);
                                    cmd.Parameters.Add("B04_UTIMESTAMP", DbType.String);
                                    cmd.Parameters.Add("B04_UID", DbType.String);
                                    // ではフォームで入力された値を各フィールドにバインドさせます。
                                    cmd.Parameters["B04_NO"].Value = 0;
                                    cmd.Parameters["B04_ISSU_RESV_DATE"].Value = Convert.ToString(ISSU_RESV_DATE).Replace("/", "-");
                                    cmd.Parameters["B04_ISSU_RESV_F"].Value = 1;
                                    cmd.Parameters["B04_ID"].Value = from;
                                    cmd.Parameters["B04_TO"].Value = to;
                                    cmd.Parameters["B04_CC"].Value = cc;
                                    cmd.Parameters["B04_TITLE"].Value = subject;
                                    cmd.Parameters["B04_CONTENT"].Value = bodytext;
                                    cmd.Parameters["B04_ATTACH"].Value = attach;
                                    // The creation timestamp is the message date, not the import
                                    // time.
                                    cmd.Parameters["B04_CTIMESTAMP"].Value = Convert.ToString(ISSU_RESV_DATE).Replace("/", "-");
                                    cmd.Parameters["B04_CID"].Value = this.Key_login_ID;
                                    cmd.ExecuteNonQuery();
                                }

                                cn.Close();
                            }
                            catch (Exception edb)
                            {
                                System.Windows.Forms.MessageBox.Show("システムエラー。詳しくは右記メッセージをお読みください " + edb.Message, "メール受信処理", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                                // Processing stops at the first failed insert. Messages stored
                                // before it stay in the database.
                                return false;
                            }
                        }
                    }
                    return true;
                }
            }
            catch (Exception imaperr)
            {
                Console.WriteLine(imaperr.Message);
                System.Windows.Forms.MessageBox.Show("メールの登録情報が間違っています。訂正してください。", "メール受信処理", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Writes the attachment under one folder per hour of the message date, as "yyyy-MM-dd HH".
        /// mailAttachPath is concatenated directly, so it must already end with a separator.
        /// </summary>
        private string SaveMailAttachment(System.Net.Mail.Attachment attachment, DateTime RSVDATE)
        {
            // The whole attachment is buffered in memory, and the int cast limits it to
            // int.MaxValue bytes.
            var data = new byte[attachment.ContentStream.Length];
            attachment.ContentStream.Read(data, 0, (int)attachment.ContentStream.Length);
            string void_dir = this.mailAttachPath + RSVDATE.ToString("yyyy-MM-dd HH") + Path.DirectorySeparatorChar;

            if (!Directory.Exists(void_dir))
            {
                Directory.CreateDirectory(void_dir);
            }
            // GetFileName strips any directory part of the attachment name. FileMode.Create
            // overwrites a file of the same name saved within the same hour.
            string file = void_dir + Path.GetFileName(attachment.Name);
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(
                new System.IO.FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None));
            writer.Write(data);
            writer.Close();
            return file;
        }

    }
}
