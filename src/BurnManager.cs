/*
 * Sends firmware images to a board over a serial port and holds the LZ compressor used for the DSP
 * images. The form sets the output text box, opens the port, and passes in the per-image check
 * flags and file paths through the setters. checkFileAll then checks the chosen set for a boot
 * mode and stores that mode. downloadFile uses the stored mode to send the handshake and then each
 * chosen file in a fixed order, each through burnFile, which builds frames with the cmd methods
 * and waits in cmdGetRev for the board to echo each opcode. Progress and log text go back through
 * the updatePB and formDisplay delegates and InfoPrint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace FR8000_DWN
{
    public class BurnManager
    {
        #region enum
        //消息颜色区分
        public enum MESSAGETYPE
        {
            normal,
            warning,
            error,
        }
        /// <summary>
        /// The enum values index this array, so normal, warning and error print in black, orange
        /// and red; a new MESSAGETYPE value needs a colour here or InfoPrint throws
        /// IndexOutOfRangeException.
        /// </summary>
        Color[] MessageColor = { Color.Black, Color.Orange, Color.Red, };

        /// <summary>
        /// The mode picks the handshake in bootModeEntry and the image set that checkFileAll and
        /// downloadFile look at: l2dwn covers the L2 and L3 bootloaders, l3dwn covers the L3
        /// bootloaders plus the Dsp, Cps, Tune and Logo images.
        /// </summary>
        public enum BURNMODE
        {
            l2dwn,
            l3dwn,
        }
        #endregion

        /// <summary>
        /// One port is shared by open and close, the handshake and every frame writer and reader;
        /// the frame code expects it opened at 8 data bits, no parity and one stop bit as
        /// ComPortOpen sets it.
        /// </summary>
        SerialPort gSerialPort = new SerialPort();

        #region BURNING_VARIABLES
        //下载进度条
        public delegate void burnProcessBar(int num, int pos);

        //下载信息显示区句柄
        RichTextBox winInfoDisplay;
        #endregion

        #region PATH_MODE
        /// <summary>
        /// Each path holds either an existing file or string.Empty, because the setters below store
        /// a missing file as empty, and checkFileAll reports an empty path as a path error.
        /// </summary>
        string Path_L2 = string.Empty;
        string Path_L2Rx = string.Empty;
        string Path_L3 = string.Empty;
        string Path_L3Rx = string.Empty;
        string Path_Dsp = string.Empty;
        string Path_DspRx = string.Empty;
        string Path_Cps = string.Empty;
        string Path_Tune = string.Empty;
        string Path_Logo = string.Empty;
        /// <summary>
        /// These four are set only by the Make* setters and read only by MakeFileCheck.
        /// </summary>
        string Path_MakeDsp = string.Empty;
        string Path_MakeCps = string.Empty;
        string Path_MakeTune = string.Empty;
        string Path_MakeFile = string.Empty;
        #endregion

        #region DOWNLOAD_MODE
        /// <summary>
        /// Number of files accepted by the last checkFileAll call, recomputed from zero each time.
        /// </summary>
        int gDownloadCnt = 0;
        /// <summary>
        /// 1-based ordinal of the file being sent: reset by downloadFile, raised by burnFile and
        /// passed as the first argument of updatePB.
        /// </summary>
        int gDownloadCur = 0;
        /// <summary>
        /// Written by checkFileAll once its path checks pass and read by downloadFile, so
        /// checkFileAll must run first or the default l2dwn is used.
        /// </summary>
        BURNMODE gBootFlag = BURNMODE.l2dwn;

        /// <summary>
        /// Set through the *Checked setters; a flag only counts in a mode whose branch in
        /// checkFileAll and downloadFile lists that image.
        /// </summary>
        bool Need_L2   = false;
        bool Need_L2Rx = false;
        bool Need_L3   = false;
        bool Need_L3Rx = false;
        bool Need_Dsp  = false;
        bool Need_DspRx= false;
        bool Need_Cps  = false;
        bool Need_Tune = false;
        bool Need_Logo = false;
        #endregion

        #region OTHER_DELEGATE
        /// <summary>
        /// Called after each acknowledged data frame with the file ordinal and a 0 to 100
        /// percentage for that file; it runs synchronously on whatever thread runs downloadFile.
        /// </summary>
        public burnProcessBar updatePB;
        public delegate void formControlDelegate(bool mode);
        /// <summary>
        /// Called with true at the end of downloadFile; no other call in this class passes a value.
        /// </summary>
        public formControlDelegate formDisplay;
        #endregion

        #region INFORMATION_INFOPRINT
        /// <summary>
        /// InfoPrint dereferences this control, so any print before it is set throws
        /// NullReferenceException.
        /// </summary>
        public RichTextBox WinInfoDisplay
        {
            set
            {
                winInfoDisplay = value;
            }
        }

        /// <summary>
        /// 下载窗口输出信息；
        /// </summary>
        /// <param name="type"></param>
        /// <param name="str"></param>
        public void InfoPrint(MESSAGETYPE type, string str)
        {
            // Control.Invoke runs the block on the thread that owns the text box and waits for it,
            // so the download code can print from a background thread; the control's handle must
            // already exist.
            winInfoDisplay.Invoke(new EventHandler(delegate
            {
                // Setting SelectedText to empty removes whatever is selected, leaving a
                // zero-length selection for the style settings that follow.
                winInfoDisplay.SelectedText = string.Empty;
                // Keeps the current font family and size but forces the regular style.
                winInfoDisplay.SelectionFont = new Font(winInfoDisplay.SelectionFont, FontStyle.Regular);
                winInfoDisplay.SelectionColor = MessageColor[(int)type];
                winInfoDisplay.AppendText(str + "\n");
                winInfoDisplay.ScrollToCaret();
            }));
        }
        #endregion

        #region COMM_PORT_API
        /// <summary>
        /// 判断端口是否打开
        /// </summary>
        public bool PortIsOpen
        {
            get { return gSerialPort.IsOpen; }
        }

        /// <summary>
        /// 刷新可用端口列表；
        /// </summary>
        /// <param name="obj"></param>
        public void ComPortRefresh(object obj)
        {
            // Names come from the system's serial port list at the moment of the call; the string
            // sort puts COM10 before COM2.
            string[] ArryPort = SerialPort.GetPortNames();

            //字符串数组排序
            Array.Sort(ArryPort);

            //清除comboBox1，保证每次打开时只搜索可用的端口
            ((ComboBox)obj).Items.Clear();

            //将可用端口号添加到ComboBox控件
            foreach (string s in ArryPort)
            {
                ((ComboBox)obj).Items.Add(s);
            }
        }

        /// <summary>
        /// 打开端口
        /// </summary>
        public void ComPortOpen(string baud, string port)
        {
            // Any failure, such as a non-numeric baud string in int.Parse, an unknown or busy
            // port, or a port that is already open, is printed in red instead of thrown, so
            // PortIsOpen tells the caller whether it worked.
            try
            {
                gSerialPort.BaudRate = int.Parse(baud);                     //波特率设置
                gSerialPort.DataBits = 8;                                   //数据位设置
                gSerialPort.StopBits = StopBits.One;                        //停止位设置
                gSerialPort.Parity = Parity.None;                           //校验位设置

                gSerialPort.PortName = port;
                gSerialPort.Open();

                InfoPrint(MESSAGETYPE.normal, Environment.NewLine + gSerialPort.PortName + "Open " + DateTime.Now);
            }
            catch (Exception ex)
            {
                InfoPrint(MESSAGETYPE.error, ex.Message + "\n");
            }
        }

        /// <summary>
        /// 关闭端口
        /// </summary>
        public void ComPortClose()
        {
            // Closing a port that is already closed does nothing and prints nothing.
            if (gSerialPort.IsOpen)
            {
                gSerialPort.Close();
                InfoPrint(MESSAGETYPE.normal, Environment.NewLine + gSerialPort.PortName + "Close " + DateTime.Now);
            }
        }
        #endregion

        #region RADIO_CHECKBOX
        public bool L2Checked
        {
            set
            {
                Need_L2 = value;
            }
        }

        public bool L2RxChecked
        {
            set
            {
                Need_L2Rx = value;
            }
        }

        public bool L3Checked
        {
            set
            {
                Need_L3 = value;
            }
        }

        public bool L3RxChecked
        {
            set
            {
                Need_L3Rx = value;
            }
        }

        public bool DspChecked
        {
            set
            {
                Need_Dsp = value;
            }
        }

        public bool DspRxChecked
        {
            set
            {
                Need_DspRx = value;
            }
        }

        public bool CpsChecked
        {
            set
            {
                Need_Cps = value;
            }
        }

        public bool TuneChecked
        {
            set
            {
                Need_Tune = value;
            }
        }

        public bool LogoChecked
        {
            set
            {
                Need_Logo = value;
            }
        }

        public string L2Path
        {
            set
            {
                // File.Exists is false for null, empty or missing paths, so any of these clears
                // the stored path; the same rule holds for every path setter below.
                Path_L2 = File.Exists(value) ? value : string.Empty;
            }
        }

        public string L2RxPath
        {
            set
            {
                Path_L2Rx = File.Exists(value) ? value : string.Empty;
            }
        }

        public string L3Path
        {
            set
            {
                Path_L3 = File.Exists(value) ? value : string.Empty;
            }
        }

        public string L3RxPath
        {
            set
            {
                Path_L3Rx = File.Exists(value) ? value : string.Empty;
            }
        }

        public string DspPath
        {
            set
            {
                Path_Dsp = File.Exists(value) ? value : string.Empty;
            }
        }

        public string DspRxPath
        {
            set
            {
                Path_DspRx = File.Exists(value) ? value : string.Empty;
            }
        }

        public string CpsPath
        {
            set
            {
                Path_Cps = File.Exists(value) ? value : string.Empty;
            }
        }

        public string TunePath
        {
            set
            {
                Path_Tune = File.Exists(value) ? value : string.Empty;
            }
        }

        public string LogoPath
        {
            set
            {
                Path_Logo = File.Exists(value) ? value : string.Empty;
            }
        }

        /// <summary>
        /// Counts the chosen images for the mode and checks that each one has a path. On the first
        /// chosen image without a path it prints an error and returns 0, leaving gBootFlag
        /// unchanged. Otherwise it stores the mode and returns the count. Example: l3dwn with L3,
        /// Dsp and Logo checked and present returns 3; the same flags under l2dwn return 1, since
        /// only L2, L2Rx, L3 and L3Rx are looked at there.
        /// </summary>
        public int checkFileAll(BURNMODE mode)
        {
            gDownloadCnt = 0;

            if (mode == BURNMODE.l2dwn)
            {
                if (Need_L2)
                {
                    if (string.Empty == Path_L2)
                    {
                        InfoPrint(MESSAGETYPE.error, Environment.NewLine + "L2文件路径错误 " + DateTime.Now);
                        return 0;
                    }
                    gDownloadCnt += 1;
                }

                if (Need_L2Rx)
                {
                    if (string.Empty == Path_L2Rx)
                    {
                        InfoPrint(MESSAGETYPE.error, Environment.NewLine + "L2_Rx文件路径错误 " + DateTime.Now);
                        return 0;
                    }
                    gDownloadCnt += 1;
                }

                if (Need_L3)
                {
                    if (string.Empty == Path_L3)
                    {
                        InfoPrint(MESSAGETYPE.error, Environment.NewLine + "L3文件路径错误 " + DateTime.Now);
                        return 0;
                    }
                    gDownloadCnt += 1;
                }

                if (Need_L3Rx)
                {
                    if (string.Empty == Path_L3Rx)
                    {
                        InfoPrint(MESSAGETYPE.error, Environment.NewLine + "L3_Rx文件路径错误 " + DateTime.Now);
                        return 0;
                    }
                    gDownloadCnt += 1;
                }
            }
            else if (mode == BURNMODE.l3dwn)
            {
                if (Need_L3)
                {
                    if (string.Empty == Path_L3)
                    {
                        InfoPrint(MESSAGETYPE.error, Environment.NewLine + "L3文件路径错误 " + DateTime.Now);
                        return 0;
                    }
                    gDownloadCnt += 1;
                }

                if (Need_L3Rx)
                {
                    if (string.Empty == Path_L3Rx)
                    {
                        InfoPrint(MESSAGETYPE.error, Environment.NewLine + "L3_Rx文件路径错误 " + DateTime.Now);
                        return 0;
                    }
                    gDownloadCnt += 1;
                }

                if (Need_Dsp)
                {
                    if (string.Empty == Path_Dsp)
                    {
                        InfoPrint(MESSAGETYPE.error, Environment.NewLine + "Dsp file path error " + DateTime.Now);
                        return 0;
                    }
                    gDownloadCnt += 1;
                }

                if (Need_DspRx)
                {
                    if (string.Empty == Path_DspRx)
                    {
                        InfoPrint(MESSAGETYPE.error, Environment.NewLine + "Dsp_Rx文件路径错误 " + DateTime.Now);
                        return 0;
                    }
                    gDownloadCnt += 1;
                }

                if (Need_Cps)
                {
                    if (string.Empty == Path_Cps)
                    {
                        InfoPrint(MESSAGETYPE.error, Environment.NewLine + "Cps file path error " + DateTime.Now);
                        return 0;
                    }
                    gDownloadCnt += 1;
                }

                if (Need_Tune)
                {
                    if (string.Empty == Path_Tune)
                    {
                        InfoPrint(MESSAGETYPE.error, Environment.NewLine + "Tune文件路径错误 " + DateTime.Now);
                        return 0;
                    }
                    gDownloadCnt += 1;
                }

                if (Need_Logo)
                {
                    if (string.Empty == Path_Logo)
                    {
                        InfoPrint(MESSAGETYPE.error, Environment.NewLine + "Logo file path error " + DateTime.Now);
                        return 0;
                    }
                    gDownloadCnt += 1;
                }
            }

            if (gDownloadCnt == 0)
            {
                InfoPrint(MESSAGETYPE.error, Environment.NewLine + "Not file chosed " + DateTime.Now);
            }

            // Reached only when no path error occurred, so a zero count still stores the mode.
            gBootFlag = mode;

            return gDownloadCnt;
        }
        #endregion

        #region FILE_DOWNLOAD
        /// <summary>
        /// Blocks on serial I/O until the handshake succeeds and every chosen file is sent or one
        /// fails; checkFileAll must run first so gBootFlag holds the intended mode.
        /// </summary>
        public void downloadFile()
        {
            // Pumps pending window messages once before the blocking handshake starts.
            System.Windows.Forms.Application.DoEvents();

            bootModeEntry(gBootFlag);
            gDownloadCur = 0;
            // Once a file fails, the files after it are not sent.
            bool ok = true;
            // Gives the board one second after its boot reply before the first file-mode frame.
            Thread.Sleep(1000);

            // Files go in this fixed order, whatever order they were checked in; each burnFile
            // call raises gDownloadCur, so the progress ordinals follow this order.
            if (gBootFlag == BURNMODE.l2dwn)
            {
                if (Need_L2)
                {
                    ok = ok && burnFile(Need_L2, Path_L2, "bootloader.bin", 10);
                }

                if (Need_L2Rx)
                {
                    ok = ok && burnFile(Need_L2Rx, Path_L2Rx, "bootloader(Rx).bin", 10);
                }

                if (Need_L3)
                {
                    ok = ok && burnFile(Need_L3, Path_L3, "bootloader.bin", 10);
                }

                if (Need_L3Rx)
                {
                    ok = ok && burnFile(Need_L3Rx, Path_L3Rx, "bootloader(Rx).bin", 10);
                }
            }
            else if (gBootFlag == BURNMODE.l3dwn)
            {

                if (Need_L3)
                {
                    ok = ok && burnFile(Need_L3, Path_L3, "bootloader.bin", 10);
                }

                if (Need_L3Rx)
                {
                    ok = ok && burnFile(Need_L3Rx, Path_L3Rx, "bootloader(Rx).bin", 50);
                }

                if (Need_Dsp)
                {
                    ok = ok && burnFile(Need_Dsp, Path_Dsp, "dsp_main.bin", 10);
                }

                if (Need_DspRx)
                {
                    ok = ok && burnFile(Need_DspRx, Path_DspRx, "dsp_main(Rx).bin", 50);
                }

                if (Need_Cps)
                {
                    ok = ok && burnFile(Need_Cps, Path_Cps, "rcdb.bin", 10);
                }

                if (Need_Tune)
                {
                    ok = ok && burnFile(Need_Tune, Path_Tune, "tuner_data.bin", 10);
                }

                if (Need_Logo)
                {
                    ok = ok && burnFile(Need_Logo, Path_Logo, "gif_package.bin", 10);
                }
            }

            InfoPrint(ok ? MESSAGETYPE.normal : MESSAGETYPE.error, Environment.NewLine + (ok ? "Download finished " : "Download failed ") + DateTime.Now);
            // Runs once the files are sent or one has failed, so the controls come back either way.
            formDisplay.Invoke(true);
        }

        /// <summary>
        /// 当调用下载后会循环发送进入下载模式的命令，正常回复后即进入
        /// L2下载和L3下载的指令不同；
        /// </summary>
        /// <param name="mode"></param>
        void bootModeEntry(BURNMODE mode)
        {
            string ReturnStr;
            // The request text and the expected reply both depend on the mode; the board must
            // answer with Str_Recv somewhere in a single read.
            string Str_Send = (mode == BURNMODE.l2dwn) ? "00000" : "AAAAA";
            string Str_Recv = (mode == BURNMODE.l2dwn) ? "L2BOOT START" : "L3BOOT START";

            // Drops stale input so that an old boot reply already in the buffer cannot end the
            // loop at once.
            gSerialPort.DiscardInBuffer();//清空缓存区
            InfoPrint(MESSAGETYPE.normal, Environment.NewLine + "Download waiting " + DateTime.Now);

            // Repeats the request about every 20 ms with no limit on attempts, and leaves only
            // once a read contains the expected reply.
            while (true)
            {
                gSerialPort.Write(Str_Send);
                Thread.Sleep(20);
                if (gSerialPort.BytesToRead > 0)
                {
                    ReturnStr = gSerialPort.ReadExisting();
                    if (ReturnStr.Contains(Str_Recv))
                    {
                        break;
                    }
                }
            }

            InfoPrint(MESSAGETYPE.normal, Environment.NewLine + "Download starts " + DateTime.Now);
        }

        /// <summary>
        /// Sends one file: a 0x3101 file-mode frame, data frames of at most 1024 bytes each
        /// acknowledged with 0x3202, then a 0x3303 end-of-file frame. The progress callback
        /// receives the file's ordinal and a percentage. Returns false, having stopped, as soon as
        /// the board answers a frame with another opcode.
        /// </summary>
        private bool burnFile(bool need, string path, string filename, int time)
        {
            // A false flag counts as success, so the caller's ok chain goes on to the next file.
            if (!need)
            {
                return true;
            }

            int filesize = 0;
            // Raised before anything is sent, so the first file reports ordinal 1.
            gDownloadCur++;

            // Only the two DSP image names are compressed; every other image is sent as it is read
            // from the file.
            if (("dsp_main.bin" == filename) || ("dsp_main(Rx).bin" == filename))
            {
                FileInfo fileInfo = new FileInfo(path);
                List<byte> getData = File.ReadAllBytes(path).ToList();
                List<byte> result = Compress(getData);

                byte[] dataBurn = result.ToArray();
                // The file-mode frame carries the uncompressed file size, while the data frames
                // carry the compressed bytes and progress is measured against the compressed
                // length.
                filesize = (int)fileInfo.Length;

                cmdSetFileMode(filename, filesize);
                if (!cmdGetRev(0x3101))
                {
                    return false;
                }

                // One buffer serves every chunk; cmdMemoryWrite sends only its first len bytes, so
                // a short last chunk leaves the rest of the buffer unsent.
                byte[] data = new byte[1024];
                int cur = 0;
                int len = dataBurn.Length;

                do
                {
                    // Full 1024-byte chunks go while more than 1024 bytes remain, and the
                    // remainder, 1 to 1024 bytes, goes last; a compressed length of exactly 2048
                    // gives two full chunks.
                    if ((len - cur) > 1024)
                    {
                        Array.Copy(dataBurn, cur, data, 0, 1024);
                        cmdMemoryWrite(data, 1024);
                        cur += 1024;
                    }
                    else
                    {
                        Array.Copy(dataBurn, cur, data, 0, len - cur);
                        cmdMemoryWrite(data, (len - cur));
                        cur += (len - cur);
                    }
                    if (!cmdGetRev(0x3202))
                    {
                        return false;
                    }
                    updatePB.Invoke(gDownloadCur, (cur * 100) / len);

                } while (cur != len);
            }
            else
            {
                FileInfo fileInfo = new FileInfo(path);
                // FileMode.Open throws if the file was removed after its path was set.
                FileStream fileStm = new FileStream(path, FileMode.Open);
                BinaryReader stmReader = new BinaryReader(fileStm);
                filesize = (int)fileInfo.Length;

                //发送SetFileMode命令
                cmdSetFileMode(filename, filesize);
                if (!cmdGetRev(0x3101))
                {
                    fileStm.Close();
                    return false;
                }
                
                // Discards anything left in the input after the 0x3101 reply, before the data
                // frames start.
                gSerialPort.DiscardInBuffer();//清空缓存区
                byte[] data = new byte[1024];

                int cur = 0;
                int len = (int)fileInfo.Length;
                do
                {
                    // ReadBytes returns up to 1024 bytes and fewer only at the end of the file;
                    // the loop ends when the bytes sent reach the length taken from FileInfo.
                    data = stmReader.ReadBytes(1024);
                    cmdMemoryWrite(data, data.Length);
                    if (!cmdGetRev(0x3202))
                    {
                        fileStm.Close();
                        return false;
                    }
                    cur += data.Length;
                    // Integer percentage: a 2500-byte file is sent as 1024, 1024 and 452 bytes and
                    // reports 40, 81 and 100.
                    updatePB.Invoke(gDownloadCur, (cur * 100) / len);
                } while (cur != len);
                fileStm.Close();
            }            

            // Sent only after every data frame was acknowledged; the result is whether the board
            // answers the end frame with 0x3303.
            cmdFileEof();
            return cmdGetRev(0x3303);
        }

        /// <summary>
        /// *****************************************************************
        /// Function:  bool cmdGetRev(opCode)
        ///   
        /// Inputs:  
        ///    opCode: 读取的OPCODE;
        /// Returns:  
        ///    true;
        ///    false;
        /// Description:
        ///    读取命令回复并校验OPCODE;
        /// ******************************************************************
        /// </summary>
        private bool cmdGetRev(short opCode)
        {
            // Bytes before the first 0x02 are ignored. Every 0x02 is stored and starts collection.
            // A 0x03 seen before five bytes are stored is kept as data, as in the opcode 0x33 0x03;
            // a later one ends the frame.
            // There is no timeout, and a reply longer than 64 bytes throws
            // IndexOutOfRangeException.
            int avail = 0;
            // Number of bytes stored in RecvBuffer, including the start marker.
            int count = 0;
            // 0 before any start byte, 1 while collecting, 2 once the end byte is stored, which
            // ends the loop.
            int recvSta = 0;
            byte recvTmp;
            byte[] RecvBuffer = new byte[64];

            do
            {
                // Polls BytesToRead and reads one byte at a time; while nothing is waiting the
                // loop spins without sleeping.
                avail = gSerialPort.BytesToRead;
                if (avail > 0)
                {
                    recvTmp = (byte)gSerialPort.ReadByte();
                    switch (recvTmp)
                    {
                        case 0x02:
                            RecvBuffer[count++] = 0x02;
                            recvSta = 1;
                            // In a do-while, continue jumps to the loop condition, so the byte is
                            // not stored a second time by the code below the switch.
                            continue;
                        case 0x03:
                            if (count < 5)
                                break;
                            RecvBuffer[count++] = 0x03;
                            recvSta = 2;
                            continue;
                    }
                    // Other bytes are stored only after a start byte has been seen.
                    if (recvSta == 1)
                    {
                        RecvBuffer[count++] = recvTmp;
                    }
                }
            }
            while (recvSta != 2);

            // Only the two opcode bytes after the start marker are compared; the length, payload
            // and checksum of the reply are not examined.
            if ((byte)(opCode >> 8) == RecvBuffer[1] && (byte)opCode == RecvBuffer[2])
            {
                return true;
            }
            else
            {
                // Values print in decimal with the bytes run together: an expected 0x3202 prints
                // as 12802, and a reply opcode of 0x31 0x01 prints as 491.
                InfoPrint(MESSAGETYPE.error, Environment.NewLine + "CMD ERROR " + opCode + ":" + RecvBuffer[1] + RecvBuffer[2] + "$$" + RecvBuffer[3]);
                return false;
            }
        }

        /// <summary>
        /// *****************************************************************
        /// Function: void cmdSetFileMode(buf, dlen)
        ///   
        /// 
        /// Inputs:  buf：文件名 dlen：文件长度
        /// 
        /// Returns:  
        ///    NULL
        /// Description:
        ///    发送文件模式命令;
        ///              Opcode为0x3101，0x31作为命令字，0x01作为命令子
        /// ******************************************************************
        /// </summary>
        private void cmdSetFileMode(string buf, int dlen)
        {
            byte checkSum = 0;
            int i;
            // The frame is sized, and the name copied, from the character count of buf, so the
            // layout assumes one encoded byte per character.
            int buflen = buf.Length;
            byte[] SendData = new byte[buflen + 14];
            byte[] bufByte = Encoding.Default.GetBytes(buf);

            // Layout: start 0x02, opcode 0x31 0x01, 2-byte little-endian payload length, then a
            // 4-byte little-endian file size, attribute 0xFF, a name-length byte and the name,
            // then the checksum and end byte 0x03.
            SendData[0] = 0x02;
            SendData[1] = 0x31;
            SendData[2] = 0x01;
            // The payload length is the name length plus 6 (size 4, attribute 1, name length 1);
            // for rcdb.bin that is 14, and 21 bytes are written.
            SendData[3] = (byte)(buflen + 6);
            SendData[4] = (byte)((buflen + 6) >> 8);
            SendData[5] = (byte)(dlen);
            SendData[6] = (byte)(dlen >> 8);
            SendData[7] = (byte)(dlen >> 16);
            SendData[8] = (byte)(dlen >> 24);
            SendData[9] = 0xFF; 		// file attribute
            SendData[10] = (byte)buflen; //file name

            for (i = 0; i < buflen; i++)
            {
                SendData[11 + i] = bufByte[i];
            }

            // The checksum covers every byte from the opcode to the last name byte, with the start
            // marker left out.
            for (i = 1; i <= (buflen + 10); i++)
            {
                checkSum += SendData[i];
            }

            // Checksum rule: byte-wise sum, inverted, plus 0x33, all modulo 256; cmdMemoryWrite
            // and cmdFileEof use the same rule.
            checkSum = (byte)~checkSum;
            checkSum += 0x33;
            SendData[buflen + 11] = checkSum;
            SendData[buflen + 12] = 0x03;
            gSerialPort.Write(SendData, 0, buflen + 13);
        }

        /// <summary>
        /// *****************************************************************
        /// Function: void cmdMemoryWrite(buf, len)
        ///   
        /// Inputs:  buf：写入的数据 len：数据长度
        /// 
        /// Returns:  
        ///    NULL
        /// Description:
        ///    发送写数据命令，Opcode为0x3202;
        /// ******************************************************************
        /// </summary>
        private void cmdMemoryWrite(byte[] buf, int len)
        {

            int i;
            byte checkSum = 0;
            byte[] SendData = new byte[len + 15];

            SendData[0] = 0x02;
            SendData[1] = 0x32;
            SendData[2] = 0x02;
            // The payload length is the data length plus 7 (four zero bytes, one zero byte, two
            // length bytes); 1024 data bytes give 1031, sent as 0x07 0x04, in a 1038-byte frame.
            SendData[3] = (byte)(len + 7);
            SendData[4] = (byte)((len + 7) >> 8);

            // Bytes 5 to 9 are always zero here; the data length follows in bytes 10 and 11, low
            // byte first.
            SendData[5] = 0x00; SendData[6] = 0x00; SendData[7] = 0x00; SendData[8] = 0x00;

            SendData[9] = 0x00; SendData[10] = (byte)len;
            SendData[11] = (byte)(len >> 8);

            for (i = 0; i < len; i++)
            {
                SendData[12 + i] = buf[i];
            }

            // The checksum runs from the opcode through the last data byte.
            for (i = 1; i <= (len + 11); i++)
            {
                checkSum += SendData[i];
            }

            checkSum = (byte)~checkSum;
            checkSum += 0x33;
            SendData[len + 12] = checkSum;
            SendData[len + 13] = 0x03;
            gSerialPort.Write(SendData, 0, len + 14);
        }

        /// <summary>
        /// *****************************************************************
        /// Function: cmdFileEof();
        /// 
        /// Description:
        ///    发送文件结束命令；
        /// ******************************************************************
        /// </summary>
        private void cmdFileEof()
        {
            int i;
            byte checkSum = 0;
            byte[] SendData = new byte[12];

            // A fixed 12-byte frame with opcode 0x33 0x03 and a payload of five zeros. Its
            // checksum is always 0xF7: the sum 0x33 + 0x03 + 0x05 is 0x3B, inverted 0xC4, plus
            // 0x33.
            SendData[0] = 0x02;
            SendData[1] = 0x33;
            SendData[2] = 0x03;
            SendData[3] = 5;
            SendData[4] = 0;
            SendData[5] = 0x00; SendData[6] = 0x00; SendData[7] = 0x00; SendData[8] = 0x00;
            SendData[9] = 0x00;
            for (i = 1; i <= 9; i++)
            {
                checkSum += SendData[i];
            }
            checkSum = (byte)~checkSum;
            checkSum += 0x33;
            SendData[10] = checkSum;
            SendData[11] = 0x03;
            gSerialPort.Write(SendData, 0, 12);
        }
        #endregion

        #region LZ_HUFFMAN_COMPRESS
        /// <summary>
        /// Ring buffer size; positions wrap with &amp; (BufferSize - 1), so it must be a power of
        /// two, and references store 12-bit positions, so it cannot go above 4096.
        /// </summary>
        const int BufferSize = 4096;
		/// <summary>
		/// Longest match; a reference stores the length minus 3 in four bits, covering 3 to 18.
		/// </summary>
		const int MaxMatchLength = 18;

        /// <summary>
        /// Working state for one Compress call: the binary search trees over ring positions, plus
        /// the longest match found by the last insert_node.
        /// </summary>
        public class EncodeState
        {
            public int match_position;
            public int match_length;
            /// <summary>
            /// Index BufferSize marks a missing node. Positions 0 to 4095 use the first 4096 slots,
            /// and rchild has 256 more for the tree roots at BufferSize + 1 + byte, one root for
            /// each first byte.
            /// </summary>
            public int[] lchild = new int[BufferSize + 1];
            public int[] rchild = Enumerable.Repeat(BufferSize, BufferSize + 256 + 1).ToArray();
            /// <summary>
            /// parent has a slot at BufferSize, so the tree routines can write a parent for the
            /// null marker without a bounds check.
            /// </summary>
            public int[] parent = Enumerable.Repeat(BufferSize, BufferSize + 1).ToArray();
            /// <summary>
            /// Has MaxMatchLength-1 extra bytes that mirror the start of the ring, so comparisons
            /// at r+i never need to wrap.
            /// </summary>
            public byte[] text_buf = Enumerable.Repeat((byte)0xFF, BufferSize + MaxMatchLength - 1).ToArray();
        }

        /// <summary>
        /// Adds position r to the tree for its first byte and leaves in match_position and
        /// match_length the longest earlier string sharing a prefix with the 18 bytes at r. The
        /// walk goes right on cmp &gt;= 0 and left otherwise, comparing bytes 1 to 17, since byte 0
        /// already chose the root. When a full 18-byte match turns up, r takes the old node's place
        /// and that node is unlinked, so the tree keeps the newer position.
        /// </summary>
        static void insert_node(EncodeState sp, int r)
        {
            int i, p, cmp;
			cmp = 1;
			// Root index for the byte at r; the first pass has cmp 1, so it starts from the root's
			// right child.
			p = BufferSize + 1 + sp.text_buf[r];
			sp.rchild[r] = sp.lchild[r] = BufferSize;
			sp.match_length = 0;

			while (true)
			{
				if (cmp >= 0)
				{
					if (sp.rchild[p] != BufferSize) p = sp.rchild[p];
					else { sp.rchild[p] = r; sp.parent[r] = p; return; }
				}
				else
				{
					if (sp.lchild[p] != BufferSize) p = sp.lchild[p];
					else { sp.lchild[p] = r; sp.parent[r] = p; return; }
				}
				// Stops at the first differing byte; i then holds the shared length, from 1 to 18.
				for (i = 1; i < MaxMatchLength; i++)
					if ((cmp = sp.text_buf[r + i] - sp.text_buf[p + i]) != 0) break;
				if (i > sp.match_length) {
					sp.match_position = p;
					if ((sp.match_length = i) >= MaxMatchLength) break;
				}
			}
			sp.parent[r] = sp.parent[p];
			sp.lchild[r] = sp.lchild[p]; sp.rchild[r] = sp.rchild[p];
			sp.parent[sp.lchild[p]] = r; sp.parent[sp.rchild[p]] = r;
			if (sp.rchild[sp.parent[p]] == p) sp.rchild[sp.parent[p]] = r;
			else sp.lchild[sp.parent[p]] = r;
			sp.parent[p] = BufferSize;
        }

		/// <summary>
		/// Removes position p from its tree; a node whose parent is the null marker is not in any
		/// tree and is left alone. A node with two children is replaced by the rightmost node of
		/// its left subtree.
		/// </summary>
		static void delete_node(EncodeState sp, int p)
		{
			int q;

			if (sp.parent[p] == BufferSize) return;
			if (sp.rchild[p] == BufferSize) q = sp.lchild[p];
			else if (sp.lchild[p] == BufferSize)q = sp.rchild[p];
			else
			{
				q = sp.lchild[p];
				if (sp.rchild[q] != BufferSize)
				{
					do { q = sp.rchild[q]; } while (sp.rchild[q] != BufferSize);
					sp.rchild[sp.parent[q]] = sp.lchild[q]; sp.parent[sp.lchild[q]] = sp.parent[q];
					sp.lchild[q] = sp.lchild[p]; sp.parent[sp.lchild[p]] = q;
				}
				sp.rchild[q] = sp.rchild[p]; sp.parent[sp.rchild[p]] = q;
			}
			sp.parent[q] = sp.parent[p];
			if (sp.rchild[sp.parent[p]] == p) sp.rchild[sp.parent[p]] = q;
			else sp.lchild[sp.parent[p]] = q;
			sp.parent[p] = BufferSize;
		}

        /// <summary>
        /// Encodes the input in groups of up to eight items, each group led by a flag byte whose
        /// bit n is set when item n is a literal byte and clear when it is a two-byte reference. A
        /// reference holds the low 8 bits of a ring position, then the position's high 4 bits in
        /// the upper nibble and the length minus 3 in the lower. Example: position 0x123 with
        /// length 5 gives 0x23, 0x12.
        /// </summary>
        public static List<byte> Compress(List<byte> input)
        {
            List<byte> output = new List<byte>();
            EncodeState sp = new EncodeState();

            byte c;
            int r, s, len, i, last_match_length, code_buf_ptr;
            int inputIndex = 0;

			// One flag byte plus at most eight two-byte references makes 17 bytes.
			var code_buf = new byte[17];

			// Empties every tree root and marks each position as not in any tree.
			for (i = BufferSize + 1; i <= BufferSize + 256; i++)
				sp.rchild[i] = BufferSize;
			for (i = 0; i < BufferSize; i++) 
                sp.parent[i] = BufferSize;   

            code_buf_ptr = 0;
            code_buf[code_buf_ptr++] = 0;
		
			
            byte mask = 1;
			// s is the oldest position, to be overwritten next; r, at 4078, is where the lookahead
			// starts, leaving room for 18 lookahead bytes at the end of the buffer.
			s = 0; r = BufferSize - MaxMatchLength;
			// The history before r starts as spaces, so early references may point into it;
			// Decompress fills the same positions with 0x20.
			for (i = s; i < r; i++) sp.text_buf[i] = 0x20;

			// len is the number of lookahead bytes still to encode: 18, or fewer for short input.
			for (len = 0;  len < MaxMatchLength && (inputIndex < input.Count); len++)
                sp.text_buf[r + len] = input[inputIndex++];
            
			// Inserts the 18 space-filled positions just before r and then r itself, so the match
			// left by the last insert is ready for the first item.
			for (i = 1; i <= MaxMatchLength; i++)
                insert_node(sp, r - i);
			insert_node(sp, r);
			// The body runs at least once, so even an empty input yields a flag byte and one
			// literal taken from the buffer.
			do
			{
				// A match can reach past the bytes actually left, so it is cut to len.
				if (sp.match_length > len) 
                    sp.match_length = len;

				// A reference takes two bytes, so matches of one or two bytes are sent as one
				// literal instead, and the window moves by one.
				if (sp.match_length <= 2) 
                {
					sp.match_length = 1;
					code_buf[0] |= mask;
					code_buf[code_buf_ptr++] = sp.text_buf[r];
				}
                else 
                {
					code_buf[code_buf_ptr++] = (byte)sp.match_position;
                    code_buf[code_buf_ptr++] = (byte)(((sp.match_position >> 4) & 0xF0) | (sp.match_length - 3));
				}
				// After eight items the shifted mask overflows to zero, so the group is written
				// out and reset.
				if ((mask = (byte)(mask << 1)) == 0) 
                {
					for (i = 0; i < code_buf_ptr; i++)
                    {
						output.Add(code_buf[i]);
                    }
			
                    // The flag byte must start at zero because the literal bits are ORed into it.
                    for (i = 0; i < code_buf.Length; i++) 
                        code_buf[i] = 0;

                    mask = 1;
                    code_buf_ptr = 1;
				}

				// Slides the window by the bytes just encoded: each step drops the oldest position
				// s from its tree, stores a new input byte there, copies it into the mirror when s
				// < 17, and inserts the string now starting at r.
				last_match_length = sp.match_length;
				for (i = 0; i < last_match_length && (inputIndex < input.Count); i++)
				{
					delete_node(sp, s);
					c = input[inputIndex++];
                    sp.text_buf[s] = c;
					if (s < MaxMatchLength - 1) 
                        sp.text_buf[s + BufferSize] = c;

					s = (s + 1) & (BufferSize - 1); r = (r + 1) & (BufferSize - 1);
					insert_node(sp, r);
				}

				// Once the input is used up the window still advances and len shrinks; r is
				// inserted only while bytes are left to look at.
				while (i++ < last_match_length)
				{	/* After the end of text, */
					delete_node(sp, s);					/* no need to read, but */
					s = (s + 1) & (BufferSize - 1); r = (r + 1) & (BufferSize - 1);
					if (--len != 0)
                    {	
                        insert_node(sp, r);		/* buffer may not be empty. */
                    }
				}
			} 
            while (len > 0);	/* until length of string to be processed is zero */
		
			//---------------------------------------------------------
			if (mask > 1) 
            {
				// A partly filled group, with mask above 1, is written with its unused flag bits
				// clear.
				for (i = 0; i < code_buf_ptr; i++)
                {
					output.Add(code_buf[i]);
                }
			}	
            
			return output;
		}


        /// <summary>
        /// Reverses Compress with the same 4096-byte ring, which starts at 4078 over a space-filled
        /// history, and copies each literal or referenced byte to both the output and the ring. It
        /// stops at the end of the input, also when the input ends in the middle of an item.
        /// </summary>
        public static List<byte> Decompress(List<byte> input)
        {
            uint i, j, k, r, c;

            ushort flags;
            int inputIndex = 0;

            List<byte> output = new List<byte>();
            byte[] text_buf = new byte[BufferSize];
       
            r = BufferSize - MaxMatchLength;
            flags = 0;

            for (i = 0; i < BufferSize - MaxMatchLength; i++)
                text_buf[i] = 0x20;

            while (true)
            {		
                // The flag word carries 0xFF in its high byte; after eight right shifts bit 8 is
                // clear, which triggers reading the next flag byte. The first pass reads one too,
                // since flags starts at 0.
                if (((flags = (ushort)(flags >> 1)) & 256) == 0)
                {
                    if (inputIndex >= input.Count) break;
                    c = input[inputIndex++];
                    flags = (ushort)(c | 0xFF00);
                }

                if ((flags & 0x01) > 0)
                {
                    if (inputIndex >= input.Count) break;
                    c = input[inputIndex++];
                    output.Add((byte)c);
                    text_buf[r++] = (byte)c;
                    r &= (BufferSize - 1);
                }
                else 
                {
                    i = 0; j = 0;
                    if (inputIndex >= input.Count) break;
                    i = input[inputIndex++];
                    if (inputIndex >= input.Count) break;
                    j = input[inputIndex++];
                    
                    // Rebuilds the 12-bit position and sets j to the length minus 1, so the loop
                    // copies j + 1 bytes; 0x23, 0x12 gives position 0x123 and 5 bytes.
                    i |= (j & 0xF0u) << 4; j = (j & 0x0Fu) + 2;

                    for (k = 0; k <= j; k++) 
                    {
                        // The source index wraps as well, and because bytes are copied into the
                        // ring one at a time, a reference may overlap the bytes it is writing.
                        c = text_buf[(i + k) & (BufferSize -1 )];
                        output.Add((byte)c);

                        text_buf[r++] = (byte)c;
                        r &= (BufferSize - 1);
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// UI返回的Dsp路径
        /// </summary>
        public string MakeDspPath
        {
            set
            {
                Path_MakeDsp = File.Exists(value) ? value : string.Empty;
            }
        }

        /// <summary>
        /// UI返回的Cps路径
        /// </summary>
        public string MakeCpsPath
        {
            set
            {
                Path_MakeCps = File.Exists(value) ? value : string.Empty;
            }
        }

        /// <summary>
        /// UI返回的Tune路径
        /// </summary>
        public string MakeTunePath
        {
            set
            {
                Path_MakeTune = File.Exists(value) ? value : string.Empty;
            }
        }

        /// <summary>
        /// UI返回的生成路径
        /// </summary>
        public string MakeFilePath
        {
            set
            {
                // A missing directory falls back to the working directory instead of being
                // cleared.
                Path_MakeFile = Directory.Exists(value) ? value : Environment.CurrentDirectory;
            }
        }

        /// <summary>
        /// 计数需要打包的文件数量；
        /// </summary>
        /// <returns></returns>
        int gMakeFileCnt = 0;
        /// <summary>
        /// Returns a bit mask: Dsp 0x01, Cps 0x02, Tune 0x04. With the Dsp and Tune paths set the
        /// result is 5, and 0 means none of the three is set.
        /// </summary>
        public int MakeFileCheck()
        {
            gMakeFileCnt = 0;

            if (string.Empty != Path_MakeDsp)
            {
                gMakeFileCnt |= 0x01;
            }

            if (string.Empty != Path_MakeCps)
            {
                gMakeFileCnt |= 0x02;
            }

            if (string.Empty != Path_MakeTune)
            {
                gMakeFileCnt |= 0x04;
            }

            return gMakeFileCnt;
        }

        /// <summary>
        /// 压缩LZ并计算生成文件，发送数据到主窗口；
        /// </summary>
        public void MakeFileProcess()
        {
            Application.DoEvents();
        }
        #endregion

        #region init ini file
        //公共构造函数；
        public BurnManager()
        {
            ;
        }
        #endregion

    }
}
