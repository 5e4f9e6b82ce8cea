/*
 * Reads every Win32_VideoController instance from WMI and turns each non-null, non-empty property
 * into a name/value row, grouped by the controller's Name. It then binds the grouped view to the
 * grid, and logs any failure instead of throwing.
 */
namespace Design.Control
{
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Text.RegularExpressions;
using System.Runtime.Serialization.Formatters.Binary;
using System.Management;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Data;
using Design.App_Class;
    

    /// <summary>
    /// Interaction logic for graphicsDetail.xaml
    /// </summary>
	public partial class graphicsDetail : UserControl
	{
		public graphicsDetail()
		{
			InitializeComponent();
			getdata("Win32_VideoController");
		}
		public void getdata(string key)
		{
			ObservableCollection<UserAccount> collection = new ObservableCollection<UserAccount>();
			// The key is joined straight into the WQL text, so it must be a WMI class name.
			ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from " + key);
			try
			{
				foreach (ManagementObject queryObj in searcher.Get())
				{
					foreach (PropertyData _data in queryObj.Properties)
					{
						if ((_data.Value != null) && (_data.Value.ToString() != ""))
						{
							// An instance with a null Name throws here, and the catch below logs
							// it, leaving the grid unbound.
							collection.Add(new UserAccount { Group = queryObj["Name"].ToString(), Name = _data.Name, Value = _data.Value.ToString() });
						}
					}
				}
				ICollectionView cv = CollectionViewSource.GetDefaultView(collection);
				// Grouping on Group gives the grid one section per controller.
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
