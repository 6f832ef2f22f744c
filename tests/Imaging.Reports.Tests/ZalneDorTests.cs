using System;
using System.Collections.Generic;
using System.IO;
using Imaging.Reports;
using Xunit;

// The program reads Misario.ini from the current directory and caches settings statically, so tests
// that change the directory or the INI file must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Imaging.Reports.Tests
{
    public class ZalneDorTests : IDisposable
    {
        private readonly string _OldDir = Environment.CurrentDirectory;
        private readonly string _Dir = Path.Combine(Path.GetTempPath(), "zalnedor-" + Guid.NewGuid().ToString("N"));

        public ZalneDorTests()
        {
            Directory.CreateDirectory(_Dir);
            File.WriteAllText(Path.Combine(_Dir, "Misario.ini"),
                "[Print]\nSize=Letter\nCopies=abc\nDuplex=1\n[Environment]\nWorking=/data/work\n");
            Environment.CurrentDirectory = _Dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _OldDir;
            Directory.Delete(_Dir, true);
        }

        [Fact]
        public void WrittenValueReachesOnlyUncachedReads()
        {
            Assert.Equal("Letter", ZalneDor.GetIniString("Print", "Size"));
            ZalneDor.SetIniString("Print", "Size", "A4");

            Assert.Equal("Letter", ZalneDor.GetIniString("Print", "Size"));
            Assert.Equal("A4", ZalneDor.GetIniString("Print", "Size", false));
            Assert.Equal("A4", ZalneDor.GetIniString("Print", "Size"));
            Assert.Contains("Size=A4", File.ReadAllText("Misario.ini"));
        }

        [Fact]
        public void NumbersAndFlagsFollowTheirParsingRules()
        {
            Assert.Equal(0, ZalneDor.GetIniInt("Print", "Copies", 5, false));
            Assert.Equal(7, ZalneDor.GetIniInt("Print", "Missing", 7, false));
            Assert.True(ZalneDor.GetIniBool("Print", "Duplex", false, false));
            Assert.True(ZalneDor.GetIniBool("Print", "Absent", true, false));
            Assert.False(ZalneDor.GetIniBool("Print", "Copies", true, false));
        }

        [Fact]
        public void SectionAndFoldersComeFromTheFile()
        {
            Dictionary<string, string> entries;
            List<string> keys = ZalneDor.GetIniSection("Print", out entries);

            Assert.Equal(new[] { "Size", "Copies", "Duplex" }, keys);
            Assert.Equal("abc", entries["Copies"]);
            ZalneDor.GetIniString("Environment", "Working", false);
            Assert.Equal("/data/work\\Data\\Layouts", ZalneDor.GetLayoutsFolder());
        }
    }
}
