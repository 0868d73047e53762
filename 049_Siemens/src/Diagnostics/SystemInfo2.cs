/*
 * Builds an XML diagnostic report for an exception on a background thread and keeps it as a
 * string. StartCollect sets the status to Working and starts CollectExceptionData. That method
 * writes an Exception element with the exception's own XML, then a SystemInfo section: machine
 * values, installed software, processes, services, special directories, and one block per WMI
 * hardware class built through HardwareClass and HardwareInfo. Status and ProgressText are shared
 * between the caller and that thread. Abort sets Stop, which the worker checks between sections.
 * Text holds the finished report once Status reaches Done.
 */
using System;
using System.Management;
using System.Xml;
using System.Diagnostics;
using System.ServiceProcess;
using System.Reflection;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using Siemens.OptiClient;

namespace Siemens.Diagnostics
{
    /// <summary>
    /// One instance serves one collection at a time. The worker rebuilds m_sText from the start on
    /// each run, and the status and progress fields are shared with the calling thread.
    /// </summary>
    internal class SystemInfo2
    {
        #region HardwareClass-Class
        /// <summary>
        /// Holds every instance of one WMI class, queried once when the object is created, and
        /// renders them as one XML element.
        /// </summary>
        internal class HardwareClass
        {
            private ManagementClass m_ManagementClass;

            internal string m_sName = "";
            /// <summary>
            /// One entry per WMI instance, in the order GetInstances returned them; filled only by
            /// the constructor.
            /// </summary>
            internal List<HardwareInfo> m_listHardwareInfos = new List<HardwareInfo>();


            internal HardwareClass(string sName)
            {
                // A null or empty name throws before any WMI object is created.
                if (string.IsNullOrEmpty(sName))
                    throw new ArgumentException("Value not set", "topic");

                m_sName = sName;
                // The WMI class name is the lowercased name with a "win32_" prefix, so
                // "CDROMDrive" becomes "win32_cdromdrive".
                m_ManagementClass = new ManagementClass("win32_" + m_sName.ToLower());
                // The instances are queried here, so building the object is the slow step. A
                // failing query leaves the constructor as an exception, which GetHardwareClass
                // catches.
                GetHardwareInfos();
            }


            internal string Name
            {
                get { return m_sName; }
            }


            /// <summary>
            /// Wraps each instance in a HardwareInfo, which copies its properties at once.
            /// </summary>
            private void GetHardwareInfos()
            {
                foreach (ManagementObject wmiObject in m_ManagementClass.GetInstances())
                {
                    HardwareInfo hardwareInfo = new HardwareInfo(wmiObject);
                    m_listHardwareInfos.Add(hardwareInfo);
                }
            }


            internal string ToXml()
            {
                return ToXml("HardwareClass");
            }
            /// <summary>
            /// Writes the element into memory as ASCII bytes and decodes them as UTF-8. ASCII bytes
            /// are valid UTF-8, so the text comes back unchanged. No XML declaration is written, so
            /// the result can be inserted raw into a larger document.
            /// </summary>
            internal string ToXml(string rootName)
            {
                string sXml;
                try
                {
                    MemoryStream   memoryStream = new MemoryStream(10000);
                    // Output is indented with four spaces per level. The 10000-byte capacity is
                    // only a starting size, and the stream grows as needed.
                    XmlTextWriter  xmlWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.ASCII);
                    xmlWriter.Formatting = Formatting.Indented;
                    xmlWriter.Indentation = 4;
                    xmlWriter.IndentChar = ' ';
                
                    xmlWriter.WriteStartElement(rootName);
                    xmlWriter.WriteAttributeString("name", Name);

                    // Each instance's XML was already escaped when HardwareInfo wrote it, and
                    // inserting it raw keeps it from being escaped twice.
                    foreach (HardwareInfo hardwareInfo in m_listHardwareInfos)
                        xmlWriter.WriteRaw(hardwareInfo.ToXml());

                    xmlWriter.WriteEndElement();
                    xmlWriter.Close();
                    Byte[] abyteXml = memoryStream.ToArray();
                    string sXml1 = Encoding.UTF8.GetString(abyteXml);
                    sXml = sXml1;
                }
                catch (Exception ex)
                {
                    // On any failure the caller still gets one element named by rootName, holding
                    // the exception message as text, so the surrounding report goes on.
                    sXml = "<" + rootName + "> Exception in .ToXml(): " + ex.Message + "</" + rootName + ">";
                }
                return sXml;
            }


        }
        #endregion

        #region HardwareInfo-Class
        /// <summary>
        /// Snapshot of one WMI instance as name/value strings, taken when the object is created.
        /// </summary>
        internal class HardwareInfo
        {
            private ManagementObject m_ManagementObject;

            /// <summary>
            /// Keys are WMI property names. Properties whose value is null are absent rather than
            /// stored as empty strings.
            /// </summary>
            internal Dictionary<string, string> properties = new Dictionary<string, string>();


            internal HardwareInfo(ManagementObject managementObject)
            {
                m_ManagementObject = managementObject;
                GetPropertiesFromWmi();
            }


            /// <summary>
            /// Falls back from the Name property to Caption, then to an empty string, so an
            /// instance without either still produces an empty Name element.
            /// </summary>
            internal string Name
            {
                get
                {
                    if (properties.ContainsKey("Name"))
                        return properties["Name"];
                    if (properties.ContainsKey("Caption"))
                        return properties["Caption"];
                    return "";
                }
            }


            /// <summary>
            /// Values are converted with ToString, so a property holding an array is stored as its
            /// type name rather than its elements.
            /// </summary>
            private void GetPropertiesFromWmi()
            {
                foreach (PropertyData data in this.m_ManagementObject.Properties)
                    if (data.Value != null)
                        properties.Add(data.Name, data.Value.ToString());
            }


            internal string ToXml()
            {
                return ToXml("HardwareInfo");
            }
            /// <summary>
            /// Same ASCII-to-UTF-8 path as HardwareClass.ToXml, so HardwareClass can insert the
            /// result raw.
            /// </summary>
            internal string ToXml(string rootName)
            {
                string sXml;
                try
                {
                    MemoryStream memoryStream = new MemoryStream(10000);
                    XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.ASCII);
                    xmlWriter.Formatting = Formatting.Indented;
                    xmlWriter.Indentation = 4;
                    xmlWriter.IndentChar = ' ';

                    xmlWriter.WriteStartElement(rootName);
                    // Name comes first. When it was taken from Caption, Caption is written again
                    // below under its own name, since only the key "Name" is skipped.
                    xmlWriter.WriteElementString("Name", Name);

                    List<string> propertyNames = new List<string>();
                    propertyNames.AddRange(properties.Keys);
                    // Sorted with the default string comparer, so the element order does not
                    // depend on the order WMI lists the properties.
                    propertyNames.Sort();
                    foreach (string property in propertyNames)
                        if (property != "Name")
                            xmlWriter.WriteElementString(property, properties[property]);

                    xmlWriter.WriteEndElement();
                    xmlWriter.Close();
                    Byte[] abyteXml = memoryStream.ToArray();
                    string sXml1 = Encoding.UTF8.GetString(abyteXml);
                    sXml = sXml1;
                }
                catch (Exception ex)
                {
                    sXml = "<" + rootName + "> Exception in .ToXml(): " + ex.Message + "</" + rootName + ">";
                }
                return sXml;
            }


        }
        #endregion

        #region Members

        private string m_sProgressText = "";
        public event EventHandler ProgressTextChanged;

        /// <summary>
        /// Empty until StartCollect sets Working. Abort sets Stop. When the worker ends, it turns
        /// Stop into Aborted and any other state into Done.
        /// </summary>
        public enum Statuses
        {
            /// <summary>
            /// Starts as initial value
            /// </summary>
            Empty,
            /// <summary>
            /// Collect SystemInfos
            /// </summary>
            Working,
            /// <summary>
            /// Stop collecting SystemInfos
            /// </summary>
            Stop,
            /// <summary>
            /// The User has aborted while SystemInfos collecting
            /// </summary>
            Aborted,
            /// <summary>
            /// SystemInfos Collected 
            /// </summary>
            Done
        }
        /// <summary>
        /// Written by the calling thread (StartCollect, Abort) and by the worker thread.
        /// </summary>
        private Statuses m_eStatus = Statuses.Empty;
        public Statuses Status
        {
            get { return m_eStatus; }
        }

        public string ProgressText
        {
            get { return m_sProgressText; }
            internal set { 
                // The event fires only on a real change, and it runs on whichever thread sets the
                // value. During collection that is the worker thread, so handlers that touch
                // Windows Forms controls have to marshal to the UI thread.
                if (m_sProgressText != value )
                {
                    m_sProgressText = value;
                    if (ProgressTextChanged != null)
                        ProgressTextChanged(this, EventArgs.Empty);
                }
            }
        }
        private string m_sText = "";
        public string Text
        {
            get { return m_sText; }
        }

        #endregion


        /// <summary>
        /// Only requests a stop. The worker notices it at its next check between sections and then
        /// reports Aborted.
        /// </summary>
        public void Abort()
        {
            m_eStatus = Statuses.Stop;
        }
        /// <summary>
        /// Working is set before the thread starts, so a caller polling Status right after this
        /// call sees Working.
        /// </summary>
        public void StartCollect(ExceptionInfo exceptionInfo)
        {
            m_eStatus = Statuses.Working;
            Thread trd = new Thread(new ParameterizedThreadStart(CollectExceptionData));
            // A background thread does not keep the process alive, so exiting the application ends
            // an unfinished collection.
            trd.IsBackground = true;
            trd.Name = "CollectExceptionData";
            // The apartment state must be set before Start; the thread runs in a single-threaded
            // apartment.
            trd.SetApartmentState(ApartmentState.STA);
            trd.Start(exceptionInfo);
        }
        // this Thread works synchronous and takes pretty much time
        private void CollectExceptionData(Object o)
        {
            ExceptionInfo exceptionInfo = o as ExceptionInfo;
            // A missing or wrong-typed argument ends the run as Aborted without touching Text.
            if (exceptionInfo == null)
            {
                m_eStatus = Statuses.Aborted;
                return;
            }
            CollectExceptionData(exceptionInfo);
            // A Stop seen here means the run returned early, so it is reported as Aborted;
            // otherwise the run is Done.
            m_eStatus = (m_eStatus == Statuses.Stop)? Statuses.Aborted: Statuses.Done;
        }
        private void CollectExceptionData(ExceptionInfo exceptionInfo)
        {
            string sRootElement = "Exception";
            // The version is read from the file of the assembly that contains this code.
            string sVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
            string sAttribute =
                " product = '" + exceptionInfo.ProductName +
                "' GetExecutingAssembly.FileVersion = '" + sVersion +
                "' machine = '" + SystemInfo.MachineName +
                "' time = '" + exceptionInfo.CreationTime.ToString() +
                "'";
            // Text is rebuilt from scratch each run. After an early stop it keeps only this
            // opening element and the exception XML, because the SystemInfo part is appended only
            // at the end.
            m_sText = "<" + sRootElement + sAttribute + ">";


            ProgressText = "Collecting Exception Infos...";
            // Write ExceptionInfo-ExceptionHierarchy
            string sxml = exceptionInfo.ToXml();
            // An empty result from the exception leaves only the opening element before the
            // SystemInfo part.
            if (!string.IsNullOrEmpty(sxml))
                m_sText += sxml;

            // Write globale SystemInfo
            ProgressText = "Collecting System Infos, this may take a few seconds...";
            // The SystemInfo section goes to its own buffer, which is appended to Text only once
            // every section is complete.
            MemoryStream memoryStream = new MemoryStream(10000);
            XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.ASCII);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.Indentation = 4;
            xmlWriter.IndentChar = ' ';

            xmlWriter.WriteStartElement("SystemInfo");

            xmlWriter.WriteElementString("MachineName", Environment.MachineName);
            xmlWriter.WriteElementString("FrameworkVersion", SystemInfo.FrameworkVersion.ToString());
            xmlWriter.WriteElementString("OperatingSystem", SystemInfo.OperatingSystem.ToString());
            xmlWriter.WriteElementString("ProcessorCount", SystemInfo.ProcessorCount.ToString());
            xmlWriter.WriteElementString("SystemDirectory", SystemInfo.SystemDirectory);
            xmlWriter.WriteElementString("TickCount", SystemInfo.TickCount.ToString());
            xmlWriter.WriteElementString("WorkingSet", SystemInfo.WorkingSet.ToString());
            // Stop is checked after each section. Returning here leaves the buffer unused, and
            // Text gets neither its SystemInfo part nor its closing tag.
            if (m_eStatus == Statuses.Stop)
                return;

            ProgressText = "InstalledSoftware";
            xmlWriter.WriteStartElement("InstalledSoftware");
            foreach (string software in SystemInfo.InstalledSoftware)
                xmlWriter.WriteElementString("Software", software);
            xmlWriter.WriteEndElement();
            if (m_eStatus == Statuses.Stop)
                return;

            ProgressText = "Processes";
            xmlWriter.WriteStartElement("Processes");
            // Reading MainWindowTitle or Responding on a process that has already exited throws,
            // so those values are left empty for such a process.
            foreach (Process process in SystemInfo.Processes)
            {
                xmlWriter.WriteStartElement("Process");
                xmlWriter.WriteElementString("Name", process.ProcessName);
                xmlWriter.WriteElementString("Id", process.Id.ToString());
                string sMainWindowTitle = "";
                string sResponding = "";
                try
                {
                    sMainWindowTitle = process.MainWindowTitle;
                    sResponding = process.Responding.ToString();
                }
                catch (InvalidOperationException)
                {
                }
                xmlWriter.WriteElementString("MainWindowTitle", sMainWindowTitle);
                xmlWriter.WriteElementString("Responding", sResponding);
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
            if (m_eStatus == Statuses.Stop)
                return;

            ProgressText = "Services";
            xmlWriter.WriteStartElement("Services");
            foreach (ServiceController service in SystemInfo.Services)
            {
                xmlWriter.WriteStartElement("Service");
                xmlWriter.WriteElementString("ServiceName", service.ServiceName);
                xmlWriter.WriteElementString("DisplayName", service.DisplayName);
                xmlWriter.WriteElementString("Status", service.Status.ToString());
                xmlWriter.WriteElementString("ServiceType", service.ServiceType.ToString());
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
            if (m_eStatus == Statuses.Stop)
                return;

            ProgressText = "SpecialDirectories";
            xmlWriter.WriteStartElement("SpecialDirectories");
            {
                Dictionary<string, string> specialDirectories = new Dictionary<string, string>();

                // The property's result replaces the dictionary created above.
                specialDirectories = SystemInfo.SpecialDirectories;
                foreach (string name in specialDirectories.Keys)
                {
                    xmlWriter.WriteStartElement("SpecialDirectory");
                    xmlWriter.WriteElementString("Name", name);
                    xmlWriter.WriteElementString("Location", specialDirectories[name]);
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
                if (m_eStatus == Statuses.Stop)
                    return;


                // Write all hardware-Infos from WMI
                {
                    // Every WMI query runs inside this call before anything is written. A Stop
                    // during the queries is therefore seen only after all of them, and the
                    // per-class progress texts below appear only after the queries have ended.
                    HardwareClass[] hardwareClasses = GetHardwareClasses();

                    xmlWriter.WriteStartElement("Hardware");
                    foreach (HardwareClass hardwareClass in hardwareClasses)
                    {
                        ProgressText = "Hardware." + hardwareClass.Name;
                        xmlWriter.WriteRaw(hardwareClass.ToXml());
                        if (m_eStatus == Statuses.Stop)
                        {
                            // Closes the Hardware element before leaving. The writer is not
                            // closed, and its content never reaches Text.
                            xmlWriter.WriteEndElement();
                            return;
                        }
                    }
                    xmlWriter.WriteEndElement();
                
                    // Closing flushes the writer, so ToArray below sees every byte.
                    xmlWriter.Close();

                    // since m_sText is a utf8-string the inserting cannot handle the encoding heterogeneity
                    // therefore we decode the Ascii-bytes into an utf8-string an insert this string.
                    Byte[] abyteXml = memoryStream.ToArray();
                    m_sText += System.Text.Encoding.UTF8.GetString(abyteXml);

                    // The root element is closed only on a complete run.
                    m_sText += "</" + sRootElement + ">";
                }
            }
        }
        /// <summary>
        /// Builds one HardwareClass per name in the fixed list, each querying WMI, and returns
        /// those that could be created. Names that fail are traced and left out, so the array can
        /// be shorter than the list.
        /// </summary>
        internal HardwareClass[] GetHardwareClasses()
        {
            List<string> listHardwareClassNames = new List<string>();
            listHardwareClassNames.Add("Fan");
            listHardwareClassNames.Add("HeatPipe");
            listHardwareClassNames.Add("Refrigeration");
            listHardwareClassNames.Add("TemperatureProbe");
            listHardwareClassNames.Add("Keyboard");
            listHardwareClassNames.Add("PointingDevice");
            listHardwareClassNames.Add("AutochkSetting");
            listHardwareClassNames.Add("CDROMDrive");
            listHardwareClassNames.Add("DiskDrive");
            listHardwareClassNames.Add("FloppyDrive");
            listHardwareClassNames.Add("PhysicalMedia");
            listHardwareClassNames.Add("Share");
            listHardwareClassNames.Add("TapeDrive");
            listHardwareClassNames.Add("1394Controller");
            listHardwareClassNames.Add("1394ControllerDevice");
            listHardwareClassNames.Add("AllocatedResource");
            listHardwareClassNames.Add("AssociatedProcessorMemory");
            listHardwareClassNames.Add("BaseBoard");
            listHardwareClassNames.Add("BIOS");
            listHardwareClassNames.Add("Bus");
            listHardwareClassNames.Add("CacheMemory");
            listHardwareClassNames.Add("ControllerHasHub");
            listHardwareClassNames.Add("DeviceBus");
            listHardwareClassNames.Add("DeviceMemoryAddress");
            listHardwareClassNames.Add("DeviceSettings");
            listHardwareClassNames.Add("DMAChannel");
            listHardwareClassNames.Add("FloppyController");
            listHardwareClassNames.Add("IDEController");
            listHardwareClassNames.Add("IDEControllerDevice");
            listHardwareClassNames.Add("InfraredDevice");
            listHardwareClassNames.Add("IRQResource");
            listHardwareClassNames.Add("MemoryArray");
            listHardwareClassNames.Add("MemoryArrayLocation");
            listHardwareClassNames.Add("MemoryDevice");
            listHardwareClassNames.Add("MemoryDeviceArray");
            listHardwareClassNames.Add("MemoryDeviceLocation");
            listHardwareClassNames.Add("MotherboardDevice");
            listHardwareClassNames.Add("OnBoardDevice");
            listHardwareClassNames.Add("ParallelPort");
            listHardwareClassNames.Add("PCMCIAController");
            listHardwareClassNames.Add("PhysicalMemory");
            listHardwareClassNames.Add("PhysicalMemoryArray");
            listHardwareClassNames.Add("PhysicalMemoryLocation");
            listHardwareClassNames.Add("PNPAllocatedResource");
            listHardwareClassNames.Add("PNPDevice");
            listHardwareClassNames.Add("PNPEntity");
            listHardwareClassNames.Add("PortConnector");
            listHardwareClassNames.Add("PortResource");
            listHardwareClassNames.Add("Processor");
            listHardwareClassNames.Add("SCSIController");
            listHardwareClassNames.Add("SCSIControllerDevice");
            listHardwareClassNames.Add("SerialPort");
            listHardwareClassNames.Add("SerialPortConfiguration");
            listHardwareClassNames.Add("SerialPortSetting");
            listHardwareClassNames.Add("SMBIOSMemory");
            listHardwareClassNames.Add("SoundDevice");
            listHardwareClassNames.Add("SystemBIOS");
            listHardwareClassNames.Add("SystemDriverPNPEntity");
            listHardwareClassNames.Add("SystemEnclosure");
            listHardwareClassNames.Add("SystemMemoryResource");
            listHardwareClassNames.Add("SystemSlot");
            listHardwareClassNames.Add("USBController");
            listHardwareClassNames.Add("USBControllerDevice");
            listHardwareClassNames.Add("USBHub");
            listHardwareClassNames.Add("NetworkAdapter");
            listHardwareClassNames.Add("NetworkAdapterConfiguration");
            listHardwareClassNames.Add("NetworkAdapterSetting");
            listHardwareClassNames.Add("AssociatedBattery");
            listHardwareClassNames.Add("Battery");
            listHardwareClassNames.Add("CurrentProbe");
            listHardwareClassNames.Add("PortableBattery");
            listHardwareClassNames.Add("PowerManagementEvent");
            listHardwareClassNames.Add("UninterruptiblePowerSupply");
            listHardwareClassNames.Add("VoltageProbe");
            listHardwareClassNames.Add("DriverForDevice");
            listHardwareClassNames.Add("Printer");
            listHardwareClassNames.Add("PrinterConfiguration");
            listHardwareClassNames.Add("PrinterController");
            listHardwareClassNames.Add("PrinterDriver");
            listHardwareClassNames.Add("PrinterDriverDll");
            listHardwareClassNames.Add("PrinterSetting");
            listHardwareClassNames.Add("PrintJob");
            listHardwareClassNames.Add("TCPIPPrinterPort");
            listHardwareClassNames.Add("POTSModem");
            listHardwareClassNames.Add("POTSModemToSerialPort");
            listHardwareClassNames.Add("DesktopMonitor");
            listHardwareClassNames.Add("DisplayConfiguration");
            listHardwareClassNames.Add("DisplayControllerConfiguration");
            listHardwareClassNames.Add("VideoConfiguration");
            listHardwareClassNames.Add("VideoController");
            listHardwareClassNames.Add("VideoSettings");
            // Sorted with the default string comparer, so the hardware blocks appear in name order
            // in the report.
            listHardwareClassNames.Sort();

            List<HardwareClass> listHardwareClass = new List<HardwareClass>();
            foreach (string sName in listHardwareClassNames)
            {
                HardwareClass um = this.GetHardwareClass(sName);
                // A null here means the constructor threw; that name was already traced inside
                // GetHardwareClass.
                if (um != null)
                    listHardwareClass.Add(um);
                else
                    Trace.WriteLine("GetHardwareClasses(): couldn't create HardwareInfo for '" + sName + "'", "ERROR", true);
            }
            return listHardwareClass.ToArray();
        }
        /// <summary>
        /// Returns null instead of throwing when the name is empty or the WMI query fails, after
        /// tracing the message.
        /// </summary>
        internal HardwareClass GetHardwareClass(string className)
        {
            HardwareClass um = null;
            try
            {
                um = new HardwareClass(className);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GetHardwareClass(): couldn't create HardwareInfo for '" + className + "':" + ex.Message, "ERROR", true);
            }
            return um;
        }
    }
}
