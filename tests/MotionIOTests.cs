using System;
using System.IO;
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
        private static readonly string IniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MotionIO_DALRETO.ini");
        private readonly string OriginalIni = File.ReadAllText(IniPath);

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

        public void Dispose()
        {
            File.WriteAllText(IniPath, OriginalIni);
        }

        private static StubAxis Axis(int AxisNo)
        {
            MotionIO.AxisStruct info = MotionIO.AxisInfo[AxisNo];
            return (info.CardType == 0 ? CPCI_M114GL.Axes : CCMNet.Axes).Of(info.CardNo, info.RealNo);
        }

        [Fact]
        public void Save_WritesTheChangedValueAndKeepsTheOtherLines()
        {
            MotionIO.AxisInfo[0].MotionSpeed = 150.3;
            MotionIO.Save_MotionIO_Config();
            MotionIO.Load_MotionIO_Config();
            Assert.Equal(150.3, MotionIO.AxisInfo[0].MotionSpeed);
            Assert.Equal(OriginalIni.Replace("MotionSpeed_0=100", "MotionSpeed_0=150.3"), File.ReadAllText(IniPath));
        }

        [Fact]
        public void Device_Initial_SetsUpEveryAxisWithServoOn()
        {
            CCMNet.Axes.Of(0, 2).Command = 5;
            Assert.True(MotionIO.Device_Initial(0));
            Assert.True(CCMNet.Started);
            Assert.Equal(0, CCMNet.Axes.Of(0, 2).Command);
            for (int axis = 0; axis < 4; axis++)
                Assert.True(Axis(axis).Servo);
        }

        [Fact]
        public void Y_Output_SetsTheBitAndRecordsTheStatus()
        {
            MotionIO.Y_OUTPUT_ON(3);
            Assert.Equal(8, CCMNet.Ports[(0, 1, 0)]);
            Assert.Equal(1, MotionIO.Y_OUTPUT_STATUS[3]);
            Assert.True(MotionIO.Y_INPUT(3));
            MotionIO.Y_OUTPUT_OFF(3);
            Assert.Equal(0, MotionIO.Y_OUTPUT_STATUS[3]);
            Assert.False(MotionIO.Y_INPUT(3));
        }
    }
}
