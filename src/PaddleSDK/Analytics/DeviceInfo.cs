/*
 * Describes the machine for analytics: a hashed identifier built from its name and processor
 * count, and names and memory read from the first instance of a WMI class.
 */
using PaddleSDK.Security;
using System;
using System.Linq;
using System.Management;

namespace PaddleSDK.Analytics
{
    /// <summary>
    /// Details of this machine; the names and the memory size come from WMI.
    /// </summary>
    internal class DeviceInfo : IDeviceInfo
    {
        public string GetDeviceIdentifier()
        {
            return Cryptography.HashString(Environment.MachineName + Environment.ProcessorCount);
        }

        public string GetGpuName()
        {
            return this.QueryFirst("Win32_VideoController", "Name");
        }

        public string GetCpuName()
        {
            return this.QueryFirst("Win32_Processor", "Name");
        }

        public int GetRamSize()
        {
            // Converts bytes to whole MiB, so 17179869184 / 1048576 = 16384; a missing value
            // converts to 0.
            return (int)(Convert.ToUInt64(this.QueryFirst("Win32_ComputerSystem", "TotalPhysicalMemory")) / (1024 * 1024));
        }

        public string GetModelName()
        {
            return this.QueryFirst("Win32_ComputerSystem", "Model");
        }

        private string QueryFirst(string wmiClass, string property)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(string.Format("SELECT {0} FROM {1}", property, wmiClass)))
            {
                // Only the first instance is read, such as the first of several video controllers;
                // with no instance the result is null.
                return searcher.Get().Cast<ManagementBaseObject>().Select(o => Convert.ToString(o[property])).FirstOrDefault();
            }
        }
    }
}
