/*
 * Tests for the company, jisha and tag masters. Run logs in as admin and stores main and d in
 * fields that the helpers share; Master opens a master from its menu and runs an action in it, and
 * the tests then check the master's grid text and the combo boxes of the main form, which list
 * what the masters saved.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace L_Note.Tests
{
    public class MasterTests
    {
        FormMain main;
        Dialogs d;

        // Opens a master from its menu, runs act in it, leaves with 閉じる.
        void Master(string menu, Action<Form> act)
        {
            Exception error = null;
            d.Then(f =>
            {
                // Catching here lets 閉じる still be pressed, so the modal master closes and the menu
                // call returns; the error is rethrown afterwards.
                try { act(f); } catch (Exception e) { error = e; }
                Ui.Get<Button>(f, "buttonCLOSE").PerformClick();
            });
            Ui.Call(main, menu + "ToolStripMenuItem_Click", null, EventArgs.Empty);
            if (error != null) { throw error; }
        }

        // Fills text boxes (name, value, ...), presses the button.
        static void Enter(Form f, string button, params string[] fields)
        {
            // fields holds name/value pairs, so its length must be even; boxes that are not named
            // keep their earlier text, which several tests rely on.
            for (int i = 0; i < fields.Length; i += 2) { Ui.Get<TextBox>(f, fields[i]).Text = fields[i + 1]; }
            Ui.Get<Button>(f, button).PerformClick();
        }

        void Delete(Form f)
        {
            // The OK answer is queued before 削除 is pressed so that the confirmation receives it.
            d.Press(DialogResult.OK);
            Enter(f, "buttonDEL");
        }

        static void Click(Form f, int row)
        {
            Ui.ClickRow(f, "dataGridViewMASTER_CellClick", row);
        }

        static string Rows(Form f)
        {
            // Cells are joined by commas and rows by semicolons, for example 1,00,東京;1,01,大阪.
            return string.Join(";", Ui.Get<DataGridView>(f, "dataGridViewMASTER").Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join(",", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))));
        }

        string[] Items(string name)
        {
            var combo = Ui.Get<ComboBox>(main, name);
            // GetItemText gives each item's displayed text, whatever object the combo holds.
            return combo.Items.Cast<object>().Select(combo.GetItemText).ToArray();
        }

        // Tag row: close date today + days (null: none).
        static void CloseTag(Form f, int row, int? days)
        {
            Click(f, row);
            var picker = Ui.Get<DateTimePicker>(f, "dateTimePickerCLOSE");
            // With null the date is today but the box is unchecked, which saves no close date.
            picker.Value = DateTime.Today.AddDays(days ?? 0);
            picker.Checked = days != null;
            Enter(f, "buttonUPDATE");
        }

        void Run(Action body)
        {
            Ui.Run(dir => { using (d = new Dialogs()) { main = Ui.Login("admin", "admin", d); body(); } });
        }

        [Fact]
        public void CompanyListShowsWhatIsLeft()
        {
            Run(() =>
            {
                Master("会社", f =>
                {
                    Enter(f, "buttonADD", "textBoxCOMPANY", "1", "textBoxNAME", "A社");
                    Enter(f, "buttonADD", "textBoxCOMPANY", "2", "textBoxNAME", "B社");
                    Click(f, 1);
                    Enter(f, "buttonUPDATE", "textBoxNAME", "B商事");
                    // Deleting row 0 (A社) after renaming row 1 leaves only B商事 for the main form's
                    // company combo.
                    Click(f, 0);
                    Delete(f);
                });
                Assert.Equal(new[] { "B商事" }, Items("comboBoxCOMPANY"));
            });
        }

        [Fact]
        public void JishaHeadOfficeShowsInBranchList()
        {
            Run(() =>
            {
                Master("自社", f =>
                {
                    Enter(f, "buttonADD", "textBoxCOMPANY", "1", "textBoxBRANCH", "00", "textBoxNAME", "本社");
                    // Company 1 stays in its box from the first entry, so this adds branch 01 of
                    // the same company.
                    Enter(f, "buttonADD", "textBoxBRANCH", "01", "textBoxNAME", "大阪");
                    Click(f, 0);
                    Enter(f, "buttonUPDATE", "textBoxNAME", "東京");
                    Assert.Equal("1,00,東京;1,01,大阪", Rows(f));
                    Click(f, 1);
                    Delete(f);
                    Assert.Equal("1,00,東京", Rows(f));
                });
                // The branch combo shows 東京, the renamed 00 row, once 大阪 is deleted.
                Assert.Equal(new[] { "東京" }, Items("comboBoxBRANCH"));
            });
        }

        [Fact]
        public void NewTagListedAndSavedClosedTagNot()
        {
            Run(() =>
            {
                Master("タグ", f =>
                {
                    Enter(f, "buttonADD", "textBoxNAME", "新");
                    // Row 1 is 急 among the starting tags 特, 急 and 他; closing it yesterday drops it
                    // from the list, and 新 is appended at the end.
                    CloseTag(f, 1, -1);
                });
                Assert.Equal(new[] { "特", "他", "新" }, Items("comboBoxTAG"));
                // Index 2 is 新 in that list, as the task's tag column confirms.
                Ui.AddTask(main, "見積", () => Ui.Get<ComboBox>(main, "comboBoxTAG").SelectedIndex = 2);
                Assert.Equal("新", Ui.Get<DataGridView>(main, "dataGridViewTASK").Rows[0].Cells["A07_NAME"].Value);
            });
        }

        [Fact]
        public void TagListedWithoutOrBeforeCloseDate()
        {
            Run(() =>
            {
                Master("タグ", f =>
                {
                    // Closing tomorrow, yesterday and today leaves only 特 listed, so a tag that
                    // closes today already counts as closed.
                    CloseTag(f, 0, 1);
                    CloseTag(f, 1, -1);
                    CloseTag(f, 2, 0);
                    // The close date is stored at midnight and shown as yyyy-MM-dd 0:00:00.
                    Assert.StartsWith("1,特," + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd H:mm:ss;"), Rows(f));
                });
                Assert.Equal(new[] { "特" }, Items("comboBoxTAG"));
                // Unchecking 急's close date lists it again, while 他, closing today, stays out.
                Master("タグ", f => CloseTag(f, 1, null));
                Assert.Equal(new[] { "特", "急" }, Items("comboBoxTAG"));
            });
        }

        [Fact]
        public void EmptyDuplicateAndCancelChangeNothing()
        {
            Run(() =>
            {
                Master("会社", f =>
                {
                    // First the number is missing, then the name; then A社 is added with 1 still in
                    // the number box, and B社 under the same number 1 is refused as a duplicate.
                    Enter(f, "buttonADD", "textBoxNAME", "A社");
                    Enter(f, "buttonADD", "textBoxCOMPANY", "1", "textBoxNAME", "");
                    Enter(f, "buttonADD", "textBoxNAME", "A社");
                    Enter(f, "buttonADD", "textBoxNAME", "B社");
                    Assert.Equal("1,A社", Rows(f));
                });
                // Branch 00 without a name is refused.
                Master("自社", f => Enter(f, "buttonADD", "textBoxCOMPANY", "1", "textBoxBRANCH", "00"));
                Master("タグ", f =>
                {
                    Enter(f, "buttonADD");
                    // Updating with no row selected leaves the read-only number empty, so タグNo is
                    // reported missing.
                    Enter(f, "buttonUPDATE", "textBoxNAME", "x");
                    Click(f, 0);
                    // Cancelling the delete confirmation for 特 keeps all three tags.
                    d.Press(DialogResult.Cancel);
                    Enter(f, "buttonDEL");
                });
                Assert.Equal(new[] { "特", "急", "他" }, Items("comboBoxTAG"));
                string e = "が入力されていません。";
                // Messages ending in | (no text) are dropped and each is cut at its first space;
                // the rest must appear exactly in this order.
                Assert.Equal(new[] { "追加|会社番号" + e, "追加|会社名" + e, "会社マスタ|登録できませんでした。", "追加|支店名" + e,
                    "追加|タグ名" + e, "更新|タグNo" + e, "削除|「特」の削除を行いますよろしいですか？" },
                    d.Messages.Where(m => !m.EndsWith("|")).Select(m => m.Split(' ')[0]));
            });
        }
    }
}
