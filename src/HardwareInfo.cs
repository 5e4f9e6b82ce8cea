/*
 * Gathers machine details for display by querying WMI classes and the registry.
 * getOperatingSystemInfo reads the OS caption, architecture and service-pack string, the video
 * controller, the RAM size through getRAMsize and the processor name through getProcessorInfo,
 * then packs them into a new HardwareInfo. GetVideoCard fills a separate entry with all the video
 * fields. Both methods append to the instance field ls and return that same list, so calling both
 * on one instance yields two entries in call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Design
{
    class HardwareInfo
    {
        /// <summary>
        /// Shared result list that is never cleared, so each call to either public method adds one
        /// more entry.
        /// </summary>
        private List<HardwareInfo> ls = new List<HardwareInfo>();
        public string Os_Name { get; set; }
        public  string Os_Architecture { get; set; }
        public  string Os_Version { get; set; }
        public  string Processor_Name { get; set; }
        public  string Ram{ get; set; }
        public  string Machinename { get; set; }
        public string Video_Name { get; set; }
        public string VideoDevice_ID { get; set; }
        public string VideoAdapter_Ram { get; set; }
        public string VideoAdapterDac_Type { get; set; }
        public string Video_Monochrome { get; set; }
        public string Video_InstallDrivers { get; set; }
        public string Video_Version { get; set; }

        /// <summary>
        /// OS properties that WMI reports as null keep their empty-string default. The returned
        /// entry carries only the machine, OS, RAM, processor and video name values, not the other
        /// video fields.
        /// </summary>
        public List<HardwareInfo> getOperatingSystemInfo()
        {
            ManagementObjectSearcher myOperativeSystemObject = new ManagementObjectSearcher("select * from Win32_OperatingSystem");
            ManagementObjectSearcher myVideoObject = new ManagementObjectSearcher("select * from Win32_VideoController");
            string name = "";
            string architecture = "";
            string version = "";
            string ram = "";
            string machinename = "";
            string processorname = "";

            //VideoCard
            string videoName = "";
            string videoDeviceID = "";
            string videoRam = "";
            string videoDacType = "";
            string videoMonochrome = "";
            string videoInstalledDrivers = "";
            string videoDriverVersion = "";

            // When several instances are returned, later values overwrite earlier ones.
            foreach (ManagementObject obj in myOperativeSystemObject.Get())
            {
                if(obj["Caption"] != null)
                    name = Os_Name= obj["Caption"].ToString();
                
                if (obj["OSArchitecture"] != null)
                    architecture = Os_Name=obj["OSArchitecture"].ToString();

                if (obj["CSDVersion"] != null)
                     version= Os_Name=obj["CSDVersion"].ToString();

            }
            // Convert.ToString turns a null WMI property into an empty string, so no null checks
            // are needed here; with several adapters, the last one enumerated wins.
            foreach (ManagementObject obj in myVideoObject.Get())
            {
                videoName = Convert.ToString(obj["Name"]);
                videoDeviceID= Convert.ToString(obj["DeviceID"]);
                videoRam= Convert.ToString(obj["AdapterRAM"]);
                videoDacType= Convert.ToString(obj["AdapterDACType"]);
                videoMonochrome= Convert.ToString(obj["Monochrome"]);
                videoInstalledDrivers = Convert.ToString(obj["InstalledDisplayDrivers"]);
                videoDriverVersion = Convert.ToString(obj["DriverVersion"]);
            }
            ram =  getRAMsize();
            machinename = Environment.MachineName;
            processorname = getProcessorInfo();

            // Builds a new object rather than filling this one, so callers read the values from
            // the list entry.
            ls.Add(new HardwareInfo { Machinename = machinename, Os_Name = name,Os_Architecture= architecture,Os_Version=  version,Ram=ram ,Processor_Name= processorname,Video_Name= videoName});

            return ls;
        }

        public  string getProcessorInfo()
        {
            // Reads only the key of the first logical processor, opened for reading; the using
            // block closes the key on every return path.
            using (Microsoft.Win32.RegistryKey processor_name = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Hardware\Description\System\CentralProcessor\0", Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree))
            {
                if (processor_name != null)
                {
                    if (processor_name.GetValue("ProcessorNameString") != null)
                    {
                        return processor_name.GetValue("ProcessorNameString").ToString();
                    }
                }
            }
            // Reached when the key or its ProcessorNameString value is absent, so callers may
            // receive null.
            return null;
        }

        /// <summary>
        /// Converts total physical memory from bytes to whole GB in two rounding steps: for
        /// example, 8,589,934,592 bytes becomes 8192 MB and then "8 GB".
        /// </summary>
        private static string getRAMsize()
        {
            ManagementClass MyMc = new ManagementClass("Win32_ComputerSystem");
            ManagementObjectCollection moc = MyMc.GetInstances();
            foreach (ManagementObject mo in moc)
            {

                string strCompleteSize = Convert.ToString(Math.Round(Convert.ToDouble(mo.Properties["TotalPhysicalMemory"].Value) / (1024 * 1024 * 1.0)));


                // value will be as 1024.Needs to convert it to GB


                double convertDoubleMBtoGB = Convert.ToDouble(strCompleteSize) / 1024;


                return Math.Round(convertDoubleMBtoGB) + " GB";

            }
            // Returned only when Win32_ComputerSystem has no instances, because the loop returns
            // on its first one.
            return "RAMsize";
        }
       
        /// <summary>
        /// Uses the same query as the video part of getOperatingSystemInfo but keeps all seven
        /// fields; with several adapters, only the last one enumerated is kept.
        /// </summary>
        public List<HardwareInfo> GetVideoCard()
        {
            ManagementObjectSearcher myObject = new ManagementObjectSearcher("select * from Win32_VideoController");
            string name="";
            string deviceID="";
            string adapterRam="";
            string adapterDacType="";
            string monochrome="";
            string installDriv="";
            string version="";
            foreach (ManagementObject obj in myObject.Get())
            {
                   name= Convert.ToString(obj["Name"]);
                   deviceID= Convert.ToString(obj["DeviceID"]);
                   adapterRam= Convert.ToString(obj["AdapterRAM"]);
                   adapterDacType= Convert.ToString(obj["AdapterDACType"]);
                   monochrome= Convert.ToString(obj["Monochrome"]);
                   installDriv= Convert.ToString(obj["InstalledDisplayDrivers"]);
                   version= Convert.ToString(obj["DriverVersion"]);
            }

            ls.Add(new HardwareInfo { Video_Name = name, VideoDevice_ID = deviceID, VideoAdapter_Ram = adapterRam, VideoAdapterDac_Type = adapterDacType, Video_Monochrome = monochrome, Video_InstallDrivers = installDriv, Video_Version = version});
            return ls;
        }

    }
}
