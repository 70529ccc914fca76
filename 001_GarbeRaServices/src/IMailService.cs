/*
 * Declares an async SendMail and a synchronous SendMailStaging, both taking recipient, subject and
 * content.
 */
using GarbeRa.Services.Core;

namespace GarbeRa.Services
{
    public interface IMailService : IBaseService
    {
        /// <summary>
        /// Send mail
        /// </summary>
        Task SendMail(string toMail, string subject, string content);

        void SendMailStaging(string toMail, string subject, string content);
    }
}
