/*
 * User control that shows machine details and the Windows activation status. The constructor fills
 * the activation label through checkOS, which checks the OS major version and then calls
 * IsGenuineWindows, a P/Invoke wrapper over SLIsGenuineLocal. HardwareInfo_Loaded builds a
 * HardwareInfo, copies its single entry into labels and adds the user name and system directory.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using Design.App_Class;

namespace Design
{
    /// <summary>
    /// Interaction logic for getHardwareOverview.xaml
    /// </summary>
    public partial class getHardwareOverview : UserControl
    {
      


        public getHardwareOverview()
        {
            InitializeComponent();

            // Runs during construction, so the native activation query happens before the control
            // loads.
            lblchekWindows.Content = checkOS();

        }

        private void HardwareInfo_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
            HardwareInfo hardwareInfo = new HardwareInfo();
            List<HardwareInfo> OSInfo = hardwareInfo.getOperatingSystemInfo();
            
               

                // The HardwareInfo instance is new, so the list holds one entry and each label is
                // set once.
                foreach (var item in OSInfo)
                {
                    lbl_machinename.Content = item.Machinename;
                // Name and architecture are joined with no separator; the version follows after a
                // space.
                lbl_architecture.Content = item.Os_Name+item.Os_Architecture+" "+item.Os_Version;
                lbl_processorname.Content = item.Processor_Name;
                lbl_ramsize.Content = item.Ram;
                lbl_videocard.Content = item.Video_Name;
            }   
            
            lbl_username.Content = Environment.UserName;
            lbl_directoryName.Content = Environment.SystemDirectory;

            }
            catch (Exception ex)
            {
                // Any WMI, registry or label failure is logged, and the labels after the failing
                // step stay unset.
                DataAccessLayer.ErrorLogger(ex);
            }
        }

        /// <summary>
        /// These values mirror the native genuine-state codes, so their numbers must not change.
        /// </summary>
        public enum SL_GENUINE_STATE
        {
            SL_GEN_STATE_IS_GENUINE = 0,
            SL_GEN_STATE_INVALID_LICENSE = 1,
            SL_GEN_STATE_TAMPERED = 2,
            SL_GEN_STATE_LAST = 3
        }

        [DllImport("Slwga.Dll", CharSet = CharSet.None, ExactSpelling = false, BestFitMapping = false, ThrowOnUnmappableChar = false)]
        internal static extern uint SLIsGenuineLocal
            (ref Guid slid, [In][Out] ref SL_GENUINE_STATE genuineState, IntPtr val3);
        public static Boolean IsGenuineWindows()
        {
            Boolean result = false;

            // {55C92734-D682-4D71-983E-D6EC3F16059F} = Windows OS App ID
            Guid slid = new Guid("55c92734-d682-4d71-983e-d6ec3f16059f");
            try
            {
                // Starts at a non-genuine value, so a state the call never writes cannot read as
                // genuine.
                SL_GENUINE_STATE state = SL_GENUINE_STATE.SL_GEN_STATE_LAST;
                uint uRet = SLIsGenuineLocal(ref slid, ref state, IntPtr.Zero);
                // Zero is the success code; any other return leaves the result false.
                if (uRet == 0)
                {

                    result = (state == SL_GENUINE_STATE.SL_GEN_STATE_IS_GENUINE) ?
                        true : false;
                }
            }
            catch (Exception e)
            {
                // A missing DLL or entry point lands here and is reported as not genuine.
                Console.WriteLine(e.Message);
            }
            return result;
        }
        public string checkOS()
        {
            // Major versions below 6 skip the native call entirely.
            if (Environment.OSVersion.Version.Major >= 6)
            {
                if (IsGenuineWindows()){
                    return "Window is activated";
                }else
                {
                    return "Window is not activated";
                }
            }
            else
            {
                return "OS Not supoprted";
            }
        }
    }
}
