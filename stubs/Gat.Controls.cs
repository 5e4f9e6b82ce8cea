// Stand-in for the open dialog of Gat.Controls, which the package registry here does not serve. It
// holds only the members that src/ calls, written from their callers, and hands the choice to the
// folder and file dialogs of Windows Forms.
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace Gat.Controls
{
    public class OpenDialogView : FrameworkElement
    {
        public OpenDialogView()
        {
            DataContext = new OpenDialogViewModel();
        }
    }

    public class OpenDialogViewModel
    {
        public OpenDialogViewModel()
        {
            CancelCommand = new CancelDialogCommand(this);
        }

        public bool IsDirectoryChooser { get; set; }

        /// <summary>
        /// The chosen folder or file; null when the dialog was cancelled.
        /// </summary>
        public string SelectedFilePath { get; set; }

        public ICommand CancelCommand { get; private set; }

        public void Show()
        {
            SelectedFilePath = null;
            if (IsDirectoryChooser)
            {
                using (FolderBrowserDialog folders = new FolderBrowserDialog())
                    if (folders.ShowDialog() == DialogResult.OK)
                        SelectedFilePath = folders.SelectedPath;
            }
            else
            {
                using (OpenFileDialog files = new OpenFileDialog())
                    if (files.ShowDialog() == DialogResult.OK)
                        SelectedFilePath = files.FileName;
            }
        }

        private class CancelDialogCommand : ICommand
        {
            private readonly OpenDialogViewModel model;

            public CancelDialogCommand(OpenDialogViewModel model)
            {
                this.model = model;
            }

            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                model.SelectedFilePath = null;
            }
        }
    }
}
