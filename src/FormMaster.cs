/*
 * Provides a base form for maintaining one master table. A subclass calls Setup with the table
 * name, the key count, the autoNo flag and three parallel arrays: column names, labels and input
 * controls. Setup lays out the grid, labels, inputs and buttons, wires the handlers and loads the
 * list. Clicking a row copies its cells into the inputs by position. The buttons check the inputs
 * and build INSERT, UPDATE or DELETE statements from the column names, binding each input as a
 * parameter named after its column. Every execution reloads the list, whether it succeeded or not.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;

namespace L_Note
{
    /// <summary>
    /// マスタメンテの共通部分：一覧表示、行クリックで入力欄へ、追加・更新・削除（削除は確認あり）、未入力チェック、閉じる。
    /// 入力欄は列と同じ順で、先頭の keys 列がキー。autoNo のときキーは AUTOINCREMENT で、追加では書かない
    /// </summary>
    public class FormMaster : Form
    {
        protected DataGridView dataGridViewMASTER = new DataGridView { ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
        protected Button buttonADD = new Button { Text = "追加" };
        protected Button buttonUPDATE = new Button { Text = "更新" };
        protected Button buttonDEL = new Button { Text = "削除" };
        protected Button buttonCLOSE = new Button { Text = "閉じる" };
        /// <summary>
        /// columns, labels and fields are indexed together; entries 0 to keys-1 form the key.
        /// </summary>
        private string table;
        private int keys;
        private bool autoNo;
        private string[] columns;
        private string[] labels;
        private Control[] fields;

        protected void Setup(string title, string table, int keys, bool autoNo, string[] columns, string[] labels, params Control[] fields)
        {
            this.table = table;
            this.keys = keys;
            this.autoNo = autoNo;
            this.columns = columns;
            this.labels = labels;
            this.fields = fields;
            Text = title;
            // Each input gets a 30-pixel row below the 200-pixel grid. With 3 inputs, y is 310,
            // the buttons sit at 310 and the client height is 350.
            int y = 220 + 30 * fields.Length;
            ClientSize = new System.Drawing.Size(420, y + 40);
            dataGridViewMASTER.SetBounds(10, 10, 400, 200);
            dataGridViewMASTER.CellClick += new DataGridViewCellEventHandler(dataGridViewMASTER_CellClick);
            for (int i = 0; i < fields.Length; i++)
            {
                // The label sits 3 pixels lower than its 23-pixel input to line up with the
                // input's text.
                Controls.Add(new Label { Text = labels[i], Location = new System.Drawing.Point(10, 223 + 30 * i), AutoSize = true });
                fields[i].SetBounds(100, 220 + 30 * i, 200, 23);
            }
            buttonADD.SetBounds(10, y, 90, 28);
            buttonUPDATE.SetBounds(110, y, 90, 28);
            buttonDEL.SetBounds(210, y, 90, 28);
            buttonCLOSE.SetBounds(320, y, 90, 28);
            buttonADD.Click += new EventHandler(buttonADD_Click);
            buttonUPDATE.Click += new EventHandler(buttonUPDATE_Click);
            buttonDEL.Click += new EventHandler(buttonDEL_Click);
            buttonCLOSE.Click += new EventHandler(buttonCLOSE_Click);
            Controls.AddRange(fields);
            Controls.AddRange(new Control[] { dataGridViewMASTER, buttonADD, buttonUPDATE, buttonDEL, buttonCLOSE });
            ListDisp();
        }

        // 一覧（見出しは項目名）
        private void ListDisp()
        {
            DataTable dataTable = new DataTable();
            using (var con = new SQLiteConnection("Data Source=" + Program.DbFile()))
            using (var da = new SQLiteDataAdapter("SELECT " + string.Join(",", columns.Select((c, i) => c + " AS " + labels[i])) + " FROM " + table + " ORDER BY " + string.Join(",", columns, 0, keys) + ";", con))
            {
                da.Fill(dataTable);
            }
            dataGridViewMASTER.DataSource = dataTable;
        }

        // クリックした行を入力欄へ
        protected void dataGridViewMASTER_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the column header row.
            if (e.RowIndex == -1)
            {
                return;
            }
            DataGridViewRow row = dataGridViewMASTER.Rows[e.RowIndex];
            for (int i = 0; i < fields.Length; i++)
            {
                // The cells follow the column order, so cell i feeds input i. A NULL database
                // value arrives as DBNull, whose text is empty.
                string strValue = row.Cells[i].Value.ToString();
                DateTimePicker picker = fields[i] as DateTimePicker;
                if (picker == null)
                {
                    fields[i].Text = strValue;
                }
                else
                {
                    if (strValue.Length != 0)
                    {
                        picker.Value = DateTime.Parse(strValue);
                    }
                    // An empty value leaves the picker's date unchanged and unchecks it, which
                    // Exec then saves as null.
                    picker.Checked = strValue.Length != 0;
                }
            }
        }

        private void buttonADD_Click(object sender, EventArgs e)
        {
            // With autoNo, the key inputs are neither checked nor bound, and the database assigns
            // the key. With columns {ID,NAME,CODE} and keys 1, this gives "INSERT INTO t
            // (NAME,CODE) VALUES (@NAME,@CODE);".
            int intFrom = autoNo ? keys : 0;
            if (Filled(intFrom, columns.Length, "追加"))
            {
                string[] cols = columns.Skip(intFrom).ToArray();
                Exec("INSERT INTO " + table + " (" + string.Join(",", cols) + ") VALUES (@" + string.Join(",@", cols) + ");", intFrom, columns.Length);
            }
        }

        private void buttonUPDATE_Click(object sender, EventArgs e)
        {
            if (Filled(0, columns.Length, "更新"))
            {
                // With the same columns, this gives "UPDATE t SET NAME = @NAME, CODE = @CODE WHERE
                // ID = @ID;", and all inputs are checked and bound.
                Exec("UPDATE " + table + " SET " + Pairs(keys, columns.Length, ", ") + " WHERE " + Pairs(0, keys, " AND ") + ";", 0, columns.Length);
            }
        }

        private void buttonDEL_Click(object sender, EventArgs e)
        {
            // Only the key inputs must be filled. The prompt names the record by the first non-key
            // input, so at least keys+1 inputs are needed.
            if (Filled(0, keys, "削除")
                && MessageBox.Show("「" + fields[keys].Text + "」の削除を行いますよろしいですか？", "削除", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                Exec("DELETE FROM " + table + " WHERE " + Pairs(0, keys, " AND ") + ";", 0, keys);
            }
        }

        private void buttonCLOSE_Click(object sender, EventArgs e)
        {
            Close();
        }

        // 入力欄 from〜to-1 の未入力チェック（日付は空でよい）
        private bool Filled(int from, int to, string caption)
        {
            for (int i = from; i < to; i++)
            {
                // Only TextBox inputs are checked, so combo boxes and date pickers may stay empty.
                // The first empty box stops the check, and its label appears in the message.
                if (fields[i] is TextBox && fields[i].Text.Length == 0)
                {
                    MessageBox.Show(labels[i] + "が入力されていません。", caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }
            return true;
        }

        private string Pairs(int from, int to, string separator)
        {
            // Joins columns from to to-1 as "c = @c", for example "ID = @ID AND SUB = @SUB" for
            // two keys.
            return string.Join(separator, columns.Skip(from).Take(to - from).Select(c => c + " = @" + c));
        }

        // 入力欄 from〜to-1 を同名のパラメータにして実行し、一覧を読み直す
        private void Exec(string sql, int from, int to)
        {
            try
            {
                using (var con = new SQLiteConnection("Data Source=" + Program.DbFile()))
                {
                    con.Open();
                    SQLiteCommand cmd = con.CreateCommand();
                    cmd.CommandText = sql;
                    for (int i = from; i < to; i++)
                    {
                        DateTimePicker picker = fields[i] as DateTimePicker;
                        // A checked picker is stored as its date converted with the current
                        // culture, time part included, with slashes turned into hyphens; an
                        // unchecked picker binds null.
                        cmd.Parameters.AddWithValue(columns[i], picker == null ? fields[i].Text : picker.Checked ? Convert.ToString(picker.Value.Date).Replace("/", "-") : null);
                    }
                    cmd.ExecuteNonQuery();
                }
            }
            catch (SQLiteException er)
            {
                // Only SQLite errors are caught here; any other exception propagates to the
                // caller.
                MessageBox.Show("登録できませんでした。 " + er.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // Runs after success and after a caught error, so the grid always re-reads the table.
            ListDisp();
        }
    }
}
