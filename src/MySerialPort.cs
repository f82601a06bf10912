using System.IO.Ports;

namespace CPS_NoneDisplay.Data
{
    /// <summary>
    /// 串口: the port WriFreq1 talks to the radio through.
    /// </summary>
    public class MySerialPort : SerialPort
    {
    }
}
