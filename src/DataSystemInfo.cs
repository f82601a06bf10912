/*
 * Holds a set of device settings as bindable integer codes, strings and a 16-entry string table,
 * and reports every change through INotifyPropertyChanged so bound views refresh. Most integer
 * properties share one setter pattern: a value above that property's maximum is replaced by 0, the
 * backing field is written, and then a change notification carrying the property's own name is
 * raised. Only the upper bound is checked, so negative values are stored unchanged. Pd, the two
 * password strings, Last_set_time and the code table accept any value. The field initializers give
 * the starting values a fresh instance reports before anything is assigned.
 */
using System.ComponentModel;

namespace CPS_NoneDisplay.Data
{
    public class DataSystemInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter funnels through here, and the string passed must match the public property
        /// name exactly, or a binding on that property will not refresh. When no handler is
        /// attached the call does nothing.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Starting values for a new instance, each chosen within its property's accepted range.
        /// For example, sql = 5 sits inside Sql's 0..9 and tail = 4 is Tail's highest allowed
        /// value.
        /// </summary>
        private int sql=5;
        private int toT=0;
        private int tOTAlarm = 0;
        private int toTResume = 0;
        private int tOTKeyAgain = 0;
        private int pd = 0;
        private int jmp = 0;
        private int voxLv = 0;
        private int voxDelay = 0;
        private int save = 0;
        private int beep = 1;
        private int voice = 1;
        private int lowBattAlarm = 1;
        private int emphasis = 1;
        private int tail=4;
        private int pF1Short=1;
        private int pF1Long=4;
        private int pF2Short=2;
        private int pF2Long=5;
        private int pF3Short=7;
        private int pF3Long=0;
        private int chScanPriorType=0;
        private int priorCh=0;
        private int flyBcakA=0;
        private int flyBcakB=0;
        private int rxScanReginDelayTime=2;
        private int txScanReginDelayTime=2;

        /// <summary>
        /// The passwords start as empty strings rather than null.
        /// </summary>
        private string programPwd="";


        private string optPwd="";
        private int scramCode=2;
        private int dot1Code=9;
        private int dot2Code=9;
        private int denoise=0;
        private int scramHoldTime=15;
        private int codeTxPreTime=5;

        /// <summary>
        /// PF4 defaults to 3 for short press and 6 for long press, both inside the 0..7 range its
        /// setters enforce.
        /// </summary>
        private int pF4Short = 3;
        private int pF4Long = 6;

        /// <summary>
        /// Field initializers run before this body, so the 16-slot table already exists here and
        /// every slot is set to "" instead of being left null.
        /// </summary>
        public DataSystemInfo()
        {
            for (int i = 0; i < frequency_Measuring_Code_Table.Length; i++)
            {
                Frequency_Measuring_Code_Table[i] = "";
            }
        }

        /// <summary>
        /// The array length of 16 is fixed here; the constructor loop depends on it.
        /// </summary>
        string[] frequency_Measuring_Code_Table = new string[16]; //频率 + 码设置表

        /// <summary>
        /// The setter swaps in the caller's array as it stands: no length check, no null check and
        /// no change notification. Code that relies on 16 non-null slots has to supply such an
        /// array itself.
        /// </summary>
        public string[] Frequency_Measuring_Code_Table
        {
            get { return frequency_Measuring_Code_Table; }
            set { frequency_Measuring_Code_Table = value; }
        }

        private int testjump = 0; //测试MIC钥匙开关

        public int Testjump
        {
            get { return testjump; }
            set {
                // Accepts only 0 or 1. Setting 2 stores 0, so an out-of-range value switches the
                // setting off rather than pinning it at 1.
                if (value > 1) value = 0;
                testjump = value; NotifyPropertyChanged("Testjump");
            }
        }

        /// <summary>
        /// Starts at 2, the highest value the setter accepts. Any value of 3 or more turns into 0.
        /// </summary>
        private int testmode = 2; //出厂测试模式

        public int Testmode
        {
            get { 
                return testmode; 
            }
            set {
                if (value > 2) value = 0;
                testmode = value; 
                NotifyPropertyChanged("Testmode");
            }
        }
        
        private string last_set_time = "";

        /// <summary>
        /// Takes any string, including null, and still raises the notification.
        /// </summary>
        public string Last_set_time
        {
            get { return last_set_time; }
            set { last_set_time = value; NotifyPropertyChanged("Last_set_time"); }
        }

        public int ToT
        {
            get { return toT; }
            set
            {
                // ToT, TOTAlarm, ToTResume and TOTKeyAgain all accept 0..10. Setting 11 stores 0,
                // not 10.
                if (value > 10) value = 0;
                toT = value;
                NotifyPropertyChanged("ToT");
            }
        }

        public int TOTAlarm
        {
            get { return tOTAlarm; }
            set
            {
                if (value > 10) value = 0;
                tOTAlarm = value;
                NotifyPropertyChanged("TOTAlarm");
            }
        }

        public int ToTResume
        {
            get { return toTResume; }
            set
            {
                if (value > 10) value = 0;
                toTResume = value;
                NotifyPropertyChanged("ToTResume");
            }
        }

        public int TOTKeyAgain
        {
            get { return tOTKeyAgain; }
            set
            {
                if (value > 10) value = 0;
                tOTKeyAgain = value;
                NotifyPropertyChanged("TOTKeyAgain");
            }
        }

        public int Sql
        {
            get { return sql; }
            set
            {
                // Sql, VoxLv and VoxDelay accept 0..9. For example, 10 becomes 0.
                if (value > 9) value = 0;
                sql = value;
                NotifyPropertyChanged("Sql");
            }
        }

        /// <summary>
        /// The only integer property here with no range rule: any int, negative or large, is stored
        /// and notified as given.
        /// </summary>
        public int Pd
        {
            get { return pd; }
            set { pd = value;
            NotifyPropertyChanged("Pd");
            }
        }

        public int Jmp
        {
            get { return jmp; }
            set
            {
                // Save, Beep, LowBattAlarm, Emphasis, Jmp and Denoise behave as on/off flags. Any
                // value above 1 is stored as 0.
                if (value > 1) value = 0;
                jmp = value;
                NotifyPropertyChanged("Jmp");
            }
        }

        public int VoxLv
        {
            get { return voxLv; }
            set
            {
                if (value > 9) value = 0;
                voxLv = value;
                NotifyPropertyChanged("VoxLv");
            }
        }

        public int VoxDelay
        {
            get { return voxDelay; }
            set
            {
                if (value > 9) value = 0;
                voxDelay = value;
                NotifyPropertyChanged("VoxDelay");
            }
        }

        public int Save
        {
            get { return save; }
            set
            {
                if (value > 1) value = 0;
                save = value;
                NotifyPropertyChanged("Save");
            }
        }

        public int Beep
        {
            get { return beep; }
            set {
                if (value > 1) value = 0;
                beep = value;
                NotifyPropertyChanged("Beep"); }
        }

        public int Voice
        {
            get { return voice; }
            set {
                // Voice allows three values, 0..2, so 3 wraps to 0.
                if (value > 2) value = 0;
                voice = value;
                NotifyPropertyChanged("Voice");
            }
        }

        public int LowBattAlarm
        {
            get { return lowBattAlarm; }
            set {
                if (value > 1) value = 0;
                lowBattAlarm = value;
                NotifyPropertyChanged("LowBattAlarm");
            }
        }

        public int Emphasis
        {
            get { return emphasis; }
            set {
                if (value > 1) value = 0;
                emphasis = value;
                NotifyPropertyChanged("Emphasis");
            }
        }

        public int Tail
        {
            get { return tail; }
            set
            {
                // Tail allows 0..4. Its default of 4 is the top of that range, and 5 would store
                // 0.
                if (value > 4) value = 0;
                tail = value;
                NotifyPropertyChanged("Tail");
            }
        }

        #region 功能键设置
        #region PF1设置,短按长按
        /// <summary>
        /// Every PF short and long setter shares the range 0..7. Setting 8 on any of them stores 0,
        /// and the defaults (1, 4, 2, 5, 7, 0, 3, 6) all fall inside that range.
        /// </summary>
        public int PF1Short
        {
            get { return pF1Short; }
            set
            {
                if (value > 7) value = 0;
                pF1Short = value;
                NotifyPropertyChanged("PF1Short");
            }
        }

        public int PF1Long
        {
            get { return pF1Long; }
            set
            {
                if (value > 7) value = 0;
                pF1Long = value;
                NotifyPropertyChanged("PF1Long");
            }
        }
        #endregion

        #region PF2设置，短按长按
        public int PF2Short
        {
            get { return pF2Short; }
            set
            {
                if (value > 7) value = 0;
                pF2Short = value;
                NotifyPropertyChanged("PF2Short");
            }
        }

        public int PF2Long
        {
            get { return pF2Long; }
            set
            {
                if (value > 7) value = 0;
                pF2Long = value;
                NotifyPropertyChanged("PF2Long");
            }
        }
        #endregion

        #region  PF3设置，短按长按
        public int PF3Short
        {
            get { return pF3Short; }
            set
            {
                if (value > 7) value = 0;
                pF3Short = value;
                NotifyPropertyChanged("PF3Short");
            }
        }

        public int PF3Long
        {
            get { return pF3Long; }
            set
            {
                if (value > 7) value = 0;
                pF3Long = value;
                NotifyPropertyChanged("PF3Long");
            }
        }
        #endregion

        
        /// <summary>
        /// PF4 uses the same 0..7 rule as PF1 to PF3, so a value of 8 or more resets it to 0.
        /// </summary>
        public int PF4Short
        {
            get { return pF4Short; }
            set
            {
                if (value > 7) value = 0;
                pF4Short = value;
                NotifyPropertyChanged("PF4Short");
            }
        }

        public int PF4Long
        {
            get { return pF4Long; }
            set
            {
                if (value > 7) value = 0;
                pF4Long = value;
                NotifyPropertyChanged("PF4Long");
            }
        }
        #endregion
        #region 通道控制
        /// <summary>
        /// 通道控制
        /// </summary>
        public int ChScanPriorType
        {
            get { return chScanPriorType; }
            set
            {
                // Allows 0..2. Any value of 3 or more stores 0.
                if (value > 2) value = 0;
                chScanPriorType = value;
                NotifyPropertyChanged("ChScanPriorType");
            }
        }

        public int PriorCh
        {
            get { return priorCh; }
            set
            {
                // The bound is 16 inclusive, so 17 distinct values (0..16) are kept. Setting 17
                // stores 0.
                if (value > 16) value = 0;
                priorCh = value;
                NotifyPropertyChanged("PriorCh");
            }
        }

        public int FlyBcakA
        {
            get { return flyBcakA; }
            set
            {
                // FlyBcakA and FlyBcakB each accept 0..90 independently. Setting 91 on either one
                // stores 0 there and leaves the other unchanged.
                if (value > 90) value = 0;
                flyBcakA = value;
                NotifyPropertyChanged("FlyBcakA");
            }
        }


        public int FlyBcakB
        {
            get { return flyBcakB; }
            set
            {
                if (value > 90) value = 0;
                flyBcakB = value;
                NotifyPropertyChanged("FlyBcakB");
            }
        }

        public int RxScanReginDelayTime
        {
            get { return rxScanReginDelayTime; }
            set
            {
                // Both scan delay times accept 0..300 and start at 2. A value of 301 becomes 0.
                if (value > 300) value = 0;
                rxScanReginDelayTime = value;
                NotifyPropertyChanged("RxScanReginDelayTime");
            }
        }

        public int TxScanReginDelayTime
        {
            get { return txScanReginDelayTime; }
            set
            {
                if (value > 300) value = 0;
                txScanReginDelayTime = value;
                NotifyPropertyChanged("TxScanReginDelayTime");
            }
        }

        /// <summary>
        /// The backing field is named like a property. The public wrapper is ScanReturnType1, and
        /// that is the name bindings must use.
        /// </summary>
        private int ScanReturnType = 0;
        public int ScanReturnType1
        {
            get { return ScanReturnType; }
            set
            {
                // Allows 0..3. The notification that follows is raised as "ScanReturnType1",
                // matching the wrapper property's name and not this field's.
                if (value > 3) value = 0;
                ScanReturnType = value;
                NotifyPropertyChanged("ScanReturnType1");
            }
        }

        

       
        #endregion

        #region 密码
        /// <summary>
        /// 编程密码
        /// </summary>
        public string ProgramPwd
        {
            get { return programPwd; }
            // Stored exactly as given, with no length, character or null check, and a notification
            // is raised on every assignment, even when the value is unchanged.
            set {
                programPwd = value;
                NotifyPropertyChanged("ProgramPwd");
            }
        }
        private int scanmode = 0;
        public int Scanmode
        {
            get { return scanmode ; }
            set
            {
                // Scanmode accepts only 0 or 1. Any value of 2 or more is stored as 0.
                if (value > 1) value = 0;
                scanmode = value;
                NotifyPropertyChanged("Scanmode");
            }
        }

        /// <summary>
        /// 操作密码
        /// </summary>
        public string OptPwd
        {
            get { return optPwd; }
            // Like ProgramPwd, any string is accepted unchecked, and a null assigned here replaces
            // the empty-string default.
            set {
                optPwd = value;
                NotifyPropertyChanged("OptPwd");
            }
        }
        #endregion

        #region 其他
        /// <summary>
        /// 加密代码
        /// </summary>
        public int ScramCode
        {
            get { return scramCode; }
            set
            {
                // ScramCode, Dot1Code and Dot2Code share the range 0..15, so 16 becomes 0.
                // Dot1Code and Dot2Code both start at 9, and ScramCode starts at 2.
                if (value > 15) value = 0;
                scramCode = value;
                NotifyPropertyChanged("ScramCode");
            }
        }

        /// <summary>
        /// DOT1监听码
        /// </summary>
        public int Dot1Code
        {
            get { return dot1Code; }
            set {
                if (value > 15) value = 0;
                dot1Code = value;
                NotifyPropertyChanged("Dot1Code");
            }
        }

        /// <summary>
        /// DOT2监听码
        /// </summary>
        public int Dot2Code
        {
            get { return dot2Code; }
            set {
                if (value > 15) value = 0;
                dot2Code = value;
                NotifyPropertyChanged("Dot2Code");
            }
        }

        /// <summary>
        /// 数码降噪
        /// </summary>
        public int Denoise
        {
            get { return denoise; }
            set {
                if (value > 1) value = 0;
                denoise = value;
                NotifyPropertyChanged("Denoise");
            }
        }

        /// <summary>
        /// 加密保持时间
        /// </summary>
        public int ScramHoldTime
        {
            get { return scramHoldTime; }
            set {
                // ScramHoldTime and CodeTxPreTime both accept 0..50 and start at 15 and 5. Setting
                // 51 on either one stores 0.
                if (value> 50) value = 0;
                scramHoldTime = value;
                NotifyPropertyChanged("ScramHoldTime");
            }
        }

        /// <summary>
        /// TX码预发延时
        /// </summary>
        public int CodeTxPreTime
        {
            get { return codeTxPreTime; }
            set {
                if (value > 50) value = 0;
                codeTxPreTime = value;
                NotifyPropertyChanged("CodeTxPreTime");
            }
        }
        #endregion
    }
}
