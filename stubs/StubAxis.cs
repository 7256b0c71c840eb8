// Stand-in: the in-memory state of one axis or ring node, shared by the two card wrapper
// stand-ins in this folder. No card or driver is used; a move ends at once.
using System;
using System.Collections.Generic;

namespace MotionStubs
{
    public class StubAxis
    {
        public bool Servo;
        public double Command;
        public double Position;
        public double MaxSpeed;
        public int PLimit;
        public int NLimit;
        public bool LimitOn;
        /// <summary>The io status word; a test may set a bit, such as a limit or an alarm.</summary>
        public uint IoStatus;
        public int ErrorCounter;
        public int Ralm;
        /// <summary>"emg" or "sd", the last stop received.</summary>
        public string LastStop;

        /// <summary>Ends a move at once; while the soft limits are on, the target is held inside them.</summary>
        public void MoveTo(double Target)
        {
            if (LimitOn)
                Target = Math.Min(PLimit, Math.Max(NLimit, Target));
            Command = Target;
            Position = Target;
        }

        /// <summary>Homing ends at once at 0.</summary>
        public void Home()
        {
            Command = 0;
            Position = 0;
        }
    }

    /// <summary>Axes by (card or ring, axis or node), each made when first used.</summary>
    public class StubAxes : Dictionary<(ushort, ushort), StubAxis>
    {
        public StubAxis Of(ushort CardNo, ushort AxisNo)
        {
            if (!TryGetValue((CardNo, AxisNo), out StubAxis axis))
                this[(CardNo, AxisNo)] = axis = new StubAxis();
            return axis;
        }
    }
}
