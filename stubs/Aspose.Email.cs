// Stand-in for the Aspose.Email library, which needs a paid licence and is not served here.
// It holds only the members that the wizard calls. Outlook .msg files are written by the MsgKit
// package and read back by the MsgReader package; the licence always refuses.
using System;
using System.Collections.Generic;
using System.IO;

namespace Aspose.Email
{
    public class MailAddress
    {
        /// <summary>
        /// The second argument is ignored, so no address format is ever checked, unlike
        /// Aspose.Email, which checks it when the argument is false.
        /// </summary>
        public MailAddress(string address, bool ignoreSmtpCheck)
        {
            if (string.IsNullOrEmpty(address))
                throw new ArgumentException("The address is empty.", nameof(address));
            Address = address;
        }

        public string Address { get; }

        public override string ToString() => Address;
    }

    public class MailAddressCollection : List<MailAddress> { }

    public class Attachment
    {
        public Attachment(string path) => FilePath = path;

        internal string FilePath { get; }
    }

    public enum MailMessageSaveType
    {
        OutlookMessageFormatUnicode
    }

    public class MsgSaveOptions
    {
        public MsgSaveOptions(MailMessageSaveType saveType) { }

        public bool PreserveOriginalDates { get; set; }
    }

    public class MailMessage
    {
        public MailAddressCollection To { get; } = new MailAddressCollection();
        public MailAddressCollection CC { get; } = new MailAddressCollection();
        public MailAddressCollection Bcc { get; } = new MailAddressCollection();
        public MailAddress From { get; set; }
        public string Subject { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;
        public string HtmlBody { get; set; } = string.Empty;
        public string MessageId { get; set; } = string.Empty;
        public DateTime Date { get; set; } = DateTime.Now;
        public bool IsDraft { get; set; }
        public List<Attachment> Attachments { get; } = new List<Attachment>();

        /// <summary>Writes the message as an Outlook .msg file through MsgKit.</summary>
        public void Save(string path, MsgSaveOptions options)
        {
            string from = From?.Address ?? string.Empty;
            using (var email = new MsgKit.Email(new MsgKit.Sender(from, from), Subject, IsDraft))
            {
                foreach (MailAddress address in To)
                    email.Recipients.AddTo(address.Address, address.Address);
                foreach (MailAddress address in CC)
                    email.Recipients.AddCc(address.Address, address.Address);
                foreach (MailAddress address in Bcc)
                    email.Recipients.AddBcc(address.Address, address.Address);
                email.BodyText = Body;
                if (HtmlBody.Length > 0)
                    email.BodyHtml = HtmlBody;
                if (MessageId.Length > 0)
                    email.InternetMessageId = MessageId;
                email.SentOn = options.PreserveOriginalDates ? Date : DateTime.Now;
                foreach (Attachment attachment in Attachments)
                    email.Attachments.Add(attachment.FilePath);
                email.Save(path);
            }
        }

        /// <summary>Reads the recipients of an Outlook .msg file through MsgReader.</summary>
        public static MailMessage Load(string path)
        {
            // Only recipients with an address are copied; subject, body, sender and date keep
            // their defaults, unlike Aspose.Email, which loads the whole message.
            var message = new MailMessage();
            using (var stored = new MsgReader.Outlook.Storage.Message(path))
            {
                foreach (var recipient in stored.Recipients)
                {
                    if (string.IsNullOrEmpty(recipient.Email))
                        continue;
                    var address = new MailAddress(recipient.Email, true);
                    if (recipient.Type == MsgReader.Outlook.RecipientType.Cc)
                        message.CC.Add(address);
                    else if (recipient.Type == MsgReader.Outlook.RecipientType.Bcc)
                        message.Bcc.Add(address);
                    else
                        message.To.Add(address);
                }
            }
            return message;
        }
    }

    public class License
    {
        /// <summary>No licence can be checked here, so every licence is refused.</summary>
        public void SetLicense(Stream stream) => throw new InvalidOperationException("The licence is refused.");
    }
}

namespace Aspose.Email.Mapi
{
    public class MapiMessage
    {
        public string SenderEmailAddress { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;

        /// <summary>Reads the sender and the plain body of an Outlook .msg file through MsgReader.</summary>
        public static MapiMessage FromFile(string path)
        {
            using (var stored = new MsgReader.Outlook.Storage.Message(path))
            {
                return new MapiMessage
                {
                    SenderEmailAddress = stored.Sender?.Email ?? string.Empty,
                    Body = stored.BodyText ?? string.Empty
                };
            }
        }
    }
}

namespace Aspose.Email.PersonalInfo
{
    public class Contact
    {
        public string DisplayName { get; set; } = string.Empty;
        public List<MailAddress> EmailAddresses { get; } = new List<MailAddress>();
    }
}
