using System;
using System.Globalization;
using System.Text;

namespace HTTP
{
    /// <summary>
    /// Builds the HTTP requests sent to the evrovik engine and parses the HTTP messages it sends
    /// back (replies and events alike), one complete message at a time.
    /// </summary>
    public class Http
    {
        /// <summary>
        /// Result of checking the received text for one complete HTTP message.
        /// </summary>
        public enum enumHttpComplete
        {
            incomplete,
            complete,
            wrongHttp
        }

        private const string HEADER_END = "\r\n\r\n";

        private string m_sHost = "";
        private int m_iPort = 0;
        private string m_sContentType = "text/plain";

        private string m_sHTTPContent = "";
        private int m_iCompleteHTTPSize = 0;
        private int m_iStatusCode = 0;

        /// <summary>
        /// Parser for received messages.
        /// </summary>
        public Http()
        {
        }

        /// <summary>
        /// Builder for requests to the engine at host and port.
        /// </summary>
        public Http(string sHost, int iPort)
        {
            m_sHost = sHost;
            m_iPort = iPort;
        }

        /// <summary>
        /// Content type written into the request header.
        /// </summary>
        public string ContentType
        {
            get { return m_sContentType; }
            set { m_sContentType = value; }
        }

        /// <summary>
        /// Content of the last complete message.
        /// </summary>
        public string HTTPContent
        {
            get { return m_sHTTPContent; }
        }

        /// <summary>
        /// Length of the last complete message, header and content.
        /// </summary>
        public int CompleteHTTPSize
        {
            get { return m_iCompleteHTTPSize; }
        }

        /// <summary>
        /// Wraps the XML text into a POST request; the length counts the bytes the text is sent as.
        /// </summary>
        public string MakeHTTPRequest(string sContent)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("POST / HTTP/1.1\r\n");
            sb.Append("Host: " + m_sHost + ":" + m_iPort.ToString() + "\r\n");
            sb.Append("Content-Type: " + m_sContentType + "\r\n");
            sb.Append("Content-Length: " + Encoding.UTF8.GetByteCount(sContent).ToString() + "\r\n");
            sb.Append("\r\n");
            sb.Append(sContent);
            return sb.ToString();
        }

        /// <summary>
        /// Checks whether the text starts with one complete HTTP response; a complete one sets
        /// HTTPContent and CompleteHTTPSize.
        /// </summary>
        public enumHttpComplete IsHTTPResponseComplete(string sText)
        {
            if (sText == null || sText.Length == 0)
            {
                return enumHttpComplete.incomplete;
            }

            // Every message is a response and starts with its status line.
            if (!(sText.Length < 5 ? "HTTP/".StartsWith(sText) : sText.StartsWith("HTTP/")))
            {
                return enumHttpComplete.wrongHttp;
            }

            int iHeaderEnd = sText.IndexOf(HEADER_END);
            if (iHeaderEnd < 0)
            {
                return enumHttpComplete.incomplete;
            }

            string[] arrLines = sText.Substring(0, iHeaderEnd).Split(new string[] { "\r\n" }, StringSplitOptions.None);
            string[] arrStatus = arrLines[0].Split(' ');
            if (arrStatus.Length < 2 || !int.TryParse(arrStatus[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out m_iStatusCode))
            {
                return enumHttpComplete.wrongHttp;
            }

            int iContentLength = 0;
            for (int i = 1; i < arrLines.Length; i++)
            {
                int iColon = arrLines[i].IndexOf(':');
                if (iColon > 0 && string.Compare(arrLines[i].Substring(0, iColon).Trim(), "Content-Length", true, CultureInfo.InvariantCulture) == 0)
                {
                    if (!int.TryParse(arrLines[i].Substring(iColon + 1).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out iContentLength) || iContentLength < 0)
                    {
                        return enumHttpComplete.wrongHttp;
                    }
                }
            }

            int iContentStart = iHeaderEnd + HEADER_END.Length;
            if (sText.Length < iContentStart + iContentLength)
            {
                return enumHttpComplete.incomplete;
            }

            m_sHTTPContent = sText.Substring(iContentStart, iContentLength);
            m_iCompleteHTTPSize = iContentStart + iContentLength;
            return enumHttpComplete.complete;
        }

        /// <summary>
        /// True when the last complete response carries an error status (not 2xx).
        /// </summary>
        public bool IsResponseError()
        {
            return m_iStatusCode < 200 || m_iStatusCode > 299;
        }
    }
}
