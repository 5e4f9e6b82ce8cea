/*
 * Checks licence keys against the key list from DataAccessLayer, keeps a licence XML file in the
 * application base directory, and registers a key against this machine's network address.
 * RegisterLicenceKey writes the file and then records the key with the address from MacAddress.
 * IsRegisteredVersion later reads the file back through XmlLicenceFile and compares the days since
 * the stored date with the stored validity. IsValidApp and ReadLicensefile append entries to the
 * shared static updatedlicense list, and WriteUpdatedLicenseFile builds the file from the last
 * entry of such a list.
 */
using Design.App_Page;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.IO;
using System.Windows;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace Design.App_Class
{
    public class BusinessAccessLayer
    {
        /// <summary>
        /// Built with a backslash, while ReadLicensefile joins the same base directory with a
        /// forward slash; Windows accepts either separator, so both name one file.
        /// </summary>
        private static string LicenceFile = AppDomain.CurrentDomain.BaseDirectory + "\\licenceFile.xml";
        /// <summary>
        /// Appended to by IsValidApp and ReadLicensefile and never cleared here, so it grows with
        /// every call; WriteUpdatedLicenseFile keeps only the last entry.
        /// </summary>
        public static List<LicenceXmlDocumnet> updatedlicense = new List<LicenceXmlDocumnet>();
        public static List<LicenceXmlDocumnet> Validupdatedlicense = new List<LicenceXmlDocumnet>();
        public static string RegisterNowUrl = "http://www.vendor.example/register.html";
        public static string HelpUrl = "http://help.vendor.example/";
        public static string CustomWebAPIDomain
        {
            get { return "http://api.winform.vendor.example/"; }
        }

        #region License Validation

        /// <summary>
        /// True if the machine is already listed for the key, or if the key still has a free seat.
        /// For example, NumberOfPC 3 with two other addresses listed gives 2 &lt; 3, so true;
        /// NumberOfPC 1 with one other address gives false. Later branches only ever set true, so a
        /// listed address is never overridden, and a NumberOfPC of 0 or below leaves only the
        /// address check.
        /// </summary>
        public static Boolean IsValidLicenceKey(string lk, string mac)
        {
            Boolean valid = false;
            // The first matching key wins; with no match the result stays false.
            LicenceKeys sk = DataAccessLayer.LicenceKeysList().Where(lkl => lkl.LKey == lk).FirstOrDefault();
            if (sk != null)
            {
                if (sk.MacAddresses != null)
                    if (sk.MacAddresses.Contains(mac))
                        valid = true;

                if (sk.NumberOfPC == 1)
                {
                    if (sk.MacAddresses == null)
                    {
                        valid = true;
                    }
                }
                else if (sk.NumberOfPC 
                    > 1)
                {
                    // With several seats and no address list yet, the first machine is accepted at
                    // once.
                    if (sk.MacAddresses == null)
                        {
                        return true;
                        }
                    if (sk.MacAddresses.Count < sk.NumberOfPC)
                    {
                        valid = true;
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Status "Valid" rewrites the licence file from the key list and returns true; "Expired"
        /// or any other status returns false; a key with no validity record returns true. Any
        /// exception is logged and gives false.
        /// </summary>
        public static Boolean IsValidApp(string lk)
        {
            Boolean valid = false;
            try
            { 
                AppValidity sk = DataAccessLayer.Getlicensevalidity().Where(lkl => lkl.Lkey == lk).FirstOrDefault();
                if (sk != null)
                {
                    if (sk.status == "Valid")
                        {
                            // If the key is absent from the key list, lkk is null, the next line
                            // throws, and the catch returns false without writing the file.
                            LicenceKeys lkk = DataAccessLayer.LicenceKeysList().Where(lkl => lkl.LKey == lk).FirstOrDefault();
                            LicenceXmlDocumnet up = new LicenceXmlDocumnet();
                            up.key = lkk.LKey;
                            up.RegisteredDate = lkk.RDate.ToString();
                            up.Registered = "True";
                            up.Validity = lkk.Validity;
                                updatedlicense.Add(up);
                                // Passing true keeps the key's validity in the file instead of
                                // zeroing it.
                                WriteUpdatedLicenseFile(updatedlicense, true);
                                valid = true;
                    }
                    
                    else if (sk.status == "Expired")
                    {
                        valid = false;
                    } 
                }
                else
                {
                    valid = true;
                }
            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
            }
            return valid;
        }

        /// <summary>
        /// Returns the key text, or an empty string when the file is missing or reading fails. On
        /// success it also appends the parsed entry to updatedlicense.
        /// </summary>
        public static string ReadLicensefile()
        {

            string s_key = "";
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            XmlDocument doc = new XmlDocument();
            try
            {
                FileInfo file =
                                    new FileInfo(baseDirectory + "/licenceFile.xml");
                if (file.Exists)
                {
                    doc.Load(baseDirectory + "/licenceFile.xml");
                    LicenceXmlDocumnet ld = new LicenceXmlDocumnet();

                    foreach (XmlNode child in doc.DocumentElement.ChildNodes)
                    {
                        if (child.Name == "key")
                        {
                            s_key = child.InnerText;
                            ld.key = child.InnerText;
                        }
                        else if (child.Name == "RegisteredDate")
                        {
                            ld.RegisteredDate = child.InnerText;
                        }
                        else if (child.Name == "Validity")
                        {
                            // A non-numeric value throws here; the entry is then not added, but
                            // s_key keeps any key read from an earlier node.
                            ld.Validity = Convert.ToInt32(child.InnerText);
                        }
                        else if (child.Name == "Registered")
                        {
                            ld.Registered = child.InnerText;
                        }

                    }
                    updatedlicense.Add(ld);
                }
            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
            }
            return s_key;
        }


        /// <summary>
        /// Only the last list element survives the loop; an empty list writes empty strings and
        /// validity 0. Passing false always writes validity 0. Registered is written as "true"
        /// whatever the entry holds.
        /// </summary>
        public static void WriteUpdatedLicenseFile(List<LicenceXmlDocumnet> ls, Boolean st)
        {
            string regdate = "", licencekey = "", isregistrd = "", registerdate = "";
            int validity = 0;
            foreach(LicenceXmlDocumnet lec in ls)
            {
                regdate = lec.RegisteredDate;
                licencekey = lec.key;
                isregistrd = lec.Registered;
                registerdate = lec.RegisteredDate;
                validity = lec.Validity;
                if (st == false)
                {
                    validity=0;
                }
            }
            XmlDocument doc = new XmlDocument();
            // The root name differs from WriteLicenceFileToSystem's, which readers ignore because
            // they match only child element names.
            XmlNode docNode = doc.CreateElement("DordeMexLicence");
            doc.AppendChild(docNode);
            XmlNode header = doc.CreateElement("Registered");
            header.InnerText = "true";
            docNode.AppendChild(header);
            XmlNode asin = doc.CreateElement("RegisteredDate");
            asin.InnerText = registerdate;
            docNode.AppendChild(asin);
            XmlNode productName = doc.CreateElement("key");
            productName.InnerText = licencekey;
            docNode.AppendChild(productName);
            XmlNode validitynode = doc.CreateElement("Validity");
            validitynode.InnerText = validity.ToString();
            docNode.AppendChild(validitynode);
            doc.Save(LicenceFile);
        }

        /// <summary>
        /// Returns null when the file is missing or not well-formed XML. Parse errors in Validity
        /// happen outside the try and reach the caller; unknown child elements are ignored.
        /// </summary>
        public static LicenceXmlDocumnet XmlLicenceFile()
        {
            XmlDocument doc = new XmlDocument();

            try
            {
                doc.Load(LicenceFile);
            }
            catch
            {
                return null;
            }
            LicenceXmlDocumnet licenceXmlDocumentObject = new LicenceXmlDocumnet();
            foreach (XmlNode child in doc.DocumentElement.ChildNodes)
            {
                if (child.Name == "Registered")
                {
                    licenceXmlDocumentObject.Registered = child.InnerText;
                }
                else if (child.Name == "key")
                {
                    licenceXmlDocumentObject.key = child.InnerText;
                }
                else if (child.Name == "RegisteredDate")
                {
                    licenceXmlDocumentObject.RegisteredDate = child.InnerText;
                }
                else if (child.Name == "Validity")
                {
                    licenceXmlDocumentObject.Validity = Int32.Parse(child.InnerText);
                }

            }
            return licenceXmlDocumentObject;
        }

        /// <summary>
        /// Valid while the whole days since registration do not exceed the stored validity and the
        /// key is still in the key list. For example, registered 10.8 days ago gives 10, and with
        /// validity 30 the check 10 &lt;= 30 is true. The date is parsed with the current culture,
        /// matching how WriteLicenceFileToSystem formats it.
        /// </summary>
        public static Boolean IsRegisteredVersion()
        {
            Boolean valid = false;
            LicenceXmlDocumnet lxd = XmlLicenceFile();
            if (lxd != null)
            {
                DateTime cusDate = Convert.ToDateTime(lxd.RegisteredDate);
                DateTime systemdate = System.DateTime.Now;
                int validity = lxd.Validity;
                int noOfDays = (int)(systemdate - cusDate).TotalDays;
                LicenceKeys sk = DataAccessLayer.LicenceKeysList().Where(lkl => lkl.LKey == lxd.key).FirstOrDefault();
                if (sk != null)
                {
                    if (noOfDays <= validity)
                    {
                        valid = true;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Stamps the current local time and copies the key's Validity from the key list. If the
        /// key is not listed, FirstOrDefault returns null and the lookup throws before Save, so the
        /// existing file stays unchanged.
        /// </summary>
        public static void WriteLicenceFileToSystem(string lk)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode docNode = doc.CreateElement("ArmorLicence");
            doc.AppendChild(docNode);
            XmlNode header = doc.CreateElement("Registered");
            header.InnerText = "true";
            docNode.AppendChild(header);
            XmlNode asin = doc.CreateElement("RegisteredDate");
            asin.InnerText = System.DateTime.Now.ToString();
            docNode.AppendChild(asin);
            XmlNode productName = doc.CreateElement("key");
            productName.InnerText = lk;
            docNode.AppendChild(productName);
            XmlNode validity = doc.CreateElement("Validity");
            int vali = DataAccessLayer.LicenceKeysList().Where(k => k.LKey == lk).FirstOrDefault().Validity;
            validity.InnerText = vali.ToString();
            docNode.AppendChild(validity);
            doc.Save(LicenceFile);
        }

        /// <summary>
        /// The file is written first; if that throws, the licence is not registered. The result
        /// comes only from DataAccessLayer.RegisterLicence.
        /// </summary>
        public static Boolean RegisterLicenceKey(string lk)
        {
            WriteLicenceFileToSystem(lk);
            return DataAccessLayer.RegisterLicence(lk, MacAddress());
        }
        #endregion

        /// <summary>
        /// Starts a hidden cmd that waits 10 seconds through choice's default answer and then
        /// launches this assembly again. Shutdown follows at once, so the old instance is gone
        /// before the new one starts.
        /// </summary>
        public static void RestartApplication()
        {
            try
            {
                ProcessStartInfo Info = new ProcessStartInfo();
                // The empty quoted argument is the window title START expects, so the quoted path
                // is taken as the program.
                Info.Arguments = "/C choice /C Y /N /D Y /T 10 & START \"\" \"" + Assembly.GetExecutingAssembly().Location + "\"";
                Info.WindowStyle = ProcessWindowStyle.Hidden;
                Info.CreateNoWindow = true;
                Info.FileName = "cmd.exe";
                Process.Start(Info);
                System.Windows.Application.Current.Shutdown();

            }
            catch (Exception ex)
            {
                DataAccessLayer.ErrorLogger(ex);
            }
        }

        /// <summary>
        /// Uses the first interface that reports Up, in the order the system lists them, and
        /// returns its physical address as undelimited hex digits, or an empty string if none is
        /// up.
        /// </summary>
        public static string MacAddress()
        {
            var macAddress = string.Empty;
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adapter in nics)
            {
                if (adapter.OperationalStatus == OperationalStatus.Up)
                {
                    macAddress += adapter.GetPhysicalAddress().ToString();
                    break;
                }
            }
            return macAddress;
        }

        /// <summary>
        /// Splits on commas without trimming, so spaces after commas stay in the items; an empty
        /// string gives one empty item.
        /// </summary>
        public static List<string> GetMacAddress(string macString)
        {
            return macString.Split(',').ToList();

        }
    }
}
