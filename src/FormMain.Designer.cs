namespace L_Note
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.マスタToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.会社ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自社ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.タグToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.設定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.共有ホルダToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.タスク表示項目ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ヘルプToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ドキュメントToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ライセンスToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonADD01 = new System.Windows.Forms.Button();
            this.buttonUPDATE01 = new System.Windows.Forms.Button();
            this.buttonDEL01 = new System.Windows.Forms.Button();
            this.buttonINQ01 = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.labelINQTY = new System.Windows.Forms.Label();
            this.dataGridViewTASK = new System.Windows.Forms.DataGridView();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBoxSUBJECT = new System.Windows.Forms.TextBox();
            this.dateTimePickerSDATE = new System.Windows.Forms.DateTimePicker();
            this.labelSWEEK = new System.Windows.Forms.Label();
            this.numericUpDownSTIME_HH = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownSTIME_MM = new System.Windows.Forms.NumericUpDown();
            this.dateTimePickerEDATE = new System.Windows.Forms.DateTimePicker();
            this.numericUpDownETIME_HH = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownETIME_MM = new System.Windows.Forms.NumericUpDown();
            this.dateTimePickerCompleteDate = new System.Windows.Forms.DateTimePicker();
            this.textBoxPLACE = new System.Windows.Forms.TextBox();
            this.comboBoxTAG = new System.Windows.Forms.ComboBox();
            this.comboBoxSTATUS = new System.Windows.Forms.ComboBox();
            this.checkBoxSTATUS = new System.Windows.Forms.CheckBox();
            this.numericUpDownPRIORITY = new System.Windows.Forms.NumericUpDown();
            this.comboBoxCOMPANY = new System.Windows.Forms.ComboBox();
            this.textBoxCOMPANY = new System.Windows.Forms.TextBox();
            this.comboBoxBRANCH = new System.Windows.Forms.ComboBox();
            this.textBoxBRANCH = new System.Windows.Forms.TextBox();
            this.richTextBoxCONTENT = new System.Windows.Forms.RichTextBox();
            this.comboBoxUSER = new System.Windows.Forms.ComboBox();
            this.textBoxUSERID = new System.Windows.Forms.TextBox();
            this.textBoxSMANHOUR = new System.Windows.Forms.TextBox();
            this.buttonPARTICIPANT = new System.Windows.Forms.Button();
            this.buttonNONPARTICIPANT = new System.Windows.Forms.Button();
            this.listBoxPARTICIPANT = new System.Windows.Forms.ListBox();
            this.labelHOLDER = new System.Windows.Forms.Label();
            this.labelHOLDERKEEP = new System.Windows.Forms.Label();
            this.buttonHOLDER = new System.Windows.Forms.Button();
            this.buttonOPENHOLDER = new System.Windows.Forms.Button();
            this.buttonUPHOLDER = new System.Windows.Forms.Button();
            this.buttonATTACHDEL = new System.Windows.Forms.Button();
            this.checkBoxEXTFILE = new System.Windows.Forms.CheckBox();
            this.listBoxHOLDER = new System.Windows.Forms.ListBox();
            this.buttonMAILCONF = new System.Windows.Forms.Button();
            this.buttonSEND = new System.Windows.Forms.Button();
            this.dataGridViewMail = new System.Windows.Forms.DataGridView();
            this.labelMailCount = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonMaileIn = new System.Windows.Forms.Button();
            this.buttonRSVDEL = new System.Windows.Forms.Button();
            this.checkBoxUNDISPOSED = new System.Windows.Forms.CheckBox();
            this.dataGridViewReceivMail = new System.Windows.Forms.DataGridView();
            this.labelReceivMailCount = new System.Windows.Forms.Label();
            this.labelNewRMail = new System.Windows.Forms.Label();
            this.buttonMHAdd = new System.Windows.Forms.Button();
            this.labelMANHOUR = new System.Windows.Forms.Label();
            this.dataGridViewManHour = new System.Windows.Forms.DataGridView();
            this.label1SMANHOUR = new System.Windows.Forms.Label();
            this.label1AMANHOUR = new System.Windows.Forms.Label();
            this.label1sa = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.timerMail = new System.Windows.Forms.Timer(this.components);
            this.dataTable = new System.Data.DataTable();
            this.dataTableMail = new System.Data.DataTable();
            this.dataTableReceivMail = new System.Data.DataTable();
            this.dataTableManHour = new System.Data.DataTable();
            this.SuspendLayout();
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.マスタToolStripMenuItem, this.設定ToolStripMenuItem, this.ヘルプToolStripMenuItem });
            this.マスタToolStripMenuItem.Text = "マスタ";
            this.マスタToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.会社ToolStripMenuItem, this.自社ToolStripMenuItem, this.タグToolStripMenuItem });
            this.会社ToolStripMenuItem.Text = "会社";
            this.会社ToolStripMenuItem.Click += new System.EventHandler(this.会社ToolStripMenuItem_Click);
            this.自社ToolStripMenuItem.Text = "自社";
            this.自社ToolStripMenuItem.Click += new System.EventHandler(this.自社ToolStripMenuItem_Click);
            this.タグToolStripMenuItem.Text = "タグ";
            this.タグToolStripMenuItem.Click += new System.EventHandler(this.タグToolStripMenuItem_Click);
            this.設定ToolStripMenuItem.Text = "設定";
            this.設定ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.共有ホルダToolStripMenuItem, this.タスク表示項目ToolStripMenuItem });
            this.共有ホルダToolStripMenuItem.Text = "共有ホルダ";
            this.共有ホルダToolStripMenuItem.Click += new System.EventHandler(this.共有ホルダToolStripMenuItem_Click);
            this.タスク表示項目ToolStripMenuItem.Text = "タスク表示項目";
            this.タスク表示項目ToolStripMenuItem.Click += new System.EventHandler(this.タスク表示項目ToolStripMenuItem_Click);
            this.ヘルプToolStripMenuItem.Text = "ヘルプ";
            this.ヘルプToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.ドキュメントToolStripMenuItem, this.ライセンスToolStripMenuItem });
            this.ドキュメントToolStripMenuItem.Text = "ドキュメント";
            this.ドキュメントToolStripMenuItem.Click += new System.EventHandler(this.ドキュメントToolStripMenuItem_Click);
            this.ライセンスToolStripMenuItem.Text = "ライセンス";
            this.ライセンスToolStripMenuItem.Click += new System.EventHandler(this.ライセンスToolStripMenuItem_Click);
            //
            // ボタン行とタスク一覧
            //
            this.buttonADD01.SetBounds(10, 28, 80, 26);
            this.buttonADD01.Text = "追加";
            this.buttonADD01.Click += new System.EventHandler(this.buttonADD01_Click);
            this.buttonUPDATE01.SetBounds(95, 28, 80, 26);
            this.buttonUPDATE01.Text = "更新";
            this.buttonUPDATE01.Click += new System.EventHandler(this.buttonUPDATE01_Click);
            this.buttonDEL01.SetBounds(180, 28, 80, 26);
            this.buttonDEL01.Text = "削除";
            this.buttonDEL01.Click += new System.EventHandler(this.buttonDEL01_Click);
            this.buttonINQ01.SetBounds(265, 28, 80, 26);
            this.buttonINQ01.Text = "照会";
            this.buttonINQ01.Click += new System.EventHandler(this.buttonINQ01_Click);
            this.buttonClear.SetBounds(350, 28, 80, 26);
            this.buttonClear.Text = "クリア";
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            this.labelINQTY.SetBounds(440, 33, 200, 20);
            this.dataGridViewTASK.SetBounds(10, 58, 1064, 210);
            this.dataGridViewTASK.DataSource = this.dataTable;
            this.dataGridViewTASK.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewTASK_CellContentClick);
            //
            // タスク詳細
            //
            this.textBox1.SetBounds(80, 292, 60, 23);
            this.textBox1.ReadOnly = true;
            this.textBoxSUBJECT.SetBounds(190, 292, 340, 23);
            this.dateTimePickerSDATE.SetBounds(80, 320, 150, 23);
            this.dateTimePickerSDATE.ShowCheckBox = true;
            this.labelSWEEK.SetBounds(232, 324, 36, 20);
            this.numericUpDownSTIME_HH.SetBounds(270, 320, 45, 23);
            this.numericUpDownSTIME_HH.Maximum = 23;
            this.numericUpDownSTIME_MM.SetBounds(320, 320, 45, 23);
            this.numericUpDownSTIME_MM.Maximum = 59;
            this.dateTimePickerEDATE.SetBounds(80, 348, 150, 23);
            this.dateTimePickerEDATE.ShowCheckBox = true;
            this.numericUpDownETIME_HH.SetBounds(270, 348, 45, 23);
            this.numericUpDownETIME_HH.Maximum = 23;
            this.numericUpDownETIME_MM.SetBounds(320, 348, 45, 23);
            this.numericUpDownETIME_MM.Maximum = 59;
            this.dateTimePickerCompleteDate.SetBounds(80, 376, 150, 23);
            this.dateTimePickerCompleteDate.ShowCheckBox = true;
            this.textBoxPLACE.SetBounds(280, 376, 250, 23);
            this.comboBoxTAG.SetBounds(80, 404, 100, 23);
            this.comboBoxTAG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSTATUS.SetBounds(230, 404, 90, 23);
            this.comboBoxSTATUS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSTATUS.SelectedIndexChanged += new System.EventHandler(this.comboBoxSTATUS_SelectedIndexChanged);
            this.checkBoxSTATUS.SetBounds(325, 404, 70, 23);
            this.checkBoxSTATUS.Text = "以外";
            this.numericUpDownPRIORITY.SetBounds(450, 404, 50, 23);
            this.comboBoxCOMPANY.SetBounds(80, 432, 150, 23);
            this.comboBoxCOMPANY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textBoxCOMPANY.SetBounds(235, 432, 40, 23);
            this.comboBoxBRANCH.SetBounds(320, 432, 150, 23);
            this.comboBoxBRANCH.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textBoxBRANCH.SetBounds(475, 432, 40, 23);
            this.richTextBoxCONTENT.SetBounds(80, 460, 450, 100);
            this.richTextBoxCONTENT.DoubleClick += new System.EventHandler(this.richTextBoxCONTENT_DoubleClick);
            //
            // 参加者
            //
            this.comboBoxUSER.SetBounds(600, 292, 130, 23);
            this.comboBoxUSER.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUSER.SelectedIndexChanged += new System.EventHandler(this.comboBoxUSER_SelectedIndexChanged);
            this.textBoxUSERID.SetBounds(735, 292, 60, 23);
            this.textBoxUSERID.ReadOnly = true;
            this.textBoxSMANHOUR.SetBounds(880, 292, 50, 23);
            this.buttonPARTICIPANT.SetBounds(935, 291, 60, 25);
            this.buttonPARTICIPANT.Text = "参加";
            this.buttonPARTICIPANT.Click += new System.EventHandler(this.buttonPARTICIPANT_Click);
            this.buttonNONPARTICIPANT.SetBounds(1000, 291, 74, 25);
            this.buttonNONPARTICIPANT.Text = "不参加";
            this.buttonNONPARTICIPANT.Click += new System.EventHandler(this.buttonNONPARTICIPANT_Click);
            this.listBoxPARTICIPANT.SetBounds(600, 320, 474, 60);
            //
            // 書庫フォルダー
            //
            this.labelHOLDER.SetBounds(600, 386, 300, 22);
            this.labelHOLDER.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelHOLDER.Text = "参照先フォルダー名";
            this.labelHOLDER.Click += new System.EventHandler(this.labelHOLDER_Click);
            this.labelHOLDERKEEP.Visible = false;
            this.buttonHOLDER.SetBounds(905, 384, 50, 25);
            this.buttonHOLDER.Text = "参照";
            this.buttonHOLDER.Click += new System.EventHandler(this.buttonHOLDER_Click);
            this.buttonOPENHOLDER.SetBounds(960, 384, 50, 25);
            this.buttonOPENHOLDER.Text = "開く";
            this.buttonOPENHOLDER.Click += new System.EventHandler(this.OpenHolder);
            this.buttonUPHOLDER.SetBounds(1015, 384, 59, 25);
            this.buttonUPHOLDER.Text = "上へ";
            this.buttonUPHOLDER.Click += new System.EventHandler(this.buttonUPHOLDER_Click);
            this.buttonATTACHDEL.SetBounds(600, 412, 100, 24);
            this.buttonATTACHDEL.Text = "ファイル削除";
            this.buttonATTACHDEL.Click += new System.EventHandler(this.buttonATTACHDEL_Click);
            this.checkBoxEXTFILE.SetBounds(710, 412, 150, 24);
            this.checkBoxEXTFILE.Text = "ファイルを開く";
            this.listBoxHOLDER.SetBounds(600, 438, 474, 122);
            this.listBoxHOLDER.AllowDrop = true;
            this.listBoxHOLDER.DoubleClick += new System.EventHandler(this.listBoxHOLDER_DoubleClick);
            this.listBoxHOLDER.DragEnter += (s, e) => e.Effect = System.Windows.Forms.DragDropEffects.Copy;
            this.listBoxHOLDER.DragDrop += new System.Windows.Forms.DragEventHandler(this.listBoxHOLDER_DragDrop);
            //
            // 送信メール
            //
            this.buttonMAILCONF.SetBounds(10, 566, 90, 25);
            this.buttonMAILCONF.Text = "メール設定";
            this.buttonMAILCONF.Click += new System.EventHandler(this.buttonMAILCONF_Click);
            this.buttonSEND.SetBounds(105, 566, 60, 25);
            this.buttonSEND.Text = "送信";
            this.buttonSEND.Click += new System.EventHandler(this.buttonSEND_Click);
            this.dataGridViewMail.SetBounds(10, 594, 350, 126);
            this.dataGridViewMail.DataSource = this.dataTableMail;
            this.dataGridViewMail.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMail_CellContentClick);
            this.labelMailCount.SetBounds(10, 724, 200, 18);
            //
            // 受信メール
            //
            this.button1.SetBounds(370, 566, 80, 25);
            this.button1.Text = "受信設定";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.buttonMaileIn.SetBounds(455, 566, 60, 25);
            this.buttonMaileIn.Text = "従属";
            this.buttonMaileIn.Click += new System.EventHandler(this.buttonMaileIn_Click);
            this.buttonRSVDEL.SetBounds(520, 566, 50, 25);
            this.buttonRSVDEL.Text = "削除";
            this.buttonRSVDEL.Click += new System.EventHandler(this.buttonRSVDEL_Click);
            this.checkBoxUNDISPOSED.SetBounds(575, 566, 150, 25);
            this.checkBoxUNDISPOSED.Text = "未従属のみ";
            this.dataGridViewReceivMail.SetBounds(370, 594, 350, 126);
            this.dataGridViewReceivMail.DataSource = this.dataTableReceivMail;
            this.dataGridViewReceivMail.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewReceivMail_CellContentClick);
            this.labelReceivMailCount.SetBounds(370, 724, 150, 18);
            this.labelNewRMail.SetBounds(520, 724, 200, 18);
            //
            // 工数実績
            //
            this.buttonMHAdd.SetBounds(730, 566, 80, 25);
            this.buttonMHAdd.Text = "工数追加";
            this.buttonMHAdd.Click += new System.EventHandler(this.buttonMHAdd_Click);
            this.labelMANHOUR.SetBounds(815, 571, 200, 18);
            this.dataGridViewManHour.SetBounds(730, 594, 344, 126);
            this.dataGridViewManHour.DataSource = this.dataTableManHour;
            this.dataGridViewManHour.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewManHour_CellContentClick);
            this.label1SMANHOUR.SetBounds(730, 724, 120, 18);
            this.label1AMANHOUR.SetBounds(850, 724, 120, 18);
            this.label1sa.SetBounds(970, 724, 104, 18);
            //
            // timerMail
            //
            this.timerMail.Interval = 300000;
            this.timerMail.Tick += new System.EventHandler(this.timerMail_Tick);
            foreach (System.Windows.Forms.DataGridView grid in new[] { this.dataGridViewTASK, this.dataGridViewMail, this.dataGridViewReceivMail, this.dataGridViewManHour })
            {
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = false;
                grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            }
            //
            // FormMain
            //
            this.ClientSize = new System.Drawing.Size(1084, 290);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.menuStrip1, this.buttonADD01, this.buttonUPDATE01, this.buttonDEL01, this.buttonINQ01, this.buttonClear, this.labelINQTY, this.dataGridViewTASK,
                this.textBox1, this.textBoxSUBJECT, this.dateTimePickerSDATE, this.labelSWEEK, this.numericUpDownSTIME_HH, this.numericUpDownSTIME_MM,
                this.dateTimePickerEDATE, this.numericUpDownETIME_HH, this.numericUpDownETIME_MM, this.dateTimePickerCompleteDate, this.textBoxPLACE,
                this.comboBoxTAG, this.comboBoxSTATUS, this.checkBoxSTATUS, this.numericUpDownPRIORITY, this.comboBoxCOMPANY, this.textBoxCOMPANY,
                this.comboBoxBRANCH, this.textBoxBRANCH, this.richTextBoxCONTENT, this.comboBoxUSER, this.textBoxUSERID, this.textBoxSMANHOUR,
                this.buttonPARTICIPANT, this.buttonNONPARTICIPANT, this.listBoxPARTICIPANT, this.labelHOLDER, this.labelHOLDERKEEP, this.buttonHOLDER,
                this.buttonOPENHOLDER, this.buttonUPHOLDER, this.buttonATTACHDEL, this.checkBoxEXTFILE, this.listBoxHOLDER, this.buttonMAILCONF,
                this.buttonSEND, this.dataGridViewMail, this.labelMailCount, this.button1, this.buttonMaileIn, this.buttonRSVDEL, this.checkBoxUNDISPOSED,
                this.dataGridViewReceivMail, this.labelReceivMailCount, this.labelNewRMail, this.buttonMHAdd, this.labelMANHOUR, this.dataGridViewManHour,
                this.label1SMANHOUR, this.label1AMANHOUR, this.label1sa });
            this.AddCaption("タスクNo", 10, 295);
            this.AddCaption("件名", 150, 295);
            this.AddCaption("開始", 10, 323);
            this.AddCaption("終了", 10, 351);
            this.AddCaption("完了日", 10, 379);
            this.AddCaption("場所", 240, 379);
            this.AddCaption("タグ", 10, 407);
            this.AddCaption("状態", 190, 407);
            this.AddCaption("優先度", 400, 407);
            this.AddCaption("会社", 10, 435);
            this.AddCaption("支店", 280, 435);
            this.AddCaption("内容", 10, 463);
            this.AddCaption("参加者", 545, 295);
            this.AddCaption("予定(分)", 800, 295);
            this.AddCaption("フォルダ", 545, 389);
            this.MainMenuStrip = this.menuStrip1;
            this.Text = "L_Note";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void AddCaption(string text, int x, int y)
        {
            this.Controls.Add(new System.Windows.Forms.Label { Text = text, AutoSize = true, Location = new System.Drawing.Point(x, y) });
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem マスタToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 会社ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 自社ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem タグToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 共有ホルダToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem タスク表示項目ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ヘルプToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ドキュメントToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ライセンスToolStripMenuItem;
        private System.Windows.Forms.Button buttonADD01;
        private System.Windows.Forms.Button buttonUPDATE01;
        private System.Windows.Forms.Button buttonDEL01;
        private System.Windows.Forms.Button buttonINQ01;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Label labelINQTY;
        private System.Windows.Forms.DataGridView dataGridViewTASK;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBoxSUBJECT;
        private System.Windows.Forms.DateTimePicker dateTimePickerSDATE;
        private System.Windows.Forms.Label labelSWEEK;
        private System.Windows.Forms.NumericUpDown numericUpDownSTIME_HH;
        private System.Windows.Forms.NumericUpDown numericUpDownSTIME_MM;
        private System.Windows.Forms.DateTimePicker dateTimePickerEDATE;
        private System.Windows.Forms.NumericUpDown numericUpDownETIME_HH;
        private System.Windows.Forms.NumericUpDown numericUpDownETIME_MM;
        private System.Windows.Forms.DateTimePicker dateTimePickerCompleteDate;
        private System.Windows.Forms.TextBox textBoxPLACE;
        private System.Windows.Forms.ComboBox comboBoxTAG;
        private System.Windows.Forms.ComboBox comboBoxSTATUS;
        private System.Windows.Forms.CheckBox checkBoxSTATUS;
        private System.Windows.Forms.NumericUpDown numericUpDownPRIORITY;
        private System.Windows.Forms.ComboBox comboBoxCOMPANY;
        private System.Windows.Forms.TextBox textBoxCOMPANY;
        private System.Windows.Forms.ComboBox comboBoxBRANCH;
        private System.Windows.Forms.TextBox textBoxBRANCH;
        private System.Windows.Forms.RichTextBox richTextBoxCONTENT;
        private System.Windows.Forms.ComboBox comboBoxUSER;
        private System.Windows.Forms.TextBox textBoxUSERID;
        private System.Windows.Forms.TextBox textBoxSMANHOUR;
        private System.Windows.Forms.Button buttonPARTICIPANT;
        private System.Windows.Forms.Button buttonNONPARTICIPANT;
        private System.Windows.Forms.ListBox listBoxPARTICIPANT;
        private System.Windows.Forms.Label labelHOLDER;
        private System.Windows.Forms.Label labelHOLDERKEEP;
        private System.Windows.Forms.Button buttonHOLDER;
        private System.Windows.Forms.Button buttonOPENHOLDER;
        private System.Windows.Forms.Button buttonUPHOLDER;
        private System.Windows.Forms.Button buttonATTACHDEL;
        private System.Windows.Forms.CheckBox checkBoxEXTFILE;
        private System.Windows.Forms.ListBox listBoxHOLDER;
        private System.Windows.Forms.Button buttonMAILCONF;
        private System.Windows.Forms.Button buttonSEND;
        private System.Windows.Forms.DataGridView dataGridViewMail;
        private System.Windows.Forms.Label labelMailCount;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button buttonMaileIn;
        private System.Windows.Forms.Button buttonRSVDEL;
        private System.Windows.Forms.CheckBox checkBoxUNDISPOSED;
        private System.Windows.Forms.DataGridView dataGridViewReceivMail;
        private System.Windows.Forms.Label labelReceivMailCount;
        private System.Windows.Forms.Label labelNewRMail;
        private System.Windows.Forms.Button buttonMHAdd;
        private System.Windows.Forms.Label labelMANHOUR;
        private System.Windows.Forms.DataGridView dataGridViewManHour;
        private System.Windows.Forms.Label label1SMANHOUR;
        private System.Windows.Forms.Label label1AMANHOUR;
        private System.Windows.Forms.Label label1sa;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Timer timerMail;
        private System.Data.DataTable dataTable;
        private System.Data.DataTable dataTableMail;
        private System.Data.DataTable dataTableReceivMail;
        private System.Data.DataTable dataTableManHour;
    }
}
