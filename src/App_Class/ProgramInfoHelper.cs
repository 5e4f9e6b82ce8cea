/*
 * Reads installed-program entries from the direct subkeys of a given registry key into
 * ProgramInfoEntity objects, and starts an entry's uninstaller. GetGeneralProgramInfo and
 * GetHotFixProgramInfo read the same values, format the install date and size the same way and
 * detect Windows Installer entries alike. They differ in their name filter: the first keeps named
 * entries that are not hotfixes or updates, and the second keeps only those. Uninstall takes an
 * entity built by either method and uses its UninstallString or QuietUninstallString and its
 * WindowsInstaller flag to choose how to run the command. Calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Win32;

namespace Design.App_Class
{
    public class ProgramInfoHelper
    {
        /// <summary>
        /// Get all programs from Specific Registry KEY
        /// </summary>
        /// <remarks>
        /// Field:   
        /// ---------------------------------------
        /// * DisplayName
        /// * QuietDisplayName
        /// * UninstallString
        /// * QuietUninstallString
        /// * Publisher
        /// * DisplayVersion
        /// * HelpLink
        /// * URLInfoAbout
        /// * HelpTelephone
        /// * Contact
        /// * Readme
        /// * Comments
        /// * DisplayIcon
        /// * ParentKeyName
        /// * InstallLocation
        /// * InstallSource
        /// * InstallDate
        /// * NewC
        /// * NoModify
        /// * NoRepair
        /// </remarks>
        /// <param name="regKey">(Registry Key)<see cref="Registry.LocalMachine.OpenSubKey"/></param>
        public static List<ProgramInfoEntity> GetGeneralProgramInfo(RegistryKey regKey)
        {
            // An empty list, not null, comes back when the key is null or no subkey passes the
            // filter.
            var programList = new List<ProgramInfoEntity>();

            if (regKey == null)
                return programList;

            // Only direct subkeys are read, one entity per subkey. The passed key itself is
            // neither read for values nor disposed here.
            string[] keyNames = regKey.GetSubKeyNames();
            foreach (var keyName in keyNames)
            {
                // This try covers a whole subkey. An exception while opening it, or while
                // converting NoModify or NoRepair (such as a non-numeric string), skips only that
                // entry, and the loop goes on.
                try
                {
                    using (RegistryKey key = regKey.OpenSubKey(keyName))
                    {
                        // OpenSubKey returns null for a subkey that does not exist, so such a name
                        // is skipped.
                        if (key == null) continue;

                        // The string fields use "as string", so a missing value or one stored with
                        // a non-string type gives null. Only Publisher falls back to an empty
                        // string, and NoModify and NoRepair fall back to 0.
                        var model = new ProgramInfoEntity
                        {
                            KeyPath = key.Name,
                            KeyName = keyName,
                            DisplayName = key.GetValue("DisplayName") as string,
                            QuietDisplayName = key.GetValue("QuietDisplayName") as string,
                            UninstallString = key.GetValue("UninstallString") as string,
                            QuietUninstallString = key.GetValue("QuietUninstallString") as string,
                            Publisher = key.GetValue("Publisher", "") as string,
                            DisplayVersion = key.GetValue("DisplayVersion") as string,
                            HelpLink = key.GetValue("HelpLink") as string,
                            URLInfoAbout = key.GetValue("URLInfoAbout") as string,
                            HelpTelephone = key.GetValue("HelpTelephone") as string,
                            Contact = key.GetValue("Contact") as string,
                            Readme = key.GetValue("Readme") as string,
                            Comments = key.GetValue("Comments") as string,
                            DisplayIcon = key.GetValue("DisplayIcon") as string,
                            ParentKeyName = key.GetValue("ParentKeyName") as string,
                            InstallLocation = key.GetValue("InstallLocation") as string,
                            InstallSource = key.GetValue("InstallSource") as string,
                            InstallDate = key.GetValue("InstallDate") as string,
                            NewC = key.GetValue("NewC") as string,
                            NoModify = Convert.ToInt32(key.GetValue("NoModify", 0)),
                            NoRepair = Convert.ToInt32(key.GetValue("NoRepair", 0))
                        };

                        #region Get Model.InstallDate
                        // A missing InstallDate makes Contains throw on null, and the catch turns
                        // that into an empty string. Values shorter than eight characters, and
                        // digits that form no valid date, end the same way.
                        try
                        {
                            // A value with neither a comma nor a slash is taken as yyyyMMdd:
                            // characters 0 to 3 are the year, 4 to 5 the month and 6 to 7 the day,
                            // and anything after the eighth character is ignored. A value with a
                            // comma but no slash matches neither branch and is kept unchanged.
                            if (!(model.InstallDate.Contains(",") | model.InstallDate.Contains("/")) )
                            {
                                DateTime dt = new DateTime(
                                    Convert.ToInt32(model.InstallDate.Substring(0, 4)),
                                    Convert.ToInt32(model.InstallDate.Substring(4, 2)),
                                    Convert.ToInt32(model.InstallDate.Substring(6, 2))
                                    );
                             
                                model.InstallDate = dt.ToLongDateString();
                                // Drops everything up to and including the first ", " so the long
                                // date loses its leading weekday; with no comma, IndexOf gives -1
                                // and the whole date is kept.
                                model.InstallDate = model.InstallDate.Substring(model.InstallDate.IndexOf(",") + 1).TrimStart();
                            }
                            else if (model.InstallDate.Contains("/"))
                            {
                                // Slash-separated text is parsed with the current culture, so the
                                // order of month and day follows the machine's settings.
                                DateTime dt;
                                // An unparsable value is shown as an empty string.
                                model.InstallDate = DateTime.TryParse(model.InstallDate, out dt) ? dt.ToLongDateString() : "";
                                model.InstallDate = model.InstallDate.Substring(model.InstallDate.IndexOf(",") + 1).TrimStart();
                            }
                        }
                        catch (Exception)
                        {
                            model.InstallDate = "";
                        }
                        #endregion

                        #region Get Model.SystemComponent / EstimatedSize
                        // Both values share one try, so a failure in either one resets both:
                        // SystemComponent to false and EstimatedSize to an empty string.
                        try
                        {
                            // Comparing the text form accepts 1 stored either as a DWORD or as a
                            // string. Any other value, or a missing one, gives false.
                            model.SystemComponent = (key.GetValue("SystemComponent", 0)).ToString() == "1";
                            // The stored number is divided by 1024 and labelled MB. For example,
                            // 2048 gives "2.00 MB" and a missing value gives "0.00 MB". Digit
                            // grouping and the decimal mark follow the current culture.
                            model.EstimatedSize = string.Format("{0:N2}", (Convert.ToDouble(key.GetValue("EstimatedSize", 0)) / 1024))  +" MB";

                        }
                        catch (Exception)
                        {
                            model.SystemComponent = false;
                            model.EstimatedSize = "";
                        }
                        #endregion

                        #region Get Model.WindowInstaller 
                        // The name filter and the Add are inside this try, so an exception here
                        // drops the entry instead of adding it with partial data.
                        try
                        { 
                            // An explicit WindowsInstaller=1 wins; otherwise an msiexec command
                            // line, in any letter case, marks the entry as MSI. When UninstallString
                            // is set but lacks msiexec, QuietUninstallString is not checked and the
                            // flag stays at its default.
                            if (key.GetValue("WindowsInstaller", 0).ToString() == "1")
                            {
                                model.WindowsInstaller = true;
                            }
                            else if (!string.IsNullOrEmpty(model.UninstallString))
                            {
                                if (model.UninstallString.ToLower().Contains("msiexec"))
                                    model.WindowsInstaller = true;
                            }
                            else if (!string.IsNullOrEmpty(model.QuietUninstallString))
                            {
                                if (model.QuietUninstallString.ToLower().Contains("msiexec"))
                                    model.WindowsInstaller = true;
                            }
                            else
                            {
                                model.WindowsInstaller = false;
                            }

                            // Entries with no DisplayName are left out, as are those whose name
                            // contains "hotfix" or "update" in any letter case.
                            // GetHotFixProgramInfo applies the reverse name test.
                            if (string.IsNullOrEmpty(model.DisplayName) || model.DisplayName.ToLower().Contains("hotfix") || model.DisplayName.ToLower().Contains("update"))
                                continue;
                       
                            programList.Add(model);
                        }
                        catch
                        {

                        }
                        #endregion
                    }
                }
                catch (System.Exception)
                {

                }
            }
            return programList;
        }

        /// <summary>
        /// GetHotFixProgramInfo method 是取得 MS Office, Microsoft Visual Studio, KB補丁 相關的資訊
        /// </summary>
        /// <remarks>
        /// Field:   
        /// ---------------------------------------
        /// * DisplayName
        /// * QuietDisplayName
        /// * UninstallString
        /// * QuietUninstallString
        /// * Publisher
        /// * DisplayVersion
        /// * HelpLink
        /// * URLInfoAbout
        /// * HelpTelephone
        /// * Contact
        /// * Readme
        /// * Comments
        /// * DisplayIcon
        /// * ParentKeyName
        /// * InstallLocation
        /// * InstallSource
        /// * InstallDate
        /// * NewC
        /// * NoModify
        /// * NoRepair
        /// </remarks>
        /// <param name="regKey">(Registry Key)<see cref="Registry.LocalMachine.OpenSubKey"/></param>
        public static List<ProgramInfoEntity> GetHotFixProgramInfo(RegistryKey regKey)
        {
            var programList = new List<ProgramInfoEntity>();

            if (regKey == null)
                return programList;
            
            string[] keyNames = regKey.GetSubKeyNames();


            // No per-key try here, so an exception from opening a subkey ends the whole call;
            // NoModify and NoRepair are read whether stored as a DWORD or as a string.
            foreach (var keyName in keyNames)
            {
                using (RegistryKey key = regKey.OpenSubKey(keyName))
                {
                  
                    if (key == null) continue;

                    // Here DisplayName falls back to an empty string instead of null, and the
                    // IsNullOrEmpty filter below treats both alike.
                    var model = new ProgramInfoEntity
                    {
                        KeyPath = key.Name,
                        KeyName = keyName,
                        DisplayName = key.GetValue("DisplayName", "") as string,
                        QuietDisplayName = key.GetValue("QuietDisplayName") as string,
                        UninstallString = key.GetValue("UninstallString") as string,
                        QuietUninstallString = key.GetValue("QuietUninstallString") as string,
                        Publisher = key.GetValue("Publisher", "") as string,
                        DisplayVersion = key.GetValue("DisplayVersion") as string,
                        HelpLink = key.GetValue("HelpLink") as string,
                        URLInfoAbout = key.GetValue("URLInfoAbout") as string,
                        HelpTelephone = key.GetValue("HelpTelephone") as string,
                        Contact = key.GetValue("Contact") as string,
                        Readme = key.GetValue("Readme") as string,
                        Comments = key.GetValue("Comments") as string,
                        DisplayIcon = key.GetValue("DisplayIcon") as string,
                        ParentKeyName = key.GetValue("ParentKeyName") as string,
                        InstallLocation = key.GetValue("InstallLocation") as string,
                        InstallSource = key.GetValue("InstallSource") as string,
                        InstallDate = key.GetValue("InstallDate") as string,
                        NewC = key.GetValue("NewC") as string,
                        NoModify = Convert.ToInt32(key.GetValue("NoModify", 0)),
                        NoRepair = Convert.ToInt32(key.GetValue("NoRepair", 0))
                    };

                    #region Get Model.InstallDate
                    try
                    {
                        // The date handling matches GetGeneralProgramInfo: yyyyMMdd or
                        // slash-separated values become a long date without the weekday, and any
                        // failure becomes an empty string.
                        if (!(model.InstallDate.Contains(",") | model.InstallDate.Contains("/")))
                        {
                            DateTime dt = new DateTime(
                                Convert.ToInt32(model.InstallDate.Substring(0, 4)),
                                Convert.ToInt32(model.InstallDate.Substring(4, 2)),
                                Convert.ToInt32(model.InstallDate.Substring(6, 2))
                                );

                            model.InstallDate = dt.ToLongDateString();
                            model.InstallDate = model.InstallDate.Substring(model.InstallDate.IndexOf(",") + 1).TrimStart();
                        }
                        else if (model.InstallDate.Contains("/"))
                        {
                            DateTime dt;
                            model.InstallDate = DateTime.TryParse(model.InstallDate, out dt) ? dt.ToLongDateString() : "";
                            model.InstallDate = model.InstallDate.Substring(model.InstallDate.IndexOf(",") + 1).TrimStart();
                        }
                    }
                    catch (Exception)
                    {
                        model.InstallDate = "";
                    }
                    #endregion

                    #region Get Model.SystemComponent / EstimatedSize
                    try
                    {
                        // Here the value is unboxed as int, so only a DWORD can be read. A
                        // SystemComponent stored as a string throws, and the catch then sets both
                        // fields to their fallbacks.
                        model.SystemComponent = (int)key.GetValue("SystemComponent", 0) == 1;
                        model.EstimatedSize = string.Format("{0:N2}", (Convert.ToDouble(key.GetValue("EstimatedSize", 0)) / 1024)) + " MB";

                    }
                    catch (Exception)
                    {
                        model.SystemComponent = false;
                        model.EstimatedSize = "";
                    }
                    #endregion
                    
                    // Unlike in GetGeneralProgramInfo, this detection and the filter below are
                    // outside any try, so an exception here propagates to the caller.
                    if ((key.GetValue("WindowsInstaller", 0)).ToString() == "1")
                    {
                        model.WindowsInstaller = true;
                    }
                    else if (!string.IsNullOrEmpty(model.UninstallString))
                    {
                        if (model.UninstallString.ToLower().Contains("msiexec"))
                            model.WindowsInstaller = true;
                    }
                    else if (!string.IsNullOrEmpty(model.QuietUninstallString))
                    {
                        if (model.QuietUninstallString.ToLower().Contains("msiexec"))
                            model.WindowsInstaller = true;
                    }
                    else
                    {
                        model.WindowsInstaller = false;
                    }

                    // Only named entries whose DisplayName contains "hotfix" or "update", in any
                    // letter case, are kept.
                    if (string.IsNullOrEmpty(model.DisplayName) || (!model.DisplayName.ToLower().Contains("hotfix") && !model.DisplayName.ToLower().Contains("update")))
                        continue;

                    programList.Add(model);
                }
            }

            return programList;
        }

        /// <summary>
        /// 卸載 or 移除 指定的程式
        /// </summary>
        public static bool Uninstall(ProgramInfoEntity entity)
        {
            string uninstallString = "";

            // UninstallString is preferred, and QuietUninstallString is used only when the first
            // is null or empty. With neither, false is returned without starting anything.
            if (!string.IsNullOrEmpty(entity.UninstallString))
                uninstallString = entity.UninstallString;
            else if (!string.IsNullOrEmpty(entity.QuietUninstallString))
                uninstallString = entity.QuietUninstallString;

            if (string.IsNullOrEmpty(uninstallString))
                return false;

            int exitCode;
            try
            {
                // For MSI entries the leading executable word is dropped and the rest is passed to
                // msiexec.exe, its install or repair switch /I turned into the uninstall switch /X.
                // With no space in the string, IndexOf gives -1 and the whole string becomes the
                // arguments.
                if (entity.WindowsInstaller)
                {
                    //因為是利用 msiexec.exe 來進行程式的解除安裝, 所以只需要 "/X 9CADAE59-2367-4EE3-A030-53166EC5447D" 這後面的東西
                    string msiParams = uninstallString.Substring(uninstallString.IndexOf(' ') + 1);
                    // For example, "MsiExec.exe /I{code}" yields "/I{code}" after the first space
                    // and is passed as "/X{code}". Arguments that already start with /X pass
                    // through unchanged.
                    if (msiParams.StartsWith("/I", StringComparison.OrdinalIgnoreCase))
                        msiParams = "/X" + msiParams.Substring(2);
                    using (var uninstaller = Process.Start("msiexec.exe", msiParams))
                    {
                        // WaitForExit blocks the calling thread until the uninstaller process
                        // ends, so the exit code is final when it is read.
                        uninstaller.WaitForExit();
                        exitCode = uninstaller.ExitCode;
                    }
                }
                else
                {
                    // A quoted path, or else a path up to ".exe ", is the file to start; the rest
                    // of the command line is its arguments.
                    int quote = uninstallString.StartsWith("\"") ? uninstallString.IndexOf('"', 1) : -1;
                    int exe = uninstallString.IndexOf(".exe ", StringComparison.OrdinalIgnoreCase);
                    int split = quote > 0 ? quote + 1 : exe > 0 ? exe + 4 : uninstallString.Length;
                    using (var uninstaller = Process.Start(uninstallString.Substring(0, split).Trim('"'), uninstallString.Substring(split).Trim()))
                    {
                        uninstaller.WaitForExit();
                        exitCode = uninstaller.ExitCode;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure to start the process, such as a file that does not exist, is logged
                // and reported as false.
                DataAccessLayer.ErrorLogger(ex);
                return false;
            }

            // A cancelled or failed uninstaller exits with a nonzero code; 3010 is Windows
            // Installer's "removed, restart required".
            return exitCode == 0 || exitCode == 3010;
        }
    }

}
