// Stand-in for the card maker's CMNet_X64 wrapper over its Windows driver DLL for the MNET ring.
// No ring is driven: each method keeps the state that MotionIO reads back in memory and returns 0
// (success). Only the methods that MotionIO calls are here.
using MotionStubs;
using System.Collections.Generic;

namespace CMNet_X64
{
    public class CCMNet
    {
        /// <summary>The nodes that answer, one bit a node, as two words; a test may change it.</summary>
        public static uint[] ActiveTable = { 0xF, 0 };
        public static bool Started;
        /// <summary>Node axes by (ring, node).</summary>
        public static readonly StubAxes Axes = new StubAxes();
        /// <summary>One byte a port of an I/O module, by (ring, node, port); a test may set an input.</summary>
        public static readonly Dictionary<(ushort, ushort, byte), byte> Ports = new Dictionary<(ushort, ushort, byte), byte>();

        public static short CS_mnet_set_ring_config(ushort RingNo, byte Mode) { return 0; }
        public static short CS_mnet_reset_ring(ushort RingNo)
        {
            Started = false;
            return 0;
        }
        public static short CS_mnet_start_ring(ushort RingNo)
        {
            Started = true;
            return 0;
        }
        /// <summary>
        /// Copies the same ActiveTable whatever RingNo is, where the library reads the table of the
        /// ring it is given.
        /// </summary>
        public static short CS_mnet_get_ring_active_table(ushort RingNo, uint[] Table)
        {
            ActiveTable.CopyTo(Table, 0);
            return 0;
        }
        public static short CS_mnet_close()
        {
            Started = false;
            return 0;
        }

        public static short CS_mnet_bit_io_output(ushort RingNo, ushort SlaveIP, byte PortNo, byte BitNo, byte OnOff)
        {
            Ports.TryGetValue((RingNo, SlaveIP, PortNo), out byte value);
            Ports[(RingNo, SlaveIP, PortNo)] = (byte)(OnOff == 1 ? value | 1 << BitNo : value & ~(1 << BitNo));
            return 0;
        }
        public static short CS_mnet_bit_io_input(ushort RingNo, ushort SlaveIP, byte PortNo, byte BitNo, ref byte OnOff)
        {
            OnOff = (byte)(CS_mnet_io_input(RingNo, SlaveIP, PortNo) >> BitNo & 1);
            return 0;
        }
        /// <summary>Gives the port's value.</summary>
        public static short CS_mnet_io_input(ushort RingNo, ushort SlaveIP, byte PortNo)
        {
            Ports.TryGetValue((RingNo, SlaveIP, PortNo), out byte value);
            return value;
        }

        public static short CS_mnet_m1_initial(ushort RingNo, ushort SlaveIP)
        {
            Axes.Of(RingNo, SlaveIP);
            return 0;
        }
        public static short CS_mnet_m1_load_motion_file(ushort RingNo, ushort SlaveIP, string FileName) { return 0; }
        public static short CS_mnet_m1_reset_command(ushort RingNo, ushort SlaveIP) { return CS_mnet_m1_set_command(RingNo, SlaveIP, 0); }
        public static short CS_mnet_m1_reset_position(ushort RingNo, ushort SlaveIP) { return CS_mnet_m1_set_position(RingNo, SlaveIP, 0); }
        public static short CS_mnet_m1_set_svon(ushort RingNo, ushort SlaveIP, ushort OnOff)
        {
            Axes.Of(RingNo, SlaveIP).Servo = OnOff == 1;
            return 0;
        }
        public static short CS_mnet_m1_set_soft_limit(ushort RingNo, ushort SlaveIP, int PLimit, int NLimit)
        {
            StubAxis axis = Axes.Of(RingNo, SlaveIP);
            axis.PLimit = PLimit;
            axis.NLimit = NLimit;
            return 0;
        }
        public static short CS_mnet_m1_enable_soft_limit(ushort RingNo, ushort SlaveIP, byte Action)
        {
            Axes.Of(RingNo, SlaveIP).LimitOn = true;
            return 0;
        }
        public static short CS_mnet_m1_disable_soft_limit(ushort RingNo, ushort SlaveIP)
        {
            Axes.Of(RingNo, SlaveIP).LimitOn = false;
            return 0;
        }
        public static short CS_mnet_m1_set_home_config(ushort RingNo, ushort SlaveIP, ushort Mode, ushort Logic, ushort EzLogic, ushort EzCount, ushort Erc) { return 0; }
        public static short CS_mnet_m1_set_tmove_speed(ushort RingNo, ushort SlaveIP, double StrVel, double MaxVel, double Tacc, double Tdec)
        {
            Axes.Of(RingNo, SlaveIP).MaxSpeed = MaxVel;
            return 0;
        }
        public static short CS_mnet_m1_start_home_move(ushort RingNo, ushort SlaveIP, byte Dir)
        {
            Axes.Of(RingNo, SlaveIP).Home();
            return 0;
        }
        public static short CS_mnet_m1_start_home_search(ushort RingNo, ushort SlaveIP, byte Dir, int Offset)
        {
            return CS_mnet_m1_start_home_move(RingNo, SlaveIP, Dir);
        }
        public static short CS_mnet_m1_start_r_move(ushort RingNo, ushort SlaveIP, int Dist)
        {
            StubAxis axis = Axes.Of(RingNo, SlaveIP);
            axis.MoveTo(axis.Command + Dist);
            return 0;
        }
        public static short CS_mnet_m1_start_a_move(ushort RingNo, ushort SlaveIP, int Pos)
        {
            Axes.Of(RingNo, SlaveIP).MoveTo(Pos);
            return 0;
        }
        /// <summary>AxisArray holds one bit a node; the lower node takes Pos1, the higher Pos2.</summary>
        public static short CS_mnet_m1_start_sync_ta_line(ushort RingNo, ref ushort AxisArray, int Pos1, int Pos2, double StrVel, double MaxVel, double Tacc, double Tdec)
        {
            int[] pos = { Pos1, Pos2 };
            int n = 0;
            for (ushort node = 0; node < 16 && n < 2; node++)
            {
                if ((AxisArray & 1 << node) == 0)
                    continue;
                CS_mnet_m1_set_tmove_speed(RingNo, node, StrVel, MaxVel, Tacc, Tdec);
                CS_mnet_m1_start_a_move(RingNo, node, pos[n++]);
            }
            return 0;
        }
        public static short CS_mnet_m1_emg_stop(ushort RingNo, ushort SlaveIP)
        {
            Axes.Of(RingNo, SlaveIP).LastStop = "emg";
            return 0;
        }
        public static short CS_mnet_m1_sd_stop(ushort RingNo, ushort SlaveIP)
        {
            Axes.Of(RingNo, SlaveIP).LastStop = "sd";
            return 0;
        }
        /// <summary>
        /// Status is fixed at 0 here whatever the node is doing, where the library reports the
        /// node's actual motion status.
        /// </summary>
        public static short CS_mnet_m1_motion_done(ushort RingNo, ushort SlaveIP, ref ushort Status)
        {
            Status = 0;
            return 0;
        }
        public static short CS_mnet_m1_get_position(ushort RingNo, ushort SlaveIP, ref int Pos)
        {
            Pos = (int)Axes.Of(RingNo, SlaveIP).Position;
            return 0;
        }
        public static short CS_mnet_m1_get_command(ushort RingNo, ushort SlaveIP, ref int Cmd)
        {
            Cmd = (int)Axes.Of(RingNo, SlaveIP).Command;
            return 0;
        }
        public static short CS_mnet_m1_set_position(ushort RingNo, ushort SlaveIP, int Pos)
        {
            Axes.Of(RingNo, SlaveIP).Position = Pos;
            return 0;
        }
        public static short CS_mnet_m1_set_command(ushort RingNo, ushort SlaveIP, int Cmd)
        {
            Axes.Of(RingNo, SlaveIP).Command = Cmd;
            return 0;
        }
        public static short CS_mnet_m1_reset_error_counter(ushort RingNo, ushort SlaveIP)
        {
            Axes.Of(RingNo, SlaveIP).ErrorCounter = 0;
            return 0;
        }
        public static short CS_mnet_m1_get_io_status(ushort RingNo, ushort SlaveIP, ref uint Status)
        {
            Status = Axes.Of(RingNo, SlaveIP).IoStatus;
            return 0;
        }
        public static short CS_mnet_m1_set_ralm(ushort RingNo, ushort SlaveIP, ushort OnOff)
        {
            Axes.Of(RingNo, SlaveIP).Ralm = OnOff;
            return 0;
        }
    }
}
