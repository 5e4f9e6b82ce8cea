/*
 * Collects a name, email, selected driver and comment to report a driver issue. The submit handler
 * checks the fields and then runs message. That method walks a progress dialog through four stages
 * with two-second pauses, writes the report through DataAccessLayer.UpdateDriverIssue midway, and
 * ends with a thank-you message.
 */
using Design.App_Class;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading.Tasks;
using MahApps.Metro.Controls;

namespace Design.App_Page
{
    /// <summary>
    /// Interaction logic for MailNotification.xaml
    /// </summary>
    /// 
    public partial class MailNotification : MetroWindow
    {

        public MailNotification()
        {
            InitializeComponent();
            // The tooltip tells the user that the list is filled only after a scan.
            cmbDrivers.ToolTip = "Please Select Drivers from List After Scanning";
        }

        private void txtComment_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
        private void mailNotification_Closed(object sender, EventArgs e)
        {
        }
        // Generation of Mail
        private void submitMail_Click(object sender, RoutedEventArgs e)
        {
            // When several checks fail, the missing driver selection is reported first; name and
            // email are compared to the empty string without trimming.
            if (txtName.Text == "" || txtEmail.Text == "" || cmbDrivers.SelectedValue == null)
            {
                if (cmbDrivers.SelectedValue == null)
                { MessageBox.Show("Please Scan to get the drivers list for reporting"); }
                else
                    MessageBox.Show("Plaese enter mail address and name");
            }
            else
            {
                message();
            }
        }

        public void SendMail(string name, string mail, string driver, string comment)
        {
        }

        public async void message()
        {
            // The false argument makes the progress dialog non-cancelable.
            var controller = await DialogManager.ShowProgressAsync(this, "Please wait...", "Your feedback is valuable for us",false);

            controller.SetProgress(.25);
             controller.SetMessage("Connecting to databse...");

            await Task.Delay(2000);

            controller.SetProgress(.50);
            controller.SetMessage("Sending your request...");

            try
            {
                // Runs between the 50% and 75% stages; SelectedValue is non-null here because
                // submitMail_Click checked it. If the write throws, the error is logged and the
                // remaining stages and the thank-you message still run.
                DataAccessLayer.UpdateDriverIssue(txtName.Text,txtEmail.Text,cmbDrivers.SelectedValue.ToString(),txtComment.Text);
            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
              }
            // The three two-second pauses make the whole sequence last about six seconds plus the
            // time the write takes.
            await Task.Delay(2000);

            controller.SetProgress(.75);
            controller.SetMessage("Updating in database...");

            await Task.Delay(2000);

            controller.SetProgress(1.0);
            await controller.CloseAsync();

            await DialogManager.ShowMessageAsync(this, "Success!", " Thank-you, Your feedback is valuable for us and we're working on it..");
        }
        private void cancelMail_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
