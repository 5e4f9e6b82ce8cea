/*
 * Code-behind for a WPF support panel whose two mouse-down handlers each open a fixed web address
 * through Process.Start, one for the main site and one for its blog.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;

namespace Design.Control
{
  
    public partial class support : UserControl
    {
        public support()
        {
            InitializeComponent();
        }

        private void Run_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Any exception from the launch is caught and discarded, so a failed launch leaves the
            // panel unchanged and shows the user nothing.
            try
            {
                
                Process.Start("http://www.vendor-site.example/");
            }
            catch
            {
            }
        }
        private void Runknowledgebase_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {

                Process.Start("https://www.vendor-site.example/blog/");
            }
            catch
            {
            }
        }
    }
}
