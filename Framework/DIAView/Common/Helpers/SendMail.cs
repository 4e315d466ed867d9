using System.Linq;
using System.Net;
using System.Net.Mail;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Sends e-mail through an SMTP server.
    /// </summary>
    public class SendMail
    {
        public string FromAddress { get; set; }

        public string MailHost { get; set; }

        public int MailPort { get; set; } = 25;

        public string MailhostUsername { get; set; }

        public string MailhostPassword { get; set; }

        public bool UseSSL { get; set; }

        /// <summary>
        /// Sends the message to the addresses of to (and cc), separated by ';' or ','; attachment names a file
        /// or is empty. Failures throw.
        /// </summary>
        public void SendMessage(string from, string to, string cc, string subject, string body, string attachment)
        {
            using (var message = new MailMessage { From = new MailAddress(string.IsNullOrEmpty(from) ? FromAddress : from), Subject = subject, Body = body })
            {
                foreach (var address in Split(to))
                {
                    message.To.Add(address);
                }
                foreach (var address in Split(cc))
                {
                    message.CC.Add(address);
                }
                if (!string.IsNullOrEmpty(attachment))
                {
                    message.Attachments.Add(new Attachment(attachment));
                }
                using (var client = new SmtpClient(MailHost, MailPort) { EnableSsl = UseSSL })
                {
                    if (!string.IsNullOrEmpty(MailhostUsername))
                    {
                        client.Credentials = new NetworkCredential(MailhostUsername, MailhostPassword);
                    }
                    client.Send(message);
                }
            }
        }

        private static string[] Split(string addresses)
        {
            return (addresses ?? string.Empty).Split(new[] { ';', ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(a => a.Trim()).Where(a => a.Length > 0).ToArray();
        }
    }
}
