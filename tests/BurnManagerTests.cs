/*
 * Drives a BurnManager against a board.py process that plays the board. The process opens a serial
 * port and prints its name as its first line, stores each file it receives under folder/board, and
 * prints one "saved … announced … received …" line per file. Manager wires the log box and the
 * progress and form callbacks into the recording fields, and Download runs downloadFile on a
 * worker thread. The tests then check the board's report lines, the stored bytes and what the
 * callbacks and the log recorded. Each test gets its own temporary folder, and teardown kills any
 * board still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace FR8000_DWN.Tests
{
    [TestFixture]
    public class BurnManagerTests
    {
        string folder;
        Process board;
        RichTextBox log;
        int[] lastProgress;
        bool formEnabled;

        [SetUp]
        public void CreateFolder()
        {
            // A fresh GUID folder per test keeps one test's board output from being read by
            // another.
            folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
        }

        [TearDown]
        public void StopBoard()
        {
            // Null when the test never started a board, or when the test killed the board itself
            // and cleared the field.
            if (board != null)
            {
                board.Kill();
                board = null;
            }
            // Recursive, so the board subfolder with the received files goes too.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A BurnManager joined as mForm joins it: the log box, the progress bar and the controls.
        /// </summary>
        BurnManager Manager()
        {
            log = new RichTextBox();
            // InfoPrint invokes on the log box, which needs its handle.
            IntPtr handle = log.Handle;
            BurnManager burnManager = new BurnManager();
            burnManager.WinInfoDisplay = log;
            // Keeps only the latest (num, pos) pair, so a finished three-file run leaves {3, 100}.
            burnManager.updatePB = new BurnManager.burnProcessBar((num, pos) => lastProgress = new[] { num, pos });
            // Records the last mode passed, so the tests see whether the form ended up re-enabled.
            burnManager.formDisplay = new BurnManager.formControlDelegate(mode => formEnabled = mode);
            return burnManager;
        }

        /// <summary>
        /// Starts the board's stand-in, saving into folder/board, and returns its port.
        /// </summary>
        string StartBoard(long capacity = long.MaxValue)
        {
            // The scripts folder sits two directories above the test assembly's directory.
            string stubs = Path.Combine(Path.GetDirectoryName(typeof(BurnManagerTests).Assembly.Location), "..", "..", "stubs");
            // Arguments are the folder to store into and the byte capacity, with paths quoted in
            // case they hold spaces. The default long.MaxValue sets no practical limit.
            ProcessStartInfo info = new ProcessStartInfo("python3", "\"" + Path.Combine(stubs, "board.py") + "\" \"" + Path.Combine(folder, "board") + "\" " + capacity);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            board = Process.Start(info);
            // Only the first line is read here; the tests read the per-file report lines later.
            return board.StandardOutput.ReadLine();
        }

        /// <summary>
        /// Runs the download on a background thread, as mForm does, pumping the log's messages
        /// until it ends; a download that hangs fails the test.
        /// </summary>
        void Download(BurnManager burnManager)
        {
            Thread threadBurn = new Thread(new ThreadStart(burnManager.downloadFile));
            threadBurn.IsBackground = true;
            threadBurn.Start();
            // The worker gets 30 seconds before the test gives up.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (threadBurn.IsAlive && DateTime.Now < end)
            {
                // Pumping lets the worker's Invoke calls on the log box run; without it the worker
                // would wait on the UI thread forever.
                Application.DoEvents();
            }
            Assert.IsFalse(threadBurn.IsAlive, "The download did not finish: " + log.Text);
        }

        string WriteFile(string name, byte[] data)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>
        /// A fixed seed gives the same bytes each time, so two calls with one seed produce
        /// identical blocks.
        /// </summary>
        static byte[] Noise(int length, int seed)
        {
            byte[] data = new byte[length];
            new Random(seed).NextBytes(data);
            return data;
        }

        [Test]
        public void TheFormBuildsWithItsResources()
        {
            // The window's icon comes from mForm.resx; without it the form cannot be built.
            Assert.DoesNotThrow(() => new mForm().Dispose());
        }

        [Test]
        public void FirmwareUpdateSendsTheTickedFilesToTheBoard()
        {
            // Builds 8000 bytes: 3000 random bytes, 2000 zeros, then the same 3000 bytes again,
            // which gives the compressor a run and a repeat to pack.
            byte[] dsp = Noise(3000, 1).Concat(new byte[2000]).Concat(Noise(3000, 1)).ToArray();
            byte[] cps = Noise(2500, 2);
            byte[] logo = Noise(300, 3);
            BurnManager burnManager = Manager();
            burnManager.ComPortOpen("115200", StartBoard());
            burnManager.DspChecked = true;
            burnManager.CpsChecked = true;
            burnManager.LogoChecked = true;
            burnManager.DspPath = WriteFile("dsp.bin", dsp);
            burnManager.CpsPath = WriteFile("cps.bin", cps);
            burnManager.LogoPath = WriteFile("logo.bin", logo);

            // In l3dwn mode the three ticked DSP, CPS and logo files all exist, so the count is 3.
            Assert.AreEqual(3, burnManager.checkFileAll(BurnManager.BURNMODE.l3dwn));
            Download(burnManager);
            burnManager.ComPortClose();

            // The announced size is the original 8000 bytes, but the received count is the
            // compressed size, so only the prefix is checked.
            StringAssert.StartsWith("saved dsp_main.bin announced " + dsp.Length + " ", board.StandardOutput.ReadLine());
            Assert.AreEqual("saved rcdb.bin announced 2500 received 2500", board.StandardOutput.ReadLine());
            Assert.AreEqual("saved gif_package.bin announced 300 received 300", board.StandardOutput.ReadLine());
            byte[] sent = File.ReadAllBytes(Path.Combine(folder, "board", "dsp_main.bin"));
            // The board stores the DSP image as sent, which is compressed, so decompressing it
            // must give back the original bytes.
            CollectionAssert.AreEqual(dsp, BurnManager.Decompress(sent.ToList()));
            // CPS and logo files travel uncompressed and are compared byte for byte.
            CollectionAssert.AreEqual(cps, File.ReadAllBytes(Path.Combine(folder, "board", "rcdb.bin")));
            CollectionAssert.AreEqual(logo, File.ReadAllBytes(Path.Combine(folder, "board", "gif_package.bin")));
            CollectionAssert.AreEqual(new[] { 3, 100 }, lastProgress);
            Assert.IsTrue(formEnabled);
            StringAssert.Contains("Download finished", log.Text);
            StringAssert.DoesNotContain("CMD ERROR", log.Text);
        }

        [Test]
        public void FirmwareUpdateStopsAtAFrameTheBoardRefuses()
        {
            BurnManager burnManager = Manager();
            // The board accepts only 2048 bytes per file.
            burnManager.ComPortOpen("115200", StartBoard(2048));
            burnManager.DspChecked = true;
            burnManager.CpsChecked = true;
            burnManager.LogoChecked = true;
            burnManager.DspPath = WriteFile("dsp.bin", new byte[3000]);
            burnManager.CpsPath = WriteFile("cps.bin", Noise(3000, 2));
            burnManager.LogoPath = WriteFile("logo.bin", Noise(300, 3));

            Assert.AreEqual(3, burnManager.checkFileAll(BurnManager.BURNMODE.l3dwn));
            Download(burnManager);
            burnManager.ComPortClose();
            // Killing the board ends its output, so ReadToEnd returns what it printed instead of
            // waiting.
            board.Kill();
            string saved = board.StandardOutput.ReadToEnd();
            board = null;

            // The zeros compress to fit; the CPS file's third frame goes past the board's 2048 bytes.
            StringAssert.StartsWith("saved dsp_main.bin announced 3000 ", saved);
            // After the refusal nothing more is sent, so neither later file is reported.
            StringAssert.DoesNotContain("rcdb.bin", saved);
            StringAssert.DoesNotContain("gif_package.bin", saved);
            StringAssert.Contains("CMD ERROR", log.Text);
            StringAssert.Contains("Download failed", log.Text);
            StringAssert.DoesNotContain("Download finished", log.Text);
            // The form is re-enabled even after a failed download.
            Assert.IsTrue(formEnabled);
        }

        [Test]
        public void L2DownloadSendsTheBootloader()
        {
            byte[] l2 = Noise(1500, 4);
            BurnManager burnManager = Manager();
            burnManager.ComPortOpen("115200", StartBoard());
            burnManager.L2Checked = true;
            burnManager.L2Path = WriteFile("l2.bin", l2);

            Assert.AreEqual(1, burnManager.checkFileAll(BurnManager.BURNMODE.l2dwn));
            Download(burnManager);
            burnManager.ComPortClose();

            Assert.AreEqual("saved bootloader.bin announced 1500 received 1500", board.StandardOutput.ReadLine());
            CollectionAssert.AreEqual(l2, File.ReadAllBytes(Path.Combine(folder, "board", "bootloader.bin")));
            StringAssert.DoesNotContain("CMD ERROR", log.Text);
        }

        [Test]
        public void CheckFileAllRefusesMissingOrNoFiles()
        {
            // A ticked file that does not exist yields 0 and logs a path error.
            BurnManager missing = Manager();
            missing.CpsChecked = true;
            missing.CpsPath = Path.Combine(folder, "missing.bin");
            Assert.AreEqual(0, missing.checkFileAll(BurnManager.BURNMODE.l3dwn));
            StringAssert.Contains("Cps file path error", log.Text);

            // With nothing ticked the count is 0.
            BurnManager none = Manager();
            Assert.AreEqual(0, none.checkFileAll(BurnManager.BURNMODE.l3dwn));
            StringAssert.Contains("Not file chosed", log.Text);

            // In l2dwn mode only the L2 file counts, even though DSP is also ticked.
            BurnManager l2 = Manager();
            l2.L2Checked = true;
            l2.L2Path = WriteFile("l2.bin", new byte[10]);
            l2.DspChecked = true;
            l2.DspPath = WriteFile("dsp.bin", new byte[10]);
            Assert.AreEqual(1, l2.checkFileAll(BurnManager.BURNMODE.l2dwn));
        }

        [Test]
        public void PortOpensAndClosesOrReportsWhyNot()
        {
            // A path inside the empty test folder, so no such port exists.
            string missingPort = Path.Combine(folder, "ttyMissing");
            BurnManager burnManager = Manager();
            burnManager.ComPortOpen("115200", missingPort);
            Assert.IsFalse(burnManager.PortIsOpen);
            // The open must not be reported as successful, but some explanation must be logged.
            StringAssert.DoesNotContain(missingPort + "Open", log.Text);
            Assert.IsNotEmpty(log.Text.Trim());

            string port = StartBoard();
            burnManager = Manager();
            burnManager.ComPortOpen("115200", port);
            Assert.IsTrue(burnManager.PortIsOpen);
            // Success is logged as the port name followed by "Open ".
            StringAssert.Contains(port + "Open ", log.Text);
            burnManager.ComPortClose();
            Assert.IsFalse(burnManager.PortIsOpen);
            StringAssert.Contains(port + "Close ", log.Text);
        }

        [Test]
        public void PortListIsTheMachinesPortsSorted()
        {
            ComboBox comboBox = new ComboBox();
            // A leftover entry checks that refreshing replaces the list instead of appending to
            // it.
            comboBox.Items.Add("stale");
            new BurnManager().ComPortRefresh(comboBox);
            string[] names = SerialPort.GetPortNames();
            Array.Sort(names);
            CollectionAssert.AreEqual(names, comboBox.Items);
        }

        [Test]
        public void DecompressGivesBackWhatCompressPacked()
        {
            // The input holds every byte value once, a 5000-byte run of spaces, 5000 random bytes,
            // and a copy of the first 3000 bytes, 13256 bytes in all.
            List<byte> input = Enumerable.Range(0, 256).Select(i => (byte)i).ToList();
            input.AddRange(Enumerable.Repeat((byte)0x20, 5000));
            input.AddRange(Noise(5000, 5));
            input.AddRange(input.GetRange(0, 3000));
            CollectionAssert.AreEqual(input, BurnManager.Decompress(BurnManager.Compress(input)));
        }
    }
}
