/*
 * Loads and shows the main form's task data from a SQLite file. DispLine builds its task query
 * from column definitions stored in m_code_name. It adds the login's visibility filter and, in
 * search mode, filters taken from the form fields, then fills the task grid and picks a row to
 * select. Clicking a grid row copies that task into the edit fields and reloads its participants,
 * mail list, folder list and man-hour list. The master-maintenance menu items need
 * key_login_Level3 == 1, open a dialog, then reload the combo boxes that dialog may have changed.
 * strDatagridRowNo is shared state: a row click sets it, the next DispLine reselects that task,
 * then DispLine resets it to "0".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Data.SQLite;


namespace L_Note
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Rebuilds the task grid. intIn 0 lists every task the login may see, and any other value
        /// applies the search fields as well. Returns true after a reload. Returns false when
        /// search mode has no condition, on SQLite error codes 10 or 12, or on any non-SQLite
        /// exception. Other SQLite errors are rethrown to the caller.
        /// </summary>
        private bool DispLine(int intIn)
        {
            try
            {
                using (var con = new SQLiteConnection("Data Source=" + db_file))
                {
                    con.Open();
                    SQLiteCommand cmd1 = con.CreateCommand();
                    SQLiteCommand cmd0 = con.CreateCommand();
                    int intpr = 0;
                    // Stays "STANDARD" unless a DISP_GRID row has a non-empty A05_NAME; if several
                    // rows qualify, the last one read wins.
                    String strDispCls = "STANDARD";
                    // Gains "column direction" pairs as item rows are read, and is appended to
                    // whichever WHERE clause is built below.
                    String strSortCls = " ORDER by ";
                    // The three arrays are parallel: index i holds the column name, header text
                    // and width of the i-th item row. More than 50 item rows run past their
                    // bounds, which ends in the general catch and a false result.
                    string[] items = new string[50];
                    string[] shota = new string[50];
                    int[] hab = new int[50];
                    // cmd1's text is built up in stages: select list, FROM and joins, WHERE, then
                    // the ORDER BY from strSortCls.
                    cmd1.CommandText = "SELECT ";
                    cmd0.CommandText = "SELECT A05_NAME,A05_SHORT_NAME FROM m_code_name WHERE A05_COMPANY = 0 AND A05_CLASS = 'DISP_GRID';";
                    using (SQLiteDataReader reader0 = cmd0.ExecuteReader())
                    {
                        while (reader0.Read())
                        {
                            if (reader0["A05_NAME"].ToString().Length != 0)
                            {
                                strDispCls = reader0["A05_NAME"].ToString();
                            }
                        }
                    }
                    // "STANDARD" takes the item list of company 0, and any other value takes the
                    // logged-in company's list. Both are ordered by A05_CONSECUTIVE, and that
                    // order becomes both the select-list order and the grid column order.
                    if (strDispCls == "STANDARD")
                    {
                        cmd0.CommandText = "SELECT A05_NAME,A05_SHORT_NAME,A05_LENGTH,A05_ITEM_SORT FROM m_code_name WHERE A05_COMPANY = 0 AND A05_CLASS = 'ITEM_NAME' ORDER BY A05_CONSECUTIVE;";
                    }
                    else
                    {
                        cmd0.CommandText = "SELECT A05_NAME,A05_SHORT_NAME,A05_LENGTH,A05_ITEM_SORT FROM m_code_name WHERE A05_COMPANY = " + key_login_COMPANY + " AND A05_CLASS = 'ITEM_NAME' ORDER BY A05_CONSECUTIVE ASC;";
                    }

                    // Resets unused slots to null or 0. The column loop after the fill relies on a
                    // null name to know where the item list ends.
                    Array.Clear(items, 0, 50);
                    Array.Clear(shota, 0, 50);
                    Array.Clear(hab, 0, 50);
                    using (SQLiteDataReader reader0 = cmd0.ExecuteReader())
                    {
                        while (reader0.Read())
                        {
                            items[intpr] = reader0["A05_NAME"].ToString();
                            shota[intpr] = reader0["A05_SHORT_NAME"].ToString();
                            // A05_LENGTH must hold an integer; an empty or non-numeric value
                            // throws and DispLine returns false.
                            hab[intpr] = int.Parse(reader0["A05_LENGTH"].ToString());
                            // Only items after the first get a leading comma; for example, B01_NO
                            // then B01_SUBJECT give "SELECT B01_NO, B01_SUBJECT".
                            if (intpr > 0)
                            {
                                cmd1.CommandText = cmd1.CommandText + ", " + reader0["A05_NAME"].ToString();
                                if (reader0["A05_ITEM_SORT"].ToString().Length != 0)
                                {
                                    // The comparison checks whether any sort term exists yet,
                                    // because earlier items may have had no sort direction. For
                                    // example, item 0 with no sort, item 1 DESC and item 2 ASC
                                    // give " ORDER by <item1> DESC, <item2> ASC".
                                    strSortCls = strSortCls + (strSortCls == " ORDER by " ? "" : ", ") + reader0["A05_NAME"].ToString() + " " + reader0["A05_ITEM_SORT"].ToString();
                                }
                            }
                            else
                            {
                                cmd1.CommandText = cmd1.CommandText + reader0["A05_NAME"].ToString();
                                if (reader0["A05_ITEM_SORT"].ToString().Length != 0)
                                {
                                    strSortCls = strSortCls + reader0["A05_NAME"].ToString() + " " + reader0["A05_ITEM_SORT"].ToString();
                                }
                            }
                            intpr++;
                        }
                        // The LEFT OUTER JOIN keeps tasks whose tag has no m_tag row. The INNER
                        // JOIN leaves out tasks whose B01_START_WEEK has no m_week row.
                        cmd1.CommandText = cmd1.CommandText + " FROM t_task  LEFT OUTER JOIN m_tag on A07_TAG_NO = B01_TAG INNER JOIN m_week on A09_WEEK_NO = B01_START_WEEK";
                    }

                    if (intIn == 0)
                    {
                        // With key_login_Level2 == 1, tasks that list the login in t_participant
                        // are also shown. Otherwise only tasks whose B01_CID or B01_UID equals the
                        // login ID are shown.
                        if (key_login_Level2 == 1)
                        {
                            cmd1.CommandText = cmd1.CommandText + " WHERE (B01_CID = '" + Key_login_ID + "' OR B01_UID = '" + Key_login_ID + "' OR B01_NO in (select B03_NO from t_participant where B03_ID = '" + Key_login_ID + "'))" + strSortCls + ";";
                        }
                        else
                        {
                            cmd1.CommandText = cmd1.CommandText + " WHERE (B01_CID = '" + Key_login_ID + "' OR B01_UID = '" + Key_login_ID + "')" + strSortCls + ";";
                        }
                    }
                    else
                    {
                        // intWhere counts the conditions added so far. Each block writes " AND "
                        // only when intWhere is non-zero, so the first condition directly follows
                        // " WHERE ".
                        int intWhere = 0;
                        cmd1.CommandText = cmd1.CommandText + " WHERE ";
                        if (this.textBoxPLACE.Text.Length != 0)
                        {
                            if (intWhere != 0)
                            {
                                cmd1.CommandText = cmd1.CommandText + " AND ";
                            }
                            // Single quotes are doubled so a quote typed in the box stays inside
                            // the SQL string literal. The %…% pattern matches the text anywhere in
                            // the place field.
                            cmd1.CommandText = cmd1.CommandText + "B01_PLACE LIKE '%" + this.textBoxPLACE.Text.ToString().Replace("'", "''") + "%'";
                            intWhere = intWhere + 1;
                        }
                        if (this.comboBoxTAG.SelectedIndex != -1)
                        {
                            if (intWhere != 0)
                            {
                                cmd1.CommandText = cmd1.CommandText + " AND ";
                            }
                            // The selected tag value is appended without quotes, so the column is
                            // compared as a number.
                            cmd1.CommandText = cmd1.CommandText + "B01_TAG = " + this.comboBoxTAG.SelectedValue;
                            intWhere = intWhere + 1;
                        }
                        if (this.comboBoxSTATUS.SelectedIndex != -1)
                        {
                            if (intWhere != 0)
                            {
                                cmd1.CommandText = cmd1.CommandText + " AND ";
                            }
                            // When checkBoxSTATUS is ticked, the chosen status is excluded rather
                            // than matched.
                            if (checkBoxSTATUS.Checked == true)
                            {
                                cmd1.CommandText = cmd1.CommandText + "B01_STATUS != " + this.comboBoxSTATUS.SelectedValue;
                            }
                            else
                            {
                                cmd1.CommandText = cmd1.CommandText + "B01_STATUS = " + this.comboBoxSTATUS.SelectedValue;
                            }
                            intWhere = intWhere + 1;
                        }
                        // A priority of 0 adds no condition, so an exact match on priority 0
                        // cannot be searched.
                        if (this.numericUpDownPRIORITY.Value != 0)
                        {
                            if (intWhere != 0)
                            {
                                cmd1.CommandText = cmd1.CommandText + " AND ";
                            }
                            cmd1.CommandText = cmd1.CommandText + "B01_PRIORITY = " + this.numericUpDownPRIORITY.Value;
                            intWhere = intWhere + 1;
                        }
                        if (this.textBoxSUBJECT.Text.Length != 0)
                        {
                            if (intWhere != 0)
                            {
                                cmd1.CommandText = cmd1.CommandText + " AND ";
                            }
                            cmd1.CommandText = cmd1.CommandText + "B01_SUBJECT LIKE '%" + this.textBoxSUBJECT.Text.ToString().Replace("'", "''") + "%'";
                            intWhere = intWhere + 1;
                        }
                        if (this.richTextBoxCONTENT.Text.Length != 0)
                        {
                            if (intWhere != 0)
                            {
                                cmd1.CommandText = cmd1.CommandText + " AND ";
                            }
                            cmd1.CommandText = cmd1.CommandText + "B01_CONTENT LIKE '%" + this.richTextBoxCONTENT.Text.ToString().Replace("'", "''") + "%'";
                            intWhere = intWhere + 1;
                        }
                        // The folder condition is an exact match, and it is skipped when the label
                        // is empty or still holds the fixed text 参照先フォルダー名.
                        if (labelHOLDER.Text != "参照先フォルダー名" && labelHOLDER.Text.Length != 0)
                        {
                            if (intWhere != 0)
                            {
                                cmd1.CommandText = cmd1.CommandText + " AND ";
                            }
                            cmd1.CommandText = cmd1.CommandText + "B01_ATTACH_FILE = '" + this.labelHOLDER.Text.ToString().Replace("'", "''") + "'";
                            intWhere = intWhere + 1;
                        }
                        // With no search condition the grid is left unchanged and the user gets an
                        // error dialog; the using block still disposes the connection.
                        if (intWhere == 0)
                        {
                            MessageBox.Show("検索条件が指定されておりません。", "データ検索", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        else
                        {
                            // The login visibility filter is ANDed after the search conditions,
                            // with the same two forms as the intIn 0 branch.
                            if (intWhere != 0)
                            {
                                cmd1.CommandText = cmd1.CommandText + " AND ";
                            }
                            if (key_login_Level2 == 1)
                            {
                                cmd1.CommandText = cmd1.CommandText + " (B01_CID = '" + Key_login_ID + "' OR B01_UID = '" + Key_login_ID + "' OR B01_NO in (select B03_NO from t_participant where B03_ID = '" + Key_login_ID + "'))" + strSortCls + ";";
                            }
                            else
                            {
                                cmd1.CommandText = cmd1.CommandText + " (B01_CID = '" + Key_login_ID + "' OR B01_UID = '" + Key_login_ID + "')" + strSortCls + ";";
                            }
                        }
                    }
                    // HolderUpdChk receives the finished SQL text before the query runs.
                    HolderUpdChk(cmd1.CommandText);
                    using (var da = new SQLiteDataAdapter(cmd1.CommandText, con))
                    {
                        // The table is cleared before Fill so rows from the previous query do not
                        // remain.
                        dataTable.Clear();
                        da.Fill(dataTable);
                        // Grid column cnt takes the header and width of item cnt, so the grid
                        // columns are expected to follow the select-list order.
                        for (int cnt = 0; cnt < items.Length; cnt++)
                        {
                            //予備のコードを考慮
                            if (items[cnt] == null)
                            {
                                break;
                            }
                            var col = dataGridViewTASK.Columns[cnt];
                            //列のヘッダーテキストを設定
                            col.HeaderText = shota[cnt];
                            col.Width = hab[cnt];
                            // B01_TAG and B01_ATTACH_FILE are hidden but still loaded, because the
                            // row-click handler reads B01_TAG from the grid row.
                            if (items[cnt] == "B01_TAG" | items[cnt] == "B01_ATTACH_FILE")
                            {
                                col.Visible = false;
                            } else
                            {
                                col.Visible = true;
                            }
                        }
                    }
                    con.Close();

                    // "N0" adds group separators, for example 1234 becomes "1,234" in cultures
                    // that use a comma.
                    labelINQTY.Text = "(表示件数 " + dataGridViewTASK.RowCount.ToString("N0") + "件)";
                    dataGridViewTASK.ClearSelection();
                    // intPr is reused as the index of the row to select, with a default of row 0.
                    intpr = 0;

                    // A value other than "0" is the B01_NO of the last clicked task. The last
                    // matching row is selected, and row 0 is selected if no row matches. This
                    // needs a B01_NO column in the grid.
                    if (strDatagridRowNo != "0")
                    {
                        if (dataGridViewTASK.RowCount > 0)
                        {
                            for(int i = 0; i < dataGridViewTASK.RowCount; i++)
                            {
                                if (dataGridViewTASK.Rows[i].Cells["B01_NO"].Value.ToString() == strDatagridRowNo)
                                {
                                    intpr = dataGridViewTASK.Rows[i].Index;
                                }
                            }
                            dataGridViewTASK.Rows[intpr].Selected = true;
                            dataGridViewTASK.FirstDisplayedScrollingRowIndex = intpr;
                        }
                    }
                    else
                    {
                        // Without a remembered task, the row with the latest B01_UTIMESTAMP is
                        // selected. Because of the strict comparison, the first of equal
                        // timestamps wins; for example, 10:00, 12:00, 12:00 selects row 1.
                        if (dataGridViewTASK.RowCount > 0)
                        {
                            DateTime dataGT;
                            DateTime dataGM;
                            // Both values start from row 0, so the loop below begins at row 1.
                            dataGT = DateTime.Parse(dataGridViewTASK.Rows[0].Cells["B01_UTIMESTAMP"].Value.ToString());
                            dataGM = DateTime.Parse(dataGridViewTASK.Rows[0].Cells["B01_UTIMESTAMP"].Value.ToString());

                            for (int i = 1; i < dataGridViewTASK.RowCount; i++)
                            {
                                dataGT = DateTime.Parse(dataGridViewTASK.Rows[i].Cells["B01_UTIMESTAMP"].Value.ToString());
                                if (dataGM < dataGT)
                                {
                                    dataGM = dataGT;
                                    intpr = dataGridViewTASK.Rows[i].Index;
                                }
                            }
                            dataGridViewTASK.Rows[intpr].Selected = true;
                            dataGridViewTASK.FirstDisplayedScrollingRowIndex = intpr;
                        }
                    }

                    // Reset so that a later reload without a row click falls back to the most
                    // recently updated task.
                    strDatagridRowNo = "0";
                }
                return true;
            }
            catch(SQLiteException e0)
            {
                // Codes 10 and 12 are SQLite's I/O-error and not-found result codes. Any other
                // SQLite error is rethrown, and the general catch below does not catch an
                // exception thrown from this catch block.
                switch(e0.ErrorCode)
                {
                    case 10:
                        MessageBox.Show("I/O エラー。 " + e0.ResultCode, "Main", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    case 12:
                        MessageBox.Show("NOT FOUND エラー。 " + e0.ResultCode, "Main", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    default:
                        throw;
                }
            }
            catch (Exception e0)
            {
                // Non-SQLite failures, such as parse errors or array overflow, are only written to
                // the console.
                Console.WriteLine(e0.Message);
                return false;
            }
        }

        /// <summary>
        /// A RowIndex of -1 is the header row. Clicking it loads no task, but ReDefScreen and the
        /// mail and man-hour lists below still run.
        /// </summary>
        private void dataGridViewTASK_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            long a_noW = 0;

            if (e.RowIndex != -1)
            {
                try
                {
                    using (var con = new SQLiteConnection("Data Source=" + db_file))
                    {
                        con.Open();

                        DataGridViewRow row = this.dataGridViewTASK.Rows[e.RowIndex];

                        // The cell must hold a boxed long, as SQLite INTEGER values are read; any
                        // other type throws and is reported by the catch below.
                        a_noW = (long)row.Cells["B01_NO"].Value;
                        // Remembered so that the next DispLine reselects this task.
                        strDatagridRowNo = row.Cells["B01_NO"].Value.ToString();

                        textBox1.Text = a_noW.ToString();
                        dateTimePickerSDATE.Value = DateTime.Parse(row.Cells["B01_START_DATE"].Value.ToString());
                        // The start time is read by position, characters 0–1 for hours and 3–4 for
                        // minutes, so "09:30" gives 9 and 30.
                        numericUpDownSTIME_HH.Value = int.Parse(row.Cells["B01_START_TIME"].Value.ToString().Substring(0, 2));
                        numericUpDownSTIME_MM.Value = int.Parse(row.Cells["B01_START_TIME"].Value.ToString().Substring(3, 2));
                        textBoxSUBJECT.Text = (string)row.Cells["B01_SUBJECT"].Value;
                        labelSWEEK.Text = "(" + (string)row.Cells["A09_NAME"].Value + ")";
                        // An empty tag cell clears the tag combo instead of parsing.
                        if (row.Cells["B01_TAG"].Value.ToString().Length > 0)
                        {
                            comboBoxTAG.SelectedValue = long.Parse(row.Cells["B01_TAG"].Value.ToString());
                        }
                        else
                        {
                            comboBoxTAG.SelectedIndex = -1;
                        }
                        numericUpDownPRIORITY.Value = int.Parse(row.Cells["B01_PRIORITY"].Value.ToString());

                        // This second query reads fields that are not shown in the grid. Since the
                        // loop copies every returned row, the last row's values would remain if
                        // more than one matched.
                        SQLiteCommand cmd = con.CreateCommand();                                            // コマンド作成
                        cmd.CommandText = "SELECT B01_NO,B01_START_DATE,B01_START_WEEK,B01_START_TIME,B01_PLACE,B01_END_DATE,B01_END_TIME,B01_COMPLETE_DATE,B01_REMINDER,B01_REMINDER_DATE,B01_REMINDER_TIME,B01_REMINDER_OCCURS,B01_REMINDER_EMAIL,B01_SUBJECT,B01_CONTENT,B01_TAG,B01_PRIORITY,B01_STATUS,B01_ATTACH_FILE,B01_CTIMESTAMP,B01_CID,B01_UTIMESTAMP,B01_UID FROM t_task WHERE B01_NO = " + a_noW;                      // コマンド作成
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                dateTimePickerEDATE.Value = DateTime.Parse(reader["B01_END_DATE"].ToString());
                                // The end time uses the same fixed positions as the start time.
                                numericUpDownETIME_HH.Value = int.Parse(reader["B01_END_TIME"].ToString().Substring(0, 2));
                                numericUpDownETIME_MM.Value = int.Parse(reader["B01_END_TIME"].ToString().Substring(3, 2));
                                richTextBoxCONTENT.Text = reader["B01_CONTENT"].ToString();
                                textBoxPLACE.Text = reader["B01_PLACE"].ToString();
                                if(reader["B01_STATUS"].ToString().Length != 0 & reader["B01_STATUS"].ToString() != "")
                                {
                                    comboBoxSTATUS.SelectedValue = long.Parse(reader["B01_STATUS"].ToString());
                                } else
                                {
                                    comboBoxSTATUS.SelectedValue = -1;
                                }
                                // labelHOLDERKEEP keeps the folder name as loaded, while
                                // labelHOLDER may change afterwards.
                                labelHOLDER.Text = reader["B01_ATTACH_FILE"].ToString();
                                labelHOLDERKEEP.Text = reader["B01_ATTACH_FILE"].ToString();
                                // An empty completion date leaves the picker unchecked and keeps
                                // its previous date value.
                                if (reader["B01_COMPLETE_DATE"].ToString().Length != 0)
                                {
                                    dateTimePickerCompleteDate.Value = DateTime.Parse(reader["B01_COMPLETE_DATE"].ToString());
                                    dateTimePickerCompleteDate.Checked = true;
                                }
                                else
                                {
                                    dateTimePickerCompleteDate.Checked = false;
                                }
                            }
                        }

                        // The LEFT OUTER JOIN keeps participants with no m_user row; their name
                        // shows as empty.
                        listBoxPARTICIPANT.Items.Clear();
                        cmd.CommandText = "SELECT B03_NO,B03_ID,B03_S_MAN_HOUR,A04_NAME FROM t_participant LEFT OUTER JOIN m_user on A04_ID = B03_ID WHERE B03_NO = " + a_noW;
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                listBoxPARTICIPANT.Items.Add("(" + reader["B03_ID"].ToString() + ") " + reader["A04_NAME"].ToString() + " 作業予定工数[ " + reader["B03_S_MAN_HOUR"].ToString() + " 分]");
                            }
                        }

                        // DataGridMailList opens its own connection and ignores this one.
                        DataGridMailList(a_noW);
                        con.Close();
                    }
                    // The folder list is emptied and refilled only when the label holds a folder
                    // name; a false result from HolderList(1) brings up a warning.
                    listBoxHOLDER.Items.Clear();
                    if (labelHOLDER.Text.Length != 0 & labelHOLDER.Text != "" & labelHOLDER.Text != "参照先フォルダー名")
                    {
                        if(HolderList(1) == false)
                        {
                            MessageBox.Show("指定されている書庫フォルダー又はファイルが存在しません。", "TASK詳細表示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                catch (Exception e0)
                {
                    // On any failure the handler returns early, so ReDefScreen and the later list
                    // loads do not run.
                    Console.WriteLine(e0.Message);
                    MessageBox.Show("読み取りエラーです。詳しくは右記メッセージをお読みください " + e0.Message, "TASK詳細表示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                
            }
            ReDefScreen(1);
            dataGridViewTASK.Refresh();
            // textBox1 holds the task number set above, or is empty when no task was loaded; in
            // that case the received-mail list is loaded for task 0.
            if (textBox1.Text.Length != 0)
            {
                DataGridReceivMailList(long.Parse(textBox1.Text));
                if (!DataGridManHourList(long.Parse(textBox1.Text)))
                {
                    MessageBox.Show("工数実績表示にて不具合発生しています。", "TASK詳細表示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                DataGridReceivMailList(0);
            }
        }



        /// <summary>
        /// Reloads the mail grid for task intKey, showing only rows with B04_ISSU_RESV_F = 0 and
        /// using the same login visibility rule as the task grid. Returns false on any exception,
        /// and in that case the count label is not updated.
        /// </summary>
        private bool DataGridMailList(long intKey)
        {

            try
            {
                using (var con = new SQLiteConnection("Data Source=" + db_file))
                {
                    con.Open();

                    SQLiteCommand cmd1 = con.CreateCommand();
                    // Rows are removed from the bottom up so that removing one does not shift the
                    // indexes still to be visited.
                    for (int i = dataGridViewMail.Rows.Count - 1; i >= 0; i--)
                    {
                        dataGridViewMail.Rows.RemoveAt(i);
                    }
                    dataGridViewMail.ClearSelection();

                    string mail_sort;
                    // Within each flag value, the newest B04_ISSU_RESV_DATE comes first.
                    mail_sort = " ORDER by B04_ISSU_RESV_F asc, B04_ISSU_RESV_DATE desc";
                    cmd1.CommandText = "SELECT B04_ISSU_RESV_F,B04_ISSU_RESV_DATE,B04_TITLE,B04_ID,B04_TO,B04_CC,B04_NO,B04_CONTENT,B04_ATTACH,B04_CTIMESTAMP,B04_CID FROM t_mail WHERE B04_ISSU_RESV_F = 0 AND B04_NO = " + intKey;
                    if (key_login_Level2 == 1)
                    {
                        cmd1.CommandText = cmd1.CommandText + " AND (B04_CID = '" + Key_login_ID + "' OR B04_UID = '" + Key_login_ID + "' OR B04_NO in (select B03_NO from t_participant where B03_ID = '" + Key_login_ID + "'))" + mail_sort + ";";
                    }
                    else
                    {
                        cmd1.CommandText = cmd1.CommandText + " AND (B04_CID = '" + Key_login_ID + "' OR B04_UID = '" + Key_login_ID + "')" + mail_sort + ";";
                    }
                    using (var da = new SQLiteDataAdapter(cmd1.CommandText, con))
                    {
                        dataTableMail.Clear();
                        da.Fill(dataTableMail);

                        // There are 11 grid columns, one for each selected field in order. Columns
                        // 7–10 are loaded but hidden.
                        for (int cnt = 0; cnt < 11; cnt++)
                        {
                            var col = dataGridViewMail.Columns[cnt];
                            switch (cnt)
                            {
                                case 0:
                                    col.HeaderText = "送受";
                                    col.Width = 25;
                                    break;
                                case 1:
                                    col.HeaderText = "送受日時";
                                    col.Width = 130;
                                    break;
                                case 2:
                                    col.HeaderText = "件名";
                                    col.Width = 200;
                                    break;
                                case 3:
                                    col.HeaderText = "発信者";
                                    col.Width = 90;
                                    break;
                                case 4:
                                    col.HeaderText = "宛先";
                                    col.Width = 120;
                                    break;
                                case 5:
                                    col.HeaderText = "CC";
                                    col.Width = 90;
                                    break;
                                case 6:
                                    col.HeaderText = "タスクNo";
                                    col.Width = 80;
                                    break;
                                case 7:
                                    col.HeaderText = "内容";
                                    col.Width = 80;
                                    col.Visible = false;
                                    break;
                                case 8:
                                    col.HeaderText = "添付";
                                    col.Width = 80;
                                    col.Visible = false;
                                    break;
                                case 9:
                                    col.HeaderText = "作成日時";
                                    col.Width = 80;
                                    col.Visible = false;
                                    break;
                                case 10:
                                    col.HeaderText = "作成者ID";
                                    col.Width = 80;
                                    col.Visible = false;
                                    break;
                            }
                        }
                    }
                    con.Close();
                }
            }
            catch (Exception e0)
            {
                Console.WriteLine(e0.Message);
                return false;
            }
            // Selection is cleared after the fill so that no mail row starts out selected.
            dataGridViewMail.ClearSelection();

            labelMailCount.Text = "(表示件数 " + dataGridViewMail.RowCount.ToString("N0") + "件)";
            return true;
        }

        /// <summary>
        /// Only logins with key_login_Level3 == 1 can open the company dialog. Afterwards the
        /// company combo is rebuilt from m_company and the branch combo is refilled. sw_Bra is
        /// reset to 0 whether or not access was allowed.
        /// </summary>
        private void 会社ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(key_login_Level3 == 1) { 
                Form_company MASTER_REF = new Form_company();
                MASTER_REF.ShowDialog();
                MASTER_REF.Dispose();
                // Both text boxes are emptied before the combos are rebuilt, so the checks below
                // find no text and set SelectedIndex to -1.
                this.textBoxCOMPANY.Text = null;
                this.textBoxBRANCH.Text = null;
                try
                {
                    using (var con = new SQLiteConnection("Data Source=" + db_file))
                    {
                        List<CompanyList> CompanyAll = new List<CompanyList>();
                        con.Open();
                        SQLiteCommand cmd0 = con.CreateCommand();
                        cmd0.CommandText = "SELECT A01_COMPANY,A01_NAME FROM m_company;";
                        using (SQLiteDataReader reader0 = cmd0.ExecuteReader())
                        {
                            while (reader0.Read())
                            {
                                // A01_COMPANY must parse as a long; a failure goes to the catch
                                // below, which only writes to the console.
                                CompanyAll.Add(new CompanyList(long.Parse(reader0["A01_COMPANY"].ToString()), reader0["A01_NAME"].ToString()));
                            }
                            this.comboBoxCOMPANY.DataSource = CompanyAll;
                            this.comboBoxCOMPANY.ValueMember = "CompanyNo";
                            this.comboBoxCOMPANY.DisplayMember = "CompanyName";
                            if (this.textBoxCOMPANY.Text.Length > 0 | this.textBoxCOMPANY.Text != "")
                            {
                                this.comboBoxCOMPANY.SelectedValue = long.Parse(this.textBoxCOMPANY.Text);
                            }
                            else
                            {
                                this.comboBoxCOMPANY.SelectedIndex = -1;
                            }
                        }

                        // cmd0 is reused after its reader is disposed; JishaListDisp replaces its
                        // command text.
                        JishaListDisp(cmd0);
                        con.Close();
                    }

                }
                catch (Exception e0)
                {
                    Console.WriteLine(e0.Message);
                }
            } else
            {
                MessageBox.Show("権限がありません", "マスタメンテ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            sw_Bra = 0;
        }

        /// <summary>
        /// Uses the same access check as the company menu and then refills only the branch combo,
        /// on a fresh connection.
        /// </summary>
        private void 自社ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (key_login_Level3 == 1)
            {
                Form_jisha MASTER_REF = new Form_jisha();
                MASTER_REF.ShowDialog();
                MASTER_REF.Dispose();
                try
                {
                    using (var con = new SQLiteConnection("Data Source=" + db_file))
                    {
                        con.Open();
                        JishaListDisp(con.CreateCommand());
                        con.Close();
                    }

                }
                catch (Exception e0)
                {
                    Console.WriteLine(e0.Message);
                }
            }
            else
            {
                MessageBox.Show("権限がありません", "マスタメンテ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            sw_Bra = 0;
        }

        /// <summary>
        /// TagListDisp opens its own connection. A parse failure there is caught here and written
        /// to the console.
        /// </summary>
        private void タグToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (key_login_Level3 == 1)
            {
                Form_tag MASTER_REF = new Form_tag();
                MASTER_REF.ShowDialog();
                MASTER_REF.Dispose();
                try
                {
                    TagListDisp();

                }
                catch (Exception e0)
                {
                    Console.WriteLine(e0.Message);
                }
            } else
            {
                MessageBox.Show("権限がありません", "マスタメンテ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            sw_Bra = 0;
        }

        // 自社（本社 '00'）一覧
        private void JishaListDisp(SQLiteCommand cmd0)
        {
            // Each item's value is A03_BRANCH, which the query fixes at '00', so the items differ
            // only by name.
            List<JishaList> JishaAll = new List<JishaList>();
            cmd0.CommandText = "SELECT A03_COMPANY,A03_BRANCH,A03_NAME FROM m_jisha WHERE A03_BRANCH = '00';";
            using (SQLiteDataReader reader0 = cmd0.ExecuteReader())
            {
                while (reader0.Read())
                {
                    JishaAll.Add(new JishaList(reader0["A03_BRANCH"].ToString(), reader0["A03_NAME"].ToString()));
                }
                this.comboBoxBRANCH.DataSource = JishaAll;
                this.comboBoxBRANCH.ValueMember = "JBranchNo";
                this.comboBoxBRANCH.DisplayMember = "JBranchName";
                if (this.textBoxBRANCH.Text.Length > 0 | this.textBoxBRANCH.Text != "")
                {
                    this.comboBoxBRANCH.SelectedValue = this.textBoxCOMPANY.Text;
                }
                else
                {
                    this.comboBoxBRANCH.SelectedIndex = -1;
                }
            }
        }

        // タグ一覧（終了日を過ぎたタグを除く）
        private void TagListDisp()
        {
            // The old list is detached first, then the combo is given the new one.
            this.comboBoxTAG.DataSource = null;
            using (var con = new SQLiteConnection("Data Source=" + db_file))
            {
                string strNext = null;
                List<TagList> TagAll = new List<TagList>();
                con.Open();
                SQLiteCommand cmd0 = con.CreateCommand();
                cmd0.CommandText = "SELECT A07_TAG_NO,A07_NAME,A07_CLOSE_DATE FROM m_tag;";
                using (SQLiteDataReader reader0 = cmd0.ExecuteReader())
                {
                    while (reader0.Read())
                    {
                        // A tag with no close date is always listed. A tag with a close date is
                        // listed only if that date is later than now, so a tag that closed
                        // yesterday is left out. A close date that cannot be parsed throws out of
                        // this method.
                        strNext = reader0["A07_CLOSE_DATE"].ToString();
                        if (strNext.Length == 0)
                        {
                            TagAll.Add(new TagList(long.Parse(reader0["A07_TAG_NO"].ToString()), reader0["A07_NAME"].ToString()));
                        }
                        else if (DateTime.Parse(strNext) > DateTime.Now)
                        {
                            TagAll.Add(new TagList(long.Parse(reader0["A07_TAG_NO"].ToString()), reader0["A07_NAME"].ToString()));
                        }
                    }
                    this.comboBoxTAG.DataSource = TagAll;
                    this.comboBoxTAG.ValueMember = "TagNo";
                    this.comboBoxTAG.DisplayMember = "TagName";
                    // No tag is selected after a reload, so the tag search condition stays off
                    // until the user picks one.
                    this.comboBoxTAG.SelectedIndex = -1;
                }
                con.Close();
            }
        }
    }
}
