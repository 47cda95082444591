/*
 * Tests for man-hour records on a task. Task creates and opens a 9:00–18:00 task with two
 * participants; queued Save handlers then type minutes into the record form and press entry, and
 * Totals reads the planned, actual and difference labels. The tests cover adding, editing,
 * deletion behind a confirmation, records that may only be viewed and times that are refused.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace L_Note.Tests
{
    public class ManHourTests
    {
        // admin（予定 60 分）と user1 が参加する 9:00～18:00 のタスクを追加して表示する
        private static void Task(FormMain main)
        {
            Ui.AddTask(main, "工数", () =>
            {
                Ui.Get<NumericUpDown>(main, "numericUpDownSTIME_HH").Value = 9;
                Ui.Get<NumericUpDown>(main, "numericUpDownETIME_HH").Value = 18;
                Ui.AddParticipant(main, "admin", "60");
                Ui.AddParticipant(main, "user1", "60");
            });
            ClickTask(main);
        }

        private static void ClickTask(FormMain main)
        {
            // Reopens whichever row is current in the task grid, so it targets the task just added
            // or last selected.
            Ui.ClickRow(main, "dataGridViewTASK_CellContentClick", Ui.Get<DataGridView>(main, "dataGridViewTASK").CurrentRow.Index);
        }

        private static Action<Form> Save(string minutes)
        {
            // Returns a handler rather than acting at once, so it can be queued with d.Then or
            // called inside another handler.
            return f => { Ui.Get<TextBox>(f, "textBoxA_MAN_HOUR").Text = minutes; Ui.Get<Button>(f, "buttonENTRY").PerformClick(); };
        }

        private static string Totals(FormMain main)
        {
            return Ui.Get<Label>(main, "label1SMANHOUR").Text + "|" + Ui.Get<Label>(main, "label1AMANHOUR").Text + "|" + Ui.Get<Label>(main, "label1sa").Text;
        }

        private static bool ViewOnly(Dialogs d, FormMain main, int row)
        {
            bool viewOnly = false;
            // A record counts as view-only only when both the entry button and the minutes box are
            // disabled; the form is then closed without saving.
            d.Then(f => { viewOnly = !Ui.Get<Button>(f, "buttonENTRY").Enabled && !Ui.Get<TextBox>(f, "textBoxA_MAN_HOUR").Enabled; f.Close(); });
            Ui.ClickRow(main, "dataGridViewManHour_CellContentClick", row);
            return viewOnly;
        }

        [Fact]
        public void AddListsRecordWithTaskTimesAndTotals()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                Task(main);
                d.Then(Save("90"));
                Ui.Call(main, "buttonMHAdd_Click", null, EventArgs.Empty);
                DataGridViewRow row = Ui.Get<DataGridView>(main, "dataGridViewManHour").Rows[0];
                Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), row.Cells[0].Value);
                // Column 2 shows the task's own start and end, 9:00 and 18:00 as set in Task.
                Assert.Equal("09:00～18:00", row.Cells[2].Value);
                // The planned total 60 is admin's own 60 minutes, not both participants' 120; the
                // difference is 90 - 60 = 30.
                Assert.Equal("予定工数計 60分|実工数計　 90分|差　30分", Totals(main));
            });
        }

        [Fact]
        public void EditChangesMinutesAndDeleteAsksFirst()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                Task(main);
                DataGridView grid = Ui.Get<DataGridView>(main, "dataGridViewManHour");
                d.Then(Save("90"));
                Ui.Call(main, "buttonMHAdd_Click", null, EventArgs.Empty);
                string shown = null;
                // The edit form opens with the stored 90 and saves 120, so actual becomes 120 and
                // the difference 120 - 60 = 60.
                d.Then(f => { shown = Ui.Get<TextBox>(f, "textBoxA_MAN_HOUR").Text; Save("120")(f); });
                Ui.ClickRow(main, "dataGridViewManHour_CellContentClick", 0);
                Assert.Equal("90", shown);
                Assert.Equal("予定工数計 60分|実工数計　 120分|差　60分", Totals(main));

                // Press(Cancel) answers the delete confirmation with Cancel, so the record stays
                // and the form is closed by hand.
                d.Then(f => { Ui.Get<Button>(f, "buttonDELETE").PerformClick(); f.Close(); }).Press(DialogResult.Cancel);
                Ui.ClickRow(main, "dataGridViewManHour_CellContentClick", 0);
                Assert.Equal(1, grid.RowCount);
                // Answered with OK, the record is deleted and the grid empties.
                d.Then(f => Ui.Get<Button>(f, "buttonDELETE").PerformClick()).Press(DialogResult.OK);
                Ui.ClickRow(main, "dataGridViewManHour_CellContentClick", 0);
                Assert.Equal(0, grid.RowCount);
            });
        }

        [Fact]
        public void OtherUsersRecordAndCompletedTasksRecordsAreViewOnly()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                Task(main);
                // user1 logs in to a separate main form and adds a 30-minute record on the same
                // task.
                FormMain main1 = Ui.Login("user1", "user1", d);
                ClickTask(main1);
                d.Then(Save("30"));
                Ui.Call(main1, "buttonMHAdd_Click", null, EventArgs.Empty);
                ClickTask(main);
                // In admin's view, row 0 is user1's record, which admin may only view.
                Assert.True(ViewOnly(d, main, 0));

                d.Then(Save("90"));
                Ui.Call(main, "buttonMHAdd_Click", null, EventArgs.Empty);
                // Index 4 is the completed status, as the message checked at the end shows; the
                // update is confirmed with OK.
                Ui.Get<ComboBox>(main, "comboBoxSTATUS").SelectedIndex = 4;
                d.Press(DialogResult.OK);
                Ui.Call(main, "buttonUPDATE01_Click", null, EventArgs.Empty);
                ClickTask(main);
                // Once the task is completed both records, admin's own included, are view-only,
                // and adding is refused.
                Assert.True(ViewOnly(d, main, 0) && ViewOnly(d, main, 1));
                Ui.Call(main, "buttonMHAdd_Click", null, EventArgs.Empty);
                Assert.Contains("作業工数実績|作業状況が完了になっています。", d.Messages);
            });
        }

        [Fact]
        public void EndBeforeStartIsRefused()
        {
            Ui.RunMain("admin", (main, d, dir) =>
            {
                Task(main);
                d.Then(f =>
                {
                    // A working end of 8:00 falls before the start, so the first save is refused;
                    // the second save, with the work end also at 8:00, is refused too, and the
                    // form is closed by hand.
                    Ui.Get<DateTimePicker>(f, "dateTimePickerEND_WORKING").Value = DateTime.Today.AddHours(8);
                    Save("90")(f);
                    Ui.Get<DateTimePicker>(f, "dateTimePickerEND_WORK").Value = DateTime.Today.AddHours(8);
                    Save("90")(f);
                    f.Close();
                });
                Ui.Call(main, "buttonMHAdd_Click", null, EventArgs.Empty);
                // Neither attempt adds a record.
                Assert.Equal(0, Ui.Get<DataGridView>(main, "dataGridViewManHour").RowCount);
                Assert.Contains("作業工数実績|就業時間の終了が開始より前になっています。", d.Messages);
                Assert.Contains("作業工数実績|就労時間の終了が開始より前になっています。", d.Messages);
            });
        }
    }
}
