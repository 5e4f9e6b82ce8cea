using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

namespace Design.App_Class
{
    public class DataAccessLayer
    {
        private static string CS
        {
            get { return ConfigurationManager.ConnectionStrings["DriverArmor"].ConnectionString; }
        }
        private static string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorLog.txt");

        /// <summary>
        /// Every licence key. A failed read is logged and gives an empty list, so no key is found.
        /// </summary>
        public static List<LicenceKeys> LicenceKeysList()
        {
            try
            {
                return Read("select * from tblLicenceKeys", reader => new LicenceKeys
                {
                    AutoID = Convert.ToInt32(reader["AutoID"]),
                    LKey = reader["LKey"].ToString(),
                    NumberOfPC = Convert.ToInt32(reader["NumberOfPC"]),
                    MacAddresses = reader["MacAddresses"] == DBNull.Value ? null : BusinessAccessLayer.GetMacAddress(reader["MacAddresses"].ToString()),
                    Validity = Convert.ToInt32(reader["Validity"]),
                    RDate = reader["RDate"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(reader["RDate"]),
                    Email = reader["Email"].ToString(),
                    FullName = reader["FullName"].ToString()
                });
            }
            catch (Exception ex)
            {
                ErrorLogger(ex);
                return new List<LicenceKeys>();
            }
        }

        /// <summary>
        /// The status of each key. A failed read throws: IsValidApp, its caller, logs it and
        /// refuses the licence.
        /// </summary>
        public static List<AppValidity> Getlicensevalidity()
        {
            return Read("select AutoID, LKey, Status from tblLicenceKeys", reader => new AppValidity
            {
                autoID = Convert.ToInt32(reader["AutoID"]),
                Lkey = reader["LKey"].ToString(),
                status = reader["Status"].ToString()
            });
        }

        /// <summary>
        /// Adds mac to the key's PCs, unless it is there already, and dates the registration when
        /// the key has no date yet. True when the key was updated.
        /// </summary>
        public static Boolean RegisterLicence(string lk, string mac)
        {
            try
            {
                return Execute("update tblLicenceKeys set MacAddresses = case when MacAddresses is null then @mac"
                    + " when ',' + MacAddresses + ',' like '%,' + @mac + ',%' then MacAddresses else MacAddresses + ',' + @mac end,"
                    + " RDate = isnull(RDate, getdate()) where LKey = @lk",
                    new SqlParameter("@mac", mac), new SqlParameter("@lk", lk)) > 0;
            }
            catch (Exception ex)
            {
                ErrorLogger(ex);
                return false;
            }
        }

        /// <summary>
        /// The keys registered to this PC.
        /// </summary>
        public static List<LicenceKeys> GetmailDetail(string mac)
        {
            return LicenceKeysList().Where(k => k.MacAddresses != null && k.MacAddresses.Contains(mac)).ToList();
        }

        /// <summary>
        /// Stores a driver issue report; a failure throws to the caller.
        /// </summary>
        public static void UpdateDriverIssue(string name, string email, string driver, string comment)
        {
            Execute("insert into tblDriverIssue (Name, Email, Driver, Comment, IssueDate) values (@name, @email, @driver, @comment, getdate())",
                new SqlParameter("@name", name), new SqlParameter("@email", email),
                new SqlParameter("@driver", driver), new SqlParameter("@comment", comment));
        }

        public static void openSqlConnection(SqlConnection con)
        {
            if (con.State != ConnectionState.Open)
                con.Open();
        }

        /// <summary>
        /// Appends the date, message and stack trace to ErrorLog.txt in the program's folder, and
        /// never throws.
        /// </summary>
        public static void ErrorLogger(Exception ex)
        {
            try
            {
                File.AppendAllText(LogFile, DateTime.Now + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine + Environment.NewLine);
            }
            catch
            {
            }
        }

        private static List<T> Read<T>(string sql, Func<SqlDataReader, T> row)
        {
            List<T> list = new List<T>();
            using (SqlConnection con = new SqlConnection(CS))
            {
                SqlCommand cmd = new SqlCommand(sql, con);
                openSqlConnection(con);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(row(reader));
                    }
                }
            }
            return list;
        }

        private static int Execute(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection con = new SqlConnection(CS))
            {
                SqlCommand cmd = new SqlCommand(sql, con);
                cmd.Parameters.AddRange(parameters);
                openSqlConnection(con);
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
