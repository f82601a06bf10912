namespace CPS_NoneDisplay.Data
{
    /// <summary>
    /// 读写方向
    /// </summary>
    public enum WRIFREQ_DIR
    {
        DIR_READ,
        DIR_WRITE
    }

    /// <summary>
    /// 读写状态: the steps of WriFreq1's state machine, in the order they run.
    /// </summary>
    public enum STATE
    {
        STATE_HANDSHAKE1,
        STATE_HANDSHAKE2,
        STATE_HANDSHAKE3,
        STATE_HANDSHAKE4,
        STATE_HANDSHAKE5,
        STATE_READ1,
        STATE_READ2,
        STATE_READ3,
        STATE_READ4,
        STATE_WRITE1,
        STATE_WRITE2,
        STATE_WRITE3,
        STATE_WRITE4
    }

    /// <summary>
    /// 读写结果
    /// </summary>
    public enum RESULT_STATE
    {
        SUCCESS,
        FAIL,
        ILLEAGE_HANDSHAKE,
        ILLEAGE_MODEL,
        ILLEAGE_PWD,
        ILLEAGE_FREDBAND,
        ILLEGAL_DATA
    }
}
