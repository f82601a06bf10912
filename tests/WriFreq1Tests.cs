/*
 * Exercises the real read and write path through FormMain.RunWriFreq against the stubs/radio.py
 * process. WithRadio starts that script with the device path and options, waits for it to print
 * the path back, runs the test body and then kills the process. The tests cover a write followed
 * by a read-back, full-length fields, the timer stopping after a transfer, and four refused
 * transfers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using CPS_NoneDisplay.Data;
using Xunit;

namespace CPS_NoneDisplay.Tests
{
    /// <summary>
    /// Reads and writes through FormMain.RunWriFreq (MySerialPort, WriFreq1, DataRadioInfo) against
    /// the stand-in radio, stubs/radio.py, started for each test.
    /// </summary>
    public class WriFreq1Tests
    {
        /// <summary>
        /// Every test uses this single path. It is passed to the script as the script's first
        /// argument.
        /// </summary>
        private const string RadioPath = "/tmp/ttyRADIOTEST";

        private static void WithRadio(string options, Action job)
        {
            // The script is located four directories above the test binaries. For example,
            // tests/bin/Debug/<framework>/ resolves to the repository root, so moving the output
            // folder breaks this lookup.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/radio.py"));
            // The script path is quoted in case it contains spaces. The options are not quoted, so
            // they split on spaces into separate arguments.
            ProcessStartInfo start = new ProcessStartInfo("python3", "\"" + script + "\" " + RadioPath + " " + options);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process radio = Process.Start(start))
            {
                try
                {
                    // Blocks until the script prints its first line, so the test body runs only
                    // once the device path exists. If the script exits first, ReadLine returns
                    // null and this assertion fails.
                    Assert.Equal(RadioPath, radio.StandardOutput.ReadLine());
                    job();
                }
                finally
                {
                    // Runs even when the body throws, so no radio process outlives its test.
                    // WaitForExit makes sure the process has ended before the next test reuses the
                    // path.
                    radio.Kill();
                    radio.WaitForExit();
                }
            }
        }

        [Theory]
        [InlineData("--model CALDEVEX-369 --band 2")]
        [InlineData("--model CALDEVEX-369 --band 2 --echo")]
        public void WriteThenReadBack(string options)
        {
            WithRadio(options, () =>
            {
                DataRadioInfo written = new DataRadioInfo();
                // Model 1 and FrequencyBand 2 match --model CALDEVEX-369 and --band 2, so the
                // write passes the model and band checks.
                written.Model = 1;
                written.SerialNumber = "SN01";
                written.Embeddedinformation = "HELLO";
                written.FrequencyBand = 2;
                written.JmpFreq = 1;
                Assert.Equal(RESULT_STATE.SUCCESS, FormMain.RunWriFreq(RadioPath, written, WRIFREQ_DIR.DIR_WRITE));

                // A fresh object shows that the values come back from the radio and not from the
                // written instance.
                DataRadioInfo read = new DataRadioInfo();
                Assert.Equal(RESULT_STATE.SUCCESS, FormMain.RunWriFreq(RadioPath, read, WRIFREQ_DIR.DIR_READ));
                Assert.Equal(1, read.Model);
                Assert.Equal("-369", read.SoftwareVersion);
                Assert.Equal("SN01", read.SerialNumber);
                Assert.Equal("HELLO", read.Embeddedinformation);
                Assert.Equal(2, read.FrequencyBand);
                Assert.Equal(1, read.JmpFreq);
            });
        }

        [Fact]
        public void ReadsFullLengthSerialAndText()
        {
            // SERIAL012345 has 12 characters and EMBEDDED-TEXT-16 has 16, matching the MaxLength
            // of the main form's two boxes, so the read must return both fields without
            // truncation.
            WithRadio("--band 3 --serial SERIAL012345 --text EMBEDDED-TEXT-16 --hopping 1", () =>
            {
                DataRadioInfo read = new DataRadioInfo();
                Assert.Equal(RESULT_STATE.SUCCESS, FormMain.RunWriFreq(RadioPath, read, WRIFREQ_DIR.DIR_READ));
                Assert.Equal("SERIAL012345", read.SerialNumber);
                Assert.Equal("EMBEDDED-TEXT-16", read.Embeddedinformation);
                Assert.Equal(3, read.FrequencyBand);
                Assert.Equal(1, read.JmpFreq);
            });
        }

        /// <summary>
        /// A finished transfer stops its repeating timeout timer.
        /// </summary>
        [Fact]
        public void FinishedTransferStopsItsTimer()
        {
            WithRadio("", () =>
            {
                // Drives WriFreq1 directly, with default port settings, so that the instance is
                // still available after DoIt1 for inspecting its private timer.
                using (MySerialPort port = new MySerialPort())
                {
                    port.PortName = RadioPath;
                    port.Open();
                    WriFreq1 wriFreq = new WriFreq1(port, new DataRadioInfo(), WRIFREQ_DIR.DIR_READ);
                    Assert.Equal(RESULT_STATE.SUCCESS, wriFreq.DoIt1());
                    // The timer is a private field looked up by name. Renaming it makes GetField
                    // return null and the test fail.
                    FieldInfo timer = typeof(WriFreq1).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance);
                    Assert.False(((System.Timers.Timer)timer.GetValue(wriFreq)).Enabled);
                }
            });
        }

        /// <summary>
        /// A wrong key, a read of an unknown model, a write for the other model and a write of
        /// another band are refused.
        /// </summary>
        [Theory]
        [InlineData("--key 313233343536", 0, 2, WRIFREQ_DIR.DIR_READ, RESULT_STATE.ILLEAGE_PWD)]
        [InlineData("--model UNKNOWN-9000", 0, 0, WRIFREQ_DIR.DIR_READ, RESULT_STATE.ILLEAGE_MODEL)]
        [InlineData("--band 2", 1, 2, WRIFREQ_DIR.DIR_WRITE, RESULT_STATE.ILLEAGE_MODEL)]
        [InlineData("--band 2", 0, 1, WRIFREQ_DIR.DIR_WRITE, RESULT_STATE.ILLEAGE_FREDBAND)]
        public void RefusesWrongKeyModelOrBand(string options, int model, int band, WRIFREQ_DIR dir, RESULT_STATE expected)
        {
            WithRadio(options, () =>
            {
                DataRadioInfo data = new DataRadioInfo();
                // Only Model and FrequencyBand are set. The same --band 2 radio refuses a write
                // with Model 1 as the wrong model and a write with Model 0 but band 1 as the wrong
                // band.
                data.Model = model;
                data.FrequencyBand = band;
                // Each refusal comes back as a RESULT_STATE value, not as an exception.
                Assert.Equal(expected, FormMain.RunWriFreq(RadioPath, data, dir));
            });
        }
    }
}
