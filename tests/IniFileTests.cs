/*
 * Checks that IniFile writes keys into sections of a file started by fileCreate and reads them
 * back. Lookups ignore key case and fall back to defaults, and an IniFile used before fileCreate
 * neither reads nor writes.
 */
using System;
using System.IO;
using NUnit.Framework;

namespace FR8000_DWN.Tests
{
    [TestFixture]
    public class IniFileTests
    {
        [Test]
        public void SettingsAreWrittenAndReadBackThroughTheProfileApi()
        {
            // Joined with a backslash, as mForm joins Application.StartupPath and Setting_en.ini.
            string path = Path.GetTempPath().TrimEnd('/') + "\\" + Guid.NewGuid() + ".ini";
            IniFile iniFile = new IniFile();
            iniFile.fileCreate(path);
            try
            {
                Assert.IsTrue(iniFile.writeString("FILE PATH", "Logo", "/tmp/logo.bin"));
                Assert.IsTrue(iniFile.writeString("FILE CHECKED", "DSP", Convert.ToString(true)));
                // Writing the same key again replaces its value.
                Assert.IsTrue(iniFile.writeString("FILE PATH", "Logo", "/tmp/other.bin"));

                // "LOGO" finds the key written as "Logo", so key lookup ignores case.
                Assert.AreEqual("/tmp/other.bin", iniFile.readString("FILE PATH", "LOGO", ""));
                Assert.IsTrue(iniFile.readBool("FILE CHECKED", "DSP", false));
                // A missing key or section gives back the default.
                Assert.AreEqual("none", iniFile.readString("FILE PATH", "CPS", "none"));
                Assert.IsTrue(iniFile.readBool("NO SECTION", "DSP", true));
                string text = File.ReadAllText(path);
                // fileCreate starts the file with a "#ini file" header line.
                StringAssert.StartsWith("#ini file", text);
                StringAssert.Contains("Logo=/tmp/other.bin", text);

                iniFile.writeString("FILE CHECKED", "CPS", "yes");
                // "yes" is not a boolean string, so readBool throws instead of returning the
                // default.
                Assert.Throws<ApplicationException>(() => iniFile.readBool("FILE CHECKED", "CPS", false));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Test]
        public void NothingIsReadOrWrittenBeforeFileCreate()
        {
            IniFile iniFile = new IniFile();
            // Before fileCreate, reads return null rather than the default, and writes report
            // false.
            Assert.IsNull(iniFile.readString("PORT", "COM", "COM1"));
            Assert.IsFalse(iniFile.writeString("PORT", "COM", "COM1"));
        }
    }
}
