using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Xml;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Management;

#if !UNMANAGED_VERSION
using System.Text.RegularExpressions;
#endif

#pragma warning disable 1591
namespace Siemens.Diagnostics
{
    class ExceptionInfoBase
    {
        Exception m_exception;

        public ExceptionInfoBase(Exception ex)
        {
            Exception = ex;
        }

        public virtual Exception Exception
        {
            get { return m_exception; }
            protected set { m_exception = value; }
        }

        public string Message
        {
            get { return (m_exception != null)? m_exception.Message : ""; }
        }

        public string AssemblyName
        {
            get { return GetAssemblyName(); }
        }

        public string MethodName
        {
            get { return GetMethodName(m_exception); }
        }

        public string ClasseName
        {
            get { return GetClassName(m_exception); }
        }

        public string FileName
        {
            get { return GetFileName(m_exception); }
        }

        public int FileColumnNumber
        {
            get { return GetFileColumnNumber(m_exception); }
        }

        public int FileLineNumber
        {
            get { return GetFileLineNumber(m_exception); }
        }

        public int ILOffset
        {
            get { return GetILOffset(m_exception); }
        }

        public int NativeOffset
        {
            get { return GetNativeOffset(m_exception); }
        }

        public string StackTrace
        {
            get { return GetStackTrace(m_exception); }
        }

        public static string GetAssemblyName()
        {
            string assemblyName = "";

            try
            {
                assemblyName = System.Reflection.AssemblyName.GetAssemblyName(Application.ExecutablePath).ToString();
                assemblyName = assemblyName.Substring(0, assemblyName.IndexOf(",", assemblyName.IndexOf(",") + 1));
            }
            catch
            {
                assemblyName = "";
            }

            return assemblyName;
        }

        public static System.Diagnostics.StackFrame GetFirstStackFrame(Exception ex)
        {
            if (ex == null)
                return null;

            try
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(ex, true);

                if (st != null)
                    return st.GetFrame(0);
            }
            catch
            {
            }

            return null;
        }

        public static string GetMethodName(Exception ex)
        {
            if (ex == null)
                return "";

            string sMethodName = "";

            try
            {
                System.Diagnostics.StackFrame sf = GetFirstStackFrame(ex);

                if (sf == null)
                    return GetMethodNameFromStack(ex.StackTrace);

                MethodBase mb = sf.GetMethod();

                if (mb == null)
                    return "";

                sMethodName = mb.Name + "(";

                ParameterInfo[] pi = mb.GetParameters();

                string sParamList = "";

                foreach (ParameterInfo p in pi)
                {
                    sParamList += ", " + p.ParameterType.Name + " " + p.Name;
                }

                if (sParamList.Length > 2)
                {
                    sMethodName += sParamList.Substring(2);
                }

                sMethodName += ")";
            }
            catch
            {
                sMethodName = "";
            }

            return sMethodName;
        }

        public static string GetClassName(Exception ex)
        {
            if (ex == null)
                return "";

            string sClassName = "";

            try
            {
                System.Diagnostics.StackFrame sf = GetFirstStackFrame(ex);

                if (sf != null)
                {
                    MethodBase mb = sf.GetMethod();
                    sClassName = mb.DeclaringType.ToString();
                }
                else
                    sClassName = GetClassNameFromStack(ex.StackTrace);

            }
            catch
            {
                sClassName = "";
            }

            return sClassName;
        }

        public static string GetFileName(Exception ex)
        {
            if (ex == null)
                return "";

            string sFileName = "";

            try
            {
                System.Diagnostics.StackFrame sf = GetFirstStackFrame(ex);

                if (sf != null)
                    sFileName = sf.GetFileName();
                else
                    sFileName = GetFileNameFromStack(ex.StackTrace);

                if (!string.IsNullOrEmpty(sFileName))
                {
                    sFileName = sFileName.Substring(sFileName.LastIndexOf("\\") + 1);

                    return sFileName;
                }
            }
            catch
            {
            }

            return "";
        }

        public static int GetFileColumnNumber(Exception ex)
        {
            if (ex == null)
                return -1;

            int columnNumber = 0;

            try
            {
                System.Diagnostics.StackFrame sf = GetFirstStackFrame(ex);

                if (sf != null)
                    columnNumber = sf.GetFileColumnNumber();
            }
            catch
            {
                columnNumber = 0;
            }

            return columnNumber;
        }

        public static int GetFileLineNumber(Exception ex)
        {
            if (ex == null)
                return -1;

            int lineNumber = 0;

            try
            {
                System.Diagnostics.StackFrame sf = GetFirstStackFrame(ex);

                if (sf != null)
                {
                    lineNumber = sf.GetFileLineNumber();
                }
                else
                {
                    string sLineNumber = GetLineNumberFromStack(ex.StackTrace);

                    if (!string.IsNullOrEmpty(sLineNumber))
                        lineNumber = Convert.ToInt32(sLineNumber);
                }
            }
            catch
            {
                lineNumber = 0;
            }

            return lineNumber;
        }

        public static int GetILOffset(Exception ex)
        {
            if (ex == null)
                return -1;

            int ilOffset = 0;

            try
            {
                System.Diagnostics.StackFrame sf = GetFirstStackFrame(ex);

                if (sf != null)
                    ilOffset = sf.GetILOffset();
            }
            catch
            {
                ilOffset = -1;
            }

            return ilOffset;
        }

        public static int GetNativeOffset(Exception ex)
        {
            if (ex == null)
                return -1;

            int nativeOffset = 0;

            try
            {
                System.Diagnostics.StackFrame sf = GetFirstStackFrame(ex);

                if (sf != null)
                    nativeOffset = sf.GetNativeOffset();
            }
            catch
            {
                nativeOffset = -1;
            }

            return nativeOffset;
        }

        public static string GetStackTrace(Exception ex)
        {
            string sStackTrace = "";

            try
            {
                if (ex != null && ex.StackTrace != null)
                    sStackTrace = ex.StackTrace;
            }
            catch
            {
                sStackTrace = "";
            }

            return sStackTrace;
        }
 

#if !UNMANAGED_VERSION
        static string GetClassNameFromStack(string stackTrace)
        {
            if (string.IsNullOrEmpty(stackTrace))
                return "";

            string sClassName = "";

            try
            {
                Regex re = new Regex(@" at ([_a-zA-Z0-9\.]+\({1})");

                Match m = re.Match(stackTrace);

                if (m != null)
                {
                    sClassName = m.Value.Replace(" at ", "");

                    sClassName = sClassName.Substring(0, sClassName.LastIndexOf(".")).Trim();
                }
            }
            catch
            {
            }

            return sClassName;
        }
 
        static string GetMethodNameFromStack(string stackTrace)
        {
            if (string.IsNullOrEmpty(stackTrace))
                return "";

            string sMethodName = "";

            try
            {
                Regex re = new Regex(@"\.[_a-zA-Z0-9\, ]+\({1}[_a-zA-Z0-9\, ]+\)");

                Match m = re.Match(stackTrace);

                if (m != null)
                {
                    sMethodName = m.Value.Replace(".", "").Trim();
                }
            }
            catch
            {
            }

            return sMethodName;
        }

        static string GetFileNameFromStack(string stackTrace)
        {
            if (string.IsNullOrEmpty(stackTrace))
                return "";

            string sFileName = "";

            try
            {
                Regex re = new Regex(@"(\\{1}[_a-zA-Z0-9\.]+\:)");

                Match m = re.Match(stackTrace);

                if (m != null)
                {
                    sFileName = m.Value.Trim().Replace(@"\", "").Replace(":", "");
                }
            }
            catch
            {
            }

            return sFileName;
        }

        static string GetLineNumberFromStack(string stackTrace)
        {
            if (string.IsNullOrEmpty(stackTrace))
                return "";

            string sLineNumber = "";

            try
            {
                Regex re = new Regex(@"(\:{1}line [0-9]+)");

                Match m = re.Match(stackTrace);

                if (m != null)
                {
                    sLineNumber = m.Value.Replace(":line", "").Trim();
                }
            }
            catch
            {
            }

            return sLineNumber;
        }
#endif

        public virtual string ToXml()
        {
            return ToXml("Exception");
        }

        public virtual string ToXml(string rootName)
        {
            try
            {
                MemoryStream ms = new MemoryStream(10000);

                XmlTextWriter xw = new XmlTextWriter(ms, Encoding.ASCII);
                xw.Formatting = Formatting.Indented;
                xw.Indentation = 4;
                xw.IndentChar = ' ';

                xw.WriteStartElement(rootName);

                xw.WriteElementString("Message", Message);
                xw.WriteElementString("Class", ClasseName);
                xw.WriteElementString("Method", MethodName);

                int iLineNumber = FileLineNumber;
                if (iLineNumber >= 0)
                    xw.WriteElementString("Line", iLineNumber.ToString());

                int iColumnNumber = FileColumnNumber;
                if (iColumnNumber >= 0)
                    xw.WriteElementString("Column", iColumnNumber.ToString());

                string sAssembly = AssemblyName;

                if (!string.IsNullOrEmpty(sAssembly))
                    xw.WriteElementString("AssemblyName", sAssembly);

                string sFile = FileName;

                if (!string.IsNullOrEmpty(sFile))
                    xw.WriteElementString("FIleName", sFile);

                xw.WriteElementString("ILOffset", ILOffset.ToString());
                xw.WriteElementString("NativeOffset", NativeOffset.ToString());
                xw.WriteElementString("StackTrace", StackTrace);

                xw.WriteEndElement(); //rootName

                xw.Close();

                byte[] ba = ms.ToArray();

                string sXml = System.Text.Encoding.UTF8.GetString(ba);
                return sXml;
            }
            catch (Exception sex)
            {
                return "<" + rootName + "> Exception in .ToXml(): " + sex.Message + "</" + rootName + ">";
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(Message);

            sb.AppendLine();

            sb.Append("at: ");
            sb.Append(ClasseName);
            sb.Append(".");
            sb.Append(MethodName);

            int iLineNumber = FileLineNumber;
            if (iLineNumber >= 0)
            {
                sb.Append(": line ");
                sb.Append(iLineNumber.ToString());
            }

            int iColumnNumber = FileColumnNumber;
            if (iColumnNumber >= 0)
            {
                sb.Append(" col ");
                sb.Append(iColumnNumber.ToString());
            }

            sb.AppendLine();

            string sAssembly = AssemblyName;

            if(!string.IsNullOrEmpty(sAssembly))
            {
                sb.Append("Assembly: ");
                sb.Append(sAssembly);
            }

            string sFile = FileName;


            if(!string.IsNullOrEmpty(sFile))
            {
                sb.Append(" <");
                sb.Append(sFile);
                sb.Append(">");
            }

            sb.AppendLine();
            sb.AppendLine();

            sb.Append("IL offset: ");
            sb.AppendLine(ILOffset.ToString());


            sb.Append("Native offset: ");
            sb.AppendLine(NativeOffset.ToString());

            sb.AppendLine();
            sb.AppendLine("Stack trace:");

            sb.AppendLine(StackTrace);

            return sb.ToString();

        }

    }

    class ExceptionInfo : ExceptionInfoBase
    {
        string m_sAdditionalInfo = "";

        string m_appDomainName = "";
        string m_assemblyName = "";

        Thread m_thread;
        int m_threadId;
        string m_threadUser = "";
        string m_threadName = "";

        string m_productName = "";
        string m_productVersion = "";
        string m_executablePath = "";
        string m_companyName = "";

        List<ExceptionInfoBase> m_listInnerExceptionInfos = new List<ExceptionInfoBase>();

        DateTime m_creationTime = DateTime.Now;

        public ExceptionInfo(Exception ex)
            : this(ex, "")
        {
        }

        public ExceptionInfo(Exception ex, string additionalInfo)
            : base(ex)
        {
            m_sAdditionalInfo = additionalInfo;

            m_thread = Thread.CurrentThread;
        }

        public string Title
        {
            get
            {
                StringBuilder sb = new StringBuilder();


                if (!string.IsNullOrEmpty(ProductName))
                {
                    sb.Append(ProductName);
                    sb.Append("__");
                }


                sb.Append(SystemInfo.MachineName);

                sb.Append("__");

                sb.Append(m_creationTime.ToString("yyyyMMdd'__'HHmmss"));

                return sb.ToString();
            }
        }

        public DateTime CreationTime
        {
            get { return m_creationTime; }
        }

        public override Exception Exception
        {
            get { return base.Exception; }
            protected set
            {
                base.Exception = value;

                m_appDomainName = AppDomain.CurrentDomain.FriendlyName;
                m_assemblyName = GetAssemblyName();

                m_threadId = Thread.CurrentThread.ManagedThreadId;
                m_threadUser = GetThreadUser();
                m_threadName = Thread.CurrentThread.Name;

                m_productName = Application.ProductName;

                Assembly assembly = Assembly.GetEntryAssembly();

                if (assembly != null)
                {
                    foreach (Attribute attribute in assembly.GetCustomAttributes(true))
                    {
                        if (attribute is AssemblyDescriptionAttribute)
                        {
                            m_productName = (attribute as AssemblyDescriptionAttribute).Description;
                            break;
                        }

                    }
                }

                m_executablePath = Application.ExecutablePath;
                m_companyName = Application.CompanyName;

                if(Exception != null)
                {
                    for(Exception innerEx = Exception.InnerException; innerEx != null; innerEx = innerEx.InnerException)
                    {
                        m_listInnerExceptionInfos.Add( new ExceptionInfoBase(innerEx));
                    }
                }
            }
        }

        public string AdditionalInfo
        {
            get
            {
                if (!string.IsNullOrEmpty(m_sAdditionalInfo))
                    return m_sAdditionalInfo;

                return "";
            }
        }

        public string AppDomainName
        {
            get { return m_appDomainName; }
        }

        public int ThreadId
        {
            get { return m_threadId; }
        }

        public string ThreadUser
        {
            get { return m_threadUser; }
        }

        public string ThreadName
        {
            get { return m_threadName; }
        }

        public string ProductName
        {
            get { return m_productName; }
        }

        public string ProductVersion
        {
            get { return m_productVersion; }
        }

        public string ExecutablePath
        {
            get { return m_executablePath; }
        }

        public string CompanyName
        {
            get { return m_companyName; }
        }

        public ExceptionInfoBase[] InnerExceptionInfos
        {
            get { return m_listInnerExceptionInfos.ToArray(); }
        }

        public static string GetThreadUser()
        {
            return Thread.CurrentPrincipal.Identity.Name; 
        }

        public override string ToXml()
        {
            try
            {
                MemoryStream ms = new MemoryStream(10000);

                XmlTextWriter xw = new XmlTextWriter(ms, Encoding.ASCII);
                xw.Formatting = Formatting.Indented;
                xw.Indentation = 4;
                xw.IndentChar = ' ';

                xw.WriteStartElement("ExceptionInfo");

                if (!string.IsNullOrEmpty(m_sAdditionalInfo))
                    xw.WriteElementString("AdditionalInfo", m_sAdditionalInfo);

                xw.WriteRaw(base.ToXml());

                xw.WriteStartElement("InnerExceptions");

                int iIndex = 1;
                foreach (ExceptionInfoBase ei in InnerExceptionInfos)
                {
                    xw.WriteRaw(ei.ToXml("InnerException" + iIndex.ToString()));
                    iIndex++;
                }

                xw.WriteEndElement(); // InnerExceptions

                xw.WriteElementString("Time", m_creationTime.ToString("G"));
                xw.WriteElementString("AppDomain", AppDomainName);
                xw.WriteElementString("ThreadId", ThreadId.ToString());
                xw.WriteElementString("ThreadUser", ThreadUser);
                xw.WriteElementString("Productname", ProductName);
                xw.WriteElementString("Productversion", ProductVersion);
                xw.WriteElementString("ExecutablePath", ExecutablePath);

                xw.WriteEndElement(); // ExceptionInfo

                xw.Close();

                byte[] ba = ms.ToArray();

                string sXml = System.Text.Encoding.UTF8.GetString(ba);
                return sXml;
            }
            catch (Exception ex)
            {
                return "<ExceptionInfo>Exception in .ToXml(): " + ex.Message + "</ExceptionInfo>" ;
            }

        }



        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            if(!string.IsNullOrEmpty(m_sAdditionalInfo))
            {
                sb.AppendLine(m_sAdditionalInfo);
                sb.AppendLine();
            }
            sb.AppendLine(base.ToString());

            sb.Append("AppDomain: ");
            sb.AppendLine(AppDomainName);

            sb.Append("ThreadId: ");
            sb.AppendLine(ThreadId.ToString());


            sb.Append("ThreadUser: ");
            sb.AppendLine(ThreadUser);


            sb.Append("Productname: ");
            sb.AppendLine(ProductName);

            sb.Append("Productversion: ");
            sb.AppendLine(ProductVersion);

            sb.Append("ExecutablePath: ");
            sb.AppendLine(ExecutablePath);

            return sb.ToString();

        }
    }
}
#pragma warning restore 1591
