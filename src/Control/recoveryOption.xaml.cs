/*
 * Reads Win32_OSRecoveryConfiguration from WMI and binds each non-empty property to the grid as a
 * name/value row, grouped by the instance's Name. An error is logged and leaves the grid unbound.
 */
namespace Design.Control
{
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.Serialization.Formatters.Binary;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Design.App_Class;
    

    /// <summary>
    /// Interaction logic for recoveryOption.xaml
    /// </summary>
	public partial class recoveryOption : UserControl
	{
		public recoveryOption()
		{
			InitializeComponent();
			getdata("Win32_OSRecoveryConfiguration");
		}
		public void getdata(string key)
		{
			ObservableCollection<UserAccount> collection = new ObservableCollection<UserAccount>();
			ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from " + key);
			try
			{
				foreach (ManagementObject queryObj in searcher.Get())
				{
					foreach (PropertyData _data in queryObj.Properties)
					{
						// Null values and values whose text is empty are left out.
						if ((_data.Value != null) && (_data.Value.ToString() != ""))
						{
							// A null Name on the instance throws, and the catch logs it.
							collection.Add(new UserAccount { Group = queryObj["Name"].ToString(), Name = _data.Name, Value = _data.Value.ToString() });
						}
					}
				}
				ICollectionView cv = CollectionViewSource.GetDefaultView(collection);
				// Rows are grouped by the Group property, one group per instance.
				cv.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
				grdUserAccount.DataContext = cv;
			}
			catch(Exception er) 
			{
           DataAccessLayer.ErrorLogger(er);
			}
		}
	}
}
