// Stand-in for the card maker's PCI_M114GL_X64 wrapper over its Windows driver DLL. No card is
// driven: each method keeps the state that MotionIO reads back in memory and returns 0 (success).
// Only the methods that MotionIO calls are here.
using MotionStubs;

namespace PCI_M114GL_X64
{
    public class CPCI_M114GL
    {
        /// <summary>The installed hardware, which a test may change.</summary>
        public static short CardsFound = 1;
        public static ushort StartRingNum = 0;
        public static bool Opened;
        public static readonly StubAxes Axes = new StubAxes();

        public static short CS_M114GL_open(ref short ExistCards)
        {
            ExistCards = CardsFound;
            Opened = true;
            return 0;
        }
        public static short CS_M114GL_close()
        {
            Opened = false;
            return 0;
        }
        public static short CS_M114GL_open_mnet(ushort CardNo) { return 0; }
        /// <summary>
        /// Gives StartRingNum for any CardNo, where the library gives the first ring number of the
        /// card it is given.
        /// </summary>
        public static short CS_M114GL_get_start_ring_num(ushort CardNo, ref ushort RingNo)
        {
            RingNo = StartRingNum;
            return 0;
        }
        public static short CS_M114GL_config_from_file(ushort CardNo, string FileName) { return 0; }
        public static short CS_M114GL_set_pls_iptmode(ushort CardNo, ushort AxisNo, ushort Mode, ushort Dir) { return 0; }
        public static short CS_M114GL_set_pls_outmode(ushort CardNo, ushort AxisNo, ushort Mode) { return 0; }
        public static short CS_M114GL_set_feedback_src(ushort CardNo, ushort AxisNo, ushort Src) { return 0; }
        public static short CS_M114GL_set_erc(ushort CardNo, ushort AxisNo, ushort Logic, ushort Mode) { return 0; }
        public static short CS_M114GL_set_sd(ushort CardNo, ushort AxisNo, short Enable, short Logic, short Latch, short Mode) { return 0; }
        public static short CS_M114GL_set_alm(ushort CardNo, ushort AxisNo, ushort Logic, ushort Mode) { return 0; }
        public static short CS_M114GL_set_ltc_logic(ushort CardNo, ushort AxisNo, ushort Logic) { return 0; }
        public static short CS_M114GL_set_home_config(ushort CardNo, ushort AxisNo, ushort Mode, ushort Logic, ushort EzLogic, ushort EzCount, ushort Erc) { return 0; }

        public static short CS_M114GL_set_servo(ushort CardNo, ushort AxisNo, ushort OnOff)
        {
            Axes.Of(CardNo, AxisNo).Servo = OnOff == 1;
            return 0;
        }
        public static short CS_M114GL_set_soft_limit(ushort CardNo, ushort AxisNo, int PLimit, int NLimit)
        {
            StubAxis axis = Axes.Of(CardNo, AxisNo);
            axis.PLimit = PLimit;
            axis.NLimit = NLimit;
            return 0;
        }
        public static short CS_M114GL_enable_soft_limit(ushort CardNo, ushort AxisNo, ushort Action)
        {
            Axes.Of(CardNo, AxisNo).LimitOn = true;
            return 0;
        }
        public static short CS_M114GL_disable_soft_limit(ushort CardNo, ushort AxisNo)
        {
            Axes.Of(CardNo, AxisNo).LimitOn = false;
            return 0;
        }
        public static short CS_M114GL_home_move(ushort CardNo, ushort AxisNo, double StrVel, double MaxVel, double Tacc)
        {
            return Home(CardNo, AxisNo, MaxVel);
        }
        public static short CS_M114GL_home_search(ushort CardNo, ushort AxisNo, double StrVel, double MaxVel, double Tacc, double Offset)
        {
            return Home(CardNo, AxisNo, MaxVel);
        }
        private static short Home(ushort CardNo, ushort AxisNo, double MaxVel)
        {
            StubAxis axis = Axes.Of(CardNo, AxisNo);
            axis.MaxSpeed = MaxVel;
            axis.Home();
            return 0;
        }
        public static short CS_M114GL_start_tr_move(ushort CardNo, ushort AxisNo, double Dist, double StrVel, double MaxVel, double Tacc, double Tdec)
        {
            StubAxis axis = Axes.Of(CardNo, AxisNo);
            return CS_M114GL_start_ta_move(CardNo, AxisNo, axis.Command + Dist, StrVel, MaxVel, Tacc, Tdec);
        }
        public static short CS_M114GL_start_ta_move(ushort CardNo, ushort AxisNo, double Pos, double StrVel, double MaxVel, double Tacc, double Tdec)
        {
            StubAxis axis = Axes.Of(CardNo, AxisNo);
            axis.MaxSpeed = MaxVel;
            axis.MoveTo(Pos);
            return 0;
        }
        public static short CS_M114GL_start_ta_line2(ushort CardNo, ushort[] AxisArray, double Pos1, double Pos2, double StrVel, double MaxVel, double Tacc, double Tdec)
        {
            CS_M114GL_start_ta_move(CardNo, AxisArray[0], Pos1, StrVel, MaxVel, Tacc, Tdec);
            return CS_M114GL_start_ta_move(CardNo, AxisArray[1], Pos2, StrVel, MaxVel, Tacc, Tdec);
        }
        public static short CS_M114GL_emg_stop(ushort CardNo, ushort AxisNo)
        {
            Axes.Of(CardNo, AxisNo).LastStop = "emg";
            return 0;
        }
        public static short CS_M114GL_sd_stop(ushort CardNo, ushort AxisNo, double Tdec)
        {
            Axes.Of(CardNo, AxisNo).LastStop = "sd";
            return 0;
        }
        public static short CS_M114GL_motion_done(ushort CardNo, ushort AxisNo) { return 0; }
        public static short CS_M114GL_get_position(ushort CardNo, ushort AxisNo, ref double Pos)
        {
            Pos = Axes.Of(CardNo, AxisNo).Position;
            return 0;
        }
        public static short CS_M114GL_get_command(ushort CardNo, ushort AxisNo, ref int Cmd)
        {
            Cmd = (int)Axes.Of(CardNo, AxisNo).Command;
            return 0;
        }
        public static short CS_M114GL_set_position(ushort CardNo, ushort AxisNo, int Pos)
        {
            Axes.Of(CardNo, AxisNo).Position = Pos;
            return 0;
        }
        public static short CS_M114GL_set_command(ushort CardNo, ushort AxisNo, int Cmd)
        {
            Axes.Of(CardNo, AxisNo).Command = Cmd;
            return 0;
        }
        public static short CS_M114GL_reset_error_counter(ushort CardNo, ushort AxisNo)
        {
            Axes.Of(CardNo, AxisNo).ErrorCounter = 0;
            return 0;
        }
        public static short CS_M114GL_get_io_status(ushort CardNo, ushort AxisNo, ref ushort Status)
        {
            Status = (ushort)Axes.Of(CardNo, AxisNo).IoStatus;
            return 0;
        }
        public static short CS_M114GL_set_ralm(ushort CardNo, ushort AxisNo, ushort OnOff)
        {
            Axes.Of(CardNo, AxisNo).Ralm = OnOff;
            return 0;
        }
    }
}
