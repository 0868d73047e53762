namespace Siemens.OptiClient.Base
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Builds a mailto-style string: recipients, then cc, bcc, subject and body as query
    /// parameters. The "mailto:" scheme itself is not added.
    /// </summary>
    public class Mail
    {
        public Mail(string to)
            : this(to, "", "")
        {

        }

        public Mail(string to, string subject)
            : this(to, subject, "")
        {

        }


        private List<string> _recipients = new List<string>();
        private List<string> _ccRecipients = new List<string>();
        private List<string> _bccRecipients = new List<string>();

        private string _subject = "";
        private string _body = "";

        /// <summary>
        /// Only spaces and Environment.NewLine are percent-encoded. Characters such as "&amp;", "?"
        /// or "#" in the subject or body are passed through as they are.
        /// </summary>
        private readonly string NEWLINE = "%0A";
        private readonly string SPACE = "%20";
        private readonly string SEPERATOR = ";";
        private readonly string AND = "&";


        /// <summary> 
        /// Initializes a new instance of the <see cref="Mail"/> class. 
        /// </summary> 
        public Mail(string to, string subject, string body)
        {
            // Null or empty "to" adds no recipient, so MailTo may then start directly with "?".
            AddRecipient(to);
            _subject = subject;
            _body = body;
        }

        /// <summary>
        /// Adds a recipient to the To: field (default).
        /// </summary>
        /// <param name="item">The recipient to add.</param>
        public void AddRecipient(string item)
        {
            if (!String.IsNullOrEmpty(item))
                _recipients.Add(item);
        }

        /// <summary>
        /// Adds a recipient to the Cc: field.
        /// </summary>
        /// <param name="item">The recipient to add.</param>
        public void AddCcRecipient(string item)
        {
            if (!String.IsNullOrEmpty(item))
                _ccRecipients.Add(item);
        }

        /// <summary>
        /// Adds a recipient to the Bcc: field.
        /// </summary>
        /// <param name="item">The recipient to add.</param>
        public void AddBccRecipient(string item)
        {
            if (!String.IsNullOrEmpty(item))
                _bccRecipients.Add(item);
        }

        /// <summary>
        /// Gets or sets the Subject field of the mail.
        /// </summary>
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        /// <summary>
        /// Gets or sets the body of the mail.
        /// </summary>
        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }

        /// <summary>
        /// Gets the generated mailto: string.
        /// </summary>
        public string MailTo
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Tracks whether "?" has already been written, so each later parameter starts with
                // "&" instead. For example, cc "a" plus subject "Hi there" gives
                // "?cc=a&subject=Hi%20there".
                bool first = false;

                // add recipients (required)
                for (int i = 0; i < _recipients.Count; i++)
                {
                    sb.Append(_recipients[i]);
                    // Separators go only between entries. For example, two recipients "a" and "b"
                    // give "a;%20b".
                    if (_recipients.Count > 1 && i < _recipients.Count - 1)
                        sb.Append(SEPERATOR + SPACE);
                }

                // add cc recipients (optional)
                if (_ccRecipients.Count > 0)
                {
                    sb.Append("?cc=");
                    first = true;

                    for (int i = 0; i < _ccRecipients.Count; i++)
                    {
                        sb.Append(_ccRecipients[i]);
                        if (_ccRecipients.Count > 1 && i < _ccRecipients.Count - 1)
                            sb.Append(SEPERATOR + SPACE);
                    }
                }

                // add bcc recipients (optional)
                if (_bccRecipients.Count > 0)
                {
                    if (!first)
                    {
                        sb.Append("?bcc=");
                        first = true;
                    }
                    else sb.Append(AND + "bcc=");


                    for (int i = 0; i < _bccRecipients.Count; i++)
                    {
                        sb.Append(_bccRecipients[i]);
                        if (_bccRecipients.Count > 1 && i < _bccRecipients.Count - 1)
                            sb.Append(SEPERATOR + SPACE);
                    }
                }

                // add subject if available (optional)
                if (!String.IsNullOrEmpty(_subject))
                {
                    if (!first)
                    {
                        sb.Append("?subject=");
                        first = true;
                    }
                    else sb.Append(AND + "subject=");

                    string temp = _subject.Replace(" ", SPACE);
                    sb.Append(temp);
                }

                // add body if available (optional)
                if (!String.IsNullOrEmpty(_body))
                {
                    if (!first)
                    {
                        sb.Append("?body=");
                        first = true;
                    }
                    else sb.Append(AND + "body=");

                    string temp = _body.Replace(" ", SPACE);
                    // Spaces are replaced first, so a newline becomes "%0A" and its neighbouring
                    // spaces become "%20".
                    temp = temp.Replace(System.Environment.NewLine, NEWLINE);

                    sb.Append(temp);
                }

                return sb.ToString();
            }
        }
    }
}
