/*
 * Wraps two motion-control libraries, PCI_M114GL and CMNet, behind one static API that takes a
 * logical axis index or a flat digital I/O channel number. Device_On loads the INI settings into
 * static fields and opens the card and its MNet ring. Device_Initial then configures each axis by
 * its card type, connects the ring and turns every servo on. Each axis method looks up AxisInfo,
 * chooses the library from CardType and converts mm values to pulses with MM_Pulse_Rate. The
 * shared OffLineMode flag makes every hardware call except Device_On return early with 0 or false,
 * and Save_MotionIO_Config writes the fields back to the same INI file.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using IniFiles;

namespace Velbevio
{
    /// <summary>
    /// All members are static and nothing is locked, so every caller in the process shares one
    /// configuration, one ring number, one output-status table and one offline flag.
    /// </summary>
    public class MotionIO
    {
        /// <summary>
        /// Holds the last state written for each output channel, indices 0 to 64. Only Y_OUTPUT_ON
        /// and Y_OUTPUT_OFF write it, after their hardware call. In offline mode they return first,
        /// so the table is not updated; a channel above 64 makes them throw
        /// IndexOutOfRangeException after the hardware call has been made.
        /// </summary>
        public static int[] Y_OUTPUT_STATUS = new int[65];
        private static int[] OutBuf = new int[8];
        /// <summary>
        /// When true, every hardware method here except Device_On returns before touching a
        /// library: 0 for numeric results, false for bools, nothing for void.
        /// </summary>
        private static bool OffLineMode = false;

        /// <summary>
        /// Set by Device_On after both opens succeed and cleared by Device_Off. Device_Initial
        /// refuses to run until this is true.
        /// </summary>
        public static bool CardOpenFlag=false;
        /// <summary>
        /// One entry per logical axis, filled by Load_MotionIO_Config. CardType 0 routes calls to
        /// PCI_M114GL and 1 to CMNet; the switches in the axis methods do nothing for any other
        /// value. Speeds, positions and distances given in mm are multiplied by MM_Pulse_Rate,
        /// while StrVel is passed on unscaled. PLmt and NLmt are loaded and saved, but SetPN_LMT
        /// takes its limits from its arguments rather than from these fields.
        /// </summary>
        public struct AxisStruct
        {
            public ushort CardType;
            public ushort CardNo;
            public ushort RealNo;
            public int StrVel;
            public double MotionSpeed;
            public double HomeSpeed;
            public double HomeTacc;
            public double HomeTdec;
            public double MoveTacc;
            public double MoveTdec;
            public double MM_Pulse_Rate;
            public double PLmt;
            public double NLmt;
        }
        /// <summary>
        /// Null until Load_MotionIO_Config runs, and only Device_On calls that here. Every axis
        /// method indexes this array, and the mm wrappers do so before any offline check, so they
        /// throw even in offline mode if nothing has been loaded.
        /// </summary>
        public static AxisStruct[] AxisInfo;
        /// <summary>
        /// Sets the length of AxisInfo and the number of axis entries that are loaded and saved.
        /// </summary>
        public static uint MaxAxisNumber;
        /// <summary>
        /// A value of exactly 16 shifts the module number used for output channels 0 to 31 by 2.
        /// Other values have no effect in this class.
        /// </summary>
        public static uint MaxIONumber;
        
        /// <summary>
        /// Card_no is used to open the card and the ring and to configure M114GL axes. Device_On
        /// overwrites Ring_no with the start ring that the card reports, so the INI value only
        /// lasts until then.
        /// </summary>
        private static ushort Card_no;
        private static ushort Ring_no;
        private static string M114G_Config;
        private static string MNET_Config;
        /// <summary>
        /// The two INPUT values select the input module for channels 0–31 and 32–63. The two OUTPUT
        /// values do the same for output channels and for Y_INPUT.
        /// </summary>
        private static ushort INPUT_DIP_00;
        private static ushort INPUT_DIP_32;
        private static ushort OUTPUT_DIP_00;
        private static ushort OUTPUT_DIP_32;

        //開啟離線模式，將不會輸出觸發任何訊號
        public static void SetOffLine(bool on_off)
        {
            OffLineMode = on_off;
        }
        //讀取Motion及Axis資訊，會在開卡時執行
        public static void Load_MotionIO_Config()
        {
            // The file is read from the executable's folder, and each read uses the given default
            // when its key is missing.
            TIniFile ini = new TIniFile(Application.StartupPath + @"\MotionIO_DALRETO.ini");
            MaxAxisNumber = (uint)ini.ReadInteger("Main", "MaxAxisNumber", 2);
            MaxIONumber = (uint)ini.ReadInteger("Main", "MaxIONumber", 32);
            Card_no = (ushort)ini.ReadInteger("Main", "Card_no", 0);
            Ring_no = (ushort)ini.ReadInteger("Main", "Ring_no", 0);

            M114G_Config = ini.ReadString("ConfigFile", "M114G_Config", "M114G_Config.cfg");
            MNET_Config = ini.ReadString("ConfigFile", "MNET_Config", "MNET_Config.cfg");

            // A new array is allocated on every load, so any in-memory edits to AxisInfo are lost
            // whenever Device_On runs again.
            AxisInfo = new AxisStruct[MaxAxisNumber];

            // Keys carry the axis index as a suffix: for axis 1 the card type is CardType_1 under
            // section AxisCardType. StrVel and the home settings share the InitialSpeed section,
            // and MotionSpeed shares a section with the move times.
            for (int i = 0; i < MaxAxisNumber; i++)
            {
                AxisInfo[i].CardType = (ushort)ini.ReadInteger("AxisCardType", "CardType_" + Convert.ToString(i), 0);
                AxisInfo[i].CardNo = (ushort)ini.ReadInteger("AxisCardNO", "CardNO_" + Convert.ToString(i), 0);
                AxisInfo[i].RealNo = (ushort)ini.ReadInteger("AxisRealNO", "RNO_" + Convert.ToString(i), 0);
                AxisInfo[i].StrVel = ini.ReadInteger("InitialSpeed", "StrVel_" + Convert.ToString(i), 1000);
                AxisInfo[i].MotionSpeed = ini.ReadFloat("MotionSpeed", "MotionSpeed_" + Convert.ToString(i), 200);
                AxisInfo[i].HomeSpeed = ini.ReadFloat("InitialSpeed", "HomeSpeed_" + Convert.ToString(i), 20);
                AxisInfo[i].HomeTacc = ini.ReadFloat("InitialSpeed", "HomeTacc_" + Convert.ToString(i), 0.2);
                AxisInfo[i].HomeTdec = ini.ReadFloat("InitialSpeed", "HomeTdec_" + Convert.ToString(i), 0.2);
                AxisInfo[i].MoveTacc = ini.ReadFloat("MotionSpeed", "MoveTacc_" + Convert.ToString(i), 0.2);
                AxisInfo[i].MoveTdec = ini.ReadFloat("MotionSpeed", "MoveTdec_" + Convert.ToString(i), 0.2);
                AxisInfo[i].MM_Pulse_Rate = ini.ReadFloat("MM_Pulse_Rate", "MM_Pulse_Rate_" + Convert.ToString(i), 1000);
                AxisInfo[i].PLmt = ini.ReadFloat("MotionLimit", "PLmt_" + Convert.ToString(i), 100);
                AxisInfo[i].NLmt = ini.ReadFloat("MotionLimit", "NLmt_" + Convert.ToString(i), 0);
            }

            // Inputs default to module 0 and outputs to module 1.
            INPUT_DIP_00 = (ushort)ini.ReadInteger("IORealNO", "INPUT_DIP_00", 0);
            INPUT_DIP_32 = (ushort)ini.ReadInteger("IORealNO", "INPUT_DIP_32", 0);
            OUTPUT_DIP_00 = (ushort)ini.ReadInteger("IORealNO", "OUTPUT_DIP_00", 1);
            OUTPUT_DIP_32 = (ushort)ini.ReadInteger("IORealNO", "OUTPUT_DIP_32", 1);
        }
        /// <summary>
        /// Writes every value that Load_MotionIO_Config reads back to the same file, under the same
        /// section and key, from the current fields.
        /// </summary>
        public static void Save_MotionIO_Config()
        {
            // Loops over MaxAxisNumber entries of AxisInfo. If AxisInfo is still null, or if
            // MaxAxisNumber has been raised above the array length since the last load, this
            // throws partway through, after the Main and ConfigFile values have already been
            // written.
            TIniFile ini = new TIniFile(Application.StartupPath + @"\MotionIO_DALRETO.ini");
            ini.WriteInteger("Main", "MaxAxisNumber", (int)MaxAxisNumber);
            ini.WriteInteger("Main", "MaxIONumber", (int)MaxIONumber);
            ini.WriteInteger("Main", "Card_no", Card_no);
            ini.WriteInteger("Main", "Ring_no", Ring_no);

            ini.WriteString("ConfigFile", "M114G_Config", M114G_Config);
            ini.WriteString("ConfigFile", "MNET_Config", MNET_Config);

            for (int i = 0; i < MaxAxisNumber; i++)
            {
                ini.WriteInteger("AxisCardType", "CardType_" + Convert.ToString(i), AxisInfo[i].CardType);
                ini.WriteInteger("AxisCardNO", "CardNO_" + Convert.ToString(i), AxisInfo[i].CardNo);
                ini.WriteInteger("AxisRealNO", "RNO_" + Convert.ToString(i), AxisInfo[i].RealNo);
                ini.WriteInteger("InitialSpeed", "StrVel_" + Convert.ToString(i), AxisInfo[i].StrVel);
                ini.WriteFloat("MotionSpeed", "MotionSpeed_" + Convert.ToString(i), AxisInfo[i].MotionSpeed);
                ini.WriteFloat("InitialSpeed", "HomeSpeed_" + Convert.ToString(i), AxisInfo[i].HomeSpeed);
                ini.WriteFloat("InitialSpeed", "HomeTacc_" + Convert.ToString(i), AxisInfo[i].HomeTacc);
                ini.WriteFloat("InitialSpeed", "HomeTdec_" + Convert.ToString(i), AxisInfo[i].HomeTdec);
                ini.WriteFloat("MotionSpeed", "MoveTacc_" + Convert.ToString(i), AxisInfo[i].MoveTacc);
                ini.WriteFloat("MotionSpeed", "MoveTdec_" + Convert.ToString(i), AxisInfo[i].MoveTdec);
                ini.WriteFloat("MM_Pulse_Rate", "MM_Pulse_Rate_" + Convert.ToString(i), AxisInfo[i].MM_Pulse_Rate);
                ini.WriteFloat("MotionLimit", "PLmt_" + Convert.ToString(i), AxisInfo[i].PLmt);
                ini.WriteFloat("MotionLimit", "NLmt_" + Convert.ToString(i), AxisInfo[i].NLmt);
            }

            ini.WriteInteger("IORealNO", "INPUT_DIP_00", INPUT_DIP_00);
            ini.WriteInteger("IORealNO", "INPUT_DIP_32", INPUT_DIP_32);
            ini.WriteInteger("IORealNO", "OUTPUT_DIP_00", OUTPUT_DIP_00);
            ini.WriteInteger("IORealNO", "OUTPUT_DIP_32", OUTPUT_DIP_32);
        }
        //輸出離散點設定為On
        public static int Y_OUTPUT_ON(int Channel)
        {
            // In offline mode this returns 0 without touching the hardware or Y_OUTPUT_STATUS.
            if (OffLineMode == true)
                return 0;
            byte byDIPNo, byChannel;
            int ret=0;

            // Splits the flat channel into an 8-bit module number and a bit. Channel 13 gives
            // module 1, bit 5. Channel 40 gives module 5, bit 0, on the OUTPUT_DIP_32 bank,
            // because the number is not reduced for the second bank. A negative channel makes
            // Convert.ToByte throw OverflowException.
            byDIPNo = Convert.ToByte(Channel / 8);
            byChannel = Convert.ToByte(Channel % 8);
            // Channels 64 and above match no case: no call is made, ret stays 0 and the status
            // entry is still written.
            switch (Channel / 32)
            {
                case 0:
                    // With a 16-point configuration the first bank starts two modules higher, so
                    // channel 3 becomes module 2, bit 3.
                    if (MaxIONumber == 16)
                        byDIPNo += 2;
                    ret = CMNet_X64.CCMNet.CS_mnet_bit_io_output(Ring_no, OUTPUT_DIP_00, byDIPNo, byChannel, 1);
                    break;
                case 1:
                    ret = CMNet_X64.CCMNet.CS_mnet_bit_io_output(Ring_no, OUTPUT_DIP_32, byDIPNo, byChannel, 1);
                    break;
            }
            // The status is recorded whatever the library returned, so it reflects the last
            // request and not a confirmed output.
            Y_OUTPUT_STATUS[Channel] = 1;
            return ret;
        }
        //輸出離散點設定為Off
        public static int Y_OUTPUT_OFF(int Channel)
        {
            // Mirrors Y_OUTPUT_ON with output value 0, using the same channel split, the same
            // 16-point shift and the same bank selection.
            if (OffLineMode == true)
                return 0;
            byte byDIPNo, byChannel;
            int ret=0;

            byDIPNo = Convert.ToByte(Channel / 8);
            byChannel = Convert.ToByte(Channel % 8);
            switch (Channel / 32)
            {
                case 0:
                    if (MaxIONumber == 16)
                        byDIPNo += 2;
                    ret=CMNet_X64.CCMNet.CS_mnet_bit_io_output(Ring_no, OUTPUT_DIP_00, byDIPNo, byChannel, 0);
                    break;
                case 1:
                    ret = CMNet_X64.CCMNet.CS_mnet_bit_io_output(Ring_no, OUTPUT_DIP_32, byDIPNo, byChannel, 0);
                    break;
            }
            Y_OUTPUT_STATUS[Channel] = 0;
            return ret;
        }
        //先把Y點位置值，回傳Y上的訊號
        public static bool Y_INPUT(int Channel)
        {
            // Reads back one bit from the output module (OUTPUT_DIP_00 or OUTPUT_DIP_32) rather
            // than from an input module. It uses the same channel split and 16-point shift as
            // Y_OUTPUT_ON.
            if (OffLineMode == true)
                return false;
            byte byDIPNo, byChannel,byActive;

            byDIPNo = Convert.ToByte(Channel / 8);
            byChannel = Convert.ToByte(Channel % 8);
            // Stays 0 when no case matches, that is for channel 64 and above, so the result is
            // false.
            byActive=0;
            switch (Channel / 32)
            {
                case 0:
                    if (MaxIONumber == 16)
                        byDIPNo += 2;
                    CMNet_X64.CCMNet.CS_mnet_bit_io_input(Ring_no, OUTPUT_DIP_00, byDIPNo, byChannel,ref byActive);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_bit_io_input(Ring_no, OUTPUT_DIP_32, byDIPNo, byChannel, ref byActive);
                    break;
            }
            return Convert.ToBoolean(byActive);
        }
        //回傳X上的訊號
        public static bool X_INPUT(int Channel)
        {
            if (OffLineMode == true)
                return false;

            int ret = 0;
            // Reads the whole 8-bit port and then masks one bit. Channel 10 reads port 1 with mask
            // 1 << 2 = 4, so a port value of 0x04 gives true. Unlike the output methods, this
            // applies no 16-point shift.
            byte byDIPNo = Convert.ToByte(Channel / 8);
            switch (Channel / 32)
            {
                case 0:
                    ret = CMNet_X64.CCMNet.CS_mnet_io_input(Ring_no, INPUT_DIP_00, byDIPNo);
                    break;
                case 1:
                    ret = CMNet_X64.CCMNet.CS_mnet_io_input(Ring_no, INPUT_DIP_32, byDIPNo);
                    break;
            }
            if ((ret & (1 << (Channel % 8))) > 0)
                return true;
            else
                return false;
        }
        //離線模式，不做Motion關閉卡片
        public static void Device_Off()
        {
            // In offline mode nothing is closed and CardOpenFlag keeps its value.
            if (OffLineMode == true)
                return;
            PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_close();
            CMNet_X64.CCMNet.CS_mnet_close();
            CardOpenFlag = false;
        }
        //Motion開啟卡片
        public static bool Device_On()
        {
            // Reloads the INI file first so that Card_no and AxisInfo are current before opening.
            // This method does not check OffLineMode, so it still tries to open the hardware when
            // offline.
            Load_MotionIO_Config();
            short shtStatus = 0;

            short shtRv = 0;

            // A zero return with shtStatus 0 is treated as no card present. Only a nonzero
            // shtStatus continues to the MNet open.
            shtRv = PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_open(ref shtStatus);
            if (shtRv != 0)
            {
                MessageBox.Show("M114GL開卡失敗!");

                return false;
            }
            else
            {
                if (shtStatus == 0)
                {
                    MessageBox.Show("找不到軸卡!");
                    return false;
                }
                else
                {
                    // Each failure shows a message box and returns false, leaving CardOpenFlag
                    // false.
                    shtRv = PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_open_mnet(Card_no);
                    if (shtRv != 0)
                    {
                        MessageBox.Show("MNET開卡失敗!");
                        return false;
                    }
                    else
                    {
                        // Replaces the INI Ring_no with the start ring the card reports. Every
                        // later I/O call and sMNET_Connect uses this value.
                        PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_get_start_ring_num(Card_no, ref Ring_no);
                        CardOpenFlag = true;
                        return true;
                    }
                }
            }
        }
        //離線模式，不做Motion初始化
        public static bool Device_Initial(int AxisNum)
        {
            // Offline returns false, the same value as a failure. The order is: configure M114GL
            // axes, connect the ring, configure MNet axes, then turn on every servo.
            if (OffLineMode == true)
                return false;

            if (CardOpenFlag == false)
            {
                MessageBox.Show("尚未執行開卡程序。");
                return false;
            }

            // LINQ Count() on the array equals its length.
            for (int i = 0; i < AxisInfo.Count(); i++)
            {
                // M114GL axes are configured on Card_no with their RealNo; the axis's own CardNo
                // field is not used here.
                if (AxisInfo[i].CardType == 0)
                    sM114G_Initial(AxisInfo[i].RealNo, M114G_Config);
            }

            // If the ring fails to connect, the M114GL axes above stay configured but no servo is
            // turned on, and the method returns false.
            if (sMNET_Connect(Ring_no))
            {
                for (int i = 0; i < AxisInfo.Count(); i++)
                {
                    if (AxisInfo[i].CardType == 1)
                    {
                        sMNET_Initial(Ring_no, AxisInfo[i].RealNo, MNET_Config);
                    }
                }
            }
            else
                return false;

            // Servo on is sent to every axis, whatever its card type; ServoOn ignores types other
            // than 0 and 1.
            for (int i = 0; i < AxisInfo.Count(); i++)
                ServoOn(i);

            return true;
        }
        //M114GL Motion初始化
        private static void sM114G_Initial(ushort AxisNo, string strFileName)
        {
            // Turns the servo off before setting the pulse, feedback and signal modes and loading
            // the configuration file. Device_Initial turns it back on afterwards.
            PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_servo(Card_no, AxisNo, 0);
            PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_pls_iptmode(Card_no, AxisNo, 3, 0);
            PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_pls_outmode(Card_no, AxisNo, 4);
            PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_feedback_src(Card_no, AxisNo, 0);
            PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_erc(Card_no, AxisNo, 1, 0);
            PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_sd(Card_no, AxisNo, 0, 1, 0, 0);
            PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_alm(Card_no, AxisNo, 1, 0);
            PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_ltc_logic(Card_no, AxisNo, 0);
            // The file name comes from M114G_Config as read from the INI, and the call is made
            // after the explicit settings above.
            PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_config_from_file(Card_no, strFileName);
        }
        //MNet-1 Ring連線
        private static bool sMNET_Connect(ushort RingNo)
        {
            // Sets the ring configuration on ring 0, not on the RingNo argument. A status of 1 is
            // treated as failure and any other value continues.
            byte byMode = 3;
            short shRetStatus = 0;

            shRetStatus = CMNet_X64.CCMNet.CS_mnet_set_ring_config(0, byMode);
            if (shRetStatus == 1)
            {
                return false;
            }

            // The ring is reset and its active table read before it is started. The table is two
            // 32-bit words, and both being zero means no device answered.
            uint[] drTable = new uint[2];

            CMNet_X64.CCMNet.CS_mnet_reset_ring(RingNo);
            CMNet_X64.CCMNet.CS_mnet_get_ring_active_table(RingNo, drTable);
            CMNet_X64.CCMNet.CS_mnet_start_ring(RingNo);
            if (drTable[0] == 0 && drTable[1] == 0)
            {
                MessageBox.Show("No Device!");
                // Application.Exit asks the message loops to close. The method still returns
                // false, so Device_Initial returns false.
                Application.Exit();

                return false;
            }

            return true;

        }
        //MNet-1 Motion初始化
        private static void sMNET_Initial(ushort RingNo, ushort NodeNo,
                                                string strFileName)
        {
            CMNet_X64.CCMNet.CS_mnet_m1_initial(RingNo, NodeNo);
            // A failed motion-file load only shows a message. The command and actual positions are
            // still reset to zero, so the axis starts at 0 either way.
            short shRet = CMNet_X64.CCMNet.CS_mnet_m1_load_motion_file(RingNo, NodeNo, strFileName);

            if (shRet != 0)
                MessageBox.Show("Load Axis Data Error!!");

            CMNet_X64.CCMNet.CS_mnet_m1_reset_command(RingNo, NodeNo);      //Abs clear command position                  
            CMNet_X64.CCMNet.CS_mnet_m1_reset_position(RingNo, NodeNo);     /*Abs clear actual position*/

        }
        //Motion Servo On
        public static void ServoOn(int AxisNo)
        {
            if (OffLineMode == true)
                return;
            // For MNet axes, CardNo and RealNo fill the argument slots that sMNET_Initial fills
            // with the ring and node numbers, so an MNet axis's CardNo should hold the ring number
            // it was initialised on. Other CardType values are ignored.
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_servo(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, 1);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_set_svon(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, 1);
                    break;
            }
        }
        //Motion Servo Off
        public static void ServoOff(int AxisNo)
        {
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_servo(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, 0);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_set_svon(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, 0);
                    break;
            }
        }
        //設定Motion的軟體正負LMT
        public static void SetPN_LMT(int AxisNo, double Plmt, double Nlmt)
        {
            // Limits are converted from mm to pulses and rounded by Convert.ToInt32 to the nearest
            // integer, with halves going to even. For example, 100 mm at a rate of 1000 becomes
            // 100000. A product outside the int range throws OverflowException.
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_soft_limit(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, Convert.ToInt32(Plmt * AxisInfo[AxisNo].MM_Pulse_Rate),
                                                             Convert.ToInt32(Nlmt * AxisInfo[AxisNo].MM_Pulse_Rate));
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_set_soft_limit(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, Convert.ToInt32(Plmt * AxisInfo[AxisNo].MM_Pulse_Rate),
                                                            Convert.ToInt32(Nlmt * AxisInfo[AxisNo].MM_Pulse_Rate));
                    break;
            }
        }
        //Enable Motion的軟體正負LMT
        public static void EnablePN_LMT(int AxisNo)
        {
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_enable_soft_limit(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, 1);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_enable_soft_limit(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, 1);
                    break;
            }
        }
        //Disable Motion的軟體正負LMT
        public static void DisablePN_LMT(int AxisNo)
        {
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_disable_soft_limit(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_disable_soft_limit(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo);
                    break;
            }
        }
        //Motion Home Move
        public static void HomeMove(int AxisNo)
        {
            // Both branches pass the same home configuration values. The M114GL branch negates the
            // home speed: HomeSpeed 20 at a rate of 1000 is sent as −20000 and HomeTdec is not
            // used. The MNet branch sends +20000 with both times and then starts the home move.
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_home_config(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, 4, 1, 0, 0, 0);
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_home_move(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, AxisInfo[AxisNo].StrVel, -1 * AxisInfo[AxisNo].HomeSpeed * AxisInfo[AxisNo].MM_Pulse_Rate, AxisInfo[AxisNo].HomeTacc);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_set_home_config(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, 4, 1, 0, 0, 0);
                    CMNet_X64.CCMNet.CS_mnet_m1_set_tmove_speed(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, AxisInfo[AxisNo].StrVel, AxisInfo[AxisNo].HomeSpeed * AxisInfo[AxisNo].MM_Pulse_Rate, AxisInfo[AxisNo].HomeTacc, AxisInfo[AxisNo].HomeTdec);//T curve
                    CMNet_X64.CCMNet.CS_mnet_m1_start_home_move(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, 0);
                    break;
            }
        }
        //Motion Home Search
        public static void HomeSearch(int AxisNo)
        {
            if (OffLineMode == true)
                return;
            // The M114GL branch passes 5 as the first configuration value where HomeMove passes 4,
            // plus a trailing 2000. The MNet branch keeps HomeMove's configuration and starts the
            // search with 1 and 1000.
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_home_config(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, 5, 1, 0, 0, 0);
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_home_search(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, AxisInfo[AxisNo].StrVel, -1 * AxisInfo[AxisNo].HomeSpeed * AxisInfo[AxisNo].MM_Pulse_Rate, AxisInfo[AxisNo].HomeTacc, 2000);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_set_home_config(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, 4, 1, 0, 0, 0);
                    CMNet_X64.CCMNet.CS_mnet_m1_set_tmove_speed(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, AxisInfo[AxisNo].StrVel, AxisInfo[AxisNo].HomeSpeed * AxisInfo[AxisNo].MM_Pulse_Rate, AxisInfo[AxisNo].HomeTacc, AxisInfo[AxisNo].HomeTdec);//T curve
                    CMNet_X64.CCMNet.CS_mnet_m1_start_home_search(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, 1, 1000);
                    break;
            }
        }
        //Motion Ptp_Move, Unit:mm
        public static void Ptp_Move(int AxisNo, double Dist_mm)
        {
            // A relative move that uses the axis's configured speed. A 2.5 mm distance at a rate
            // of 1000 becomes 2500 pulses, and a MotionSpeed of 200 becomes 200000 pulses.
            Ptp_Move_P(AxisNo, Dist_mm * AxisInfo[AxisNo].MM_Pulse_Rate, AxisInfo[AxisNo].MotionSpeed * AxisInfo[AxisNo].MM_Pulse_Rate);
        }
        //Motion Ptp_Move, Unit:mm
        public static void Ptp_Move(int AxisNo, double Dist_mm, double MaxVel_mms)
        {
            Ptp_Move_P(AxisNo, Dist_mm * AxisInfo[AxisNo].MM_Pulse_Rate, MaxVel_mms * AxisInfo[AxisNo].MM_Pulse_Rate);
        }
        //Motion Ptp_Move, Unit:pulse
        public static void Ptp_Move_P(int AxisNo, double Dist_pulse, double MaxVel_pulse)
        {
            // M114GL takes the distance as a double. The MNet path first sets the speed profile
            // and then passes the distance rounded by Convert.ToInt32, so 2500.5 becomes 2500 and
            // 2501.5 becomes 2502.
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_start_tr_move(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, Dist_pulse, AxisInfo[AxisNo].StrVel, MaxVel_pulse, AxisInfo[AxisNo].MoveTacc, AxisInfo[AxisNo].MoveTdec);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_set_tmove_speed(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, AxisInfo[AxisNo].StrVel, MaxVel_pulse, AxisInfo[AxisNo].MoveTacc, AxisInfo[AxisNo].MoveTdec);
                    CMNet_X64.CCMNet.CS_mnet_m1_start_r_move(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, Convert.ToInt32(Dist_pulse));
                    break;
            }
        }
        //Motion Ptp_Move_Abs,Unit:mm
        public static void Ptp_Abs_Move(int AxisNo, double Pos_mm)
        {
            // An absolute move. The position is scaled the same way as in Ptp_Move, then sent as a
            // target rather than an offset.
            Ptp_Abs_Move_P(AxisNo, Pos_mm * AxisInfo[AxisNo].MM_Pulse_Rate, AxisInfo[AxisNo].MotionSpeed * AxisInfo[AxisNo].MM_Pulse_Rate);
        }
        //Motion Ptp_Move_Abs,Unit:mm
        public static void Ptp_Abs_Move(int AxisNo, double Pos_mm, double MaxVel_mms)
        {
            Ptp_Abs_Move_P(AxisNo, Pos_mm * AxisInfo[AxisNo].MM_Pulse_Rate, MaxVel_mms * AxisInfo[AxisNo].MM_Pulse_Rate);
        }
        //Motion Ptp_Move_Abs, Unit:pulse
        public static void Ptp_Abs_Move_P(int AxisNo, double Pos_pulse, double MaxVel_pulse)
        {
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_start_ta_move(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, Pos_pulse, AxisInfo[AxisNo].StrVel, MaxVel_pulse, AxisInfo[AxisNo].MoveTacc, AxisInfo[AxisNo].MoveTdec);  //絕對移動
                    break;
                case 1:
                    // As in Ptp_Move_P, the MNet speed profile must be set before the move starts,
                    // because the start call carries only the position.
                    CMNet_X64.CCMNet.CS_mnet_m1_set_tmove_speed(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, AxisInfo[AxisNo].StrVel, MaxVel_pulse, AxisInfo[AxisNo].MoveTacc, AxisInfo[AxisNo].MoveTdec);
                    CMNet_X64.CCMNet.CS_mnet_m1_start_a_move(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, Convert.ToInt32(Pos_pulse));
                    break;
            }
        }
        //Motion Line_Abs_Move,Unit:pulse
        public static void Line_Abs_Move_P(int AxisNo1, int AxisNo2, double Pos1_pulse, double Pos2_pulse, double MaxVel_pulse)
        {
            if (OffLineMode == true)
                return;
            // Axes on different card types are silently ignored. Both axes are sent on AxisNo1's
            // CardNo, so they are assumed to share a card.
            if (AxisInfo[AxisNo1].CardType != AxisInfo[AxisNo2].CardType)
                return;

            // The combined profile takes the lower start velocity and the longer ramp times of the
            // two axes. StrVel 1000 and 500 gives 500, and Tacc 0.2 and 0.3 gives 0.3.
            double StrVel = Math.Min(AxisInfo[AxisNo1].StrVel, AxisInfo[AxisNo2].StrVel);
            double Tacc = Math.Max(AxisInfo[AxisNo1].MoveTacc, AxisInfo[AxisNo2].MoveTacc);
            double Tdec = Math.Max(AxisInfo[AxisNo1].MoveTdec, AxisInfo[AxisNo2].MoveTdec);

            switch (AxisInfo[AxisNo1].CardType)
            {
                case 0:
                    // The order of the array pairs Pos1 with AxisNo1 and Pos2 with AxisNo2.
                    ushort[] usRealAxisNo_1d = {AxisInfo[AxisNo1].RealNo,AxisInfo[AxisNo2].RealNo};
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_start_ta_line2(AxisInfo[AxisNo1].CardNo, usRealAxisNo_1d, Pos1_pulse, Pos2_pulse , StrVel, MaxVel_pulse, Tacc, Tdec);  //絕對移動
                    break;
                case 1:
                    // Builds a bit mask of the two node numbers, since << binds tighter than |.
                    // RealNo 0 and 2 give 1 | 4 = 5. A RealNo of 16 or more yields a value that
                    // Convert.ToUInt16 rejects with OverflowException.
                    ushort AxisAssign = Convert.ToUInt16(1 << AxisInfo[AxisNo1].RealNo|1<<AxisInfo[AxisNo2].RealNo);
                    CMNet_X64.CCMNet.CS_mnet_m1_start_sync_ta_line(AxisInfo[AxisNo1].CardNo, ref AxisAssign, Convert.ToInt32(Pos1_pulse), Convert.ToInt32(Pos2_pulse), StrVel, MaxVel_pulse, Tacc, Tdec);
                    break;
            }
        }
        //Motion Line_Abs_Move,Unit:mm
        public static void Line_Abs_Move(int AxisNo1, int AxisNo2, double Pos1_mm, double Pos2_mm, double MaxVel_mm)
        {
            // One mm speed is converted with each axis's rate and the larger result is used. 50 at
            // rates 1000 and 800 gives 50000.
            double MaxVel_pulse = Math.Max((MaxVel_mm * AxisInfo[AxisNo1].MM_Pulse_Rate), (MaxVel_mm * AxisInfo[AxisNo2].MM_Pulse_Rate));
            Line_Abs_Move_P(AxisNo1, AxisNo2,
                                       Pos1_mm * AxisInfo[AxisNo1].MM_Pulse_Rate, Pos2_mm * AxisInfo[AxisNo2].MM_Pulse_Rate,
                                       MaxVel_pulse);
        }
        //Motion Line_Abs_Move, Unit:mm
        public static void Line_Abs_Move(int AxisNo1, int AxisNo2, double Pos1_mm, double Pos2_mm)
        {
            // Uses the larger of the two axes' own MotionSpeed × rate products as the path speed.
            double MaxVel_pulse = Math.Max((AxisInfo[AxisNo1].MotionSpeed * AxisInfo[AxisNo1].MM_Pulse_Rate), (AxisInfo[AxisNo2].MotionSpeed * AxisInfo[AxisNo2].MM_Pulse_Rate));
            Line_Abs_Move_P(AxisNo1, AxisNo2,
                                       Pos1_mm * AxisInfo[AxisNo1].MM_Pulse_Rate, Pos2_mm * AxisInfo[AxisNo2].MM_Pulse_Rate,
                                       MaxVel_pulse);
        }
        //Motion EMG stop
        public static void ServoEMGStop(int AxisNo)
        {
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_emg_stop(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_emg_stop(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo);
                    break;
            }
        }
        //Motion Slow Down stop
        public static void ServoSlowStop(int AxisNo)
        {
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    // M114GL uses MoveTdec as its stop time. The MNet call takes no time argument.
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_sd_stop(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, AxisInfo[AxisNo].MoveTdec);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_sd_stop(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo);
                    break;
            }

        }
        //Motion Get Real Axis Position(in pulse)
        public static long GetRealPosition(int AxisNo)
        {
            // Offline, and for any CardType other than 0 or 1, this returns 0. The M114GL double
            // is rounded to a long, and the MNet int is widened.
            if (OffLineMode == true)
                return 0;
            double position = 0;
            int ringPosition=0;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_get_position(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref position);
                    return Convert.ToInt64(position);
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_get_position(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref ringPosition);
                    return ringPosition;
            }
            return 0;
        }
        //Motion Get Real-Logic Position(in pulse)
        public static long GetLogicPosition(int AxisNo)
        {
            if (OffLineMode == true)
                return 0;
            // Reads the command counter instead of the feedback position. It returns 0 offline or
            // for an unknown card type.
            int cmd = 0;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_get_command(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref cmd);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_get_command(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref cmd);
                    break;
            }
            return cmd;
        }
        //Motion Get Real Axis Position, Unit:mm
        public static double GetPosition(int AxisNo)
        {
            // Long divided by double gives a double, so 12345 pulses at a rate of 1000 gives
            // 12.345 mm. A rate of 0 gives infinity, or NaN at position 0.
            return GetRealPosition(AxisNo) / AxisInfo[AxisNo].MM_Pulse_Rate;
        }
        //Motion Check Real Position, Unit:mm
        public static bool CheckAxisIn(int AxisNo, double pos, double tolerance)
        {
            // Requires the axis to be stopped before the position is compared. For a target of 10,
            // a tolerance of 0.01 and a reading of 10.005, this returns true. Offline, GetAxisStop
            // is false, so this is always false.
            if (GetAxisStop(AxisNo) == false)
                return false;
            if (Math.Abs(GetPosition(AxisNo) - pos) <= tolerance)
                return true;
            else
                return false;
        }
        //Motion Reset Position,Unit:mm
        public static void ResetPosition(int AxisNo, double pos_mm)
        {
            // The mm value is scaled and then rounded by Convert.ToInt32, which throws
            // OverflowException beyond the int range.
            ResetPosition_P(AxisNo, Convert.ToInt32(pos_mm * AxisInfo[AxisNo].MM_Pulse_Rate));
        }
        //Motion Reset Position
        private static void ResetPosition_P(int AxisNo, int pos_pulse)
        {
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_position(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, pos_pulse);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_set_position(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, pos_pulse);
                    break;
            }
        }
        //Motion Reset Command,Unit:mm
        public static void ResetCommand(int AxisNo, double pos_mm)
        {
            // Same scaling and rounding as ResetPosition, but this sets the command counter that
            // GetLogicPosition reads.
            ResetCommand_P(AxisNo, Convert.ToInt32(pos_mm * AxisInfo[AxisNo].MM_Pulse_Rate));
        }
        //Motion Reset Command
        private static void ResetCommand_P(int AxisNo, int pos_pulse)
        {
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_command(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, pos_pulse);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_set_command(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, pos_pulse);
                    break;
            }
        }
        //Motion Reset Error Counter
        public static void ResetErrorCounter(int AxisNo)
        {
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_reset_error_counter(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_reset_error_counter(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo);
                    break;
            }
        }
        //Motion Get Home Status
        public static bool GetHomeStatus(int AxisNo)
        {
            if (OffLineMode == true)
                return false;
            ushort usStatus = 0;
            uint ULongStatus = 0;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_get_io_status(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref usStatus);
                    // A bit test: the result is true only when the masked bit is set. A status of
                    // 0x0012 has 0x10 set, so it returns true. Offline, or for an unknown card
                    // type, the result is false.
                    return ((usStatus & 0x10) < 1) ? false : true;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_get_io_status(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref ULongStatus);
                    return ((ULongStatus & 0x10) < 1) ? false : true;
            }
            return false;
        }
        //Motion Get P-Lmt Status
        public static bool GetPLimitStatus(int AxisNo)
        {
            if (OffLineMode == true)
                return false;
            ushort usStatus = 0;
            uint ULongStatus = 0;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_get_io_status(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref usStatus);
                    // Same bit test as GetHomeStatus, using mask 0x4.
                    return ((usStatus & 0x4) < 1) ? false : true;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_get_io_status(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref ULongStatus);
                    return ((ULongStatus & 0x4) < 1) ? false : true;
            }
            return false;
        }
        //Motion Get N-Lmt Status
        public static bool GetNLimitStatus(int AxisNo)
        {
            if (OffLineMode == true)
                return false;
            ushort usStatus = 0;
            uint ULongStatus = 0;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_get_io_status(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref usStatus);
                    // Same bit test, using mask 0x8.
                    return ((usStatus & 0x8) < 1) ? false : true;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_get_io_status(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref ULongStatus);
                    return ((ULongStatus & 0x8) < 1) ? false : true;
            }
            return false;
        }
        //Motion Get Axis Alarm Status
        public static bool GetAlarm(int AxisNo)
        {
            if (OffLineMode == true)
                return false;
            ushort usStatus = 0;
            uint ULongStatus = 0;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_get_io_status(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref usStatus);
                    // Same bit test, using mask 0x2.
                    return ((usStatus & 0x2) < 1) ? false : true;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_get_io_status(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref ULongStatus);
                    return ((ULongStatus & 0x2) < 1) ? false : true;
            }
            return false;
        }
        //Motion Get Axis Emg Status
        public static bool GetAxisEMG(int AxisNo)
        {
            if (OffLineMode == true)
                return false;
            ushort usStatus = 0;
            uint ULongStatus = 0;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_get_io_status(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref usStatus);
                    // Same bit test, using mask 0x40.
                    return ((usStatus & 0x40) < 1) ? false : true;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_get_io_status(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref ULongStatus);
                    return ((ULongStatus & 0x40) < 1) ? false : true;
            }
            return false;
        }
        //Motion Get Motion Done INP status
        public static bool GetAxisInPos(int AxisNo)
        {
            if (OffLineMode == true)
                return false;
            ushort usStatus = 0;
            uint ULongStatus = 0;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_get_io_status(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref usStatus);
                    // Same bit test, using mask 0x2000.
                    return ((usStatus & 0x2000) < 1) ? false : true;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_get_io_status(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref ULongStatus);
                    return ((ULongStatus & 0x2000) < 1) ? false : true;
            }
            return false;
        }
        //Motion Get Motion Done status
        public static bool GetAxisStop(int AxisNo)
        {
            if (OffLineMode == true)
                return false;
            short sRet = 0;
            ushort usStatus = 0;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    // M114GL reports through its return value and MNet through the ref output. In
                    // both cases 0 means the axis is stopped and any other value means it is still
                    // moving.
                    sRet = PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_motion_done(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo);
                    return (sRet != 0) ? false : true;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_motion_done(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, ref usStatus);
                    return (usStatus != 0) ? false : true;
            }
            return false;
        }
        //Motion Axis Alarm Reset
        public static void AxisEmgReset(int AxisNo, ushort onoff)
        {
            if (OffLineMode == true)
                return;
            switch (AxisInfo[AxisNo].CardType)
            {
                case 0:
                    // onoff is passed to the library unchanged for both card types.
                    PCI_M114GL_X64.CPCI_M114GL.CS_M114GL_set_ralm(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, onoff);
                    break;
                case 1:
                    CMNet_X64.CCMNet.CS_mnet_m1_set_ralm(AxisInfo[AxisNo].CardNo, AxisInfo[AxisNo].RealNo, onoff);
                    break;
            }
        }
    }
}
