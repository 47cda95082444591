using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace L_Note.Tests
{
    public class TaskTests
    {
        [Fact]
        public void LoginRefusesWrongPasswordAndOpensMainForAdmin()
        {
            Ui.Run(dir =>
            {
                using (var d = new Dialogs())
                {
                    Assert.Null(Ui.Login("admin", "wrong", d));
                    Assert.Contains("ログイン|ユーザーIDまたはパスワードが違います。", d.Messages);
                    FormMain main = Ui.Login("admin", "admin", d);
                    Assert.NotNull(main);
                    Assert.Equal("(表示件数 0件)", Ui.Get<Label>(main, "labelINQTY").Text);
                }
            });
        }
    }
}
