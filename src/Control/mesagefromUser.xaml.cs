/*
 * Shows the message passed to the constructor, stamped with the local time the control was built.
 */
namespace Design.Control
{
using System;
  
    

    /// <summary>
    /// Interaction logic for mesagefromUser.xaml
    /// </summary>
	public partial class mesagefromUser : System.Windows.Controls.UserControl
	{
		public mesagefromUser(string sandesh)
		{
			InitializeComponent();
			txtMessage.Text = sandesh;
			lbltime.Content=DateTime.Now.ToString();
		}
	}
}
