/*
 * Sends report email over SMTP. Publish validates the SMTP settings, hands this publisher to each
 * data source, then builds a MailMessage from the stored subject, body and notification list.
 * Keyed entries in Items override the sender, subject, body and priority, and supply attachment
 * paths. The first notification address becomes the To recipient and the rest go to CC.
 * Attachments are disposed after sending whether or not the send succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Text;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Reports;

namespace Zalvitec.ixleVan.Reports.Publishers
{
    [Serializable]
    public partial class EmailPublisher : IPublisher
    {
        public const string CURRENT_VERSION = "1";

        public const string MAIL_FROM = "MailFrom";
        public const string MAIL_TO = "MailTo";
        public const string MAIL_CC = "MailCc";
        public const string PRIORITY = "Priority";
        public const string SUBJECT = "Subject";
        public const string BODY = "Body";
        public const string ATTACHMENT = "Attachment";
        public const string EXPORTER = "Exporter";

        
        /// <summary>
        /// Free-form per-send settings keyed by the constants above. Assigning null is ignored, so
        /// the dictionary is never null.
        /// </summary>
        private Dictionary<string, object> _items = new Dictionary<string, object>(); 
        public Dictionary<string, object> Items
        {
            get { return _items; }
            set { if (value != null) _items = value; }
        }

        private readonly EmailList _notificationList = new EmailList();

        private List<IReportDataSource> _dataSources;

        public List<IReportDataSource> DataSources
        {
            // Created lazily on first read, so the getter never returns null.
            get { return _dataSources ?? (_dataSources = new List<IReportDataSource>()); }
            set { if (value != null) 
                    {
                        DataSources.Clear();
                        DataSources.AddRange(value);
                    }
            }
        }

        public ReportResponse PrePublish()
        {
            return ReportResponse.Success;
        }
        public ReportResponse PostPublish()
        {
            return ReportResponse.Success;
        }

        public ReportResponse Publish(ConfigOptionsEmailDTO emailDTO)
        {
            // PrePublish as written returns Success, so this early exit is not taken. A successful
            // Publish returns whatever PostPublish reports.
            if (PrePublish() == ReportResponse.Failed) return ReportResponse.Failed;

            if (emailDTO == null) return ReportResponse.Failed;

            int port = emailDTO.Port;
            // A negative port fails the send; zero is passed on to SmtpClient.
            if (port < 0) {
                return ReportResponse.Failed;}
            string smtpServer = emailDTO.SMTPServer;
            if (string.IsNullOrEmpty(smtpServer)) {
                return ReportResponse.Failed;}
            string mailFrom = emailDTO.FromEmail;
            if (string.IsNullOrEmpty(mailFrom)) {
                // An empty sender falls back to a fixed default address, which a MAIL_FROM entry
                // in Items still overrides.
                mailFrom = "report@reportserver.com";}

            MailMessage mailMessage = new MailMessage {IsBodyHtml = true};
            
            if (_dataSources != null)
            {
                foreach (IReportDataSource dataSource in _dataSources)
                {
                    // Data sources receive this publisher before Items is inspected below, so any
                    // sender, subject, body or priority entries they place in Items take effect
                    // for this message.
                    dataSource.SetData(this);
                }
            }
            
            mailMessage.BodyEncoding = Encoding.UTF8;
            mailMessage.From = new MailAddress(mailFrom);

            if (Items.ContainsKey(MAIL_FROM))
            {
                string from = (string)Items[MAIL_FROM];
                mailMessage.From = new MailAddress(from);
            }

            bool first = true;
            // Example: notifications a, b, c give To: a and CC: b, c. An empty list leaves the
            // message with no recipients.
            foreach (string email in _notificationList)
            {
                if (first)
                {
                    mailMessage.To.Add(new MailAddress(email));
                    first = false;
                }
                else
                {
                    mailMessage.CC.Add(new MailAddress(email));
                }
            }

            // File attachments named in Items are added only when there are no data sources. Each
            // path is opened as an Attachment.
            if (DataSources == null || DataSources.Count < 1)
            {
                foreach (string attachmentName in Attachments)
                {
                    Attachment attach = GetAttachment(attachmentName);
                    if (attach != null)
                    {
                        if (mailMessage.Attachments != null)
                            mailMessage.Attachments.Add(attach);
                    }
                }
            }
            mailMessage.Subject = Subject;
            
            if (Items.ContainsKey(SUBJECT))
            {
                string emailSubject = (string)Items[SUBJECT];
                mailMessage.Subject = emailSubject;
            }
            
            
            // Two newlines are appended to the stored body; an Items BODY value replaces the whole
            // body without them. If Body was never set, the body is just the two newlines.
            mailMessage.Body = Body + "\n\n";
            
            if (Items.ContainsKey(BODY))
            {
                string emailBody = (string)Items[BODY];
                mailMessage.Body = emailBody;
            }

            
            mailMessage.Priority = MailPriority.Normal;
            
            if (Items.ContainsKey(PRIORITY))
            {
                // The Items value must be a MailPriority, otherwise the cast throws.
                MailPriority priority = (MailPriority)Items[PRIORITY];
                mailMessage.Priority = priority;
            }
            


            SmtpClient smtpClient = new SmtpClient(smtpServer, port);
            try
            {
                smtpClient.Send(mailMessage);
                Logger.Get().WriteDebug(String.Format("Sent report email. From: {0} To: {1}", mailMessage.From, mailMessage.To));
            }
            finally
            {
                // Runs even when Send throws, so attachment file handles are released; the
                // exception still reaches the caller.
                if (mailMessage.Attachments != null)
                    foreach (Attachment attachment in mailMessage.Attachments)
                    {
                        attachment.Dispose();
                    }
            }

            return PostPublish();
        }

        public List<string> Attachments
        {
            get
            {
                // Collects every Items value whose key starts with ATTACHMENT. Those values must
                // be strings, or Cast throws when the list is filled.
                List<string> attachments = new List<string>();
                var att = _items.Keys.Where(item => item.StartsWith(ATTACHMENT)).Select(item => _items[item]);
                if (att.Count() > 0)
                {
                    attachments.AddRange(att.Cast<string>());
                }
                return attachments;
            }
            set
            {
                if (value != null)
                {
                    foreach (string att in value)
                    {
                        // The first attachment is stored under the bare key, and later ones get
                        // the current entry count appended. Example: with Items holding only
                        // MailFrom, adding two paths yields the keys Attachment and Attachment2.
                        // New paths are added to existing ones and never replace them.
                        _items.Add(_items.ContainsKey(ATTACHMENT) ? ATTACHMENT + _items.Count : ATTACHMENT, att);
                    }
                }
            }
        }

      
        public EmailList NotificationList
        {
            get { return _notificationList; }
            // Copies the entries into the readonly list rather than replacing the list object.
            set { if (value != null) { _notificationList.Clear(); _notificationList.AddRange(value); } }
        }

        
        private string _version;

        
        public EmailPublisher()
        {
            _version = CURRENT_VERSION;
        }

        
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        
        private string _subject;

        
        private string _body;

        public string Subject
        {
            get { return _subject; }
            set
            {
                // Null or empty values are ignored and the previous subject is kept; Body behaves
                // the same way.
                if (!string.IsNullOrEmpty(value))
                {
                    _subject = value;
                }
            }
        }

        public string Body
        {
            get { return _body; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _body = value;
                }
            }
        }

        private static Attachment GetAttachment(string location)
        {
            return new Attachment(location);
        }
    }
}
