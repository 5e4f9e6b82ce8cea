/*
 * Shows this machine's licence details and lets the user ask to cancel the subscription.
 * getSubscription fills static fields from the database record for this MAC address and from the
 * local licence file, and the constructor copies those fields into the form. The cancel button
 * posts them to a web API using Basic credentials read from a database table. The fields are
 * static, so every window in the process shares them, and values from an earlier call remain if a
 * later lookup fails.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Design.App_Class;
using MahApps.Metro.Controls;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Design.App_Page
{
    /// <summary>
    /// Interaction logic for subscriptionDetail.xaml
    /// </summary>
    public partial class subscriptionDetail : MetroWindow
    {
        public static string validKey = "";
        public static string daysleft = "";
        public static string registrationdate="";
        public static string name = "";
        public static string mail = "";
        public static string mac = "";
        public static int noofpc;
         public static int validity;
        /// <summary>
        /// Starts true and is only ever set to false in this code, so once cleared it stays cleared
        /// for the life of the process.
        /// </summary>
        public static bool act = true;
        private static readonly HttpClient client1 = new HttpClient();

        public static string username = "";
        public static string password = "";
        private static string CS = "Server=<db-server>; Database=<database>; uid=<db-user>;Password=<db-password>;";

        public subscriptionDetail()
        {
            InitializeComponent();
            try
            {
                getSubscription();
                txtregDate.Text = registrationdate;
                txtkey.Text = validKey;
                txtdaysLeft.Text = daysleft;
                // Integer division: a validity of 730 shows 2 Year, 400 shows 1, and anything
                // under 365 shows 0.
                txtplanDetail.Text =noofpc + " PC for "+ (validity / 365) + "  Year";
                btncancelSubscription.IsEnabled = act;
            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
            }
        }
        public static void getSubscription()
        {
            try
            {
                mac = BusinessAccessLayer.MacAddress();
                List<LicenceKeys> str = DataAccessLayer.GetmailDetail(mac);
                // If several records match, the last one's values win; if none match, the fields
                // keep their earlier values.
                foreach (LicenceKeys li in str)
                {
                    name = li.FullName;
                    mail = li.Email;
                    noofpc = li.NumberOfPC;
                    validity = li.Validity;
                }
                LicenceXmlDocumnet xd = BusinessAccessLayer.XmlLicenceFile();
                
                if (xd != null)
                {
                    registrationdate = xd.RegisteredDate;
                    DateTime RegDate = Convert.ToDateTime(xd.RegisteredDate);
                    DateTime checkdate = DateTime.Now;
                    // This local shadows the static validity field, so the check below uses the
                    // licence file's validity, not the database's.
                    int validity = xd.Validity;
                    // The cast truncates, so 100.9 elapsed days counts as 100.
                    int diff = (int)(checkdate - RegDate).TotalDays;
                    diff = validity - diff;
                    validKey = xd.key;
                    daysleft = diff.ToString();
                    // Validity minus days left equals days elapsed. Example: validity 365,
                    // registered 40 days ago, daysleft 325; 365 minus 325 is 40, which is over 30,
                    // so the cancel button is disabled once 30 days have passed.
                    if (validity-Convert.ToInt32(daysleft)>30)
                    {
                        act = false;

                    }
                }
                else
                {
                    MessageBox.Show("Unable to retrive information. Please try later");
                }
            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
            }
        }
        public async void sendmail(string name,string mail,string mac)
        {
            try
            {
                // Runs synchronously before the first await, so the database read blocks the
                // calling thread.
                getapilogin();
                Dictionary<string, string> values = new Dictionary<string, string>
        {
           { "Name",name },
           {"Email",mail },
           {"MacAddress",mac },
           {"LKey",validKey },
           {"App","RalbeRen" }
        };
                HttpClient client = new HttpClient();
                // The Basic scheme sends the ASCII bytes of username:password in base64, using the
                // values getapilogin just loaded, which stay empty if it failed.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", username, password))));

                FormUrlEncodedContent content = new FormUrlEncodedContent(values);
                client.DefaultRequestHeaders.Add("Referer", "https://www.product-site.example/");
                HttpResponseMessage response = await client.PostAsync("https://api.vendor-service.example/api/CancelSubscription", content);
                var responseString = await response.Content.ReadAsStringAsync();
                // Only status 200 counts as success; any other status, including other 2xx codes,
                // shows the failure message.
                if (response.StatusCode.ToString() == "OK")
                {
                    MessageBox.Show("Your request has been submitted we will get back to you soon.");
                }
                else
                {
                    MessageBox.Show("A System Issue Occures. please try again.");
                }

            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
                MessageBox.Show("A System Issue Occures. please try again.");
            }

        }
        private void btncancelSubscription_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // sendmail is async void, so it returns at its first await. Close then runs while
                // the request is still in flight, and the result message appears after the window
                // is gone; sendmail's own catch handles request errors.
                sendmail(name, mail, mac);
                this.Close();

            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
            }
        }
        public static void getapilogin()
        {
            try
            {
                using (SqlConnection con = new SqlConnection(CS))
                {
                    SqlCommand cmd = new SqlCommand("select * from tblauthDetail",con);
                  DataAccessLayer.openSqlConnection(con);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // Every row is read and the last one wins; any failure is swallowed, which
                        // leaves the earlier credentials in place.
                        while (reader.Read())
                        {

                            username = reader["username"].ToString();
                            password = reader["password"].ToString();


                        }
                    }
                    con.Close();
                }
            }
            catch
            {

            }
        }
    }
}
