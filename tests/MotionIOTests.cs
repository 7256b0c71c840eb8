/*
 * Tests MotionIO against the in-memory card and ring wrappers, checking what each call hands them
 * in pulses, bits and status words. The wrappers' axes, ports and active table are static, as is
 * MotionIO's state, and every test edits the same ini on disk. For that reason the assembly
 * attribute turns off parallel runs, the constructor resets the wrappers and reopens the cards
 * before each test, and Dispose writes the original ini text back afterwards. Axis finds the
 * wrapper axis behind a MotionIO axis, and ClosingMessageBoxes lets tests that expect error
 * dialogs run without a user.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CMNet_X64;
using MotionStubs;
using PCI_M114GL_X64;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Velbevio.Tests
{
    /// <summary>
    /// Axes 0 and 1 are on the card, 2 and 3 on ring 0 (src/MotionIO_DALRETO.ini); 1000 pulses a mm.
    /// </summary>
    public class MotionIOTests : IDisposable
    {
        /// <summary>
        /// The ini in the folder of the running test assembly; this is the copy the tests rewrite.
        /// </summary>
        private static readonly string IniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MotionIO_DALRETO.ini");
        /// <summary>
        /// xUnit makes a new instance for each test, so this holds the text as it was before the
        /// current test and Dispose can restore it exactly.
        /// </summary>
        private readonly string OriginalIni = File.ReadAllText(IniPath);

        /// <summary>
        /// Axes and ports are cleared and one card with ring nodes 0 to 3 answering (0xF, one bit a
        /// node) is put back, since static state would otherwise carry over from the previous test.
        /// SetOffLine(false) undoes the offline test, and Device_On must succeed or no test can
        /// run.
        /// </summary>
        public MotionIOTests()
        {
            CPCI_M114GL.Axes.Clear();
            CPCI_M114GL.CardsFound = 1;
            CCMNet.Axes.Clear();
            CCMNet.Ports.Clear();
            CCMNet.ActiveTable = new uint[] { 0xF, 0 };
            MotionIO.SetOffLine(false);
            Assert.True(MotionIO.Device_On());
        }

        /// <summary>
        /// xUnit calls this after each test, even one whose assert failed, so an ini changed by
        /// Save or ChangeIniAndOpen never reaches the next test.
        /// </summary>
        public void Dispose()
        {
            File.WriteAllText(IniPath, OriginalIni);
        }

        /// <summary>
        /// CardType 0 picks the card's axes and any other value picks the ring's, keyed by (CardNo,
        /// RealNo); axis 2, for example, is ring 0 node 2. Of creates the entry when it is absent,
        /// so a test that asserts an empty Axes must do so before calling this.
        /// </summary>
        private static StubAxis Axis(int AxisNo)
        {
            MotionIO.AxisStruct info = MotionIO.AxisInfo[AxisNo];
            return (info.CardType == 0 ? CPCI_M114GL.Axes : CCMNet.Axes).Of(info.CardNo, info.RealNo);
        }

        /// <summary>
        /// Each call starts from OriginalIni, not the current file, so a second call undoes the
        /// first. From is written with \n, so it matches only an ini with LF line endings; with no
        /// match Replace changes nothing and the file stays as it was.
        /// </summary>
        private void ChangeIniAndOpen(string From, string To)
        {
            File.WriteAllText(IniPath, OriginalIni.Replace(From, To));
            Assert.True(MotionIO.Device_On());
        }

        /// <summary>Runs the call, closing each message box it shows; gives the number closed.</summary>
        private static int ClosingMessageBoxes(Action Call)
        {
            // A Windows Forms timer raises Tick on this thread's message loop, so it fires only
            // while Call is pumping messages, as it does inside a modal dialog.
            int closed = 0;
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList copies OpenForms first, because closing a form removes it from that
                    // collection while the loop would still be enumerating it.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        form.Close();
                        closed++;
                    }
                };
                timer.Start();
                // The using disposes the timer as soon as Call returns, so no later tick closes a
                // form that belongs to another test.
                Call();
            }
            return closed;
        }

        [Fact]
        public void Load_ReadsTheFileAndDefaultsWhereAKeyIsAbsent()
        {
            // Removing MotionSpeed_1 leaves axis 1 at 200 while axis 0 keeps the file's 100, so
            // 200 is what Load falls back to for an absent key.
            File.WriteAllText(IniPath, OriginalIni.Replace("MotionSpeed_1=100\n", ""));
            MotionIO.Load_MotionIO_Config();
            Assert.Equal(4u, MotionIO.MaxAxisNumber);
            Assert.Equal(1, MotionIO.AxisInfo[2].CardType);
            Assert.Equal(3, MotionIO.AxisInfo[3].RealNo);
            Assert.Equal(0.1, MotionIO.AxisInfo[0].MoveTacc);
            Assert.Equal(100, MotionIO.AxisInfo[0].MotionSpeed);
            Assert.Equal(200, MotionIO.AxisInfo[1].MotionSpeed);
        }

        [Fact]
        public void Save_WritesTheChangedValueAndKeepsTheOtherLines()
        {
            // 150.3 must survive a save and reload, and the whole file must equal the original
            // with only that one value changed. Any other value written back in a different form,
            // such as 100 as 100.0, fails the comparison.
            MotionIO.AxisInfo[0].MotionSpeed = 150.3;
            MotionIO.Save_MotionIO_Config();
            MotionIO.Load_MotionIO_Config();
            Assert.Equal(150.3, MotionIO.AxisInfo[0].MotionSpeed);
            Assert.Equal(OriginalIni.Replace("MotionSpeed_0=100", "MotionSpeed_0=150.3"), File.ReadAllText(IniPath));
        }

        [Fact]
        public void OffLine_ReturnsAtOnceAndSendsNothing()
        {
            // Offline, every call must return without reaching a wrapper. Axis is never called in
            // this test, since it would add the very entries that the Empty asserts rule out.
            MotionIO.SetOffLine(true);
            Assert.False(MotionIO.Device_Initial(0));
            Assert.Equal(0, MotionIO.Y_OUTPUT_ON(3));
            // Input 0 is bit 0 of node 0 port 0, so all ones there shows that a false result comes
            // from not reading the port. This written entry is the single port asserted at the
            // end.
            CCMNet.Ports[(0, 0, 0)] = 0xFF;
            Assert.False(MotionIO.X_INPUT(0));
            MotionIO.ServoOn(2);
            MotionIO.Ptp_Move(0, 5);
            Assert.Equal(0, MotionIO.GetRealPosition(0));
            Assert.False(MotionIO.GetAxisStop(0));
            MotionIO.Device_Off();
            // Still open from the constructor's Device_On, because Device_Off offline must not
            // close the card.
            Assert.True(CPCI_M114GL.Opened);
            Assert.Empty(CPCI_M114GL.Axes);
            Assert.Empty(CCMNet.Axes);
            Assert.Single(CCMNet.Ports);
        }

        [Fact]
        public void Device_On_OpensAndDevice_Off_ClosesTheCards()
        {
            Assert.True(MotionIO.CardOpenFlag);
            Assert.True(CPCI_M114GL.Opened);
            Assert.True(MotionIO.Device_Initial(0));
            MotionIO.Device_Off();
            Assert.False(CPCI_M114GL.Opened);
            Assert.False(CCMNet.Started);
            // After Device_Off, initialising fails with an error dialog; the number of dialogs is
            // not checked here.
            ClosingMessageBoxes(() => Assert.False(MotionIO.Device_Initial(0)));
        }

        [Fact]
        public void Device_Initial_SetsUpEveryAxisWithServoOn()
        {
            // Node 2 is given a nonzero command first, so the 0 afterwards shows that
            // Device_Initial reset it.
            CCMNet.Axes.Of(0, 2).Command = 5;
            Assert.True(MotionIO.Device_Initial(0));
            Assert.True(CCMNet.Started);
            Assert.Equal(0, CCMNet.Axes.Of(0, 2).Command);
            for (int axis = 0; axis < MotionIO.MaxAxisNumber; axis++)
                Assert.True(Axis(axis).Servo);
        }

        [Fact]
        public void Device_Initial_RefusesWithoutOpenCardAndDevice_OnWithoutCardOrRingNode()
        {
            // With the open flag cleared, Device_Initial must show one dialog and touch no card
            // axis.
            MotionIO.CardOpenFlag = false;
            Assert.Equal(1, ClosingMessageBoxes(() => Assert.False(MotionIO.Device_Initial(0))));
            Assert.Empty(CPCI_M114GL.Axes);

            // With no card found, Device_On must fail with one dialog and leave CardOpenFlag
            // false.
            CPCI_M114GL.CardsFound = 0;
            Assert.Equal(1, ClosingMessageBoxes(() => Assert.False(MotionIO.Device_On())));
            Assert.False(MotionIO.CardOpenFlag);

            CPCI_M114GL.CardsFound = 1;
            Assert.True(MotionIO.Device_On());
            // With no bit set in the ring's active table, no node answers, and Device_Initial must
            // fail with one dialog.
            CCMNet.ActiveTable = new uint[] { 0, 0 };
            Assert.Equal(1, ClosingMessageBoxes(() => Assert.False(MotionIO.Device_Initial(0))));
        }

        [Fact]
        public void Y_Output_SetsTheBitAndRecordsTheStatus()
        {
            MotionIO.Y_OUTPUT_ON(3);
            // Output 3 is port 0 (3 / 8) bit 3 (3 % 8) of ring node 1, giving the port value 1 <<
            // 3 = 8.
            Assert.Equal(8, CCMNet.Ports[(0, 1, 0)]);
            Assert.Equal(1, MotionIO.Y_OUTPUT_STATUS[3]);
            Assert.True(MotionIO.Y_INPUT(3));
            MotionIO.Y_OUTPUT_OFF(3);
            Assert.Equal(0, MotionIO.Y_OUTPUT_STATUS[3]);
            Assert.False(MotionIO.Y_INPUT(3));
        }

        [Fact]
        public void X_Input_ReadsItsBitOfThePort()
        {
            // Value 4 is bit 2 of node 0 port 1. Input 10 is port 10 / 8 = 1 bit 10 % 8 = 2, so it
            // reads true, while input 9 is bit 1 and reads false.
            CCMNet.Ports[(0, 0, 1)] = 4;
            Assert.True(MotionIO.X_INPUT(10));
            Assert.False(MotionIO.X_INPUT(9));
        }

        [Fact]
        public void IoAddressing_ShiftsA16PointModuleAndUsesTheSecondModuleFrom32()
        {
            // With a 16-point module, output 3 lands on port 2 of node 1 instead of port 0, still
            // as bit 3 (value 8).
            ChangeIniAndOpen("MaxIONumber=32\nCard_no=0\nRing_no=0\n", "MaxIONumber=16\nCard_no=0\nRing_no=0\n");
            MotionIO.Y_OUTPUT_ON(3);
            Assert.Equal(8, CCMNet.Ports[(0, 1, 2)]);

            // This change starts again from OriginalIni, so MaxIONumber is 32 again and only the
            // modules from point 32 move to nodes 4 (inputs) and 5 (outputs). Output 41 is then
            // port 41 / 8 = 5 bit 41 % 8 = 1 (value 2) on node 5, and input 41 is the same bit on
            // node 4.
            ChangeIniAndOpen("INPUT_DIP_32=0\nOUTPUT_DIP_00=1\nOUTPUT_DIP_32=1", "INPUT_DIP_32=4\nOUTPUT_DIP_00=1\nOUTPUT_DIP_32=5");
            MotionIO.Y_OUTPUT_ON(41);
            Assert.Equal(2, CCMNet.Ports[(0, 5, 5)]);
            Assert.True(MotionIO.Y_INPUT(41));
            CCMNet.Ports[(0, 4, 5)] = 2;
            Assert.True(MotionIO.X_INPUT(41));

            int ports = CCMNet.Ports.Count;
            // Output 64 lies past both 32-point modules, so the call must return 0 and add no
            // port.
            Assert.Equal(0, MotionIO.Y_OUTPUT_ON(64));
            Assert.Equal(ports, CCMNet.Ports.Count);
        }

        [Fact]
        public void ServoOnAndOff_OnBothCardTypes()
        {
            foreach (int axis in new[] { 0, 2 })
            {
                MotionIO.ServoOn(axis);
                Assert.True(Axis(axis).Servo);
                MotionIO.ServoOff(axis);
                Assert.False(Axis(axis).Servo);
            }
        }

        [Fact]
        public void SoftLimits_SetInPulsesEnableAndDisable()
        {
            foreach (int axis in new[] { 0, 2 })
            {
                MotionIO.SetPN_LMT(axis, 5, -1.5);
                // 5 mm and -1.5 mm arrive as pulses at 1000 a mm.
                Assert.Equal(5000, Axis(axis).PLimit);
                Assert.Equal(-1500, Axis(axis).NLimit);
                MotionIO.EnablePN_LMT(axis);
                Assert.True(Axis(axis).LimitOn);
                MotionIO.DisablePN_LMT(axis);
                Assert.False(Axis(axis).LimitOn);
            }
        }

        [Fact]
        public void Homing_EndsAtZeroWithTheHomeSpeed()
        {
            foreach (int axis in new[] { 0, 2 })
            {
                // Moving away first shows that homing really brings the axis back to 0. The card
                // receives the home speed in its home call, while the ring receives it in a speed
                // call made before the home call, since the ring's home call takes no speed. The
                // value is negative for axis 0 and positive for axis 2.
                MotionIO.Ptp_Move(axis, 5);
                MotionIO.HomeMove(axis);
                Assert.Equal(0, MotionIO.GetRealPosition(axis));
                Assert.Equal(axis == 0 ? -20000 : 20000, Axis(axis).MaxSpeed);
                MotionIO.Ptp_Move(axis, 5);
                MotionIO.HomeSearch(axis);
                Assert.Equal(0, MotionIO.GetLogicPosition(axis));
            }
        }

        [Fact]
        public void PtpMoves_RelativeAndAbsoluteInMmAndPulses()
        {
            foreach (int axis in new[] { 0, 2 })
            {
                // 2.5 mm is 2500 pulses. With no speed given, the maximum speed reaches the
                // wrapper as 100000, that is 100 × 1000.
                MotionIO.Ptp_Move(axis, 2.5);
                Assert.Equal(2500, MotionIO.GetLogicPosition(axis));
                Assert.Equal(100000, Axis(axis).MaxSpeed);
                // A relative 1 mm at speed 50 gives 2500 + 1000 = 3500 pulses and a maximum speed
                // of 50 × 1000.
                MotionIO.Ptp_Move(axis, 1, 50);
                Assert.Equal(3500, MotionIO.GetLogicPosition(axis));
                Assert.Equal(50000, Axis(axis).MaxSpeed);
                // The _P forms take pulses for both distance and speed, with no scaling: 3500 +
                // 500 = 4000 at 7000.
                MotionIO.Ptp_Move_P(axis, 500, 7000);
                Assert.Equal(4000, MotionIO.GetLogicPosition(axis));
                Assert.Equal(7000, Axis(axis).MaxSpeed);
                MotionIO.Ptp_Abs_Move(axis, 10);
                Assert.Equal(10000, MotionIO.GetLogicPosition(axis));
                Assert.Equal(100000, Axis(axis).MaxSpeed);
                MotionIO.Ptp_Abs_Move(axis, 3, 20);
                Assert.Equal(3000, MotionIO.GetLogicPosition(axis));
                Assert.Equal(20000, Axis(axis).MaxSpeed);
                MotionIO.Ptp_Abs_Move_P(axis, 1234, 900);
                Assert.Equal(1234, MotionIO.GetLogicPosition(axis));
                Assert.Equal(900, Axis(axis).MaxSpeed);
            }
        }

        [Fact]
        public void LineMove_MovesBothAxesOfOneCardType()
        {
            MotionIO.Line_Abs_Move(0, 1, 10, 20);
            // The speed is checked only on the second axis of each pair, because both axes of the
            // move receive the same maximum speed.
            Assert.Equal(new long[] { 10000, 20000 }, new[] { MotionIO.GetRealPosition(0), MotionIO.GetRealPosition(1) });
            Assert.Equal(100000, Axis(1).MaxSpeed);
            // On the ring, the lower node takes the first position, so axis 2 (node 2) ends at
            // 4000 and axis 3 at 6000.
            MotionIO.Line_Abs_Move(2, 3, 4, 6, 50);
            Assert.Equal(new long[] { 4000, 6000 }, new[] { MotionIO.GetRealPosition(2), MotionIO.GetRealPosition(3) });
            Assert.Equal(50000, Axis(3).MaxSpeed);
            MotionIO.Line_Abs_Move_P(0, 1, 100, 200, 300);
            Assert.Equal(new long[] { 100, 200 }, new[] { MotionIO.GetRealPosition(0), MotionIO.GetRealPosition(1) });
        }

        [Fact]
        public void LineMoveOverTwoCardTypesAndAnUnknownCardType_DoNothing()
        {
            // Axes 0 and 2 are of different card types, so the move must reach neither wrapper.
            // This is checked before Axis is called.
            MotionIO.Line_Abs_Move(0, 2, 10, 20);
            Assert.Empty(CPCI_M114GL.Axes);
            Assert.Empty(CCMNet.Axes);

            // A CardType other than 0 or 1 must make each call do nothing, and GetAxisStop gives
            // false.
            MotionIO.AxisInfo[0].CardType = 7;
            MotionIO.ServoOn(0);
            MotionIO.Ptp_Move(0, 5);
            Assert.Equal(0, MotionIO.GetRealPosition(0));
            Assert.False(MotionIO.GetAxisStop(0));
            Assert.Empty(CPCI_M114GL.Axes);
        }

        [Fact]
        public void Stops_EmergencyAndSlowDown()
        {
            foreach (int axis in new[] { 0, 2 })
            {
                MotionIO.ServoEMGStop(axis);
                Assert.Equal("emg", Axis(axis).LastStop);
                MotionIO.ServoSlowStop(axis);
                Assert.Equal("sd", Axis(axis).LastStop);
            }
        }

        [Fact]
        public void Positions_InPulsesAndMmAndCheckAxisInWithinTheTolerance()
        {
            foreach (int axis in new[] { 0, 2 })
            {
                // Position and command are set to different values, so GetRealPosition reads the
                // position and GetLogicPosition reads the command, while GetPosition gives the
                // position in mm: 2500 / 1000 = 2.5.
                Axis(axis).Position = 2500;
                Axis(axis).Command = 3000;
                Assert.Equal(2500, MotionIO.GetRealPosition(axis));
                Assert.Equal(3000, MotionIO.GetLogicPosition(axis));
                Assert.Equal(2.5, MotionIO.GetPosition(axis));
                // 2.52 is 0.02 from 2.5, inside the 0.05 tolerance, while 2.6 is 0.1 away, outside
                // it.
                Assert.True(MotionIO.CheckAxisIn(axis, 2.52, 0.05));
                Assert.False(MotionIO.CheckAxisIn(axis, 2.6, 0.05));
            }
        }

        [Fact]
        public void Resets_PositionCommandAndErrorCounter()
        {
            foreach (int axis in new[] { 0, 2 })
            {
                // 1.5 mm and 2 mm arrive as 1500 and 2000 pulses.
                MotionIO.ResetPosition(axis, 1.5);
                Assert.Equal(1500, MotionIO.GetRealPosition(axis));
                MotionIO.ResetCommand(axis, 2);
                Assert.Equal(2000, MotionIO.GetLogicPosition(axis));
                Axis(axis).ErrorCounter = 7;
                MotionIO.ResetErrorCounter(axis);
                Assert.Equal(0, Axis(axis).ErrorCounter);
            }
        }

        [Fact]
        public void AxisStatus_EachFromItsBitOfTheStatusWord()
        {
            // Each getter is paired with the single status bit it must read on both card types.
            var flags = new (uint Bit, Func<int, bool> Get)[]
            {
                (0x10, MotionIO.GetHomeStatus), (0x4, MotionIO.GetPLimitStatus), (0x8, MotionIO.GetNLimitStatus),
                (0x2, MotionIO.GetAlarm), (0x40, MotionIO.GetAxisEMG), (0x2000, MotionIO.GetAxisInPos),
            };
            foreach (int axis in new[] { 0, 2 })
                foreach (var flag in flags)
                {
                    Axis(axis).IoStatus = flag.Bit;
                    // With only flag.Bit set, exactly one getter, the one paired with that bit,
                    // may return true.
                    Assert.Equal(new[] { flag.Bit }, flags.Where(f => f.Get(axis)).Select(f => f.Bit));
                }
            // The loop leaves the word at 0x2000, the in-position bit; with it, GetAxisStop
            // reports true on both card types.
            Assert.True(MotionIO.GetAxisStop(0));
            Assert.True(MotionIO.GetAxisStop(2));
        }

        [Fact]
        public void AxisEmgReset_SetsTheAlarmReset()
        {
            foreach (int axis in new[] { 0, 2 })
            {
                // The 1 given to AxisEmgReset must reach the wrapper's alarm reset unchanged.
                MotionIO.AxisEmgReset(axis, 1);
                Assert.Equal(1, Axis(axis).Ralm);
            }
        }
    }
}
