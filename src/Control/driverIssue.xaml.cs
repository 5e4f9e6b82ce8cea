using System.Windows;
using System.Windows.Controls;

namespace Design.Control
{
    /// <summary>
    /// Interaction logic for driverIssue.xaml
    /// </summary>
    public partial class driverIssue : UserControl
    {
        public driverIssue()
        {
            // Loads the markup layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
