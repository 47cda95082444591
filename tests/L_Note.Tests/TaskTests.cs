/*
 * Drives the task-management main form end to end through the Ui harness, and checks both the
 * form's controls and the SQLite tables it writes. Every test runs in a fresh folder and database,
 * logs in, and then calls the form's private event handlers by name instead of sending real
 * clicks. Dialogs records every modal window as "caption|text". The login form is itself the first
 * of these, which is why most tests skip the first entry of Messages. Any dialog with no answer
 * queued is confirmed with OK, so a single queued Cancel refuses only the next confirmation.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace L_Note.Tests
{
    public class TaskTests
    {
        /// <summary>
        /// Invokes a private handler by reflection with a null sender and empty event args, as a
        /// button click would reach it.
        /// </summary>
        private static void Click(FormMain main, string handler)
        {
            Ui.Call(main, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the list's row-count label, whose text has the form "(表示件数 N件)", so tests compare
        /// the whole string.
        /// </summary>
        private static string Count(FormMain main)
        {
            return Ui.Get<Label>(main, "labelINQTY").Text;
        }

        [Fact]
        public void LoginRefusesWrongPasswordAndOpensMainForAdmin()
        {
            Ui.Run(dir =>
            {
                using (var d = new Dialogs())
                {
                    // A wrong password leaves FormLogin's Main unset, so Login returns null; the
                    // error box that follows is closed by the default OK answer.
                    Assert.Null(Ui.Login("admin", "wrong", d));
                    Assert.Contains("ログイン|ユーザーIDまたはパスワードが違います。", d.Messages);
                    FormMain main = Ui.Login("admin", "admin", d);
                    Assert.Equal("(表示件数 0件)", Count(main));
                    // Right after login only the list area is shown; the detail area that AddTask
                    // opens makes the form 780 high.
                    Assert.Equal(320, main.Height);
                }
            });
        }

        [Fact]
        public void AddSavesTaskWithParticipantsAndSelectsIt()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                // AddTask clicks 追加 twice: the first click opens the detail area and the second
                // saves with tag index 0 and the given subject.
                Ui.AddTask(main, "一件目");
                Ui.AddTask(main, "会議", () =>
                {
                    // The fill action runs between the two clicks, so the detail area is open at
                    // this point.
                    Assert.Equal(780, main.Height);
                    Ui.AddParticipant(main, "user1", "30");
                });
                // Besides the login entry, neither save raised any dialog.
                Assert.Empty(d.Messages.Skip(1));
                Assert.Equal("(表示件数 2件)", Count(main));
                // After the save the new task is the selected row; its B01_NO is the key that
                // links it to its t_participant rows.
                DataGridViewRow row = Ui.Get<DataGridView>(main, "dataGridViewTASK").SelectedRows[0];
                Assert.Equal("会議", row.Cells["B01_SUBJECT"].Value);
                Assert.Equal(30L, Ui.Sql("SELECT B03_S_MAN_HOUR FROM t_participant WHERE B03_ID = 'user1' AND B03_NO = " + row.Cells["B01_NO"].Value));
            });
        }

        [Fact]
        public void AddRefusesMissingTagSubjectBadRangeAndEarlyCompletion()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                // The first click only opens the detail area; each later click is one failed save,
                // checked in order against the four messages below.
                Click(main, "buttonADD01_Click");
                Click(main, "buttonADD01_Click");
                Ui.Get<ComboBox>(main, "comboBoxTAG").SelectedIndex = 0;
                Click(main, "buttonADD01_Click");
                Ui.Get<TextBox>(main, "textBoxSUBJECT").Text = "件名";
                // A start date of tomorrow against the end picker's value fails the range rule.
                Ui.Get<DateTimePicker>(main, "dateTimePickerSDATE").Value = DateTime.Today.AddDays(1);
                Click(main, "buttonADD01_Click");
                Ui.Get<DateTimePicker>(main, "dateTimePickerSDATE").Value = DateTime.Today;
                // Checking the completion date while the status is not complete is refused.
                Ui.Get<DateTimePicker>(main, "dateTimePickerCompleteDate").Checked = true;
                Click(main, "buttonADD01_Click");
                Assert.Equal(new[] { "データ更新|タグが指定されていません。", "データ新規登録|件名が入力されていません。",
                    "データ新規登録|開始日が終了日より遅くなっています。", "データ新規登録|完了していないのに完了日が設定されています。" }, d.Messages.Skip(1));
                // None of the four refused saves wrote a row.
                Assert.Equal(0L, Ui.Sql("SELECT COUNT(*) FROM t_task"));
            });
        }

        [Fact]
        public void ClickShowsTaskThenUpdateAndDeleteAfterConfirmation()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                Ui.AddTask(main, "旧件名", () => Ui.AddParticipant(main, "user1", "30"));
                ListBox participants = Ui.Get<ListBox>(main, "listBoxPARTICIPANT");
                // Clicking row 0 loads the task into the detail controls, and textBox1 then holds
                // its number.
                Ui.ClickRow(main, "dataGridViewTASK_CellContentClick", 0);
                Assert.Equal("旧件名", Ui.Get<TextBox>(main, "textBoxSUBJECT").Text);
                Assert.Equal("(user1) 利用者 作業予定工数[ 30 分]", participants.Items[0]);
                Assert.Equal("(表示件数 0件)", Ui.Get<Label>(main, "labelMANHOUR").Text);
                string no = Ui.Get<TextBox>(main, "textBox1").Text;
                Ui.Get<TextBox>(main, "textBoxSUBJECT").Text = "新件名";
                // The list box itself is the participant list that the update saves, so clearing
                // it and adding admin replaces user1 in t_participant.
                participants.Items.Clear();
                Ui.AddParticipant(main, "admin", "45");
                // The queued Cancel answers the update confirmation, so the first update leaves
                // the stored subject unchanged; the second one gets the default OK.
                d.Press(DialogResult.Cancel);
                Click(main, "buttonUPDATE01_Click");
                Assert.Equal("旧件名", Ui.Sql("SELECT B01_SUBJECT FROM t_task"));
                Click(main, "buttonUPDATE01_Click");
                                    Assert.Equal("新件名", Ui.Sql("SELECT B01_SUBJECT FROM t_task"));
                Assert.Equal("admin:45", Ui.Sql("SELECT group_concat(B03_ID || ':' || B03_S_MAN_HOUR) FROM t_participant"));

                // Inserts a mail reservation for this task straight into the table, so the
                // reloaded row should show a mail count of 1.
                Ui.Sql("INSERT INTO t_mail (B04_NO, B04_ISSU_RESV_DATE, B04_ISSU_RESV_F) VALUES (" + no + ", '2026-01-01 9:00:00', 0)");
                Ui.ClickRow(main, "dataGridViewTASK_CellContentClick", 0);
                Assert.Equal("(表示件数 1件)", Ui.Get<Label>(main, "labelMailCount").Text);
                d.Press(DialogResult.Cancel);
                // As with the update, delete asks for confirmation first: Cancel keeps the task,
                // and the OK that follows deletes it.
                Click(main, "buttonDEL01_Click");
                Assert.Equal(1L, Ui.Sql("SELECT COUNT(*) FROM t_task"));
                Click(main, "buttonDEL01_Click");
                // The sum is 0 only if the delete also removed the task's participant and mail
                // rows.
                Assert.Equal(0L, Ui.Sql("SELECT (SELECT COUNT(*) FROM t_task) + (SELECT COUNT(*) FROM t_participant) + (SELECT COUNT(*) FROM t_mail)"));
                Assert.Equal("(表示件数 0件)", Count(main));
            });
        }

        [Fact]
        public void ListSortsByTheConfiguredColumnsWhenTheFirstHasNoOrder()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                Ui.AddTask(main, "明日", () =>
                {
                    Ui.Get<DateTimePicker>(main, "dateTimePickerEDATE").Value = DateTime.Today.AddDays(1);
                    Ui.Get<DateTimePicker>(main, "dateTimePickerSDATE").Value = DateTime.Today.AddDays(1);
                });
                Ui.AddTask(main, "今日");
                // Gives item number 2 a DESC sort and clears the sort of every other list item, so
                // the first configured column has no order.
                Ui.Sql("UPDATE m_code_name SET A05_ITEM_SORT = CASE A05_CONSECUTIVE WHEN 2 THEN 'DESC' ELSE '' END WHERE A05_CLASS = 'ITEM_NAME'");
                // Clear reloads the list under the new sort order, which puts tomorrow's task
                // first.
                Click(main, "buttonClear_Click");
                Assert.Equal(new[] { "明日", "今日" }, Ui.Get<DataGridView>(main, "dataGridViewTASK").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["B01_SUBJECT"].Value));
            });
        }

        [Fact]
        public void InquiryFiltersByEachCriterionAndNeedsOne()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                ComboBox status = Ui.Get<ComboBox>(main, "comboBoxSTATUS");
                Ui.AddTask(main, "東京の会議", () =>
                {
                    Ui.Get<TextBox>(main, "textBoxPLACE").Text = "東京";
                    Ui.Get<NumericUpDown>(main, "numericUpDownPRIORITY").Value = 2;
                    Ui.Get<RichTextBox>(main, "richTextBoxCONTENT").Text = "議事録";
                    status.SelectedIndex = 2;
                });
                Ui.AddTask(main, "別件", () => Ui.Get<ComboBox>(main, "comboBoxTAG").SelectedIndex = 1);
                // Each inquiry starts from cleared criteria, sets exactly one of them, searches,
                // and checks the row count.
                Action<Action, string> inquire = (set, expected) =>
                {
                    Click(main, "buttonClear_Click");
                    set();
                    Click(main, "buttonINQ01_Click");
                    Assert.Equal(expected, Count(main));
                };
                // The place criterion matches a part of the text: "東" finds "東京".
                inquire(() => Ui.Get<TextBox>(main, "textBoxPLACE").Text = "東", "(表示件数 1件)");
                inquire(() => Ui.Get<ComboBox>(main, "comboBoxTAG").SelectedIndex = 1, "(表示件数 1件)");
                inquire(() => status.SelectedIndex = 2, "(表示件数 1件)");
                // With the status checkbox checked, the same status selects the other task, as the
                // next assert shows.
                inquire(() => { status.SelectedIndex = 2; Ui.Get<CheckBox>(main, "checkBoxSTATUS").Checked = true; }, "(表示件数 1件)");
                Assert.Equal("別件", Ui.Get<DataGridView>(main, "dataGridViewTASK").Rows[0].Cells["B01_SUBJECT"].Value);
                inquire(() => Ui.Get<NumericUpDown>(main, "numericUpDownPRIORITY").Value = 3, "(表示件数 0件)");
                // Only "別件" contains "件", so the subject search returns one row.
                inquire(() => Ui.Get<TextBox>(main, "textBoxSUBJECT").Text = "件", "(表示件数 1件)");
                inquire(() => Ui.Get<RichTextBox>(main, "richTextBoxCONTENT").Text = "議事", "(表示件数 1件)");
                // Searching again without Clear keeps the content criterion, and the bound
                // dataTable holds the one match.
                Click(main, "buttonINQ01_Click");
                Assert.Equal(1, Ui.Get<DataTable>(main, "dataTable").Rows.Count);
                Click(main, "buttonClear_Click");
                // With every criterion cleared, the search is refused with a message.
                Click(main, "buttonINQ01_Click");
                Assert.Equal("データ検索|検索条件が指定されておりません。", d.Messages.Last());
            });
        }

        [Fact]
        public void ParticipantRulesAndStatusCompletionDate()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                ListBox participants = Ui.Get<ListBox>(main, "listBoxPARTICIPANT");
                Ui.AddParticipant(main, "user1", "60");
                // A second entry for the same user is refused, and so is a non-numeric man-hour
                // value; neither gets added.
                Ui.AddParticipant(main, "user1", "10");
                Ui.AddParticipant(main, "admin", "abc");
                Assert.Equal(new[] { "参加者|このユーザ「利用者」は既に参加済みです。", "参加者|作業予定工数は数字以外が入力されています。" }, d.Messages.Skip(1));
                participants.SelectedIndex = 0;
                // Removing needs a selected entry; the list held only the first user1 entry, so it
                // ends empty.
                Click(main, "buttonNONPARTICIPANT_Click");
                Assert.Empty(participants.Items);

                ComboBox status = Ui.Get<ComboBox>(main, "comboBoxSTATUS");
                DateTimePicker complete = Ui.Get<DateTimePicker>(main, "dateTimePickerCompleteDate");
                // Status index 4 checks the completion date by itself, and index 1 unchecks it.
                status.SelectedIndex = 4;
                Assert.True(complete.Checked);
                status.SelectedIndex = 1;
                Assert.False(complete.Checked);
            });
        }

        [Fact]
        public void TaskFolderListsBrowsesDeletesAndCopiesDroppedFiles()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                // The folder holds one subfolder and one file, so the list shows two entries.
                string folder = Directory.CreateDirectory(Path.Combine(dir, "task")).FullName;
                Directory.CreateDirectory(Path.Combine(folder, "sub"));
                File.WriteAllText(Path.Combine(folder, "old.txt"), "x");
                string dropped = Path.Combine(dir, "dropped.txt");
                File.WriteAllText(dropped, "y");
                Label holder = Ui.Get<Label>(main, "labelHOLDER");
                ListBox files = Ui.Get<ListBox>(main, "listBoxHOLDER");
                Ui.AddTask(main, "書庫", () =>
                {
                    Ui.Get<FolderBrowserDialog>(main, "folderBrowserDialog1").SelectedPath = folder;
                    // The queued OK answers the folder browser that buttonHOLDER_Click opens.
                    d.Press(DialogResult.OK);
                    Click(main, "buttonHOLDER_Click");
                    Assert.Equal(folder, holder.Text);
                    Assert.Equal(2, files.Items.Count);
                    files.SelectedItem = Path.Combine(folder, "sub");
                    // Double-clicking a subfolder enters it, and the up button returns to its
                    // parent.
                    Ui.Call(main, "listBoxHOLDER_DoubleClick", null, EventArgs.Empty);
                    Assert.Equal(Path.Combine(folder, "sub"), holder.Text);
                    Click(main, "buttonUPHOLDER_Click");
                    Assert.Equal(folder, holder.Text);
                    files.SelectedItem = Path.Combine(folder, "old.txt");
                    // The selected file is deleted from disk, not just removed from the list.
                    Click(main, "buttonATTACHDEL_Click");
                    Assert.False(File.Exists(Path.Combine(folder, "old.txt")));
                    var data = new DataObject(DataFormats.FileDrop, new[] { dropped });
                    // OnDragDrop is protected, so it is called by reflection with a file-drop
                    // payload, as a drop from outside would raise it.
                    Ui.Call(files, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                    Assert.Contains(dropped, files.Items.Cast<string>());
                });
                // After the save, the dropped file exists as a copy inside the task folder, and
                // the task stores the folder path.
                Assert.True(File.Exists(Path.Combine(folder, "dropped.txt")));
                Assert.Equal(folder, Ui.Sql("SELECT B01_ATTACH_FILE FROM t_task"));

                // Writes an old timestamp directly; after Clear reloads the list, the stored value
                // has been replaced.
                Ui.Sql("UPDATE t_task SET B01_UTIMESTAMP = '2000-01-01 0:00:00'");
                Click(main, "buttonClear_Click");
                Assert.NotEqual("2000-01-01 0:00:00", Ui.Sql("SELECT B01_UTIMESTAMP FROM t_task"));
            });
        }

        [Fact]
        public void MasterMenusRefuseUserWithoutLevel3()
        {
            Ui.RunMain("user1", (main, d, dir) =>
            {
                // These three master-maintenance menus each check the user's level, and user1 does
                // not have level 3.
                foreach (string menu in new[] { "会社ToolStripMenuItem_Click", "自社ToolStripMenuItem_Click", "タグToolStripMenuItem_Click" })
                {
                    Click(main, menu);
                }
                // Each menu shows one refusal message and opens nothing else, so there are exactly
                // three entries after the login entry.
                Assert.Equal(Enumerable.Repeat("マスタメンテ|権限がありません", 3), d.Messages.Skip(1));
            });
        }
    }
}
