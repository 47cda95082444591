// Stand-in for the S22.Imap library, which NuGet does not serve. Only the members that L_Note calls are
// here; the IMAP work itself is handed on to MailKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MailKit.Security;
using MimeKit;

namespace S22.Imap
{
    public enum AuthMethod { Login }

    public enum FetchOptions { Normal }

    public class SearchCondition
    {
        internal SearchQuery Query;

        public static SearchCondition Unseen()
        {
            return new SearchCondition { Query = SearchQuery.NotSeen };
        }
    }

    /// <summary>Connects and logs in on construction; logs out on Dispose.</summary>
    public class ImapClient : IDisposable
    {
        private readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        /// <summary>
        /// method is ignored here and MailKit picks the SASL mechanism itself, whereas S22.Imap
        /// with AuthMethod.Login signs in with the IMAP LOGIN command.
        /// </summary>
        public ImapClient(string hostname, int port, string username, string password, AuthMethod method, bool ssl)
        {
            client.Connect(hostname, port, ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
            client.Authenticate(username, password);
        }

        /// <summary>The UIDs of the mails in the inbox that meet the condition.</summary>
        public IEnumerable<uint> Search(SearchCondition criteria)
        {
            client.Inbox.Open(FolderAccess.ReadOnly);
            return client.Inbox.Search(criteria.Query).Select(uid => uid.Id).ToList();
        }

        /// <summary>The mails with the given UIDs in the mailbox; with seen, they are marked as seen.</summary>
        public IEnumerable<MailMessage> GetMessages(IEnumerable<uint> uids, FetchOptions options, bool seen, string mailbox)
        {
            IMailFolder folder = client.GetFolder(mailbox);
            folder.Open(FolderAccess.ReadWrite);
            List<UniqueId> ids = uids.Select(uid => new UniqueId(uid)).ToList();
            List<MailMessage> messages = ids.Select(id => ToMailMessage(folder.GetMessage(id))).ToList();
            if (seen && ids.Count > 0)
            {
                folder.AddFlags(ids, MessageFlags.Seen, true);
            }
            return messages;
        }

        private static MailMessage ToMailMessage(MimeMessage mime)
        {
            var message = new MailMessage();
            MailboxAddress from = mime.From.Mailboxes.FirstOrDefault();
            if (from != null)
            {
                message.From = new MailAddress(from.Address, from.Name);
            }
            foreach (MailboxAddress to in mime.To.Mailboxes)
            {
                message.To.Add(new MailAddress(to.Address, to.Name));
            }
            foreach (MailboxAddress cc in mime.Cc.Mailboxes)
            {
                message.CC.Add(new MailAddress(cc.Address, cc.Name));
            }
            message.Subject = mime.Subject ?? "";
            message.Body = mime.TextBody ?? mime.HtmlBody ?? "";
            message.BodyEncoding = Encoding.UTF8;
            // Only the Date header is copied into Headers here, while S22.Imap fills Headers with
            // all the message's headers.
            message.Headers["Date"] = mime.Date.ToString("R");
            foreach (MimePart part in mime.Attachments.OfType<MimePart>())
            {
                var stream = new MemoryStream();
                part.Content.DecodeTo(stream);
                stream.Position = 0;
                message.Attachments.Add(new Attachment(stream, part.FileName));
            }
            return message;
        }

        public void Dispose()
        {
            if (client.IsConnected)
            {
                client.Disconnect(true);
            }
            client.Dispose();
        }
    }
}
