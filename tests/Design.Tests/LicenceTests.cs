/*
 * xUnit tests for the licence file round trip, licence calls that fail and log errors, the
 * registration check and the error log. They work on the real licence file and ErrorLog.txt next
 * to the program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Design.App_Class;
using Xunit;

// The tests share the licence file and the error log in the program's folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LicenceTests
{
    private static readonly string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ErrorLog.txt");

    private static void WriteLicenceFile(string key, DateTime registered, int validity, bool st)
    {
        BusinessAccessLayer.WriteUpdatedLicenseFile(new List<LicenceXmlDocumnet>
        {
            new LicenceXmlDocumnet { key = key, RegisteredDate = registered.ToString(), Validity = validity, Registered = "True" }
        }, st);
    }

    /// <summary>
    /// Returns only the text the action appended to the log. It assumes the log only grows and
    /// exists once the action has run.
    /// </summary>
    private static string LogAfter(Action action)
    {
        string before = File.Exists(LogFile) ? File.ReadAllText(LogFile) : "";
        action();
        return File.ReadAllText(LogFile).Substring(before.Length);
    }

    [Fact]
    public void LicenceFileGivesBackKeyDateAndValidity()
    {
        DateTime registered = new DateTime(2026, 3, 4, 5, 6, 7);
        WriteLicenceFile("KEY-FILE", registered, 365, true);

        LicenceXmlDocumnet file = BusinessAccessLayer.XmlLicenceFile();
        Assert.Equal("KEY-FILE", file.key);
        // ToString keeps whole seconds and the date has no milliseconds, so the value survives the
        // string round trip exactly.
        Assert.Equal(registered, Convert.ToDateTime(file.RegisteredDate));
        Assert.Equal(365, file.Validity);
        Assert.Equal("KEY-FILE", BusinessAccessLayer.ReadLicensefile());

        WriteLicenceFile("KEY-FILE", registered, 365, false);
        // Writing the same entry with the flag set to false reads back a Validity of 0.
        Assert.Equal(0, BusinessAccessLayer.XmlLicenceFile().Validity);
    }

    [Fact]
    public void LicenceServerThatCannotBeReachedRefusesTheKey()
    {
        string log = LogAfter(() =>
        {
            // Each of the three calls must return false instead of throwing, and each must leave a
            // log entry naming its method.
            Assert.False(BusinessAccessLayer.IsValidLicenceKey("KEY-REFUSED", BusinessAccessLayer.MacAddress()));
            Assert.False(DataAccessLayer.RegisterLicence("KEY-REFUSED", BusinessAccessLayer.MacAddress()));
            Assert.False(BusinessAccessLayer.IsValidApp("KEY-REFUSED"));
        });

        Assert.Contains("DataAccessLayer.LicenceKeysList", log);
        Assert.Contains("DataAccessLayer.RegisterLicence", log);
        Assert.Contains("BusinessAccessLayer.IsValidApp", log);
    }

    [Fact]
    public void UnconfirmedKeyInALicenceFileIsNotRegistered()
    {
        // The entry says Registered "True", yet IsRegisteredVersion must still report false for
        // this key.
        WriteLicenceFile("KEY-UNCONFIRMED", DateTime.Now, 365, true);

        Assert.False(BusinessAccessLayer.IsRegisteredVersion());
    }

    [Fact]
    public void ErrorLoggerAppendsTheMessage()
    {
        string first = Guid.NewGuid().ToString(), second = Guid.NewGuid().ToString();

        string log = LogAfter(() =>
        {
            DataAccessLayer.ErrorLogger(new Exception(first));
            DataAccessLayer.ErrorLogger(new Exception(second));
        });

        // Both messages must appear in the appended text, the first one before the second.
        Assert.True(log.IndexOf(first) >= 0 && log.IndexOf(first) < log.IndexOf(second));
    }
}
