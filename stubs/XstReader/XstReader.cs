// Stand-in for the NuGet package XstReader (Outlook .pst/.ost store reader), which the registry here
// does not serve. It holds only the members that CSRegFreeComServer's MIVENOREmail calls. It opens the
// file and checks that it is an Outlook store (the "!BDN" signature); reading the store's folders and
// messages needs the real package, so RootFolder then throws NotSupportedException, which the caller
// returns as an error result.
using System;
using System.Collections.Generic;
using System.IO;

namespace XstReader
{
    public enum XstMessageBodyFormat
    {
        PlainText,
        Html,
        Rtf,
    }

    public class XstFile
    {
        private readonly string _fileName;

        public XstFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("File not found", fileName);
            _fileName = fileName;
        }

        public XstFolder RootFolder
        {
            get
            {
                var signature = new byte[4];
                using (var stream = File.OpenRead(_fileName))
                {
                    if (stream.Read(signature, 0, 4) != 4 ||
                        signature[0] != (byte)'!' || signature[1] != (byte)'B' ||
                        signature[2] != (byte)'D' || signature[3] != (byte)'N')
                        throw new InvalidDataException($"{_fileName} is not an Outlook .pst/.ost file");
                }
                throw new NotSupportedException("Reading Outlook .pst/.ost stores needs the XstReader package, which is not available here (XstReader stand-in)");
            }
        }
    }

    public class XstFolder
    {
        public string DisplayName { get; set; }
        public IEnumerable<XstFolder> Folders { get; set; } = new List<XstFolder>();
        public IEnumerable<XstMessage> Messages { get; set; } = new List<XstMessage>();
    }

    public class XstMessage
    {
        public XstFolder Parent { get; set; }
        public string Subject { get; set; }
        public XstRecipientSet Recipients { get; set; } = new XstRecipientSet();
        public XstMessageBody Body { get; set; }
        public DateTime? SubmittedTime { get; set; }
        public IEnumerable<XstAttachment> Attachments { get; set; } = new List<XstAttachment>();
    }

    public class XstRecipientSet
    {
        public XstRecipient SentRepresenting { get; set; }
        public IEnumerable<XstRecipient> To { get; set; } = new List<XstRecipient>();
        public IEnumerable<XstRecipient> Cc { get; set; } = new List<XstRecipient>();
    }

    public class XstRecipient
    {
        public string Address { get; set; }
    }

    public class XstMessageBody
    {
        public XstMessageBodyFormat Format { get; set; }
        public string Text { get; set; }
    }

    public class XstAttachment
    {
        public string FileName { get; set; }
    }
}
