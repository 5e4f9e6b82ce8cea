/*
 * Runs one test of RegistryHelper under a scratch current-user key. It writes, reads, lists and
 * deletes values and subkeys. The finally block removes the whole key tree even if an assertion
 * fails.
 */
using System.Collections.Generic;
using Design.App_Class;
using Microsoft.Win32;
using Xunit;

public class RegistryHelperTests
{
    private const string Key = @"Software\Design.Tests";
    private const RegistryHelper.RegistryType User = RegistryHelper.RegistryType.CurrentUser;

    [Fact]
    public void WritesReadsListsAndDeletesUnderTheUsersKey()
    {
        try
        {
            Assert.True(RegistryHelper.WriteValue(User, Key, "Name", "Value"));
            Assert.True(RegistryHelper.WriteValue(User, Key, "MRUListEx", "last"));
            Assert.True(RegistryHelper.WriteValue(User, Key + @"\child", "Other", "x"));
            // A 300-character subkey name exceeds the registry's 255-character key name limit, so
            // the write must fail.
            Assert.False(RegistryHelper.WriteValue(User, Key + @"\" + new string('k', 300), "Name", "Value"));

            Assert.Equal("Value", RegistryHelper.ReadValue(User, Key, "Name"));
            // MRUListEx was written but must not be listed; only the Name pair is returned.
            Assert.Equal(new List<List<string>> { new List<string> { "Name", "Value" } }, RegistryHelper.ReadAllKeyValues(User, Key));
            // Subkeys come back as full paths from the hive, not as bare names.
            Assert.Equal(new List<string> { Key + @"\child" }, RegistryHelper.ReadAllSubKey(User, Key));

            Assert.True(RegistryHelper.DeleteKeyValue(User, Key, "Name"));
            // A second delete of the same value reports false.
            Assert.False(RegistryHelper.DeleteKeyValue(User, Key, "Name"));
            Assert.Null(RegistryHelper.ReadValue(User, Key, "Name"));

            // The hive is given as a lowercase name string here, unlike the enum used in the other
            // calls.
            RegistryHelper.DeleteSubKeyTree("hkey_current_user", Key);
            Assert.Null(Registry.CurrentUser.OpenSubKey(Key));
            Assert.False(RegistryHelper.DeleteKeyValue(User, Key, "MRUListEx"));
        }
        finally
        {
            // The false argument keeps cleanup from throwing when the test already deleted the
            // key.
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        }
    }
}
