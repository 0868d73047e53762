// Stand-in for the HFA engine "evrovik" (no PBX on this machine): one TCP connection to the
// engine. Messages are HTTP messages with an XML body, as the client (051 EvrovikClient) speaks:
// requests "POST / HTTP/1.1" from the client, responses "HTTP/1.1 200 OK" from the engine, both
// carrying "<Name><ParamList>p</ParamList>...<Result>r</Result></Name>". A reply to a command has
// the command's name; any other message from the engine is an event.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Xml;

namespace Evrovik
{
    /// <summary>
    /// One message: its name, parameters and result.
    /// </summary>
    public class Message
    {
        public string Name;
        public List<string> Params = new List<string>();
        public string Result = "";
        public string Xml = "";

        public Message(string sName, params object[] arrParams)
        {
            Name = sName;
            foreach (object o in arrParams)
            {
                Params.Add(Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public string Param(int i)
        {
            return i < Params.Count ? Params[i] : "";
        }

        public int IntParam(int i)
        {
            int iValue;
            int.TryParse(Param(i), out iValue);
            return iValue;
        }

        /// <summary>
        /// XML text; characters beyond ASCII are written as character references, so the
        /// message length in bytes is its length in characters.
        /// </summary>
        public string ToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(Name);
            doc.AppendChild(root);
            foreach (string sParam in Params)
            {
                XmlElement param = doc.CreateElement("ParamList");
                param.AppendChild(doc.CreateTextNode(sParam));
                root.AppendChild(param);
            }
            XmlElement result = doc.CreateElement("Result");
            result.AppendChild(doc.CreateTextNode(Result));
            root.AppendChild(result);
            StringBuilder sb = new StringBuilder();
            foreach (char c in doc.OuterXml)
            {
                if (c > 127)
                {
                    sb.Append("&#" + ((int)c).ToString() + ";");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        public static Message FromXml(string sXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(sXml);
            Message message = new Message(doc.DocumentElement.Name);
            message.Xml = sXml;
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Name == "ParamList")
                {
                    message.Params.Add(node.InnerText);
                }
                else if (node.Name == "Result")
                {
                    message.Result = node.InnerText;
                }
            }
            return message;
        }
    }

    /// <summary>
    /// Reads and writes the HTTP framed messages of one socket.
    /// </summary>
    public class Channel
    {
        private Socket m_socket;
        private StringBuilder m_sbReceived = new StringBuilder();
        private byte[] m_arrBuffer = new byte[4096];
        private object m_lockSend = new object();

        public Channel(Socket socket)
        {
            m_socket = socket;
        }

        /// <summary>
        /// Next message; null when the peer closed the connection.
        /// </summary>
        public Message Receive()
        {
            while (true)
            {
                string sText = m_sbReceived.ToString();
                int iHeaderEnd = sText.IndexOf("\r\n\r\n");
                if (iHeaderEnd >= 0)
                {
                    int iLength = 0;
                    foreach (string sLine in sText.Substring(0, iHeaderEnd).Split(new string[] { "\r\n" }, StringSplitOptions.None))
                    {
                        if (sLine.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        {
                            iLength = int.Parse(sLine.Substring(15).Trim());
                        }
                    }
                    int iStart = iHeaderEnd + 4;
                    byte[] arrBody = Encoding.UTF8.GetBytes(sText.Substring(iStart));
                    if (arrBody.Length >= iLength)
                    {
                        string sBody = Encoding.UTF8.GetString(arrBody, 0, iLength);
                        m_sbReceived.Remove(0, iStart + sBody.Length);
                        return Message.FromXml(sBody);
                    }
                }
                int iRead;
                try
                {
                    iRead = m_socket.Receive(m_arrBuffer);
                }
                catch (SocketException)
                {
                    iRead = 0;
                }
                catch (ObjectDisposedException)
                {
                    iRead = 0;
                }
                if (iRead <= 0)
                {
                    return null;
                }
                m_sbReceived.Append(Encoding.UTF8.GetString(m_arrBuffer, 0, iRead));
            }
        }

        /// <summary>
        /// Sends the message as a response (engine side) or as a request (client side).
        /// </summary>
        public bool Send(Message message, bool bRequest)
        {
            string sBody = message.ToXml();
            string sHead = bRequest ? "POST / HTTP/1.1\r\nHost: 127.0.0.1\r\n" : "HTTP/1.1 200 OK\r\n";
            string sText = sHead + "Content-Type: text/plain; charset=UTF-8\r\nContent-Length: " + Encoding.UTF8.GetByteCount(sBody) + "\r\n\r\n" + sBody;
            try
            {
                lock (m_lockSend)
                {
                    m_socket.Send(Encoding.UTF8.GetBytes(sText));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Close()
        {
            try
            {
                m_socket.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
