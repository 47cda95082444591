/*
 * End-to-end mail tests against local IMAP and SMTP servers that read and write the Maildir below.
 * Start resets the mailbox, seeds raw messages, logs in and saves both mail settings; each test
 * then calls FormMain's handlers directly, timerMail_Tick to receive and buttonSEND_Click to send,
 * and checks grids, saved attachments, Maildir flags and the caption|text entries collected in
 * d.Messages.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace L_Note.Tests
{
    // Needs scripts/mailservers.sh start: dovecot (IMAP 10143, user/pass) and aiosmtpd (SMTP 10025) on this Maildir.
    public class MailTests
    {
        /// <summary>
        /// Per Maildir, new holds mail no client has picked up yet and cur the rest, with flags
        /// such as S for seen added to the file names in cur.
        /// </summary>
        private const string Maildir = "/tmp/l_note_mail/mail/user/";

        /// <summary>
        /// Raw headers only: {0} is the subject and {1} the time on a fixed date; callers append
        /// the blank line and the body.
        /// </summary>
        private const string Mail = "From: tanaka@example.com\r\nTo: user@localhost\r\nSubject: {0}\r\nDate: Sun, 13 Dec 2026 {1} +0000\r\n";

        /// <summary>
        /// Empties the mailbox and drops mails into it, logs in as admin, shows a new task and saves through the
        /// two conf forms the send settings (SMTP port smtpPort) and the receive settings (password pwd).
        /// </summary>
        private static FormMain Start(Dialogs d, string smtpPort, string pwd, params string[] mails)
        {
            // Clearing both cur and new removes mail left by earlier tests, so the counts below
            // start from zero.
            foreach (string file in Directory.GetFiles(Maildir + "cur").Concat(Directory.GetFiles(Maildir + "new")))
            {
                File.Delete(file);
            }
            for (int i = 0; i < mails.Length; i++)
            {
                // Files dropped into new under unique names reach the IMAP server as new, unseen
                // mail.
                File.WriteAllText(Maildir + "new/" + Guid.NewGuid().ToString("N"), mails[i]);
            }
            FormMain main = Ui.Login("admin", "admin", d);
            Ui.AddTask(main, "メール");
            Ui.ClickRow(main, "dataGridViewTASK_CellContentClick", 0);
            // Each row is handler, port, ID and password: first the send settings with the SMTP
            // port, the sender address and no password, then the receive settings on IMAP port
            // 10143.
            foreach (string[] conf in new[] { new[] { "buttonMAILCONF_Click", smtpPort, "user@localhost", "" }, new[] { "button1_Click", "10143", "user", pwd } })
            {
                Ui.Call(main, conf[0], null, EventArgs.Empty);
                // Single() throws if two conf forms are open, so each pass depends on buttonSAVE
                // closing its form before the next one opens.
                Form f = Application.OpenForms.OfType<FormMailConfBase>().Single();
                Ui.Get<TextBox>(f, "textBoxHOST").Text = "127.0.0.1";
                Ui.Get<TextBox>(f, "textBoxPORT").Text = conf[1];
                Ui.Get<TextBox>(f, "textBoxID").Text = conf[2];
                Ui.Get<TextBox>(f, "textBoxPWD").Text = conf[3];
                Ui.Get<Button>(f, "buttonSAVE").PerformClick();
            }
            return main;
        }

        [Fact]
        public void StartReceivesUnseenMailsWithAttachmentOnce()
        {
            Ui.Run(dir =>
            {
                using (var d = new Dialogs())
                {
                    // The first main form is closed at once; receiving is checked on the next
                    // login, which must show the automatic-receive notice.
                    Start(d, "10025", "pass", string.Format(Mail, "Plain", "10:00:00") + "\r\nbody\r\n",
                        string.Format(Mail, "Attached", "11:00:00") + "Content-Type: multipart/mixed; boundary=b\r\n\r\n--b\r\n\r\nbody\r\n"
                        + "--b\r\nContent-Disposition: attachment; filename=docs/a.txt\r\n\r\nhello\r\n--b--\r\n").Close();
                    FormMain main = Ui.Login("admin", "admin", d);
                    Assert.Contains("メール受信処理|メール自動受信開始します ", d.Messages);
                    DataGridViewRow[] rows = Ui.Get<DataGridView>(main, "dataGridViewReceivMail").Rows.Cast<DataGridViewRow>().ToArray();
                    Assert.Equal(new[] { Color.LightGray, Color.LightGray }, rows.Select(r => r.DefaultCellStyle.BackColor));
                    Assert.Equal("(新規受信メール件数 2件)", Ui.Get<Label>(main, "labelNewRMail").Text);
                    // Only the multipart mail has an attachment path; the other row's B04_ATTACH
                    // is empty, and Single relies on exactly one non-empty value.
                    string attach = rows.Select(r => r.Cells["B04_ATTACH"].Value.ToString()).Single(a => a != "");
                    Assert.Equal("hello", File.ReadAllText(attach));
                    // The saved file must sit in a single subfolder of dir\mail_attach.
                    Assert.Equal(Path.Combine(dir, "mail_attach"), Path.GetDirectoryName(Path.GetDirectoryName(attach)));
                    // Maildir names a seen message with S after the comma, so every fetched mail
                    // was flagged seen on the server.
                    Assert.All(Directory.GetFiles(Maildir + "cur"), file => Assert.EndsWith(",S", file));
                    main.Close();
                    // A second login must not receive them again: no mail is unseen any more, so
                    // the grid still has two rows.
                    main = Ui.Login("admin", "admin", d);
                    Assert.Equal(2, Ui.Get<DataGridView>(main, "dataGridViewReceivMail").RowCount);
                    Assert.DoesNotContain(d.Messages, m => m.Contains("エラー"));
                }
            });
        }

        [Fact]
        public void ReceivedMailLinksToTaskOnlyOnce()
        {
            Ui.Run(dir =>
            {
                using (var d = new Dialogs())
                {
                    FormMain main = Start(d, "10025", "pass", string.Format(Mail, "Link", "10:00:00") + "\r\nbody\r\n");
                    Ui.Get<CheckBox>(main, "checkBoxUNDISPOSED").Checked = true;
                    // Calls the timer handler directly instead of waiting for the timer.
                    Ui.Call(main, "timerMail_Tick", null, EventArgs.Empty);
                    DataGridView grid = Ui.Get<DataGridView>(main, "dataGridViewReceivMail");
                    grid.Rows[0].Selected = true;
                    // Linking the selected mail to the open task sets its B04_NO to the value in
                    // textBox1.
                    Ui.Call(main, "buttonMaileIn_Click", null, EventArgs.Empty);
                    Assert.Equal(1, grid.RowCount);
                    Assert.Equal(Ui.Get<TextBox>(main, "textBox1").Text, grid.Rows[0].Cells["B04_NO"].Value.ToString());
                    grid.Rows[0].Selected = true;
                    // Linking the same mail a second time is refused with a message.
                    Ui.Call(main, "buttonMaileIn_Click", null, EventArgs.Empty);
                    Assert.Contains("受信メール|このメールは既に従属されています。 ", d.Messages);
                }
            });
        }

        [Fact]
        public void WrongPasswordGivesMailImapErrorAndNoHostNoMessage()
        {
            Ui.Run(dir =>
            {
                using (var d = new Dialogs())
                {
                    // Saving a wrong IMAP password shows no receive message by itself; the error
                    // only appears when the tick tries to log in.
                    FormMain main = Start(d, "10025", "wrong");
                    Assert.DoesNotContain(d.Messages, m => m.StartsWith("メール受信処理"));
                    Ui.Call(main, "timerMail_Tick", null, EventArgs.Empty);
                    Assert.Contains("メール受信処理|メールの登録情報が間違っています。訂正してください。", d.Messages);
                }
            });
        }

        [Fact]
        public void SentMailIsListedArrivesAndIsReceivedBack()
        {
            Ui.Run(dir =>
            {
                using (var d = new Dialogs())
                {
                    FormMain main = Start(d, "10025", "pass");
                    // memo.txt is written by a relative path but attached as dir\memo.txt, so this
                    // relies on dir being the working directory.
                    File.WriteAllText("memo.txt", "memo");
                    d.Then(f =>
                    {
                        Ui.Get<TextBox>(f, "textBoxTO").Text = "user@localhost";
                        Ui.Get<TextBox>(f, "textBoxCC").Text = "cc@localhost";
                        Ui.Get<TextBox>(f, "textBoxTITLE").Text = "報告";
                        Ui.Get<TextBox>(f, "textBoxCONTENT").Text = "本文";
                        Ui.Get<TextBox>(f, "textBoxATTACH").Text = Path.Combine(dir, "memo.txt");
                        Ui.Get<Button>(f, "buttonSEND").PerformClick();
                    });
                    // The queued handler fills To, CC, subject, body and attachment in the send
                    // form and presses send.
                    Ui.Call(main, "buttonSEND_Click", null, EventArgs.Empty);
                    string shown = null;
                    d.Then(f => { shown = Ui.Get<TextBox>(f, "textBoxCC").Text; Ui.Get<Button>(f, "buttonCLOSE").PerformClick(); });
                    // Opening the first sent-mail row shows the stored CC, captured before the
                    // form is closed.
                    Ui.ClickRow(main, "dataGridViewMail_CellContentClick", 0);
                    Assert.Equal("cc@localhost", shown);
                    // Exactly one file is in new, the sent mail, and its MIME text names the
                    // attachment.
                    Assert.Contains("memo.txt", File.ReadAllText(Directory.GetFiles(Maildir + "new").Single()));
                    Ui.Get<CheckBox>(main, "checkBoxUNDISPOSED").Checked = true;
                    // Receiving it back yields the same subject and a saved attachment with the
                    // original content.
                    Ui.Call(main, "timerMail_Tick", null, EventArgs.Empty);
                    DataGridViewRow row = Ui.Get<DataGridView>(main, "dataGridViewReceivMail").Rows[0];
                    Assert.Equal("報告", row.Cells["B04_TITLE"].Value);
                    Assert.Equal("memo", File.ReadAllText(row.Cells["B04_ATTACH"].Value.ToString()));
                }
            });
        }

        [Fact]
        public void SendRefusesEmptyToAndFailedSendRecordsNothing()
        {
            Ui.Run(dir =>
            {
                using (var d = new Dialogs())
                {
                    // SMTP port 1 is set so that the send is expected to fail with an error
                    // message.
                    FormMain main = Start(d, "1", "pass");
                    d.Then(f =>
                    {
                        // The first click with an empty To is refused; the second, with To set,
                        // reaches the failing send; neither adds a sent-mail row.
                        Ui.Get<Button>(f, "buttonSEND").PerformClick();
                        Ui.Get<TextBox>(f, "textBoxTO").Text = "user@localhost";
                        Ui.Get<Button>(f, "buttonSEND").PerformClick();
                        f.Close();
                    });
                    Ui.Call(main, "buttonSEND_Click", null, EventArgs.Empty);
                    Assert.Contains("メール送信|宛先が入力されていません。", d.Messages);
                    Assert.Contains(d.Messages, m => m.StartsWith("メール送信|メール送信エラー "));
                    Assert.Equal(0, Ui.Get<DataGridView>(main, "dataGridViewMail").RowCount);
                }
            });
        }
    }
}
