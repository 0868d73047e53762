/*
 * Provides two tracing wrappers over an external diagnostics trace, each sending its category with
 * every line. Trace prefixes each line with a bracketed module and method name and checks the
 * shared Active flag before writing. It formats through GetFormattedString, so a bad format string
 * produces a diagnostic line instead of an exception. TraceHelper marks method entry with (E) and
 * exit with (L), but writes without checking Active and formats with string.Format directly.
 */
using System;

namespace Siemens.OptiClient.VideoViewer
{
    #region class Trace inner Helper Class

    /// <summary>
    /// Category and module are fixed at construction; the module fills the prefix of every line.
    /// </summary>
    internal sealed class Trace
    {
        private string _category = "";
        private string _module = "";

        public Trace(string category, string module)
        {
            _category = category;
            _module = module;
        }

        public bool IsActive
        {
            get { return Siemens.Diagnostics.Trace.Active; }
        }

        /// <summary>
        /// An empty method name makes GetPrefix leave out the method part.
        /// </summary>
        public void WriteLine(string message)
        {
            if (Siemens.Diagnostics.Trace.Active)
                Siemens.Diagnostics.Trace.WriteLine(GetPrefix("") + message, _category);
        }

        public void WriteLine(string method, string message)
        {
            if (Siemens.Diagnostics.Trace.Active)
                Siemens.Diagnostics.Trace.WriteLine(GetPrefix(method) + message, _category);
        }

        public void WriteLine(string method, string formatString, params object[] args)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine(GetPrefix(method) + GetFormattedString(formatString, args), _category);
            }
        }

        /// <summary>
        /// A null value writes nothing at all, unlike Enter and Leave with a null object, which
        /// still write the bare marker.
        /// </summary>
        public void WriteLine(string method, object value)
        {
            if (value != null)
                if (Siemens.Diagnostics.Trace.Active)
                    Siemens.Diagnostics.Trace.WriteLine(GetPrefix(method) + value.ToString(), _category);
        }

        public void WriteLine(object value)
        {
            if (value != null)
                if (Siemens.Diagnostics.Trace.Active)
                    Siemens.Diagnostics.Trace.WriteLine(GetPrefix("") + value.ToString(), _category);
        }

        /// <summary>
        /// Entry lines put (E) after the prefix: module Player and method Start give
        /// '[Player.Start]  (E)'.
        /// </summary>
        public void Enter(string methodName)
        {
            WriteLine(methodName, "(E)");
        }

        public void Enter(string methodName, string message)
        {
            WriteLine(methodName, "(E) - " + message);
        }

        public void Enter(string methodName, object value)
        {
            if (value != null)
                WriteLine(methodName, "(E) - " + value.ToString());
            else
                WriteLine(methodName, "(E)");
        }

        /// <summary>
        /// Checks Active itself and formats through GetFormattedString, so a failing format still
        /// produces a line.
        /// </summary>
        public void Enter(string methodName, string formatString, params object[] args)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine(GetPrefix(methodName) + "(E) - " + GetFormattedString(formatString, args), _category);
            }
        }

        /// <summary>
        /// The Leave overloads mirror Enter with the (L) marker.
        /// </summary>
        public void Leave(string methodName)
        {
            WriteLine(methodName, "(L)");
        }

        public void Leave(string methodName, string message)
        {
            WriteLine(methodName, "(L) - " + message);
        }

        public void Leave(string methodName, object value)
        {
            if (value != null)
                WriteLine(methodName, "(L) - " + value.ToString());
            else
                WriteLine(methodName, "(L)");
        }

        public void Leave(string methodName, string formatString, params object[] args)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine(GetPrefix(methodName) + "(L) - " + GetFormattedString(formatString, args), _category);
            }
        }

        /// <summary>
        /// Returns an empty string for a null or empty format, and the format unchanged when args
        /// is null.
        /// </summary>
        private string GetFormattedString(string formatString, params object[] args)
        {
            if (string.IsNullOrEmpty(formatString)) return "";
            if (args == null) return formatString;

            // Null arguments are replaced in place with the text NULL; if the caller passed an
            // array instead of separate arguments, that array is changed.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == null)
                    args[i] = "NULL";
            }

            // string.Format throws when placeholders do not match the arguments; the catch turns
            // that into a line listing the format, each argument by index and the exception
            // message.
            try
            {
                return string.Format(formatString, args);
            }
            catch (Exception exception)
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(" args = [");
                for (int i = 0; i < args.Length; i++)
                {
                    stringBuilder.Append(" ");
                    stringBuilder.Append(i.ToString());
                    stringBuilder.Append(": ");
                    if (args[i] == null)
                        stringBuilder.Append("NULL");
                    else
                        stringBuilder.Append(args[i].ToString());
                    stringBuilder.Append(" ");
                }
                stringBuilder.Append("]");

                formatString = "TraceException: formatString = '" + formatString + "' " + stringBuilder.ToString() + " - exception.Message = '" + exception.Message + "'";
                // Only with a debugger attached is the exception also passed to
                // Failure.DoException; in every case the diagnostic text is returned as the
                // message.
                if (System.Diagnostics.Debugger.IsAttached)
                    Siemens.Diagnostics.Failure.DoException(exception, "Trace.GetFormattedString()");
            }

            return formatString;
        }

        /// <summary>
        /// Builds '[module.method]  ' with two trailing spaces, or an empty string when both parts
        /// are empty. The builder already holds '[' so the dot is added whenever a method is
        /// present: an empty module and method Run give '[.Run]  '.
        /// </summary>
        private string GetPrefix(string methodName)
        {
            bool modulePresent = !string.IsNullOrEmpty(_module);
            bool methodPresent = !string.IsNullOrEmpty(methodName);

            if (!modulePresent && !methodPresent)
                return "";

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("[");
            if (modulePresent)
                stringBuilder.Append(_module);
            if (methodPresent)
            {
                if (stringBuilder.Length > 0)
                    stringBuilder.Append(".");
                stringBuilder.Append(methodName);
            }

            stringBuilder.Append("]  ");
            return stringBuilder.ToString();
        }
    }

    #endregion class Trace inner Helper Class

    #region class TraceHelper

    /// <summary>
    /// Each instance writes every line under the category given to the constructor, which replaces
    /// the field's initial value.
    /// </summary>
    internal class TraceHelper
    {
        #region private Members

        private readonly string _sCategory = "TRHLP";

        #endregion private Members

        #region ctor

        public TraceHelper(string sCategory)
        {
            _sCategory = sCategory;
        }

        #endregion ctor

        #region public members

        public bool Active
        {
            get { return Siemens.Diagnostics.Trace.Active; }
        }

        /// <summary>
        /// TraceWriteEnter
        /// </summary>
        public void TWE(string sMessage)
        {
            // Writes even when tracing is inactive; callers can check Active first to avoid
            // building the message.
            Siemens.Diagnostics.Trace.WriteLine(sMessage + " (E)", _sCategory);
        }

        /// <summary>
        /// TraceWriteEnter
        /// </summary>
        public void TWE(string sMessage, object objValue)
        {
            // A null value falls back to the plain entry line.
            if (objValue != null)
                TWE(sMessage, objValue.ToString());
            else
                TWE(sMessage);
        }

        /// <summary>
        /// TraceWriteEnter
        /// </summary>
        public void TWE(string sMessage, string sAdditionalText)
        {
            // Empty extra text also gives the plain line: 'Load' with '' writes 'Load (E)', and
            // with 'x' writes 'Load (E) - x'.
            if (string.IsNullOrEmpty(sAdditionalText))
                TWE(sMessage);
            else
                Siemens.Diagnostics.Trace.WriteLine(sMessage + " (E) - " + sAdditionalText, _sCategory);
        }

        public void TWE(string sMessage, string format, params object[] args)
        {
            // string.Format throws here on a null format or mismatched placeholders, because
            // nothing like Trace.GetFormattedString guards it.
            TWE(sMessage, string.Format(format, args));
        }

        /// <summary>
        /// The exit-line overloads mirror TWE with the (L) marker.
        /// </summary>
        public void TWL(string sMessage)
        {
            Siemens.Diagnostics.Trace.WriteLine(sMessage + " (L)", _sCategory);
        }

        public void TWL(string sMessage, object objValue)
        {
            if (objValue != null)
                TWL(sMessage, objValue.ToString());
            else
                TWL(sMessage);
        }

        public void TWL(string sMessage, string sAdditionalText)
        {
            if (string.IsNullOrEmpty(sAdditionalText))
                TWL(sMessage);
            else
                Siemens.Diagnostics.Trace.WriteLine(sMessage + " (L) - " + sAdditionalText, _sCategory);
        }

        public void TWL(string sMessage, string format, params object[] args)
        {
            TWL(sMessage, string.Format(format, args));
        }

        /// <summary>
        /// Formats with string.Format, then writes the result with no marker.
        /// </summary>
        public void TW(string format, params object[] args)
        {
            TW(string.Format(format, args));
        }

        public void TW(string sMessage)
        {
            Siemens.Diagnostics.Trace.WriteLine(sMessage, _sCategory);
        }

        #endregion public members
    }

    #endregion class TraceHelper
}
