/*
 * Builds trace lines and writes them through Module1.gsr. When a tracer object is given, each line
 * is prefixed with the tracer's short type name and, if available, its ToString text.
 */
namespace Elmerio.Sip
{
    using m5t;
    using System;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Windows;

    public class TraceHelper
    {
        /// <summary>
        /// With no tracer, format and args go to Module1.gsr unchanged.
        /// </summary>
        public static void Trace(object tracer, string format, params object[] args)
        {
            object[] objArray7;
            object[] objArray10;
            object[] objArray11;
            string str = null;
            string str2 = null;
            if (tracer == null)
            {
                Module1.gsr(format, args);
            }
            else
            {
                str = tracer.GetType().ToString();
                // Keeps the text after the last dot and drops a leading "Sip", so a type named
                // Elmerio.Sip.SipCall gives "Call".
                str = str.Substring((str.LastIndexOf('.') + 1));
                if (str.StartsWith("Sip"))
                {
                    str = str.Substring(3);
                }
                str2 = null;
                // If ToString throws, the failure is logged and the line falls back to the type
                // name alone.
                try
                {
                    str2 = tracer.ToString();
                }
                catch (Exception exception1)
                {
                    objArray7 = new object[] { exception1 };
                    Module1.gsr("error getting tracer information (ToString method): {0}", objArray7);
                    str2 = null;
                }
                if (!string.IsNullOrEmpty(str2))
                {
                    // Without args, format is not run through string.Format here, so braces in it
                    // are passed on as text.
                    if ((args == null) || (args.Length == 0))
                    {
                        objArray10 = new object[] { str, str2, format };
                        Module1.gsr("{0}, {1}: {2}", objArray10);
                    }
                    else
                    {
                        objArray11 = new object[] { str, str2, string.Format(format, args) };
                        Module1.gsr("{0}, {1}: {2}", objArray11);
                    }
                }
                else if ((args == null) || (args.Length == 0))
                {
                    object[] objArray8 = new object[] { str, format };
                    Module1.gsr("{0}: {1}", objArray8);
                }
                else
                {
                    object[] objArray9 = new object[] { str, string.Format(format, args) };
                    Module1.gsr("{0}: {1}", objArray9);
                }
            }
        }
    }
}
