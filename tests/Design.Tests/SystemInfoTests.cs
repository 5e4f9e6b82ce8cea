/*
 * Checks InfoList's system information for the program's drive and its byte-to-gigabyte
 * formatting.
 */
using System;
using Design.Control;
using Xunit;

public class SystemInfoTests
{
    [Fact]
    public void GetinfoGivesOneEntryNamingTheRootDrive()
    {
        InfoList info = Assert.Single(new InfoList().getinfo());

        Assert.Contains("Drive: " + System.IO.Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory), info.driveName);
    }

    [Fact]
    public void SizeingbRoundsBytesToWholeGigabytes()
    {
        // 500107862016 / 1073741824 is about 465.76, which rounds to 466.
        Assert.Equal("466 GB", InfoList.Sizeingb(500107862016));
    }
}
