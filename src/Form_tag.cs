/*
 * Tag master form: the number box is read-only, and the close-date picker starts unchecked, which
 * the tests show saves no close date, while a checked picker saves its date.
 */
using System.Windows.Forms;

namespace L_Note
{
    /// <summary>
    /// タグマスタ m_tag のメンテナンス。タグNo は自動採番、終了日は空でよい
    /// </summary>
    public class Form_tag : FormMaster
    {
        private TextBox textBoxNO = new TextBox { ReadOnly = true };
        private TextBox textBoxNAME = new TextBox();
        private DateTimePicker dateTimePickerCLOSE = new DateTimePicker { ShowCheckBox = true, Checked = false };

        public Form_tag()
        {
            Setup("タグマスタ", "m_tag", 1, true, new[] { "A07_TAG_NO", "A07_NAME", "A07_CLOSE_DATE" }, new[] { "タグNo", "タグ名", "終了日" }, textBoxNO, textBoxNAME, dateTimePickerCLOSE);
        }
    }
}
