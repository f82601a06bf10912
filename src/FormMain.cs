/*
 * Main window that binds one DataRadioInfo to its controls and runs a single read or write for
 * each button click. A click calls Transfer, which calls RunWriFreq. RunWriFreq opens a serial
 * port, passes it to WriFreq1 along with the data and the direction, runs DoIt1 and closes the
 * port. Transfer then shows the result or the error in the status bar and re-reads every binding.
 * The settings button opens a modal editor over the shared settings object.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using CPS_NoneDisplay.Data;

namespace CPS_NoneDisplay
{
    /// <summary>
    /// 主窗口: reads and writes the radio's information over a serial port.
    /// </summary>
    public partial class FormMain : Form
    {
        /// <summary>
        /// 界面上的电台信息
        /// </summary>
        private DataRadioInfo radioInfo = new DataRadioInfo();

        public FormMain()
        {
            InitializeComponent();
            // The port list is read once, here. A port added later is not listed, although a name
            // can still be typed into the editable box.
            comboBoxPort.Items.AddRange(SerialPort.GetPortNames());
            // Model binds to SelectedIndex, so Model 1 selects the second entry, CALDEVEX-369.
            // OnPropertyChanged pushes a new selection into radioInfo straight away.
            comboBoxModel.DataBindings.Add("SelectedIndex", radioInfo, "Model", false, DataSourceUpdateMode.OnPropertyChanged);
            textBoxSoftwareVersion.DataBindings.Add("Text", radioInfo, "SoftwareVersion");
            // Formatting is enabled so that these int properties are converted to and from the
            // text box's string.
            textBoxFrequencyBand.DataBindings.Add("Text", radioInfo, "FrequencyBand", true, DataSourceUpdateMode.OnPropertyChanged);
            textBoxJmpFreq.DataBindings.Add("Text", radioInfo, "JmpFreq", true, DataSourceUpdateMode.OnPropertyChanged);
            // These are strings, so no formatting is needed, and each keystroke updates radioInfo.
            textBoxSerialNumber.DataBindings.Add("Text", radioInfo, "SerialNumber", false, DataSourceUpdateMode.OnPropertyChanged);
            textBoxEmbeddedinformation.DataBindings.Add("Text", radioInfo, "Embeddedinformation", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// 读写电台信息: opens the port as WriFreq1.ConfigComPort sets one, runs one transfer and
        /// closes the port. A read's results are copied into data on success. A port that fails
        /// to open throws.
        /// </summary>
        internal static RESULT_STATE RunWriFreq(string portName, DataRadioInfo data, WRIFREQ_DIR dir)
        {
            // Fixed link settings: 9600 baud, 8 data bits, no parity, one stop bit, with DTR and
            // RTS raised. A bad or busy port name throws here, before the try block, so the
            // exception reaches the caller.
            MySerialPort port = new MySerialPort();
            port.PortName = portName;
            port.BaudRate = 9600;
            port.DataBits = 8;
            port.Parity = Parity.None;
            port.StopBits = StopBits.One;
            port.DtrEnable = true;
            port.RtsEnable = true;
            port.Open();

            try
            {
                // A read's results land in bufForData. They are copied into data only after a
                // successful read, so a failed read skips the copies.
                WriFreq1 wriFreq = new WriFreq1(port, data, dir);
                RESULT_STATE result = wriFreq.DoIt1();
                if (result == RESULT_STATE.SUCCESS && dir == WRIFREQ_DIR.DIR_READ)
                {
                    // Each copy goes through a setter, so bound controls receive one
                    // PropertyChanged per field.
                    data.Model = wriFreq.bufForData.Model;
                    data.SoftwareVersion = wriFreq.bufForData.SoftwareVersion;
                    data.FrequencyBand = wriFreq.bufForData.FrequencyBand;
                    data.JmpFreq = wriFreq.bufForData.JmpFreq;
                    data.SerialNumber = wriFreq.bufForData.SerialNumber;
                    data.Embeddedinformation = wriFreq.bufForData.Embeddedinformation;
                }
                return result;
            }
            finally
            {
                // Runs on every exit from the try block, including an exception thrown inside
                // WriFreq1.
                port.Close();
            }
        }

        /// <summary>
        /// 读写并在状态栏显示结果
        /// </summary>
        private void Transfer(WRIFREQ_DIR dir)
        {
            try
            {
                // The RESULT_STATE is appended by its enum name, for example "Read: SUCCESS" or
                // "Write: ILLEAGE_PWD".
                toolStripStatusLabel.Text = (dir == WRIFREQ_DIR.DIR_READ ? "Read: " : "Write: ")
                    + RunWriFreq(comboBoxPort.Text, radioInfo, dir);
            }
            catch (Exception ex)
            {
                // An empty port name or a failed open ends up here, and radioInfo keeps its
                // previous values.
                toolStripStatusLabel.Text = "Cannot open port " + comboBoxPort.Text + ": " + ex.Message;
            }

            // Mono's bindings do not follow PropertyChanged, so the controls read the values again.
            foreach (Binding binding in BindingContext[radioInfo].Bindings)
            {
                binding.ReadValue();
            }
        }

        private void buttonRead_Click(object sender, EventArgs e)
        {
            Transfer(WRIFREQ_DIR.DIR_READ);
        }

        private void buttonWrite_Click(object sender, EventArgs e)
        {
            Transfer(WRIFREQ_DIR.DIR_WRITE);
        }

        private void buttonSystemInfo_Click(object sender, EventArgs e)
        {
            // Each click creates a new window, but every window edits the same static settings
            // object, so changes remain after the dialog closes.
            new FormSystemInfo().ShowDialog(this);
        }
    }
}
