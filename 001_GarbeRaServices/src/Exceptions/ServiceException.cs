/*
 * Exception carrying an error code with parameters, plus license, user, formula and
 * script-position details, built either from a plain message or from a MIVENORResError. GetMessage
 * turns the code into localized text through the language service, or the message when no code is
 * set. IsForValidate marks exceptions that carry a formula, and ShowFormValidate hands them to the
 * UI service's validation form.
 */
using GarbeRa.Services.Core;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Exceptions
{
    public class ServiceException : Exception
    {
        public string ErrorCode { get; set; }

        public List<string>? ErrorParam { get; set; }

        public string MessageError { get; set; }

        public DateTime? EndDate { get; set; }

        public DateTime? StartDate { get; set; }

        public bool IsUserDisaled { get; set; }

        public bool IsLicenseDisaled { get; set; }

        public bool IsLicenseValid { get; set; }

        public bool IsTerminalIdNotExistOrCancel { get; set; }
        public string Formula { get; set; }
        public string Command { get; set; }
        public int ErrorIndex { get; set; }
        public int SelectionLength { get; set; }
        public int ErrorLine { get; set; }
        public int IndexLineError { get; set; }
        public string? InvalidKeyword { get; set; }
        public string? MissingKeyword { get; set; }
        public string? FileName { get; set; }
        public bool IsRunScript { get; set; }
        public bool IsIncorrectStructure { get; set; }

        public ServiceException(string message) : base(message)
        {
        }

        /// <summary>
        /// Copies the error model field by field, with Detail becoming ErrorCode. The base
        /// Exception gets no message here, so Message holds the default text and GetMessage depends
        /// on ErrorCode for these instances.
        /// </summary>
        public ServiceException(MIVENORResError model)
        {
            ErrorCode = model.Detail;
            ErrorParam = model.ErrorParam;
            MessageError = model.MessageError;
            EndDate = model.EndDate;
            StartDate = model.StartDate;
            IsUserDisaled = model.IsUserDisaled;
            IsLicenseDisaled = model.IsLicenseDisaled;
            IsLicenseValid = model.IsLicenseValid;
            IsTerminalIdNotExistOrCancel = model.IsTerminalIdNotExistOrCancel;
            Formula = model.Formula;
            ErrorIndex = model.ErrorIndex;
            SelectionLength = model.SelectionLength;
            ErrorLine = model.ErrorLine;
            IndexLineError = model.IndexLineError;
            InvalidKeyword = model.InvalidKeyword;
            MissingKeyword = model.MissingKeyword;
            FileName = model.FileName;
            IsRunScript = model.IsRunScript;
            IsIncorrectStructure = model.IsIncorrectStructure;
        }

        /// <summary>
        /// A non-empty ErrorCode is looked up with ErrorParam as its parameters; otherwise Message
        /// itself is the lookup key, with no parameters.
        /// </summary>
        public string GetMessage()
        {
            if (!String.IsNullOrEmpty(ErrorCode))
            {
                return ServiceProvider.GetService<ILanguageService>().GetMessage(ErrorCode, ErrorParam);
            }
            return ServiceProvider.GetService<ILanguageService>().GetMessage(Message);
        }

        /// <summary>
        /// Creates a new UIService on each call and passes this exception on; the form comes from
        /// the service provider.
        /// </summary>
        public void ShowFormValidate()
        {
            var service = new UIService();
            service.ShowFormValidate(this);
        }

        public bool IsForValidate()
        {
            return !string.IsNullOrEmpty(Formula);
        }
    }

}
