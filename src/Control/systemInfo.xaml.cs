/*
 * Collects operating system, user, processor and drive details into one InfoList and shows them in
 * the systemInfo labels. It also binds every Win32_Account property to a grid, grouped by account
 * name. getinfo describes all drives as one multi-line text block and logs, then skips, a drive
 * whose details cannot be read. The userAccount control fills its grid the same way as the other
 * WMI detail controls.
 */
namespace Design.Control
{
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Design.App_Class;
    

    /// <summary>
    /// Interaction logic for systemInfo.xaml
    /// </summary>
	 
	public partial class systemInfo : System.Windows.Controls.UserControl
	{
		public systemInfo()
		{
			InitializeComponent();
			InfoList il = new InfoList();
			List<InfoList> s = il.getinfo();
			// getinfo returns exactly one element, so these labels are set once.
			foreach (var x in s)
			{
				lblos.Text = x.operatingSystem;
				lbldirectoryInfo.Content = x.systemDirectory;
				// Holds Environment.ProcessorCount, the number of logical processors.
				lblprocessCount.Content = x.processCount;
				lbluserName.Content = x.userName;
				lbldomainName.Content = x.userDomainName;
				txtdrive.Text = x.driveName;
			}
		 
		}
	}
	public class InfoList
	{
		public string operatingSystem { get; set; }
		public string systemDirectory { get; set; }
		public Int32 processCount { get; set; }
		public string userDomainName { get; set; }
		public string userName { get; set; }
		public string driveName { get; set; }
		public string driveVolumeLabel { get; set; }
		public string driveType { get; set; }
		public string drivetotalSize { get; set; }
		public string driveavailableSpace { get; set; }
		/// <summary>
		/// Rounds to whole mebibytes first, then to gigabytes. For 500107862016 bytes: 476940.02
		/// rounds to 476940, divided by 1024 is 465.76, and that rounds to "466 GB". Zero bytes
		/// gives "0 GB".
		/// </summary>
		public static string Sizeingb(Int64 bytes)
		{
			string c = Convert.ToString(Math.Round(Convert.ToDouble(bytes) / 1048576));
			double s = Convert.ToDouble(c) / 1024;
			return Math.Round(s) + " GB";
		}
		public List<InfoList> getinfo()
		{
			string os = "";
			StringBuilder result = new StringBuilder(string.Empty);
			List<InfoList> list = new List<InfoList>();
			// Tags the OSVersion text with the bitness of the operating system, not of the
			// process.
			if (Environment.Is64BitOperatingSystem)
			{
				os = Convert.ToString(Environment.OSVersion) + "  64 Bit Operating System";
			}
			else
			{
				os = Convert.ToString(Environment.OSVersion) + "  32 Bit Operating System";
			}
  DriveInfo[] drives = DriveInfo.GetDrives();
        foreach (DriveInfo drive in drives)
        {
            try
            {
                // All arguments are read before anything is appended. A drive that is not ready
                // throws on VolumeLabel, DriveFormat or the sizes, so it adds no partial text and
                // is only logged.
                result.AppendFormat("Drive: {0}\n\t\t VolumeLabel: {1}\n\t\t DriveType: {2}\n\t\t DriveFormat: {3}\n\t\t TotalSize: {4}\n\t\t AvailableFreeSpace: {5}\n",
                   drive.Name, drive.VolumeLabel, drive.DriveType, drive.DriveFormat, drive.TotalSize, drive.AvailableFreeSpace);
            }
            catch (Exception ee)
            {
                DataAccessLayer.ErrorLogger(ee);
            }
        } 
			// Only the fields shown here are set. The driveVolumeLabel, driveType and size fields
			// stay null.
			list.Add(new InfoList
			{
				operatingSystem = os,
				processCount = Environment.ProcessorCount,
				systemDirectory = Environment.SystemDirectory,
				userDomainName = Environment.UserDomainName,
				userName = Environment.UserName,
				driveName = result.ToString(),
				 
				 
			});
			 return list;
		}

	}
}

namespace Design.Control
{
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Design.App_Class;
    

    /// <summary>
    /// Interaction logic for userAccount.xaml
    /// </summary>
	public partial class userAccount : UserControl
	{
		public userAccount()
		{
			InitializeComponent();
			// The grid is filled through its DataContext inside getdata, and the list it returns
			// is always empty.
			getdata("Win32_Account");
		}
		public List<UserAccount> getdata(string key)
		{
			List<UserAccount> list = new List<UserAccount>();
			ObservableCollection<UserAccount> collection = new ObservableCollection<UserAccount>();
			// Each Win32_Account instance becomes its own group of property rows in the grid.
			ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from " + key);
			try
			{
				foreach (ManagementObject queryObj in searcher.Get())
				{
					foreach (PropertyData _data in queryObj.Properties)
					{
						if ((_data.Value != null) && (_data.Value.ToString() != ""))
						{
							// An account with no Name throws, and the catch below logs it, leaving
							// the grid unbound.
							collection.Add(new UserAccount { Group = queryObj["Name"].ToString(), Name = _data.Name, Value = _data.Value.ToString() });
						}
					}
				}
				ICollectionView cv = CollectionViewSource.GetDefaultView(collection);
				cv.GroupDescriptions.Add(new PropertyGroupDescription("Group"));

				grdUserAccount.DataContext = cv;

			}
			catch (Exception ex)
			{
				DataAccessLayer.ErrorLogger(ex);
			}
			return list;
		}
	}

}
