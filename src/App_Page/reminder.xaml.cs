/*
 * Shows a pop-up reminder with a fixed driver-status message, sliding up from the bottom of the
 * screen. Its snooze buttons hide the window and start a background thread that sleeps for the
 * chosen number of minutes. That thread then calls animate, which moves back to the UI thread to
 * show and slide the window in again.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Design.App_Class;
using MahApps.Metro.Controls;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Threading;

namespace Design.App_Page
{
    /// <summary>
    /// Interaction logic for reminder.xaml
    /// </summary>
    public partial class reminder : MetroWindow
    {
        public reminder(string number)
        {
            InitializeComponent();
            Showblock(number);
            animate();
        }
       
        /// <summary>
        /// Appends to txtmain's existing inlines, so each call adds another copy of the message.
        /// </summary>
        public void Showblock(string str)
        {
            txtmain.Inlines.Add("The Driver Status of Your PC is ");
            txtmain.FontSize = 15;
            txtmain.FontWeight = FontWeights.SemiBold;
            txtmain.Foreground = Brushes.Black;
            Run ser = new Run("SERIOUS!");
            ser.FontSize = 15;
            ser.FontWeight = FontWeights.SemiBold;
            ser.Foreground = Brushes.Red;
            txtmain.Inlines.Add(ser);
            txtmain.Inlines.Add(new LineBreak());
            Run data = new Run(" Please update outdated drivers to boost-up your PC health. ");
            data.FontSize = 13.5;
            data.Foreground = Brushes.Black;
            data.FontWeight = FontWeights.Normal;
            txtmain.Inlines.Add(data);
        }
        public void animate()
        {
            // Invoke is needed because show calls this from a background thread; setting
            // Visibility also undoes an earlier Hide.
            this.Dispatcher.Invoke(() =>
            {
                Visibility = Visibility.Visible;
                DoubleAnimation animate = new DoubleAnimation();
                // Example: on a screen 1080 pixels high with a window 200 high, Top slides from
                // 1080 to 830 over two seconds.
                animate.To = SystemParameters.PrimaryScreenHeight - (Height + 50);
                animate.From = SystemParameters.PrimaryScreenHeight;
                animate.Duration = TimeSpan.FromSeconds(2);
                animate.AutoReverse = false;
                Storyboard sb = new Storyboard();
                Storyboard.SetTarget(animate, this);
                Storyboard.SetTargetProperty(animate, new PropertyPath(Window.TopProperty));
                sb.Children.Add(animate);
                sb.Begin(this);
            });

        }
   
        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Places the window flush with the bottom-right corner of the work area, which
            // excludes the taskbar.
            Rect workArea = SystemParameters.WorkArea;
            Left = workArea.Right - Width;
            Top = workArea.Bottom - Height;
        }

        /// <summary>
        /// Requires the sender to be a TextBlock with a ContextMenu; any mouse press opens that
        /// menu just below it.
        /// </summary>
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            (sender as TextBlock).ContextMenu.IsEnabled = true;
            (sender as TextBlock).ContextMenu.PlacementTarget = (sender as TextBlock);
            (sender as TextBlock).ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            (sender as TextBlock).ContextMenu.IsOpen = true;
        }
        private void show(object obj)
        {
            // obj is a minute count, and the thread blocks for the whole delay; for example, 60
            // gives one hour.
            Thread.Sleep(TimeSpan.FromMinutes(Convert.ToInt32(obj)));
            animate();
        }

        private void onehour_Click(object sender, RoutedEventArgs e)
        {
            // Each click starts its own thread, so several snoozes each bring the window back
            // once.
            Thread thr = new Thread(show);
            // A background thread does not keep the process alive, so a pending snooze is dropped
            // when the app exits.
            thr.IsBackground = true;
            // The four handlers pass 60, 120, 720 and 1440 minutes, which are 1, 2, 12 and 24
            // hours.
            object count = 60;
            thr.Start(count);
            // Hides rather than closes, so the same window object can be shown again.
            this.Hide();
        }

        private void twohour_Click(object sender, RoutedEventArgs e)
        {
            Thread thr = new Thread(show);
            thr.IsBackground = true;
            object count = 120;
            thr.Start(count);
            this.Hide();
        }

        private void twelvehour_Click(object sender, RoutedEventArgs e)
        {
            Thread thr = new Thread(show);
            thr.IsBackground = true;
            object count = 720;
            thr.Start(count);
            this.Hide();
        }

        private void twentyfourhour_Click(object sender, RoutedEventArgs e)
        {
            Thread thr = new Thread(show);
            thr.IsBackground = true;
            object count = 1440;
            thr.Start(count);
            this.Hide();
        }

        private void ButtonForPopup_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.product-site.example/#pricing");
            this.Close();
        }
    }
}
