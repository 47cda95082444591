/*
 * Shows strParam for editing in a full-window rich text box with strParam1 as the caption, and
 * copies the edited text back into strParam when the form closes; the caller sets both fields
 * before showing it and reads strParam afterwards.
 */
using System;
using System.Windows.Forms;

namespace L_Note
{
    /// <summary>
    /// 内容の拡大編集：件名（strParam1）を表題に strParam を編集し、閉じるとき strParam に戻す
    /// </summary>
    public class FormEditText : Form
    {
        public string strParam; public string strParam1;
        private RichTextBox richTextBoxTEXT = new RichTextBox { Dock = DockStyle.Fill };

        public FormEditText()
        {
            ClientSize = new System.Drawing.Size(800, 600);
            Controls.Add(richTextBoxTEXT);
            Load += new EventHandler(FormEditText_Load);
            FormClosing += new FormClosingEventHandler(FormEditText_FormClosing);
        }

        private void FormEditText_Load(object sender, EventArgs e)
        {
            Text = strParam1;
            richTextBoxTEXT.Text = strParam;
        }

        private void FormEditText_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every way of closing, so strParam always ends up holding the box text,
            // changed or not.
            strParam = richTextBoxTEXT.Text;
        }
    }
}
