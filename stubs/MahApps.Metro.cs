// Stand-in for MahApps.Metro, which the package registry here does not serve. It holds only the
// members that src/ calls, written from their callers, and does their work with plain WPF.
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }

    /// <summary>
    /// An indeterminate progress bar while IsActive is true.
    /// </summary>
    public class ProgressRing : ProgressBar
    {
        public bool IsActive
        {
            get { return IsIndeterminate; }
            set { IsIndeterminate = value; }
        }
    }
}

namespace MahApps.Metro.Controls.Dialogs
{
    public static class DialogManager
    {
        /// <summary>
        /// Shows the message owned by the window once the window's dispatcher is free, so the
        /// caller goes on as it would with an asynchronous dialog.
        /// </summary>
        public static Task<MessageBoxResult> ShowMessageAsync(MetroWindow window, string title, string message)
        {
            return window.Dispatcher.InvokeAsync(() => MessageBox.Show(window, message, title)).Task;
        }

        public static Task<ProgressDialogController> ShowProgressAsync(MetroWindow window, string title, string message, bool isCancelable)
        {
            return Task.FromResult(new ProgressDialogController(window, title, message));
        }
    }

    /// <summary>
    /// A small window owned by the caller's window, with the message above a progress bar from 0 to 1.
    /// </summary>
    public class ProgressDialogController
    {
        private readonly TextBlock text = new TextBlock { TextWrapping = TextWrapping.Wrap };
        private readonly ProgressBar bar = new ProgressBar { Maximum = 1, Height = 20 };
        private readonly Window dialog;

        internal ProgressDialogController(Window owner, string title, string message)
        {
            text.Text = message;
            dialog = new Window
            {
                Owner = owner,
                Title = title,
                Width = 300,
                SizeToContent = SizeToContent.Height,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Content = new StackPanel { Margin = new Thickness(10), Children = { text, bar } }
            };
            dialog.Show();
        }

        public void SetProgress(double value)
        {
            bar.Value = value;
        }

        public void SetMessage(string message)
        {
            text.Text = message;
        }

        public Task CloseAsync()
        {
            dialog.Close();
            return Task.CompletedTask;
        }
    }
}
