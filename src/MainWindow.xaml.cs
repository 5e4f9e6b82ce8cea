/*
 * Main window of the application. It fills two grids, programs and updates, from the machine-wide
 * Uninstall registry key when it is built, and refills the programs grid after a successful
 * uninstall. When the window loads it stays disabled while the licence check runs behind a Loading
 * window. That check either closes this window in favour of an error page or enables it. It also
 * shows a reminder if the licence is not registered. The other buttons each open a separate window
 * or a URL.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Design.App_Class;
using Design.App_Page;
using MahApps.Metro.Controls;
using Microsoft.Win32;

namespace Design
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        public MainWindow()
        {
            InitializeComponent();
            ShowPrograms();
        }

        private void ShowPrograms()
        {
            try
            {
                // The key is opened under LocalMachine, so both grids list programs installed for
                // the whole machine, read from the same open key.
                using (RegistryKey uninstall = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
                {
                    grdPrograms.ItemsSource = ProgramInfoHelper.GetGeneralProgramInfo(uninstall);
                    grdUpdates.ItemsSource = ProgramInfoHelper.GetHotFixProgramInfo(uninstall);
                }
            }
            catch (Exception ex)
            {
                // On failure the error is only logged, and the grids keep whatever sources they
                // had before.
                DataAccessLayer.ErrorLogger(ex);
            }
        }

        /// <summary>
        /// The licence check runs behind the Loading window, and the main window stays disabled
        /// until it passes.
        /// </summary>
        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Disabling the window first stops the user from using it before the licence result is
            // known.
            IsEnabled = false;
            new Loading(() =>
            {
                bool valid = BusinessAccessLayer.IsValidApp(BusinessAccessLayer.ReadLicensefile());
                // IsRegisteredVersion is never called when the licence file key is invalid,
                // because && short-circuits.
                bool registered = valid && BusinessAccessLayer.IsRegisteredVersion();
                // The window changes go through the window's Dispatcher, whichever thread the
                // Loading action runs on.
                Dispatcher.Invoke(() =>
                {
                    if (!valid)
                    {
                        new errorPage().Show();
                        Close();
                        // The return skips re-enabling a window that has just been closed.
                        return;
                    }
                    IsEnabled = true;
                    // A valid but unregistered licence still enables the window. The reminder is
                    // owned by this window, so it stays in front of it.
                    if (!registered)
                        new reminder("") { Owner = this }.Show();
                });
            }).Show();
        }

        private void btnUninstall_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless the selected row is a ProgramInfoEntity. The grid is reloaded
            // only when Uninstall reports success.
            if (grdPrograms.SelectedItem is ProgramInfoEntity program && ProgramInfoHelper.Uninstall(program))
                ShowPrograms();
        }

        /// <summary>
        /// The report lists the devices that the driver scan has found so far.
        /// </summary>
        private void btnReport_Click(object sender, RoutedEventArgs e)
        {
            MailNotification mail = new MailNotification();
            // The items are copied into a new list, so later changes to the scan list do not reach
            // the open mail window.
            mail.cmbDrivers.ItemsSource = scanDrivers.newlb.Items.Cast<string>().ToList();
            mail.Show();
        }

        private void btnChat_Click(object sender, RoutedEventArgs e)
        {
            new Chat().Show();
        }

        private void btnSubscription_Click(object sender, RoutedEventArgs e)
        {
            new subscriptionDetail().Show();
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            new payment().Show();
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            new about_us().Show();
        }

        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(BusinessAccessLayer.HelpUrl);
        }
    }
}
