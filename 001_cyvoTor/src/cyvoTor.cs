/*
 * Gathers machine identifiers through WMI (volume serial, network adapter MAC addresses, processor
 * ids, disk models and serials) and holds the key check that gates the other classes.
 * GalsalorCheck rebuilds its stored keys from short arrays through GalsalorString, which shifts
 * each byte by a repeating offset table and decodes through the Windows-874 code page. The MAC and
 * processor getters swallow WMI errors and return fixed placeholder strings, while GetVolumeSerial
 * and GetHardDrive.SerialNo let exceptions through.
 */
using System;
using System.Text;

namespace welvaRen
{
    public class wr_GetHardwareInfo
    {

        /// <summary>
        /// Retrieve the VolumeSerial.
        /// </summary>
        /// <returns></returns>
        public string GetVolumeSerial()
        {
            // Defaults to drive C.
            return GetVolumeSerial("C");
        }


        /// <summary>
        /// Retrieve the VolumeSerial.
        /// </summary>
        /// <param name="strDriveLetter"></param>
        /// <returns></returns>
        public string GetVolumeSerial(string strDriveLetter)
        {
            if (strDriveLetter == "" || strDriveLetter == null)
                strDriveLetter = "C";

            // The WMI path appends ":" itself, so only a bare letter such as "D" is expected.
            System.Management.ManagementObject disk =
                new System.Management.ManagementObject
                    (
                    "win32_logicaldisk.deviceid=\"" + strDriveLetter + ":\"");


            disk.Get();
            // Convert.ToString returns "" when the property is null.
            return Convert.ToString(disk["VolumeSerialNumber"]);
        }

        /// <summary>
        /// Retrieve the Ethernet Adapter MACAddress (Win32).
        /// </summary>
        /// <returns></returns>
        public string GetMACAddress()
        {
            string MACAddress = string.Empty;

            try
            {
                System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_NetworkAdapterConfiguration");
                System.Management.ManagementObjectCollection moc = mc.GetInstances();

                foreach (System.Management.ManagementObject mo in moc)
                {
                    // Keeps the first IP-enabled adapter only; later adapters are still iterated
                    // and disposed.
                    if (MACAddress == string.Empty)
                    {
                        if ((bool)mo["IPEnabled"] == true) MACAddress = mo["MacAddress"].ToString();
                    }
                    mo.Dispose();
                }
                // Strips colons, e.g. "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E"; any WMI failure
                // gives twelve zeros instead.
                MACAddress = MACAddress.Replace(":", "");
            }
            catch
            {
                MACAddress = "000000000000";
            }
            return MACAddress;
        }


        /// <summary>
        /// MACAddress All , splited by ','
        /// </summary>
        /// <returns></returns>
        public string GetMACAddressAll()
        {
            string MACAddress = string.Empty;

            try
            {
                System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_NetworkAdapterConfiguration");
                System.Management.ManagementObjectCollection moc = mc.GetInstances();

                foreach (System.Management.ManagementObject mo in moc)
                {
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        // Joins the IP-enabled adapters with commas, e.g.
                        // "001A2B3C4D5E,0A0B0C0D0E0F" after colon removal; with none enabled the
                        // result is "".
                        if (MACAddress != string.Empty) MACAddress += ",";
                        MACAddress += mo["MacAddress"].ToString();
                    }
                }
                MACAddress = MACAddress.Replace(":", "");
            }
            catch
            {
                MACAddress = "000000000000";
            }
            return MACAddress;
        }

        /// <summary>
        /// Retrieve the CPU Id (Win32).
        /// </summary>
        /// <returns></returns>
        public string GetCPUId()
        {
            string cpuId = string.Empty;

            try
            {
                System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_Processor");
                System.Management.ManagementObjectCollection moc = mc.GetInstances();

                foreach (System.Management.ManagementObject mo in moc)
                {
                    // Only the first processor's ProcessorId is kept; a WMI failure or a null id
                    // yields the fixed placeholder.
                    if (cpuId == string.Empty)
                    {
                        cpuId = mo.Properties["ProcessorId"].Value.ToString();
                    }
                }
            }
            catch
            {
                cpuId = "ABCDEFGHIJKLMNOP";
            }
            return cpuId;
        }


        /// <summary>
        /// Retrieve the CPU Id (Win32) All string splited by ','
        /// </summary>
        /// <returns></returns>
        public string GetCPUIdAll()
        {
            string cpuId = string.Empty;

            try
            {
                System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_Processor");
                System.Management.ManagementObjectCollection moc = mc.GetInstances();

                foreach (System.Management.ManagementObject mo in moc)
                {

                    if (cpuId != string.Empty) cpuId += ",";
                    // One id per processor instance, comma-separated; any failure replaces the
                    // whole result with the placeholder.
                    cpuId += mo.Properties["ProcessorId"].Value.ToString();

                }
            }
            catch
            {
                cpuId = "ABCDEFGHIJKLMNOP";
            }
            return cpuId;
        }

        public wr_GetHardwareInfo()
        {
        }
    }




    /// <summary>
    /// Plain holder for one disk's model, interface type and serial, filled by
    /// GetHardDrive.SerialNo.
    /// </summary>
    public class HardDrive
    {
        private string model = null;
        private string type = null;
        private string serialNo = null;

        /// <summary>
        /// Model
        /// </summary>
        public string Model
        {
            get { return model; }
            set { model = value; }
        }
        /// <summary>
        /// Type of drive
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        /// <summary>
        /// Serial No of drive
        /// </summary>
        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }
    }


    /// <summary>
    /// Class For Get Detail HardDrive
    /// </summary>
    public class GetHardDrive
    {
        /// <summary>
        /// SerialNo
        /// </summary>
        /// <returns></returns>
        public string[] SerialNo()
        {
            System.Collections.ArrayList disks = new System.Collections.ArrayList();
            System.Collections.ArrayList aDeviceId = new System.Collections.ArrayList();

            // The first pass records each disk and its DeviceID at the same index in two parallel
            // lists. Serial stays "None" until the second pass finds a match.
            System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            foreach (System.Management.ManagementObject wmi_HD in searcher.Get())
            {
                HardDrive hd = new HardDrive();
                hd.Model = wmi_HD["Model"].ToString();
                hd.Type = wmi_HD["InterfaceType"].ToString();
                hd.SerialNo = "None";

                disks.Add(hd);
                aDeviceId.Add(wmi_HD["DeviceID"]);
            }

            searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
            int i = 0;
            foreach (System.Management.ManagementObject wmi_HD in searcher.Get())
            {
                // the media of a disk drive has the drive's DeviceID as its Tag; optical and tape media have no disk drive
                i = aDeviceId.IndexOf(wmi_HD["Tag"]);
                // ArrayList.IndexOf compares with Equals, so a Tag string equal to a recorded
                // DeviceID finds that disk; unmatched media are skipped.
                if (i < 0) continue;
                HardDrive hd = (HardDrive)disks[i];

                if (wmi_HD["SerialNumber"] == null)
                    hd.SerialNo = "None";
                else
                    hd.SerialNo = wmi_HD["SerialNumber"].ToString();
            }
            string[] disk = new string[disks.Count];
            i = 0;
            foreach (HardDrive hdd in disks)
            {
                // Each entry has the form "Model : x|Type : y|Serial No : z", with every value
                // trimmed.
                disk[i] = "Model : " + hdd.Model.Trim() + "|" +
                    "Type : " + hdd.Type.Trim() + "|" +
                    "Serial No : " + hdd.SerialNo.Trim();
                i++;
            }
            return disk;
        }
    }




    /// <summary>
    /// Converts text to and from short arrays by adding, then subtracting, cGalsalor[k] to each
    /// byte, with k cycling through the table. ShortArrayToByte does the same as ShortArrayToString
    /// but skips the final text decode.
    /// </summary>
    internal class GalsalorString
    {
        private short[] cGalsalor = new short[] { 0 };

        public short[] StringToShortArray(string cStr)
        {
            byte[] bByte = Encoding.GetEncoding("Windows-874").GetBytes(cStr);
            short[] nAry = new short[bByte.Length];

            int j = cGalsalor.Length;
            int k = 0;
            short m;

            for (int v = 0; v < bByte.Length; v++)
            {
                m = bByte[v];
                m += cGalsalor[k];

                nAry[v] = m;
                k++;

                // Wraps the offset index so that a table shorter than the input repeats.
                if (k >= j) { k = 0; }
            }

            return nAry;
        }


        public string ShortArrayToString(short[] bByte)
        {
            byte[] bAry = new byte[bByte.Length];

            int j = cGalsalor.Length;
            int k = 0;
            short m;


            for (int v = 0; v < bByte.Length; v++)
            {
                m = bByte[v];
                m -= cGalsalor[k];

                // Subtracting the same offset restores the original 0..255 value, so the cast
                // loses nothing for arrays made by StringToShortArray.
                bAry[v] = (byte)m;
                k++;

                if (k >= j) { k = 0; }

            }


            string cStr = Encoding.GetEncoding("Windows-874").GetString(bAry);
            return cStr;
        }


        public byte[] ShortArrayToByte(short[] bByte)
        {
            byte[] bAry = new byte[bByte.Length];

            int j = cGalsalor.Length;
            int k = 0;
            short m;


            for (int v = 0; v < bByte.Length; v++)
            {
                m = bByte[v];
                m -= cGalsalor[k];

                bAry[v] = (byte)m;
                k++;

                if (k >= j) { k = 0; }

            }

            return bAry;
        }


    }

    /// <summary>
    /// Decides whether a key string unlocks the wr_ classes by comparing it with two stored keys
    /// rebuilt through GalsalorString.
    /// </summary>
    internal class GalsalorCheck
    {
        private short[] naca1 = new short[] { 80, 76, 65, 67, 69, 72, 79, 76, 68, 69, 82, 49 };

        private short[] naca2 = new short[] { 80, 76, 65, 67, 69, 72, 79, 76, 68, 69, 82, 50 };

   

        public GalsalorCheck()
        {

        }


        public bool Check(string cKey)
        {
            bool lOk = false;
            string c1 = new GalsalorString().ShortArrayToString(naca1);
            // cKey must not be null, since Equals is called on it. The first key is accepted only
            // while the current year is inside the range checked below; the second key has no year
            // limit.
            if (cKey.Equals(c1))
            {
                lOk = true;
                if(System.DateTime.Now.Year < 2017 || System.DateTime.Now.Year > 2025)
                {
                    lOk = false;
                }
            }

            // Reached when the first key did not match or fell outside its year range.
            if (!lOk)
            {
                c1 = new GalsalorString().ShortArrayToString(naca2);
                if (cKey.Equals(c1))
                {
                    lOk = true;
                }
            }

            return lOk;
        }

        public bool Check(short[] aKey)
        {
            // Decodes the array first and then applies the same rules.
            return Check(new GalsalorString().ShortArrayToString(aKey));
        }

        public string getMasterKey()
        {
            // Returns the second stored key, the one without a year limit; wr_Zip3 passes it to
            // wr_Encrypt1.
            return new GalsalorString().ShortArrayToString(naca2);
        }
    }

}
