/*
 * Holds a database connection string set once by the static constructor, and shows the message
 * that tells a customer to find the license key in their mail after checkout.
 */
using System.ComponentModel;
using System.Net.Mail;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.SqlClient;

namespace Design.App_Class
{
    class registerCustomer
    {

        #region For Connection 

        private static string connetionString = null;

        static registerCustomer()
        {
            connetionString = "Server=db.example; Database=DriverArmor; uid=app_user;Password=<password>;" ;
        }
		public void checkoutComplete() {
			// MessageBox.Show blocks until the user closes the box.
			MessageBox.Show("Please check your mail for License Key and register it in Software");
		}

        private string sql=null;


        #endregion 

    }
}
