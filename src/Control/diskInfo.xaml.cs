/*
 * Lists every non-empty WMI property of each logical disk in a grid, grouped by disk name. getdata
 * turns each WMI object into one row per property, wraps the rows in a grouped collection view and
 * sets that view as the grid's DataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Management;
using System.ComponentModel;
using System.Windows.Media.Animation;
using Design.Control;
using Design.App_Class;

namespace Design.Control
{
    /// <summary>
    /// Interaction logic for diskInfo.xaml
    /// </summary>
    public partial class diskInfo : UserControl
    {
        public diskInfo()
        {
            InitializeComponent();
            getdata("Win32_LogicalDisk");
        }
        public void getdata(string key)
        {
            ObservableCollection<UserAccount> collection = new ObservableCollection<UserAccount>();
            
            // The class name is joined into the WQL query, so any WMI class whose objects have a
            // Name property works; the query itself runs only when Get is enumerated inside the
            // try.
            ManagementObjectSearcher obj_search = new ManagementObjectSearcher("select * from " + key);
           

            try
            {
                foreach (ManagementObject queryObj in obj_search.Get())
                {
                    foreach (PropertyData data in queryObj.Properties)
                    {
                        // Example: a disk C: with 20 non-empty properties yields 20 rows, all
                        // grouped under C:.
                        if (data.Value != null && data.Value.ToString() != "")
                        {
                            collection.Add(new UserAccount
                            {
                                Group = queryObj["Name"].ToString(),
                                Name = data.Name,
                                Value = data.Value.ToString()
                            });
                        }
                    }
                }
                ICollectionView viw = CollectionViewSource.GetDefaultView(collection);
                viw.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
                grdUserAccount.DataContext = viw;
            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
            }
        }
    }
}
