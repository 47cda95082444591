/*
 * Follows the company master's pattern with three columns; the tests show branch 00 kept with its
 * leading zero, so the branch is edited as plain text.
 */
using System.Windows.Forms;

namespace L_Note
{
    /// <summary>
    /// 自社マスタ m_jisha（支店番号 00 は本社）のメンテナンス
    /// </summary>
    public class Form_jisha : FormMaster
    {
        private TextBox textBoxCOMPANY = new TextBox();
        private TextBox textBoxBRANCH = new TextBox();
        private TextBox textBoxNAME = new TextBox();

        public Form_jisha()
        {
            Setup("自社マスタ", "m_jisha", 2, false, new[] { "A03_COMPANY", "A03_BRANCH", "A03_NAME" }, new[] { "会社番号", "支店番号", "支店名" }, textBoxCOMPANY, textBoxBRANCH, textBoxNAME);
        }
    }
}
