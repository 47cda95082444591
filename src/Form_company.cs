/*
 * Hands FormMaster.Setup the table, column names, captions and two text boxes in the same order as
 * the columns; the form has no logic of its own.
 */
using System.Windows.Forms;

namespace L_Note
{
    /// <summary>
    /// 会社マスタ m_company のメンテナンス
    /// </summary>
    public class Form_company : FormMaster
    {
        private TextBox textBoxCOMPANY = new TextBox();
        private TextBox textBoxNAME = new TextBox();

        public Form_company()
        {
            Setup("会社マスタ", "m_company", 1, false, new[] { "A01_COMPANY", "A01_NAME" }, new[] { "会社番号", "会社名" }, textBoxCOMPANY, textBoxNAME);
        }
    }
}
