/*
 * Sets up the main form: it keeps the signed-in user's details and the mail settings, and it loads
 * the first screen. The constructor makes each grid rebuild its columns whenever its bound
 * DataTable gains columns. On load, the form first resets the detail pane and reloads the status
 * and user lists. It then redefines the screen, reads mail and lists received mail. It starts the
 * mail timer last, so each later tick repeats the mail read and list refresh for the task number
 * shown in textBox1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;

namespace L_Note
{
    public partial class FormMain : Form
    {
        // ログインユーザー情報（FormLogin が設定する）
        internal string Key_login_ID;
        internal string key_login_COMPANY;
        internal int key_login_Level1;
        internal int key_login_Level2;
        internal int key_login_Level3;
        internal int key_login_Level5;
        internal int key_login_Level6;

        /// <summary>
        /// Resolved once, when the form is constructed; every connection this form opens in
        /// DispRecod uses this path.
        /// </summary>
        private string db_file = Program.DbFile();
        private int sw_Screen = 0;
        private int sw_Bra = 0;
        private string strDatagridRowNo = "0";

        // メール受信設定（MailImap が m_code_name から読む）
        private string host;
        private int port;
        private string user;
        private string pass;
        private bool booMailSSL;
        private string FromMailbox = "INBOX";
        /// <summary>
        /// GetFullPath resolves "mail_attach" against the working directory at construction time,
        /// and the trailing separator lets a file name be appended directly.
        /// </summary>
        private string mailAttachPath = Path.GetFullPath("mail_attach") + Path.DirectorySeparatorChar;

        public FormMain()
        {
            InitializeComponent();
            // Fill が DataTable に列を作ったとき、グリッドの列を作り直す
            foreach (DataGridView grid in new[] { dataGridViewTASK, dataGridViewMail, dataGridViewReceivMail, dataGridViewManHour })
            {
                // The designer must have bound a DataTable to every grid listed; otherwise the
                // cast yields null and the next line throws.
                DataTable table = (DataTable)grid.DataSource;
                // The foreach variable is fresh on each pass, so each handler rebinds its own
                // grid.
                table.Columns.CollectionChanged += (s, e) => { grid.DataSource = null; grid.DataSource = table; };
            }
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // DispRecod returns true on failure, so the message shows only when loading fails; the
            // remaining steps run either way.
            if (DispRecod(0) == true)
            {
                MessageBox.Show("システムエラー", "初期データ表示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            ReDefScreen(0);
            MailImap(0);
            DataGridReceivMailList(0);
            // Started after the first MailImap call, so timed receives follow the initial one.
            timerMail.Start();
        }

        /// <summary>
        /// 詳細欄とタスク一覧を初期化し、タグ・状態・ユーザーの一覧を読み直す。エラーのとき true
        /// </summary>
        private bool DispRecod(int intIn)
        {
            textBox1.Text = null;
            textBoxSUBJECT.Text = null;
            textBoxPLACE.Text = null;
            richTextBoxCONTENT.Text = null;
            labelSWEEK.Text = null;
            dateTimePickerSDATE.Value = DateTime.Today;
            dateTimePickerEDATE.Value = DateTime.Today;
            numericUpDownSTIME_HH.Value = 0;
            numericUpDownSTIME_MM.Value = 0;
            numericUpDownETIME_HH.Value = 0;
            numericUpDownETIME_MM.Value = 0;
            numericUpDownPRIORITY.Value = 0;
            dateTimePickerCompleteDate.Checked = false;
            labelHOLDER.Text = "参照先フォルダー名";
            labelHOLDERKEEP.Text = null;
            textBoxUSERID.Text = null;
            textBoxSMANHOUR.Text = null;
            listBoxPARTICIPANT.Items.Clear();
            listBoxHOLDER.Items.Clear();
            // Clear removes rows only; the table keeps its columns.
            dataTable.Clear();
            try
            {
                // Called inside the try, so an exception from the tag list also makes DispRecod
                // return true.
                TagListDisp();
                using (var con = new SQLiteConnection("Data Source=" + db_file))
                {
                    con.Open();
                    // One command serves both queries; each reader is disposed by its using block
                    // before the next ExecuteReader runs.
                    SQLiteCommand cmd0 = con.CreateCommand();
                    List<StatusList> StatusAll = new List<StatusList>();
                    cmd0.CommandText = "SELECT A05_CONSECUTIVE,A05_NAME FROM m_code_name WHERE A05_COMPANY = 0 AND A05_CLASS = 'STATUS' ORDER BY A05_CONSECUTIVE;";
                    using (SQLiteDataReader reader0 = cmd0.ExecuteReader())
                    {
                        while (reader0.Read())
                        {
                            // long.Parse throws on a non-numeric code, which the catch below turns
                            // into a true return.
                            StatusAll.Add(new StatusList(long.Parse(reader0["A05_CONSECUTIVE"].ToString()), reader0["A05_NAME"].ToString()));
                        }
                    }
                    this.comboBoxSTATUS.DataSource = StatusAll;
                    this.comboBoxSTATUS.ValueMember = "StsNo";
                    this.comboBoxSTATUS.DisplayMember = "StsName";
                    // Binding a DataSource selects the first item, so the selection is reset to
                    // leave the status empty.
                    this.comboBoxSTATUS.SelectedIndex = -1;

                    List<UserList> UserAll = new List<UserList>();
                    cmd0.CommandText = "SELECT A04_ID,A04_NAME FROM m_user;";
                    using (SQLiteDataReader reader0 = cmd0.ExecuteReader())
                    {
                        while (reader0.Read())
                        {
                            UserAll.Add(new UserList(reader0["A04_ID"].ToString(), reader0["A04_NAME"].ToString()));
                        }
                    }
                    this.comboBoxUSER.DataSource = UserAll;
                    this.comboBoxUSER.ValueMember = "UserID";
                    this.comboBoxUSER.DisplayMember = "UserName";
                    // With no selection, SelectedValue is null and the handler below writes an
                    // empty ID.
                    this.comboBoxUSER.SelectedIndex = -1;
                    con.Close();
                }
            }
            catch (Exception e0)
            {
                Console.WriteLine(e0.Message);
                return true;
            }
            // Inverts DispLine's result, so DispLine(0) returning false makes DispRecod report an
            // error (true).
            return DispLine(0) == false;
        }

        private void comboBoxUSER_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToString turns a null SelectedValue into an empty string rather than
            // throwing.
            textBoxUSERID.Text = Convert.ToString(comboBoxUSER.SelectedValue);
        }

        // メール自動受信
        private void timerMail_Tick(object sender, EventArgs e)
        {
            MailImap(1);
            // An empty textBox1, as left by DispRecod, maps to 0; non-numeric text makes
            // long.Parse throw.
            DataGridReceivMailList(textBox1.Text.Length != 0 ? long.Parse(textBox1.Text) : 0);
        }
    }
}
