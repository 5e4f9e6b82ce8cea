/*
 * Shows the About window, appending the running assembly's version and a fixed status text when it
 * loads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using Design.App_Class;

namespace Design.App_Page
{
    public partial class about_us : MahApps.Metro.Controls.MetroWindow
    {
        public about_us()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// The status text does not depend on the licence checks.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            lbl_Version.Content += "   " + Assembly.GetExecutingAssembly().GetName().Version;
            lbl_Status.Content += "    Unregistred";
        }
    }
}
