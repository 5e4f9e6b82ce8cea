/*
 * Lets the user pick a restore folder and a download folder through a directory-chooser dialog and
 * copies the chosen path into the matching text box. The two browse handlers follow the same steps
 * and differ only in the target text box. Any exception goes to the shared error logger instead of
 * being shown.
 */
using Design.App_Class;
using Gat.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Design.Control
{
    /// <summary>
    /// Interaction logic for Path.xaml
    /// </summary>
    public partial class Path : UserControl
    {
        public Path()
        {
            InitializeComponent();

        }

        private void btnbackFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenDialogView view = new OpenDialogView();
                // The cast assumes the view's DataContext is an OpenDialogViewModel; any other
                // type throws InvalidCastException, which the catch logs.
                var vm = (OpenDialogViewModel)view.DataContext;
                vm.IsDirectoryChooser = true;
                vm.Show();
                // A null path after Show means nothing was chosen, so the text box keeps its old
                // value and the cancel command runs.
                if (vm.SelectedFilePath != null)
                {
                    txtrestorepath.Text = vm.SelectedFilePath.ToString();
                }
                else
                {
                    vm.CancelCommand.Execute(null);
                }
            }
            catch (Exception ex)
            {
                //log error
                DataAccessLayer.ErrorLogger(ex);
            }
        }

        private void btndownloadFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenDialogView view = new OpenDialogView();
                var vm = (OpenDialogViewModel)view.DataContext;
                vm.IsDirectoryChooser = true;
                vm.Show();
                if (vm.SelectedFilePath != null)
                {
                    txtdownloadpath.Text = vm.SelectedFilePath.ToString();
                }
                else
                {
                    vm.CancelCommand.Execute(null);
                }
            }
            catch (Exception ex)
            {

                DataAccessLayer.ErrorLogger(ex);
            }
        }

        private void btnapply_Click(object sender, RoutedEventArgs e)
        {
            // Only shows a confirmation; the path text boxes are not read here.
            MessageBox.Show("Saved Successfully", "Settings", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
