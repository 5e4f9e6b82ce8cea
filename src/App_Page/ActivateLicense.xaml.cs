/*
 * Lets the user enter a licence key and, if the key validates and registers, restarts the
 * application. Otherwise it reports the key as invalid.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using Design.App_Class;
using MahApps.Metro.Controls;

namespace Design.App_Page
{
    /// <summary>
    /// Interaction logic for ActivateLicense.xaml
    /// </summary>
    public partial class ActivateLicense : MetroWindow
    {
        public ActivateLicense()
        {
            InitializeComponent();
        }

        private void btnActivate_Click(object sender, RoutedEventArgs e)
        {
            string key = txtKey.Text.Trim();
            // The key is trimmed first, so input of only spaces also counts as empty.
            if (key == "")
            {
                MessageBox.Show("Please enter your Licence Key");
                return;
            }
            try
            {
                // The && means the key is registered only after it validates against the address
                // that MacAddress returns.
                if (BusinessAccessLayer.IsValidLicenceKey(key, BusinessAccessLayer.MacAddress()) && BusinessAccessLayer.RegisterLicenceKey(key))
                {
                    MessageBox.Show("Your Licence is activated. The application will now restart.");
                    BusinessAccessLayer.RestartApplication();
                    return;
                }
            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
            }
            // Reached when validation fails, registration fails, or either call throws after the
            // error is logged.
            MessageBox.Show("This Licence Key is not valid");
        }

        private void Run_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start(BusinessAccessLayer.RegisterNowUrl);
        }
    }
}
