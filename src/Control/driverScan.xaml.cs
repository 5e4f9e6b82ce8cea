/*
 * Lists the signed Plug and Play drivers from WMI's Win32_PnPSignedDriver class and shows progress
 * as a background scan walks them. The constructor runs the query once to size the progress bar,
 * then starts the worker. DoWork runs the query again, pauses on each driver and reports its
 * position and device name. ProgressChanged runs on the UI thread: it moves the bar and adds a
 * timestamped row for each new name. After the first empty name it adds one closing row, and from
 * then on it adds nothing more.
 */
namespace Design.Control
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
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
 
    

    /// <summary>
    /// Interaction logic for driverScan.xaml
    /// </summary>
	public partial class driverScan : UserControl
	{
		private BackgroundWorker backgroundWorker = new BackgroundWorker();
		ManagementObjectSearcher objSearcher = new ManagementObjectSearcher("Select * from Win32_PnPSignedDriver");
		/// <summary>
		/// Static, so every driverScan instance shares it. DoWork writes it and hands each value
		/// on with its progress report, so ProgressChanged reads the name that was reported.
		/// </summary>
		static string result = "";
		/// <summary>
		/// Static like result, and holds the quoted form that result is cut from.
		/// </summary>
		static string device = "";
		/// <summary>
		/// Driver count from the constructor's query, used as the progress bar's maximum.
		/// </summary>
		int count = 0;
 /// <summary>
 /// Set to 1 by the first empty name. ProgressChanged stops adding rows once it is non-zero.
 /// </summary>
 int newcount = 0;
		public driverScan()
		{
			InitializeComponent();
			progressBar.Value = 0;
			var obObj = objSearcher.Get();
			backgroundWorker.WorkerReportsProgress = true;


			backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
			backgroundWorker.DoWork += new DoWorkEventHandler(DoWork);
			backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
			// Count is read from the first query. DoWork reports 1..n from its own fresh query, so
			// the bar fills exactly only if both queries return the same number of drivers.
			count = obObj.Count;
			progressBar.Maximum = count;
			this.backgroundWorker.RunWorkerAsync(10000);
		}


		private void DoWork(object sender, DoWorkEventArgs e)
		{
			int d=0;
			var obObj = objSearcher.Get();
			foreach (ManagementObject obItem in obObj)
			{
				System.Threading.Thread.Sleep(300);
				// A DeviceName of "Intel HD" gives Device='Intel HD', and splitting on the quote
				// takes "Intel HD" from index 1. A null DeviceName formats as nothing and gives
				// "". A name with an apostrophe keeps only the text before it.
				device = string.Format("Device='{0}'", obItem["DeviceName"]);
				result = device.Split('\'')[1];
				d++;
				// An empty name waits an extra second before it is reported.
				if (result == string.Empty)
				{                  
                    System.Threading.Thread.Sleep(1000);
					(sender as BackgroundWorker).ReportProgress(d, result);
				}
				else
				{
					(sender as BackgroundWorker).ReportProgress(d, result);				  
				}
			}
		}


       
		
		
 
		private void ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
			progressBar.Value=e.ProgressPercentage;
			string result = (string)e.UserState;
			List<scan> ts=new List<scan>();
		// A name already in newlb is ignored, so repeated device names add no second row.
		if(newlb.Items.Contains(result))
		{
			
		}
		else
		{
  // The first empty name adds the "Getting detail" row and sets newcount. Later calls fail both
  // branches, so no more names reach newlb or Tasklist.
  if (result == string.Empty && newcount == 0)
                {
					ts.Add(new scan {date = DateTime.Now,status = "Getting detail for new drivers "});            
Tasklist.Items.Add(ts[0]);
// Makes the new last row current and scrolls to it, so the latest entry stays visible.
Tasklist.Items.MoveCurrentToLast();
                    Tasklist.ScrollIntoView(Tasklist.Items.CurrentItem);
                    
                    newcount++;
                }
                else if (newcount == 0)
                {
					newlb.Items.Add(result);
ts.Add(new scan {date = DateTime.Now,status = "Scanning  " + result});
                    Tasklist.Items.Add(ts[0]);            
                    Tasklist.Items.MoveCurrentToLast();
                    Tasklist.ScrollIntoView(Tasklist.Items.CurrentItem);
                }
		}
		}
		private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
		}
		private void driver_Loaded(object sender, RoutedEventArgs e)
		{

		}
	}
 
	/// <summary>
	/// One row of the scan's task list.
	/// </summary>
	public class scan
	{
		public DateTime date { get; set; }
		public string status { get; set; }
	}
}
