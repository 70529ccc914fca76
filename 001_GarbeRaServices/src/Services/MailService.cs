using System.Net;
using System.Net.Mail;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using HttpMethod = GarbeRa.Services.Utils.HttpMethod;

namespace Services
{
    public class MailService : IMailService
    {
        private static MailService? _instance;
        private const string Host = "smtp.gmail.com";
        private const int Port = 587;
        private const string FromMail = "noreply@mailer.example";
        private const string Password = "<SMTP_APP_PASSWORD>";

        private MailService()
        {
        }

        public static MailService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MailService();
                }
                return _instance;
            }
        }

        public async Task SendMail(string toMail, string subject, string content)
        {
            // Recipients are comma-separated. Split never returns an empty array, so the Any check
            // always passes; an empty string still sends one blank address.
            var emails = toMail.Split(',');
            List<BatchMailModel> data = new List<BatchMailModel>
            {
                new BatchMailModel
                {
                    // All recipients go in a single batch entry that shares one subject and body.
                    Email = emails.ToList(),
                    Subject = subject,
                    Content = content
                }
            };
            if (emails.Any())
                await APIUtils.Call<object>(APIUrl.SEND_EMAIL_BATCH, data, HttpMethod.POST);
        }

        /// <summary>
        /// Sends one message per recipient over SMTP on port 587 with STARTTLS. Any failure stops
        /// the remaining sends and is swallowed, so the caller gets no error.
        /// </summary>
        public void SendMailStaging(string toMail, string subject, string content)
        {
            try
            {
                string[] emails = toMail.Split(',');

                using (SmtpClient client = new SmtpClient(Host, Port))
                {
                    client.EnableSsl = true;
                    client.UseDefaultCredentials = false;
                    client.Credentials = new NetworkCredential(FromMail, Password);

                    foreach (var email in emails)
                    {
                        using (MailMessage mail = new MailMessage())
                        {
                            mail.From = new MailAddress(FromMail);
                            // Trim allows "a@x, b@y". An invalid address throws and ends the loop.
                            mail.To.Add(email.Trim());
                            mail.Subject = subject;
                            mail.Body = content;
                            client.Send(mail);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
