/*
 * A draggable window that offers either licence activation or a visit to the pricing page, and
 * closes after either choice.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;
using Design.App_Page;

namespace Design
{
    /// <summary>
    /// Interaction logic for errorPage.xaml
    /// </summary>
    public partial class errorPage : MetroWindow
    {
        public errorPage()
        {
            InitializeComponent();
        }

        private void Run_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ActivateLicense actin = new ActivateLicense();
            actin.Show();
            this.Close();
        }

        private void btnActivate_Click(object sender, RoutedEventArgs e)
        {
            // Opens the pricing page in the default browser through the shell.
            System.Diagnostics.Process.Start("https://www.product-site.example/#pricing");
            this.Close();
        }

        private void Drag_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is held, hence this check; other buttons
            // are ignored.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
    }
}
