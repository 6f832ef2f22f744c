using System;
using System.IO;
using Imaging.Reports;
using Xunit;

// The program reads Misario.ini from the current directory and caches settings statically, so tests
// that change the directory or the INI file must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// Each test runs in a temporary current directory holding a Misario.ini of the text given, in
    /// which {0} stands for that directory.
    /// </summary>
    public abstract class IniFolderTests : IDisposable
    {
        private readonly string _OldDir = Environment.CurrentDirectory;
        protected readonly string _Dir = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));

        protected IniFolderTests(string ini)
        {
            Directory.CreateDirectory(_Dir);
            File.WriteAllText(Path.Combine(_Dir, "Misario.ini"), string.Format(ini, _Dir));
            Environment.CurrentDirectory = _Dir;
            // ZalneDor caches what it read before; read the folders again past the cache.
            ZalneDor.GetIniString("Environment", "archive", false);
            ZalneDor.GetIniString("Environment", "Working", false);
        }

        public virtual void Dispose()
        {
            Environment.CurrentDirectory = _OldDir;
            Directory.Delete(_Dir, true);
        }
    }

    public class ZalneDorTests : IniFolderTests
    {
        public ZalneDorTests() : base("[Print]\nSize=Letter\nCopies=abc\nDuplex=1\n")
        {
        }

        [Fact]
        public void WrittenValueReachesLaterReads()
        {
            Assert.Equal("Letter", ZalneDor.GetIniString("Print", "Size"));
            ZalneDor.SetIniString("Print", "Size", "A4");

            Assert.Equal("A4", ZalneDor.GetIniString("Print", "Size"));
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
    }
}
