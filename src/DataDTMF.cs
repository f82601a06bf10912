/*
 * Holds nine DTMF settings as plain integer auto-properties. There is no range check and no change
 * notification, so any int value is stored exactly as it is given.
 */
namespace CPS_NoneDisplay.Data
{
    /// <summary>
    /// DTMF设置: the values WriFreq1.loadDTMFData1 packs into a frame.
    /// </summary>
    public class DataDTMF
    {
        public int SpeedSendDtmf { get; set; }
        public int DtmfPreloadTime { get; set; }
        public int FirstWordTime { get; set; }
        public int FirstWordDelayTime { get; set; }
        public int SideTone { get; set; }
        public int RemoteKillType { get; set; }
        public int AutoResponse { get; set; }
        public int CallGroupWord { get; set; }
        public int AutoResetTime { get; set; }
    }
}
