// Stand-in for Windows' WMI behind System.Management, which Mono leaves unimplemented:
// only what cyvoTor.cs calls, answering from this machine's own Linux files in /sys and /proc.
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string cMessage) : base(cMessage)
        {
        }
    }

    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public class PropertyDataCollection
    {
        private Hashtable oValues;

        internal PropertyDataCollection(Hashtable oProps)
        {
            oValues = oProps;
        }

        public PropertyData this[string cName]
        {
            // An unknown name gives a null Value here; System.Management throws
            // ManagementException.
            get { return new PropertyData { Value = oValues[cName] }; }
        }
    }

    public class ManagementObject : IDisposable
    {
        private string cPath;
        private Hashtable oProps = new Hashtable(StringComparer.OrdinalIgnoreCase);

        /// <summary>only win32_logicaldisk.deviceid="C:", the root file system</summary>
        public ManagementObject(string cObjectPath)
        {
            cPath = cObjectPath;
        }

        internal ManagementObject()
        {
        }

        public void Get()
        {
            if (!"win32_logicaldisk.deviceid=\"C:\"".Equals(cPath, StringComparison.OrdinalIgnoreCase))
                throw new ManagementException("Not found");
            foreach (string cLine in File.ReadAllLines("/proc/self/mountinfo"))
            {
                string[] aField = cLine.Split(' ');
                if (aField[4] == "/")
                {
                    string[] aDevice = aField[2].Split(':');
                    // Win32_LogicalDisk gives the volume's own serial; here the root mount's
                    // device numbers are packed instead, major in the high 16 bits: 8:2 gives
                    // 00080002.
                    oProps["VolumeSerialNumber"] = ((uint.Parse(aDevice[0]) << 16) | uint.Parse(aDevice[1])).ToString("X8");
                }
            }
        }

        public object this[string cName]
        {
            get { return oProps[cName]; }
            internal set { oProps[cName] = value; }
        }

        public PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(oProps); }
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        internal ArrayList aObjects = new ArrayList();

        public IEnumerator GetEnumerator()
        {
            return aObjects.GetEnumerator();
        }
    }

    public class ManagementClass
    {
        private string cClass;

        public ManagementClass(string cClassName)
        {
            cClass = cClassName;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int readlink(string cPath, byte[] aBuf, int nSize);

        private static string ReadSys(string cFile)
        {
            try
            {
                string cText = File.ReadAllText(cFile).Trim();
                return cText.Length > 0 ? cText : null;
            }
            catch
            {
                return null;
            }
        }

        public ManagementObjectCollection GetInstances()
        {
            ManagementObjectCollection oResult = new ManagementObjectCollection();
            switch (cClass.ToLowerInvariant())
            {
                case "win32_networkadapterconfiguration":
                    foreach (string cDir in Sorted("/sys/class/net"))
                    {
                        if (Path.GetFileName(cDir) == "lo") continue;
                        ManagementObject oNet = new ManagementObject();
                        oNet["MacAddress"] = (ReadSys(cDir + "/address") ?? "").ToUpperInvariant();
                        // Here IPEnabled means the link is up, not that TCP/IP is bound as in WMI.
                        oNet["IPEnabled"] = ReadSys(cDir + "/operstate") == "up";
                        oResult.aObjects.Add(oNet);
                    }
                    break;
                case "win32_processor":
                    foreach (string cBlock in File.ReadAllText("/proc/cpuinfo").Split(new string[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        Hashtable oInfo = new Hashtable();
                        foreach (string cLine in cBlock.Split('\n'))
                        {
                            int nColon = cLine.IndexOf(':');
                            if (nColon > 0) oInfo[cLine.Substring(0, nColon).Trim()] = cLine.Substring(nColon + 1).Trim();
                        }
                        if (!oInfo.ContainsKey("processor")) continue;
                        ManagementObject oCpu = new ManagementObject();
                        // WMI reads ProcessorId from CPUID; here it joins the vendor's first four
                        // letters, family, model and stepping, or the four ARM CPU fields.
                        if (oInfo.ContainsKey("vendor_id"))
                            oCpu["ProcessorId"] = BitConverter.ToString(Encoding.ASCII.GetBytes(((string)oInfo["vendor_id"] + "    ").Substring(0, 4))).Replace("-", "")
                                + int.Parse((string)oInfo["cpu family"]).ToString("X2") + int.Parse((string)oInfo["model"]).ToString("X2")
                                + int.Parse((string)oInfo["stepping"]).ToString("X4");
                        else
                            oCpu["ProcessorId"] = Convert.ToInt32((string)oInfo["CPU implementer"], 16).ToString("X4") + Convert.ToInt32((string)oInfo["CPU variant"], 16).ToString("X4")
                                + Convert.ToInt32((string)oInfo["CPU part"], 16).ToString("X4") + Convert.ToInt32((string)oInfo["CPU revision"], 16).ToString("X4");
                        oResult.aObjects.Add(oCpu);
                    }
                    break;
                case "win32_diskdrive":
                case "win32_physicalmedia":
                    foreach (string cDir in Sorted("/sys/block"))
                    {
                        string cName = Path.GetFileName(cDir);
                        if (cName.StartsWith("loop") || cName.StartsWith("ram") || cName.StartsWith("zram")) continue;
                        byte[] aLink = new byte[1024];
                        string cLink = Encoding.ASCII.GetString(aLink, 0, Math.Max(0, readlink(cDir, aLink, aLink.Length)));
                        ManagementObject oDisk = new ManagementObject();
                        oDisk["Model"] = ReadSys(cDir + "/device/model") ?? cName;
                        oDisk["InterfaceType"] = cLink.Contains("/usb") ? "USB" : cLink.Contains("/ata") ? "IDE" : "SCSI";
                        oDisk["SerialNumber"] = ReadSys(cDir + "/serial") ?? ReadSys(cDir + "/device/serial");
                        // WMI gives \\.\PHYSICALDRIVEn for DeviceID and Tag; here it gives the
                        // device path, with one object set for both disk classes.
                        oDisk["DeviceID"] = oDisk["Tag"] = "/dev/" + cName;
                        oResult.aObjects.Add(oDisk);
                    }
                    break;
                default:
                    throw new ManagementException("Invalid class");
            }
            return oResult;
        }

        private static string[] Sorted(string cPath)
        {
            string[] aDirs = Directory.GetDirectories(cPath);
            Array.Sort(aDirs, StringComparer.Ordinal);
            return aDirs;
        }
    }

    public class ManagementObjectSearcher
    {
        private string cQuery;

        /// <summary>only "SELECT * FROM class"</summary>
        public ManagementObjectSearcher(string cQueryText)
        {
            cQuery = cQueryText;
        }

        public ManagementObjectCollection Get()
        {
            int nFrom = cQuery.ToUpperInvariant().IndexOf(" FROM ");
            // Everything after FROM is taken as the class, so a WHERE clause throws instead of
            // filtering as in WMI.
            return new ManagementClass(cQuery.Substring(nFrom + 6).Trim()).GetInstances();
        }
    }
}
