/*
 * Holds the radio's model, software version, band, hopping flag, serial number and embedded text
 * so that controls can bind to them. Each setter stores its value and then raises PropertyChanged
 * with its own public property name. There is no equality check, so assigning the current value
 * again still notifies every listener and every bound control.
 */
using System.ComponentModel;

namespace CPS_NoneDisplay.Data
{
    /// <summary>
    /// Bindable radio information: what WriFreq1 reads from the radio and writes to it.
    /// </summary>
    public class DataRadioInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when at least one handler is attached; with no handlers the call
        /// does nothing. The name passed in must match the public property exactly, or bindings on
        /// that property will not refresh.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The numbers start at 0 and the strings start empty. A new instance therefore selects the
        /// first model entry and shows blank text boxes until a read fills it.
        /// </summary>
        private int model = 0;
        private string softwareVersion = "";
        private int frequencyBand = 0;
        private int jmpFreq = 0;
        private string serialNumber = "";
        private string embeddedinformation = "";

        /// <summary>
        /// 电台型号
        /// </summary>
        public int Model
        {
            get { return model; }
            set
            {
                model = value;
                NotifyPropertyChanged("Model");
            }
        }

        /// <summary>
        /// 电台软件版本
        /// </summary>
        public string SoftwareVersion
        {
            get { return softwareVersion; }
            set
            {
                softwareVersion = value;
                NotifyPropertyChanged("SoftwareVersion");
            }
        }

        /// <summary>
        /// 频段
        /// </summary>
        public int FrequencyBand
        {
            get { return frequencyBand; }
            set
            {
                frequencyBand = value;
                NotifyPropertyChanged("FrequencyBand");
            }
        }

        /// <summary>
        /// 跳频标志
        /// </summary>
        public int JmpFreq
        {
            get { return jmpFreq; }
            set
            {
                jmpFreq = value;
                NotifyPropertyChanged("JmpFreq");
            }
        }

        /// <summary>
        /// 序列号
        /// </summary>
        public string SerialNumber
        {
            get { return serialNumber; }
            set
            {
                serialNumber = value;
                NotifyPropertyChanged("SerialNumber");
            }
        }

        /// <summary>
        /// 首字模
        /// </summary>
        public string Embeddedinformation
        {
            get { return embeddedinformation; }
            set
            {
                // The length is not checked here; only the main form's text box limits typed input
                // to 16 characters.
                embeddedinformation = value;
                NotifyPropertyChanged("Embeddedinformation");
            }
        }
    }
}
