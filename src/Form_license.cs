using System.Reflection;
using System.Windows.Forms;

namespace L_Note
{
    /// <summary>
    /// ライセンス：アセンブリ属性の製品名・バージョン・著作権を表示する
    /// </summary>
    public class Form_license : Form
    {
        public Form_license()
        {
            Assembly asm = typeof(Form_license).Assembly;
            Text = "ライセンス";
            ClientSize = new System.Drawing.Size(300, 110);
            Controls.Add(new Label
            {
                Text = asm.GetCustomAttribute<AssemblyProductAttribute>().Product + "  バージョン " + asm.GetName().Version
                       + "\n" + asm.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright,
                Location = new System.Drawing.Point(10, 13),
                AutoSize = true
            });
            // A DialogResult on the button closes the modal form with OK on click; AcceptButton
            // lets Enter press it.
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttonOK.SetBounds(200, 72, 90, 28);
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
        }
    }
}
