using System;
using System.Management;

using System.Data.SqlClient;

namespace A
{
    static class Lock
    {
        internal static string CPUHardDisk()
        {
            string cpuIds = "";
            ManagementClass mc = new ManagementClass("Win32_processor");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                string cpuID = mo.Properties["processorID"].Value.ToString();
                cpuIds = cpuID;
                break;
            }
            return cpuIds;
        }

        internal static string GetHardwareId(string drv)
        {
            if (string.Compare(drv, string.Empty) == 0)
            {
                System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
                foreach (System.IO.DriveInfo d in drives)
                {
                    if (d.IsReady)
                    {
                        drv = d.RootDirectory.ToString();
                        break;
                    }

                }
            }
            if (drv.EndsWith(@":\"))
            {
                drv = drv.Substring(0, drv.Length - 1);
            }
            string drvSerial = GetVolumeSerial(drv);
            string cpuCode = CPUHardDisk();
            return cpuCode.Substring(0) + cpuCode.Substring(6, 6) + drvSerial + cpuCode.Substring(13, 5);

        }

        private static string GetVolumeSerial(string drv)
        {
            ManagementObject disk = new ManagementObject($"win32_logicaldisk.deviceid=\"{drv}\"");
            disk.Get();
            string v9 = disk["VolumeSerialNumber"].ToString();
            disk.Dispose();
            return v9;
        }
    }
}
