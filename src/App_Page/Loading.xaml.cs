/*
 * Shows a progress window while a caller-supplied action runs on a thread-pool task. The
 * constructor starts a BackgroundWorker that advances the bar on a fixed timer, and the loaded
 * handler starts the action. The window closes when the action ends, or when the timer ends if the
 * action has already finished or never started. The user can also hide the window, and animate
 * slides it up from the bottom of the screen.
 */
using Design.App_Class;
using MahApps.Metro.Controls;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.ComponentModel;
using System.Diagnostics;
using System.Timers;
using System.Windows.Threading;

namespace Design.App_Page
{
    /// <summary>
    /// Interaction logic for Loading.xaml
    /// </summary>
    public partial class Loading : Window
    {
        public Action loadworker { get; set; }
        /// <summary>
        /// Null until the loaded handler runs; the completion handler checks it to decide whether
        /// to close.
        /// </summary>
        Task loadTask;

        public Loading(Action worker)
        {
            InitializeComponent();
            loadworker = worker;
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.DoWork += worker_DoWork;
            backgroundWorker.ProgressChanged += worker_ProgressChanged;
            backgroundWorker.RunWorkerCompleted += worker_RunWorkerCompleted;
            backgroundWorker.RunWorkerAsync();
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // While the load action still runs, its task closes the window when it ends.
            if (loadTask == null || loadTask.IsCompleted)
                Close();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // 100 steps of 80 ms take about 8 seconds, and the bar stops at 99.
            for (int i = 0; i < 100; i++)
            {
                (sender as BackgroundWorker).ReportProgress(i);
                Thread.Sleep(80);
            }
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, where the worker was started, so the controls can be set
            // directly.
            pbStatus.Value = e.ProgressPercentage;
            lblprogress.Content = "Loading " + e.ProgressPercentage + "%";
        }
        public void animate()
        {
            DoubleAnimation animate = new DoubleAnimation();
            // Example: on a screen 1080 pixels high with a window 300 high, Top slides from 1080
            // to 740.
            animate.To = SystemParameters.PrimaryScreenHeight - (this.Height + 40);
            animate.From = SystemParameters.PrimaryScreenHeight;
            animate.Duration = TimeSpan.FromSeconds(2);
            animate.AutoReverse = false;
            Storyboard sb = new Storyboard();
            Storyboard.SetTarget(animate, this);
            Storyboard.SetTargetProperty(animate, new PropertyPath(MetroWindow.TopProperty));
            sb.Children.Add(animate);
            sb.Begin(this);
        }
        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            loadTask = Task.Factory.StartNew(loadworker);
            // Scheduled on the UI context so Close runs on the window's thread; the continuation
            // runs even if the action threw.
            loadTask.ContinueWith(t =>
            {
                Close();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void ButtonForPopup_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.product-site.example/");
        }

        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Hides instead of closing, so the task continuation can still close the window later.
            Hide();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
