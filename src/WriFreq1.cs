/*
 * Runs a serial exchange with a radio that reads or writes a small identity block: the serial
 * number, frequency band, hopping flag and embedded text, plus the model and software version
 * taken from the handshake reply. DoIt1 calls handShake and then readInfo1 or writeInfo1. Each of
 * these is a polling loop that switches on the shared state field, sends a packet built by
 * Composition_Package and waits until sp holds enough reply bytes. Timer_Elapsed runs beside the
 * loops on a timer and shares flagTransmitting, flagRetry, timesForRetry and state with them: it
 * resends the handshake, reopens the port under the next name, or ends the transfer. Reply offsets
 * depend on the *_len fields set during the handshake, and parsed values are stored in bufForData.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using DevComponents.DotNetBar;

namespace CPS_NoneDisplay.Data
{
    /// <summary>
    /// One instance holds a whole transfer: the reply buffer, the outgoing packet, the command
    /// templates and the step state are all instance fields. eepAddr1, read_cmd2 and
    /// freqBandMismatch keep their values after a run, so a second DoIt1 on the same instance
    /// starts from where the first one left them.
    /// </summary>
    class WriFreq1
    {
        /// <summary>
        /// The HANDSHAKE2 step sets these reply offsets. They equal the command array lengths when
        /// the reply starts with the echoed command, and zero when it starts with the radio's own
        /// header. Every later index into bufForReceiveData adds one of them, so the check-key ack
        /// is read at 3 + 10 = 13 with an echo and at 3 without one.
        /// </summary>
        private int handshake_cmd_len;
        private int read_cmd_total_len;
        private int read_checkkey_cmd_len;
        private int read_finish_cmd_len;
        private int write_cmd_total_len;
        private int write_checkkey_cmd_len;
        private int write_finish_cmd_len;

        /// <summary>
        /// Receives every value parsed from replies. For a read it is a new object made by the
        /// constructor. For a write it is the caller's object, so the model and band checks compare
        /// against what the caller supplied.
        /// </summary>
        public DataRadioInfo bufForData;
        /// <summary>
        /// The caller's object in both directions. The write path takes the band, the hopping flag,
        /// the serial number and the embedded text from it.
        /// </summary>
        private DataRadioInfo appData;
        public ushort eepAddr;

        /// <summary>
        /// DoIt1 sets this to 1. HANDSHAKE4 sends the stored check-key bytes when it is 1, and
        /// otherwise overwrites key bytes 4 to 9 with the operator password first.
        /// </summary>
        private int radioinfo1;

        /// <summary>
        /// Every send and poll goes through this port. During the handshake, Timer_Elapsed may
        /// close it and reopen it under another port name.
        /// </summary>
        MySerialPort sp;
        public WRIFREQ_DIR opDir;
        /// <summary>
        /// Also read and written by Timer_Elapsed. A timeout in HANDSHAKE2 sets it back to
        /// HANDSHAKE1, so the next loop pass resends the handshake.
        /// </summary>
        public STATE state;   //读写状态
        
        System.Timers.Timer timer;   //超时定时器
        /// <summary>
        /// Guards all three loops. DoIt1 sets it to true. It is cleared by Timer_Elapsed when it
        /// gives up, or by a step that ends the transfer. A loop can only exit without returning a
        /// value once this flag is false.
        /// </summary>
        public Boolean flagTransmitting;    //正在传输中标志
        /// <summary>
        /// While this flag is set, the loops skip their state step. Timer_Elapsed sets it at the
        /// start of a tick and in most paths clears it again before the tick ends.
        /// </summary>
        private Boolean flagRetry;  //超时重发标志
        public int totel;
        /// <summary>
        /// The field is static, so the index into the port-name list is shared by every instance.
        /// handShake resets it to 0, and Timer_Elapsed advances it once for each port it tries.
        /// </summary>
        private static int pIdx;
        public int progressV = 96;

        //报文
        private byte[] send_data_package = new byte[100];

        private byte[] read_cmd = { 0x24, 0x05, 0x01, 0x52, 0x00, 0x00, 0x08 };
        /// <summary>
        /// The read request for the current block. Bytes 4 and 5 hold eepAddr1, high byte first,
        /// and are rewritten after each block, so the first request asks for 0x03E0.
        /// </summary>
        private byte[] read_cmd2 = { 0x24, 0x05, 0x01, 0x52, 0x03, 0xE0, 0x08 };
        private byte[] buf1 = new byte[8];
        /// <summary>
        /// HANDSHAKE2 expects to find bytes 4 to 10 of this command at the same offsets at the
        /// start of a normal reply.
        /// </summary>
        private byte[] handshake = { 0x24, 0x0A, 0x01, 0x02, 0x43, 0x4F, 0x4E, 0x4E, 0x45, 0x43, 0x54, 0x02 };

        /// <summary>
        /// This array is public and is changed in place when radioinfo1 is not 1. Its bytes 4 to 9
        /// then hold the operator password for every later send from this instance.
        /// </summary>
        public byte[] checkkey_read = { 0x24, 0x08, 0x01, 0x52, 0x58, 0x59, 0x40, 0x31, 0x36, 0x00 };
        private byte[] checkkey_write = { 0x24, 0x08, 0x01, 0x57, 0x58, 0x59, 0x40, 0x31, 0x36, 0x00 };

        private byte[] read_finish_cmd = { 0x24, 0x05, 0x01, 0x52, 0x45, 0x4E, 0x44 };
        private byte[] write_finish_cmd = { 0x24, 0x05, 0x01, 0x57, 0x45, 0x4E, 0x44 };

        private byte[] write_cmd_template = { 0x24, 0x0d, 0x01, 0x57, 0x00, 0x00, 0x08, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
        /// <summary>
        /// WRITE1 fills the data bytes at offsets 7 to 14 and the address at offsets 4 and 5.
        /// Before each following block, WRITE2 copies write_cmd_template back over this array.
        /// </summary>
        private byte[] write_cmd = { 0x24, 0x0d, 0x01, 0x57, 0x00, 0x00, 0x08, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };

        private byte[] TabelHandShake1 = { 0x50, 0x52, 0x4F, 0x47, 0x52, 0x41, 0x4D, 0x23 };
        private byte[] TabelHandShake2 = { 0x49, 0x4E, 0x46, 0x4F, 0x52, 0x41, 0x4D, 0x23 };
        private byte[] TabelHandShake3 = { 0x52, 0x02, 0xF0, 0x06 };

        private byte[] TabelEndCommucation = { 0x45, 0x4E, 0x44, 0x23 };

        /// <summary>
        /// Each poll reads every pending byte into this buffer from offset 0. Each reply therefore
        /// overwrites the previous one, and all offsets count from the start of the latest read.
        /// </summary>
        private byte[] bufForReceiveData = new byte[206];    //接收数据

        /// <summary>
        /// The address of the block in progress. In both directions it steps by 8 from 0x3E0 to
        /// 0x3F8, which makes four blocks of eight bytes.
        /// </summary>
        public ushort eepAddr1 = 0x03E0;
        
        private Boolean model_pd = true;
        /// <summary>
        /// The number of timeouts left for the current step. Steps that make progress reset it to
        /// 3, and Timer_Elapsed counts it down.
        /// </summary>
        private int timesForRetry = 3;

        public int totel1 = 100;
        public int totel2 = 96;


        /// <summary>
        /// For DIR_READ, replies are parsed into a new DataRadioInfo kept in bufForData, and the
        /// caller's object is only held as appData. For a write, both fields point at the caller's
        /// object. The timeout timer is created and started here, before anything is sent.
        /// </summary>
        public WriFreq1(MySerialPort sP, DataRadioInfo data, WRIFREQ_DIR dir)
        {           
            sp = sP;
            if (dir == WRIFREQ_DIR.DIR_READ) {
                appData = data;
                bufForData = new DataRadioInfo(); 
                opDir = dir;
            }
            else {
                bufForData = data;     //应用数据指向该读写类数据
                appData = data;
                opDir = dir;
            }

            TimerInit();
        }

        /// <summary>
        /// 定时器
        /// </summary>
        private void TimerInit()
        {
            timer = new System.Timers.Timer();
            // There are 3000 ms between timeout ticks. The timer starts in the constructor and
            // repeats until DoIt1 ends, so ticks can arrive before DoIt1 starts sending.
            timer.Interval = 3000;
            timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
            timer.AutoReset = true;
            timer.Enabled = true;
        }

        /// <summary>
        /// 亦或校验函数
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="offset"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private byte xorChecksum(byte[] buf, int offset, int len)
        {
            Byte buf1 = buf[offset];
            for (int i = (offset + 1); i < (len + 1); i++)
            {
                buf1 ^= buf[i];
            }
            return buf1;
        }

        /// <summary>
        /// hex转字符串函数
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static string ToHexString(byte[] bytes) // 0xae00cf => "AE00CF "
        {
            String hexString = String.Empty;
            if (bytes != null)
            {
                StringBuilder strB = new StringBuilder();

                for (int i = 0; i < bytes.Length; i++)
                {
                    // Each byte becomes two upper-case hex digits with no separator, so {0xAE,
                    // 0x00, 0xCF} gives "AE00CF". A null array gives an empty string.
                    strB.Append(bytes[i].ToString("X2"));
                }
                hexString = strB.ToString();
            }
            return hexString;
        }

        /// <summary>
        /// 操作流程函数
        /// </summary>
        /// <returns></returns>
        public RESULT_STATE DoIt1()
        {
            // Any exception thrown while sending, polling or parsing inside the try is caught and
            // returned as ILLEGAL_DATA. The finally block still runs after the returns inside the
            // try.
            RESULT_STATE checkState = RESULT_STATE.SUCCESS;
            radioinfo1 = 1;
            // flagTransmitting must be true before any loop starts, because each loop only runs
            // while it is set. Starting at HANDSHAKE1 makes the first pass send the handshake
            // command.
            flagTransmitting = true;
            state = STATE.STATE_HANDSHAKE1;

            try
            {
                // When the handshake does not succeed, its own result (ILLEAGE_HANDSHAKE,
                // ILLEAGE_MODEL, ILLEAGE_FREDBAND or ILLEAGE_PWD) comes back through checkState,
                // and neither a read nor a write is started.
                if ((checkState = handShake()) == RESULT_STATE.SUCCESS)
                {
                    if (opDir == WRIFREQ_DIR.DIR_READ)
                    {
                        // readInfo1 expects to begin in STATE_READ1 with eepAddr1 at 0x3E0, so
                        // that its first pass requests the first block.
                        state = STATE.STATE_READ1;
                        if (readInfo1() == true && model_pd == true)
                        {
                            return RESULT_STATE.SUCCESS;
                        }
                        else if (readInfo1() == false && model_pd != true)
                        {
                            return RESULT_STATE.ILLEAGE_MODEL;
                        }
                        else return RESULT_STATE.FAIL;
                    }

                    // writeInfo1 starts from STATE_WRITE1. It builds the packet for eepAddr1 in
                    // its first pass, so eepAddr1 must still point at the first block.
                    state = STATE.STATE_WRITE1;
                    if (writeInfo1() == true)
                    {
                        return RESULT_STATE.SUCCESS;
                    }
                    else
                    {
                        return RESULT_STATE.FAIL;
                    }
                }
                return checkState;
            }
            catch
            {
                return RESULT_STATE.ILLEGAL_DATA;
            }
            finally
            {
                // The transfer is over, so its timer stops until the next DoIt1 starts it again.
                timer.Stop();
            };
        }

        /// <summary>
        /// 握手函数
        /// </summary>
        /// <returns></returns>
        private RESULT_STATE handShake()
        {
            // Each handshake starts with three timeouts and the first name in the port list. The
            // port that is open already is tried first, and the code only switches to another port
            // after that port's timeouts run out.
            timesForRetry = 3;
            pIdx = 0;

            // This loop has no else branch. While flagRetry is set it spins without acting until
            // Timer_Elapsed clears the flag or clears flagTransmitting.
            while (this.flagTransmitting == true)
            {
                if (!this.flagRetry)
                {
                    switch (state)
                    {
                        case STATE.STATE_HANDSHAKE1:   //发握手询问指令
                            // Composition_Package rewrites the length byte and the fixed third
                            // byte and appends the XOR checksum, so the packet sent is one byte
                            // longer than the template.
                            Composition_Package(handshake);
                            sp.Write(send_data_package, 0, handshake.Length + 1);//发送握手命令
                            state = STATE.STATE_HANDSHAKE2;
                            flagRetry = false;
                            // Once the command is sent, only Timer_Elapsed leads back to
                            // HANDSHAKE1 if no valid reply arrives. It does so either to resend or
                            // after switching to the next port.
                            timer.Start();
                            break;
                        case STATE.STATE_HANDSHAKE2:   //读错误数据判断状态
                            // A normal reply holds at least 28 bytes and echoes the handshake text
                            // from byte 4. A reply of 16 to 27 bytes is taken as the power-on mode
                            // below; one that grows to 28 between the checks waits for the next
                            // pass. Each case sets different offsets for later parsing. A reply that
                            // fails its check leaves the state at HANDSHAKE2, so the loop waits for
                            // the next bytes or for the timer.
                            if (sp.BytesToRead >= 28)
                            {
                                sp.Read(bufForReceiveData, 0, sp.BytesToRead);

                                // The reply's header 0x24 and length 0x0E follow the echo, at
                                // handshake.Length and handshake.Length + 1 (12 and 13). These
                                // checks only pass when the reply carries the echo first.
                                if ((bufForReceiveData[4] == 0x43) && (bufForReceiveData[5] == 0x4F)
                                    && (bufForReceiveData[6] == 0x4E) && (bufForReceiveData[7] == 0x4E)
                                    && (bufForReceiveData[8] == 0x45) && (bufForReceiveData[9] == 0x43)
                                    && (bufForReceiveData[10] == 0x54) && (bufForReceiveData[handshake.Length] == 0x24)
                                    && (bufForReceiveData[handshake.Length + 1] == 0x0E))   //握手正常
                                {
                                    // Storing the command lengths here makes every later parse
                                    // skip the echoed command in front of the radio's reply, and
                                    // not only in the handshake.
                                    handshake_cmd_len = handshake.Length;
                                    read_cmd_total_len = read_cmd.Length;
                                    read_checkkey_cmd_len = checkkey_read.Length;
                                    read_finish_cmd_len = read_finish_cmd.Length;
                                    write_cmd_total_len = write_cmd.Length;
                                    write_checkkey_cmd_len = checkkey_write.Length;
                                    write_finish_cmd_len = write_finish_cmd.Length;
                                    state = STATE.STATE_HANDSHAKE3;
                                }
                            }
                            else if (sp.BytesToRead >= 16 && sp.BytesToRead < 28)   //开机模式
                            {
                                sp.Read(bufForReceiveData, 0, sp.BytesToRead);
                                if ((bufForReceiveData[0] == 0x24) && (bufForReceiveData[1] == 0x0E))   //握手正常
                                {
                                    // With no echo, the radio's header is at offset 0 and all
                                    // later offsets start from zero. For example, the model name
                                    // is then read from offset 3 instead of 15.
                                    handshake_cmd_len = 0;
                                    read_cmd_total_len = 0;
                                    read_checkkey_cmd_len = 0;
                                    read_finish_cmd_len = 0;
                                    write_cmd_total_len = 0;
                                    write_checkkey_cmd_len = 0;
                                    write_finish_cmd_len = 0;
                                    state = STATE.STATE_HANDSHAKE3;
                                }
                            }

                            break;
                        case STATE.STATE_HANDSHAKE3:   //电台返回型号信息处理状态
                            // HANDSHAKE3 does not read the port again. It parses the reply already
                            // stored by HANDSHAKE2, where the model name starts at
                            // handshake_cmd_len + 3.
                            int errTimes = 0;
                            byte trtimes = 3;
                            ASCIIEncoding ascii = new ASCIIEncoding();

                            string tabelStr1 = "CALDEVEX-390";
                            string tabelStr2 = "CALDEVEX-369";
                            string tabelStr3 = "CALDEVEX-390S";

                            // For a read, bufForData is a new object, so this value is only a
                            // starting point that a matching table replaces. For a write it is the
                            // caller's model, which chooses the name the reply has to carry.
                            int radioModel = bufForData.Model;
                            byte[] tableBuf1 = ascii.GetBytes(tabelStr1);
                            byte[] tableBuf2 = ascii.GetBytes(tabelStr2);
                            byte[] tableBuf3 = ascii.GetBytes(tabelStr3);
                            int tLen1 = tableBuf1.Length;
                            int tLen2 = tableBuf2.Length;
                            int tLen3 = tableBuf3.Length;

                            if (opDir == WRIFREQ_DIR.DIR_READ)
                            {
                                //判断电台值
                                if (errTimes == 0)   //判断为电台1
                                {
                                    // The model tables are tried in order, and the first one whose
                                    // bytes all match sets radioModel. Each table that fails adds
                                    // one to errTimes, and errTimes also decides which table is
                                    // tried next. A reply that matches only the second name leaves
                                    // errTimes at 1 and radioModel at 1.
                                    for (int i = (handshake_cmd_len + 3); i < ((handshake_cmd_len + 3) + tLen1); i++)
                                    {
                                        if (tableBuf1[i - (handshake_cmd_len + 3)] == bufForReceiveData[i])
                                        {
                                            radioModel = 0;
                                        }
                                        else
                                        {
                                            errTimes++;
                                            break;
                                        }
                                    }
                                }

                                if (errTimes == 1)   //判断为电台2
                                {
                                    for (int i = (handshake_cmd_len + 3); i < ((handshake_cmd_len + 3) + tLen2); i++)
                                    {
                                        if (tableBuf2[i - (handshake_cmd_len + 3)] == bufForReceiveData[i])
                                        {
                                            radioModel = 1;
                                        }
                                        else
                                        {
                                            errTimes++;
                                            break;
                                        }
                                    }
                                }

                                if (errTimes == 2)   //判断为电台3
                                {
                                    for (int i = (handshake_cmd_len + 3); i < ((handshake_cmd_len + 3) - 1 + tLen3); i++)
                                    {
                                        if (tableBuf1[i - (handshake_cmd_len + 3)] == bufForReceiveData[i])
                                        {
                                            radioModel = 2;
                                        }
                                        else
                                        {
                                            errTimes++;
                                            break;
                                        }
                                    }
                                }

                                // Returns an error when all three comparisons failed.
                                if (errTimes >= trtimes)   //判断错误
                                {
                                    return RESULT_STATE.ILLEAGE_MODEL;
                                }

                                // The model found is stored before the step moves on, so a read
                                // reports it even if a later step fails.
                                bufForData.Model = radioModel;
                                state = STATE.STATE_HANDSHAKE4;
                            }
                            else if (opDir == WRIFREQ_DIR.DIR_WRITE)
                            {
                                // For a write, the model name in the reply must match the table
                                // for the caller's model. The first byte that differs ends the
                                // transfer with ILLEAGE_MODEL. A model value other than 0, 1 or 2
                                // skips the name check altogether.
                                if (radioModel == 0)   //寻找接收电台1
                                {
                                    for (int i = (handshake_cmd_len + 3); i < ((handshake_cmd_len + 3) + tLen1); i++)
                                    {
                                        if (tableBuf1[i - (handshake_cmd_len + 3)] != bufForReceiveData[i])
                                        {
                                            flagTransmitting = false;
                                            return RESULT_STATE.ILLEAGE_MODEL;

                                        }
                                    }
                                }

                                if (radioModel == 1)   //寻找接收电台2
                                {
                                    for (int i = (handshake_cmd_len + 3); i < ((handshake_cmd_len + 3) + tLen2); i++)
                                    {
                                        if (tableBuf2[i - (handshake_cmd_len + 3)] != bufForReceiveData[i])
                                        {
                                            flagTransmitting = false;
                                            return RESULT_STATE.ILLEAGE_MODEL;

                                        }
                                    }
                                }

                                if (radioModel == 2)   //寻找接收电台3
                                {
                                    for (int i = (handshake_cmd_len + 3); i < ((handshake_cmd_len + 3) - 1 + tLen3); i++)
                                    {
                                        if (tableBuf1[i - (handshake_cmd_len + 3)] != bufForReceiveData[i])
                                        {
                                            flagTransmitting = false;
                                            return RESULT_STATE.ILLEAGE_MODEL;

                                        }
                                    }
                                }
                                state = STATE.STATE_HANDSHAKE4;
                            }


                            break;
                        case STATE.STATE_HANDSHAKE4:   //发送型密码查询指令
                            // HANDSHAKE4 also works on the stored reply without reading the port.
                            // It takes the six version bytes, checks or records the band, and then
                            // sends the check-key command for the current direction.
                            const int pwdLen = 6;
                            ASCIIEncoding asciiE = new ASCIIEncoding();
                            byte[] radioVBuff = new byte[pwdLen];

                            // The 6 bytes are taken from reply bytes 11 to 16, counted from the
                            // end of the echo, if any.
                            for (int i = (handshake_cmd_len + 3); i < (handshake_cmd_len + 9); i++)
                            {
                                radioVBuff[i - (handshake_cmd_len + 3)] = bufForReceiveData[i + 8];
                            }

                            // explainRadioVersion keeps only the leading printable bytes, so a
                            // version field padded with zeros is cut at the first zero.
                            explainRadioVersion(radioVBuff);
                            if (radioinfo1 == 1)
                            {
                                if (opDir == WRIFREQ_DIR.DIR_READ)
                                {
                                    // For a read, the band byte from the handshake reply is stored
                                    // in bufForData before the key is sent. A value outside 0 to 3
                                    // leaves the band unchanged.
                                    explainFreqBand(bufForReceiveData);
                                    Composition_Package(checkkey_read);
                                    sp.Write(send_data_package, 0, checkkey_read.Length + 1);//发送型密码查询指令
                                }
                                else
                                {
                                    // For a write, the band byte in the reply must equal the
                                    // caller's FrequencyBand cast to a byte. Otherwise the
                                    // handshake returns before the key is sent.
                                    checkFreqBand(bufForReceiveData, appData);
                                    // checkFreqBand only sets freqBandMismatch to 1 and never back
                                    // to 0. One band mismatch on an instance rejects every later
                                    // write on that same instance.
                                    if (freqBandMismatch == 1)
                                    {
                                        return RESULT_STATE.ILLEAGE_FREDBAND;
                                    }
                                    Composition_Package(checkkey_write);
                                    sp.Write(send_data_package, 0, checkkey_write.Length + 1);//发送型密码查询指令
                                }
                            }
                            else
                            {

                                // The ASCII bytes of the operator password replace key bytes 4
                                // onward, and the rest of the six-byte field is set to zero. For
                                // example, "1234" fills bytes 4 to 7 and zeroes bytes 8 and 9.
                                Byte[] dat = asciiE.GetBytes(FormSystemInfo.systemInfoDat.OptPwd);

                                if (opDir == WRIFREQ_DIR.DIR_READ)
                                {
                                    explainFreqBand(bufForReceiveData);
                                    for (int i = 0; i < dat.Length; i++)
                                    {
                                        checkkey_read[i + 4] = dat[i];
                                    }

                                    for (int i = 0; i < (pwdLen - dat.Length); i++)   //不够用0补齐
                                    {
                                        checkkey_read[dat.Length + 4 + i] = 0x00;
                                    }

                                    Composition_Package(checkkey_read);
                                    sp.Write(send_data_package, 0, checkkey_read.Length + 1);//发送型密码查询指令
                                }
                                else
                                {
                                    checkFreqBand(bufForReceiveData, appData);
                                    if (freqBandMismatch == 1)
                                    {
                                        return RESULT_STATE.ILLEAGE_FREDBAND;
                                    }
                                    for (int i = 0; i < dat.Length; i++)
                                    {
                                        checkkey_write[i + 4] = dat[i];
                                    }

                                    for (int i = 0; i < (pwdLen - dat.Length); i++)   //不够用0补齐
                                    {
                                        checkkey_write[dat.Length + 4 + i] = 0x00;
                                    }

                                    Composition_Package(checkkey_write);
                                    sp.Write(send_data_package, 0, checkkey_write.Length + 1);//发送型密码查询指令
                                }
                            }

                            // Resetting timesForRetry and flagRetry gives the key reply a full
                            // three timeouts of its own, counted separately from the handshake
                            // wait.
                            state = STATE.STATE_HANDSHAKE5;
                            timesForRetry = 3;
                            flagRetry = false;
                            timer.Start();
                            break;
                        case STATE.STATE_HANDSHAKE5:   //密码正确执行读取指令操作
                            // The ack byte 0x06 is three bytes into the radio's reply, after any
                            // echo. A read with an echo therefore waits for 14 bytes and checks
                            // offset 13. Any other byte at that offset ends the handshake with
                            // ILLEAGE_PWD.
                            int readChkLen = 0;
                            if (opDir == WRIFREQ_DIR.DIR_READ)
                            {
                                readChkLen = read_checkkey_cmd_len;
                            }
                            else
                            {
                                readChkLen = write_checkkey_cmd_len;
                            }

                            if (sp.BytesToRead >= 4 + readChkLen)
                            {
                                sp.Read(bufForReceiveData, 0, sp.BytesToRead);
                                if (bufForReceiveData[3 + readChkLen] == 0x06)
                                {
                                    timesForRetry = 3;
                                    flagRetry = false;
                                    return RESULT_STATE.SUCCESS;
                                }
                                else
                                {
                                    flagTransmitting = false;
                                    return RESULT_STATE.ILLEAGE_PWD;
                                }
                            }
                            break;
                        default:
                            break;

                    }
                }



            }

            // This is reached only after a timer callback has cleared flagTransmitting: the ports
            // ran out, the next one failed to open or the retries for a step were used up.
            return RESULT_STATE.ILLEAGE_HANDSHAKE;
        }

        /// <summary>
        /// 读频函数
        /// </summary>
        /// <returns></returns>
        private Boolean readInfo1()
        {

            // These arrays carry the two 8-byte halves of a field across passes of the loop.
            // Blocks 0x3E0 and 0x3E8 hold the serial number and blocks 0x3F0 and 0x3F8 hold the
            // embedded text. data1 is reused for the second pair.
            byte[] data1 = new byte[8];
            byte[] data2 = new byte[8];

            while (this.flagTransmitting == true)
            {
                if (!this.flagRetry)
                {
                    switch (state)
                    {
                        case STATE.STATE_READ1:   //发送读取指令
                            // Every block is requested with read_cmd2, which already holds the
                            // current eepAddr1. Resetting the counter gives each block three
                            // timeouts.
                            Composition_Package(read_cmd2);
                            sp.Write(send_data_package, 0, read_cmd2.Length + 1);
                            state = STATE.STATE_READ2;
                            timesForRetry = 3;
                            flagRetry = false;
                            break;
                        case STATE.STATE_READ2:   //读取指令的反馈数据并分解读到的数据
                            // The step waits for 15 + read_cmd_total_len bytes, because the eight
                            // data bytes sit at reply offsets read_cmd_total_len + 7 to + 14. With
                            // an echo that means 22 bytes, with data at offsets 14 to 21.
                            if (sp.BytesToRead >= 15 + read_cmd_total_len)
                            {
                                sp.Read(bufForReceiveData, 0, sp.BytesToRead);
                                if (eepAddr1 < (0x400))
                                {
                                    if (eepAddr1 == 0x3E0)
                                    {
                                        for (int i = read_cmd_total_len; i < (8 + read_cmd_total_len); i++)
                                        {
                                            data1[i - read_cmd_total_len] = bufForReceiveData[i + 7];
                                        }
                                    }


                                    if (eepAddr1 == 0x3E8)
                                    {
                                        for (int i = read_cmd_total_len; i < (8 + read_cmd_total_len); i++)
                                        {
                                            data2[i - read_cmd_total_len] = bufForReceiveData[i + 7];
                                        }


                                        // The serial number is the printable run across all of
                                        // data1 and the first four bytes of data2, up to 12
                                        // characters.
                                        explainRadioInfo(data1, data2);

                                        // The hopping flag is the sixth data byte, at index 12
                                        // counted from the end of the echo, if any.
                                        bufForData.JmpFreq = bufForReceiveData[read_cmd_total_len + 12];

                                    }


                                    if (eepAddr1 == 0x3F0)
                                    {
                                        for (int i = read_cmd_total_len; i < (8 + read_cmd_total_len); i++)
                                        {
                                            data1[i - read_cmd_total_len] = bufForReceiveData[i + 7];
                                        }
                                    }
                                    else if (eepAddr1 == 0x3F8)
                                    {
                                        for (int i = read_cmd_total_len; i < (8 + read_cmd_total_len); i++)
                                        {
                                            data2[i - read_cmd_total_len] = bufForReceiveData[i + 7];
                                        }

                                        // The embedded text is the printable run across both
                                        // 8-byte halves, up to 16 characters.
                                        explainInsertData(data1, data2);
                                    }

                                }



                                // The address moves up by 8 and is written into read_cmd2 high
                                // byte first, so 0x3E8 becomes the bytes 0x03 and 0xE8. After the
                                // block at 0x3F8, the loop moves on to the end command and
                                // eepAddr1 stays at 0x3F8.
                                if (eepAddr1 < 0x3F8)
                                {
                                    eepAddr1 += 8;
                                    read_cmd2[4] = (byte)(eepAddr1 >> 8);
                                    read_cmd2[5] = (byte)(eepAddr1 & 0xFF);
                                    state = STATE.STATE_READ1;
                                }
                                else
                                {
                                    state = STATE.STATE_READ3;
                                }

                                timesForRetry = 3;
                                flagRetry = false;
                            }

                            break;
                        case STATE.STATE_READ3:   //读取指令完成，发送结束指令
                            // The end command is sent once, and its ack is checked in READ4 at
                            // offset 3 + read_finish_cmd_len, which is 10 with an echo.
                            Composition_Package(read_finish_cmd);
                            sp.Write(send_data_package, 0, read_finish_cmd.Length + 1);//发送结束指令
                            state = STATE.STATE_READ4;
                            timesForRetry = 3;
                            flagRetry = false;
                            break;
                        case STATE.STATE_READ4:   //读结束指令的反馈数据
                            if (sp.BytesToRead >= 4 + read_finish_cmd_len)
                            {
                                sp.Read(bufForReceiveData, 0, sp.BytesToRead);
                                // If any other byte is found, two message boxes show the whole
                                // buffer in hex and as ASCII. The state stays READ4, so the loop
                                // keeps polling until another reply arrives or the timer ends the
                                // transfer. MessageBox.Show blocks this thread until the box is
                                // closed.
                                if (bufForReceiveData[3 + read_finish_cmd_len] == 0x06)
                                {
                                    return true;
                                }
                                else
                                {
                                    string str = ToHexString(bufForReceiveData);
                                    MessageBox.Show("发送结束读频指令失败" + str);
                                    MessageBox.Show(System.Text.Encoding.ASCII.GetString(bufForReceiveData));
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // This loop clears flagRetry itself, so a timer tick that left the flag set
                    // holds up at most one pass.
                    flagRetry = false;
                }
            }


            // Reached only after flagTransmitting has been cleared, which means the timer gave up
            // on the step in progress.
            return false;
        }

        /// <summary>
        /// 写频函数
        /// </summary>
        /// <returns></returns>
        private Boolean writeInfo1()
        {
            while (this.flagTransmitting == true)
            {
                if (!this.flagRetry)
                {
                    switch (state)
                    {
                        case STATE.STATE_WRITE1:   //组合需要发送的第二条编程指令
                            if (eepAddr1 >= 0X3E0 && eepAddr1 < 0X400)
                            {
                                // Both source arrays are rebuilt from appData for every block.
                                // data1 holds the 16-byte embedded text and data2 the 12-byte
                                // serial number, each padded with zeros.
                                byte[] data1 = setInsertData(appData);   //第一个片区的报文
                                byte[] data2 = setRadioInfo1(appData);   //第二个片区的报文

                                // The layout matches the read side. 0x3E0 takes serial bytes 0 to
                                // 7, and 0x3E8 takes serial bytes 8 to 11 plus the band and the
                                // hopping flag. 0x3F0 takes text bytes 0 to 7, and 0x3F8 takes
                                // text bytes 8 to 15.
                                switch (eepAddr1)
                                {
                                    case (0x3E0):
                                        for (int i = 0; i < 8; i++)
                                        {
                                            write_cmd[i + 4 + 3] = data2[i];
                                        }

                                        break;
                                    case (0x3E8):
                                        int j = 0;
                                        for (; j < 4; j++)
                                        {
                                            write_cmd[j + 4 + 3] = data2[j + 8];
                                        }

                                        // Serial bytes go to write_cmd offsets 7 to 10, the band
                                        // to 11 and the hopping flag to 12. Offsets 13 and 14 keep
                                        // their 0xFF fill.
                                        write_cmd[j + 4 + 3] = (byte)appData.FrequencyBand;
                                        j++;
                                        write_cmd[j + 4 + 3] = (byte)appData.JmpFreq;
                                        break;
                                    case (0x3F0):
                                        for (int i = 0; i < 8; i++)
                                        {
                                            write_cmd[i + 4 + 3] = data1[i];
                                        }

                                        break;
                                    case (0x3F8):
                                        for (int i = 8; i < 16; i++)
                                        {
                                            write_cmd[i - 8 + 4 + 3] = data1[i];
                                        }
                                        break;
                                    default:
                                        break;

                                }
                            }


                            // The address is written high byte first after the data bytes, and the
                            // packet is then built from the finished write_cmd.
                            write_cmd[4] = (byte)(eepAddr1 >> 8);
                            write_cmd[5] = (byte)(eepAddr1 & 0xFF);

                            Composition_Package(write_cmd);
                            sp.Write(send_data_package, 0, write_cmd.Length + 1);//发送写入指令
                            state = STATE.STATE_WRITE2;
                            timesForRetry = 3;
                            flagRetry = false;
                            break;
                        case STATE.STATE_WRITE2:   //写取指令的反馈数据并切换发送写入指令1
                            // The ack is at 3 + write_cmd_total_len. With an echo, the step waits
                            // for 19 bytes and checks offset 18. A reply without the ack changes
                            // nothing, so the step keeps waiting while the timer counts down.
                            if (sp.BytesToRead >= 4 + write_cmd_total_len)
                            {
                                sp.Read(bufForReceiveData, 0, sp.BytesToRead);
                                if (bufForReceiveData[3 + write_cmd_total_len] == 0x06)
                                {
                                    // Steps through 0x3E0, 0x3E8, 0x3F0 and 0x3F8, four writes in
                                    // all, before sending the end command.
                                    if (eepAddr1 < 0x3F8)
                                    {
                                        // write_cmd is reset to the all-0xFF template so bytes the
                                        // next block leaves unset go out as 0xFF.
                                        for (int i = 0; i < write_cmd_template.Length; i++)   //切换发送写入指令1
                                        {
                                            write_cmd[i] = write_cmd_template[i];
                                        }
                                        eepAddr1 += 8;
                                        state = STATE.STATE_WRITE1;
                                    }
                                    else
                                    {
                                        state = STATE.STATE_WRITE3;
                                    }

                                    timesForRetry = 3;
                                    flagRetry = false;
                                }
                            }

                            break;
                        case STATE.STATE_WRITE3:   //写入指令完成，发送结束指令
                            // The end command goes out only after the ack for the block at 0x3F8,
                            // so all four blocks have been accepted before it is sent.
                            Composition_Package(write_finish_cmd);
                            sp.Write(send_data_package, 0, write_finish_cmd.Length + 1);//发送结束指令
                            state = STATE.STATE_WRITE4;
                            timesForRetry = 3;
                            flagRetry = false;
                            break;
                        case STATE.STATE_WRITE4:   //写结束指令的反馈数据
                            if (sp.BytesToRead >= 4 + write_finish_cmd_len)
                            {
                                sp.Read(bufForReceiveData, 0, sp.BytesToRead);
                                if (bufForReceiveData[3 + write_finish_cmd_len] == 0x06)
                                {
                                    // Clearing flagTransmitting here ends the loop on success, and
                                    // DoIt1 then stops the timer.
                                    flagTransmitting = false;
                                    return true;
                                }
                                else
                                {
                                    string str = ToHexString(bufForReceiveData);
                                    MessageBox.Show("发送结束写频指令失败" + str);
                                    MessageBox.Show(System.Text.Encoding.ASCII.GetString(bufForReceiveData));
                                    // Setting the state back to WRITE4 keeps the loop polling for
                                    // another reply, as READ4 does.
                                    state = STATE.STATE_WRITE4;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    flagRetry = false;
                }
            }

            // Reached only after the timer has cleared flagTransmitting without a final ack.
            return false;
        }

        /// <summary>
        /// 解析首字模数据
        /// </summary>
        /// <param name="data1"></param>
        /// <param name="data2"></param>
        private void explainInsertData(byte[] data1, byte[] data2)
        {
            // Bytes are copied while they are printable ASCII (0x20 to 0x7E), and copying stops at
            // the first other byte. If data1 is "ABCDEFGH" and data2 starts with "IJ" followed by
            // 0x00, i ends at 10 and the text is "ABCDEFGHIJ". A 0x00 at data1[3] gives "ABC". An
            // empty run stores an empty string.
            int i;
            string str = "";
            byte[] buf = new byte[16];
            ASCIIEncoding asciiE = new ASCIIEncoding();

            for (i = 0; i < 8; i++)   //判断数据是否正确
            {
                if (data1[i] >= 0x20 && data1[i] <= 0x7E)   //ASCII字符串值
                {
                    buf[i] = data1[i];
                }
                else
                {
                    buf[i] = 0x00;
                    break;
                }
            }

            // The second half only continues a full first half, so i is the length of the text.
            for (; i >= 8 && i < 16; i++)   //判断数据是否正确
            {
                if (data2[i - 8] >= 0x20 && data2[i - 8] <= 0x7E)   //ASCII字符串值
                {
                    buf[i] = data2[i - 8];
                }
                else
                {
                    break;
                }
            }

            if (i > 0)
            {
                str = asciiE.GetString(buf, 0, i);   //获取ASCII字符
            }

            bufForData.Embeddedinformation = str;   //更改读频对象的首字模
        }

        /// <summary>
        /// 解析电台软件版本数据
        /// </summary>
        /// <param name="data"></param>
        private void explainRadioVersion(byte[] data)
        {
            // Uses the same rule as the embedded text, limited to six bytes. A version field
            // starting with a non-printable byte stores an empty string.
            int i;
            string str = "";
            byte[] buf = new byte[16];
            ASCIIEncoding asciiE = new ASCIIEncoding();

            for (i = 0; i < 6; i++)   //判断数据是否正确
            {
                if (data[i] >= 0x20 && data[i] <= 0x7E)   //ASCII字符串值
                {
                    buf[i] = data[i];
                }
                else
                {
                    buf[i] = 0x00;
                    break;
                }
            }

            if (i > 0)
            {
                str = asciiE.GetString(buf, 0, i);   //获取ASCII字符
            }

            bufForData.SoftwareVersion = str;   //更改读频对象的电台软件版本
        }

        /// <summary>
        /// 解析随频标数据
        /// </summary>
        /// <param name="data"></param>
        private void explainFreqBand(byte[] data)
        {
            // The byte after the model name in the handshake reply is taken as the band only when
            // it is 0 to 3. Otherwise the old value stays.
            if (data[handshake_cmd_len + 0x0F] >= 0x00 && data[handshake_cmd_len + 0x0F] <= 0x03)
            {
                bufForData.FrequencyBand = data[handshake_cmd_len + 0x0F];
            }
        }

        private void JmpFreq(byte[] data)
        {
            if (data[0x0B] >= 0x00 && data[0x0B] <= 0x03)
            {
                bufForData.JmpFreq = data[0x0B];
            }
        }

        /// <summary>
        /// 解析序列号数据
        /// </summary>
        /// <param name="data1"></param>
        /// <param name="data2"></param>
        private void explainRadioInfo(byte[] data1, byte[] data2)
        {
            // Takes up to eight printable bytes from data1, then up to four more from data2 if all
            // eight were printable, so the serial number holds at most 12 characters.
            int i;
            string str = "";
            byte[] buf = new byte[16];
            ASCIIEncoding asciiE = new ASCIIEncoding();

            for (i = 0; i < 8; i++)   //判断数据是否正确
            {
                if (data1[i] >= 0x20 && data1[i] <= 0x7E)   //ASCII字符串值
                {
                    buf[i] = data1[i];
                }
                else
                {
                    break;
                }
            }

            for (; i >= 8 && i < 12; i++)   //判断数据是否正确
            {
                if (data2[i - 8] >= 0x20 && data2[i - 8] <= 0x7E)   //ASCII字符串值
                {
                    buf[i] = data2[i - 8];
                }
                else
                {
                    break;
                }
            }

            if (i > 0)
            {
                str = asciiE.GetString(buf, 0, i);   //获取ASCII字符
            }

            bufForData.SerialNumber = str;   //更改读频对象序列号
        }

        /// <summary>
        /// 计算频率报文的函数
        /// </summary>
        /// <param name="freq"></param>
        /// <returns></returns>
        private byte[] caculateFreqForTx(string freq)
        {
            // Parses the text as megahertz and stores the value in hertz as four bytes, low byte
            // first. For example, "438.5" gives 438500000, which is 0x1A22FAA0, stored as A0 FA 22
            // 1A. Text that does not parse gives FF FF FF FF. double.Parse uses the current
            // culture's decimal separator.
            byte[] buf = new byte[4];
            uint fTx = 0;
            try
            {
                fTx = (uint)(double.Parse(freq) * 1000000);

                buf[3] = (byte)(fTx >> 24);
                buf[2] = (byte)(fTx >> 16);
                buf[1] = (byte)(fTx >> 8);
                buf[0] = (byte)(fTx);
            }
            catch
            {
                buf[0] = 0xff;
                buf[1] = 0xff;
                buf[2] = 0xff;
                buf[3] = 0xff;
            }
            return buf;
        }

        /// <summary>
        /// 计算亚频报文的函数
        /// </summary>
        /// <param name="strDat"></param>
        /// <returns></returns>
        private byte[] caculateSubAudio(string strDat)
        {
            // A five-character code starting with 'D' puts its three digits into one nibble each
            // and sets the top bits of the high byte: 0x80 when the last character is 'N',
            // otherwise 0xC0. "D023N" gives 0x23 and 0x80. The three off spellings give FF FF. An
            // empty string fails at strDat[0].
            byte[] buf = new byte[2];
            int len;
            if (strDat[0] == 'D' && strDat.Length == 5)
            {
                int i1, i2, i3, i;
                i1 = Int32.Parse(strDat[1].ToString());
                i2 = Int32.Parse(strDat[2].ToString());
                i3 = Int32.Parse(strDat[3].ToString());
                i = (i1 << 8) | (i2 << 4) | i3;

                if (strDat[4] == 'N')
                {
                    buf[1] = ((byte)(i >> 8));
                    buf[1] |= 0x80;
                    buf[0] = (byte)i;
                }
                else
                {
                    buf[1] = ((byte)(i >> 8));
                    buf[1] |= 0xC0;
                    buf[0] = (byte)i;
                }
            }
            else if (strDat == "OFF" || strDat == "Off" || strDat == "关")
            {
                buf[0] = 0xFF;
                buf[1] = 0xFF;
            }
            else
            {
                // Any other text loses its second-to-last character and is then stored as four BCD
                // digits, low byte first. "67.0" becomes "670", which gives 0x70 and 0x06.
                len = strDat.Length - 2;
                strDat = strDat.Remove(len, 1);
                ushort i;
                i = ushort.Parse(strDat);
                byte i1, i2, i3, i4;
                i1 = (byte)(i % 10);
                i2 = (byte)(i % 100 / 10);
                i3 = (byte)(i % 1000 / 100);
                i4 = (byte)(i / 1000);
                buf[0] = (byte)((i2 << 4) | i1);
                buf[1] = (byte)((i4 << 4) | i3);

            }

            return buf;
        }

        /// <summary>
        /// 将设置系统参数填充报文
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="data"></param>
        private void loadSystemData1(byte[] buffer, DataSystemInfo data)
        {
            // Fills data offsets 7 to 14 of a buffer laid out like write_cmd, one setting per
            // byte. The stored VoxDelay is one more than the field value.
            buffer[7] = (byte)data.ToT;
            buffer[8] = (byte)data.TOTAlarm;
            buffer[9] = (byte)data.TOTKeyAgain;
            buffer[10] = (byte)data.ToTResume;
            buffer[11] = (byte)data.Sql;

            buffer[12] = (byte)data.VoxLv;
            buffer[13] = (byte)(data.VoxDelay + 1);
            buffer[14] = (byte)data.Save;
        }

        /// <summary>
        /// 将应答选项填充报文
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="data"></param>
        private void loadSystemData2(byte[] buffer, DataSystemInfo data)
        {
            buffer[7] = 0;
            buffer[7] |= (byte)(data.Beep << 7);
            buffer[7] |= (byte)(data.Voice << 5);
            buffer[7] |= (byte)(data.Tail);

            buffer[7] = 0;
            buffer[8] |= (byte)(data.Jmp);


        }

        /// <summary>
        /// 将扫描选项填充报文
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="data"></param>
        private void loadSystemData3(byte[] buffer, DataSystemInfo data)
        {
            // Only the scan mode and the priority channel are stored. Offsets 9 to 14 are set to
            // zero.
            buffer[7] = (byte)(data.Scanmode);
            buffer[8] = (byte)(data.PriorCh);

            buffer[9] = 0x00;
            buffer[10] = 0x00;
            buffer[11] = 0x00;
            buffer[12] = 0x00;
            buffer[13] = 0x00;
            buffer[14] = 0x00;


        }

        /// <summary>
        /// 将按键定义选项填充报文
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="data"></param>
        private void loadSystemData4(byte[] buffer, DataSystemInfo data)
        {
            // Six key settings go to offsets 7 to 12, and offsets 13 and 14 are filled with 0xFF.
            buffer[7] = (byte)(data.PF1Short);
            buffer[8] = (byte)(data.PF1Long);
            buffer[9] = (byte)(data.PF2Short);
            buffer[10] = (byte)(data.PF2Long);
            buffer[11] = (byte)(data.PF3Short);
            buffer[12] = (byte)(data.PF3Long);

            buffer[13] = 0xff;
            buffer[14] = 0xff;
        }

        /// <summary>
        /// 将编程密码打包入报文
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="data"></param>
        private void loadProgramPwd(byte[] buffer, DataSystemInfo data)
        {
            // The eight data bytes are zeroed first, so a shorter password ends in zeros. The
            // ASCII password is then copied from offset 7, which leaves room for eight characters.
            ASCIIEncoding asciiE = new ASCIIEncoding();
            Byte[] dat = asciiE.GetBytes(data.ProgramPwd);

            buffer[7] = 0x00;
            buffer[8] = 0x00;
            buffer[9] = 0x00;
            buffer[10] = 0x00;
            buffer[11] = 0x00;
            buffer[12] = 0x00;
            buffer[13] = 0x00;
            buffer[14] = 0x00;

            for (int i = 0; i < dat.Length; i++)
            {
                buffer[i + 4 + 3] = dat[i];
            }

        }

        /// <summary>
        /// 将DTMF数据打包入报文
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="data"></param>
        private void loadDTMFData1(byte[] buffer, DataDTMF data)
        {
            // The timing fields are stored with fixed offsets added: +1, +5, +1 and +1. Byte 11
            // packs the side-tone flag at bit 7, the remote-kill type at bit 6 and the
            // auto-response setting from bit 4. Offset 14 is 0xFF.
            buffer[7] = (byte)(data.SpeedSendDtmf + 1);
            buffer[8] = (byte)(data.DtmfPreloadTime + 5);
            buffer[9] = (byte)(data.FirstWordTime + 1);
            buffer[10] = (byte)(data.FirstWordDelayTime + 1);

            buffer[11] = 0x00;
            buffer[11] |= (byte)(data.SideTone << 7);
            buffer[11] |= (byte)(data.RemoteKillType << 6);
            buffer[11] |= (byte)(data.AutoResponse << 4);

            buffer[12] = (byte)(data.CallGroupWord);
            buffer[13] = (byte)(data.AutoResetTime);
            buffer[14] = 0xff;
        }

        /// <summary>
        /// 将2组字冠转化为hex
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private byte[] setDTMFWord2Hex(string str)
        {
            // Byte 0 holds the character count, and each character then becomes one value. Digits
            // map to 0 to 9, 'A' to 'D' to 10 to 13, '*' to 14 and '#' to 15. Any other character
            // leaves 0xFF. "12*#" gives 04 01 02 0E 0F followed by 0xFF, and the array has room
            // for ten characters.
            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] bufHex = new byte[] {0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff};
            bufHex[0] = (byte)str.Length;
            byte[] bufAscii = ascii.GetBytes(str);
            for (int i = 0; i < str.Length; i++)
            {
                if (bufAscii[i] >= 0x30 && bufAscii[i] <= 0x39)
                {
                    bufHex[i + 1] = (byte)(bufAscii[i] - 0x30);
                }
                else if (bufAscii[i] >= 0x41 && bufAscii[i] <= 0x44)
                {
                    bufHex[i + 1] = (byte)(bufAscii[i] - 0x37);
                }
                else if (bufAscii[i] == 0x2A)
                {
                    bufHex[i + 1] = 0x0E;
                }
                else if (bufAscii[i] == 0x23)
                {
                    bufHex[i + 1] = 0x0F;
                }
            }
            return bufHex;
        }

        /// <summary>
        /// 将自动拨号数据转化为报文格式
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private byte[] setAutoDialStorage(string str)
        {
            // Digits map to 0 to 9, and any other character is stored as its ASCII code minus
            // 0x37, so 'A' becomes 10. "12A" gives 01 02 0A followed by thirteen bytes of 0xFF.
            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] bufHex = new byte[] {0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff,0xff};
            byte[] bufAscii = ascii.GetBytes(str);
            for (int i = 0; i < str.Length; i++)
            {
                if (bufAscii[i] >= 0x30 && bufAscii[i] <= 0x39)
                {
                    bufHex[i] = (byte)(bufAscii[i] - 0x30);
                    

                }
                else
                {
                    bufHex[i] = (byte)(bufAscii[i] - 0x37);                    
                }
            }
            return bufHex;
        }

        /// <summary>
        /// 设置首字模报文
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private byte[] setInsertData(DataRadioInfo data)
        {
            // Copies the ASCII bytes into a 16-byte array padded with zeros. For example, "AB"
            // gives 0x41 0x42 followed by fourteen zeros, which the write path splits over the
            // blocks at 0x3F0 and 0x3F8.
            byte[] buf = new byte[16];
            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] tmp = ascii.GetBytes(data.Embeddedinformation);
            for (int i = 0; i < tmp.Length; i++)
            {
                buf[i] = tmp[i];
            }
            return buf;
        }

        /// <summary>
        /// 设置电台信息报文
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private byte[] setRadioInfo1(DataRadioInfo data)
        {
            // Copies the serial number into 12 bytes padded with zeros. The write path sends bytes
            // 0 to 7 at 0x3E0 and bytes 8 to 11 at 0x3E8.
            byte[] buf = new byte[12];
            ASCIIEncoding ascii = new ASCIIEncoding();
            byte[] tmp = ascii.GetBytes(data.SerialNumber);
            for (int i = 0; i < tmp.Length; i++)
            {
                buf[i] = tmp[i];
            }
            return buf;
        }

        int freqBandMismatch = 0;
        private void checkFreqBand(byte[] buffer, DataRadioInfo data)
        {            
            // Reads the same reply byte as explainFreqBand, at handshake_cmd_len + 0x0F, which is
            // offset 27 with an echo and 15 without.
            if (buffer[handshake_cmd_len + 0x0F] != (byte)data.FrequencyBand)
            {
                freqBandMismatch = 1;
            }
        }

        /// <summary>
        /// 组合报文
        /// </summary>
        /// <param name="data"></param>
        private void Composition_Package(byte[] data)
        {
            // The template is copied, byte 1 becomes the template length minus 1 and byte 2
            // becomes 0x81. The XOR of bytes 3 through the last template byte is then appended.
            // For read_cmd2 at 0x3E0 the bytes are 6 and 0x81, and the checksum
            // 0x52^0x03^0xE0^0x08 = 0xB9 goes at index 7. The length byte replaces the template's
            // own value.
            int count = data.Length + 1;   //报文总长加校验和
            byte xor_data = 0;
            for (int i = 0; i < data.Length; i++)
            {
                send_data_package[i] = data[i];
            }
            send_data_package[0x01] = (byte)(count - 0x02);   //数据长度覆盖第二位
            send_data_package[0x02] = 0x81;   //指令固定第三位
            for (int i = 0; i < (count - 4); i++)   //计算校验和，前3位和尾符不参与校验
            {
                xor_data ^= send_data_package[i + 3];
            }
            send_data_package[count - 1] = xor_data;   //校验和

        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        private void CloseComPort()
        {
            // Closes the port only when it is open, so calling this on a closed port does nothing.
            if (sp.IsOpen)
            {
                sp.Close();
            }
        }

        /// <summary>
        /// 打开串口
        /// </summary>
        /// <param name="pName"></param>
        /// <returns></returns>
        private Boolean ConfigComPort(string pName)
        {
            // Applies fixed settings (9600 baud, 8 data bits, no parity, one stop bit, DTR and RTS
            // on) before opening the port. Any exception from Open gives false, and Timer_Elapsed
            // then stops the transfer.
            sp.PortName = pName;
            sp.BaudRate = 9600;
            sp.DataBits = 8;
            sp.Parity = Parity.None;
            sp.StopBits = StopBits.One;
            sp.WriteBufferSize = 1024;
            sp.ReadBufferSize = 1024;
            sp.DtrEnable = true;
            sp.RtsEnable = true;

            try
            {
                sp.Open();

                return true;
            }
            catch
            {

                return false;
            }
        }

        /// <summary>
        /// 超时定时器处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on each timer tick, separately from the polling loop, and talks to the loop
            // only through the shared fields. The port list is read again on every tick, and pIdx
            // indexes that fresh list.
            string[] str = SerialPort.GetPortNames();
            if (!this.flagRetry)
            {

                this.flagRetry = true;
                // With the counter starting at 3, the first two ticks without progress only resend
                // the handshake in HANDSHAKE2. The third tick brings the counter to 0, and then a
                // handshake moves to the next port while any other step stops the transfer.
                if ((--timesForRetry) == 0)
                {
                    if (state == STATE.STATE_HANDSHAKE2)
                    {
                        CloseComPort();   //关闭串口

                        if (pIdx < str.Length)
                        {
                            // If the next port fails to open, the transfer stops, as when the
                            // ports run out.
                            if (ConfigComPort(str[pIdx++]))
                            {
                                timesForRetry = 3;
                                this.flagRetry = false;
                                state = STATE.STATE_HANDSHAKE1;
                            }
                            else
                            {
                                this.flagTransmitting = false;
                            }
                        }
                        else
                        {
                            this.flagTransmitting = false;
                        }
                    }
                    else
                    {
                        this.flagTransmitting = false;
                    }
                }
                else
                {
                    // The counter is not used up yet. In HANDSHAKE2 the handshake is sent again;
                    // in other steps, clearing flagRetry lets the loop carry on waiting.
                    if (state == STATE.STATE_HANDSHAKE2)
                    {
                        state = STATE.STATE_HANDSHAKE1;
                    }
                    this.flagRetry = false;
                }
            }
        }
    }
}
