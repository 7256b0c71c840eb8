using CMNet_X64;
using PCI_M114GL_X64;
using Velbevio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MotionIO.Tests
{
    public class MotionIOTests
    {
        public MotionIOTests()
        {
            CPCI_M114GL.Axes.Clear();
            CCMNet.Axes.Clear();
            CCMNet.Ports.Clear();
            Velbevio.MotionIO.SetOffLine(false);
            Assert.True(Velbevio.MotionIO.Device_On());
        }

        [Fact]
        public void Device_Initial_SetsUpEveryAxisWithServoOn()
        {
            Assert.True(Velbevio.MotionIO.Device_Initial(0));
            Assert.True(CCMNet.Started);
            Assert.True(CPCI_M114GL.Axes.Of(0, 0).Servo);
            Assert.True(CPCI_M114GL.Axes.Of(0, 1).Servo);
            Assert.True(CCMNet.Axes.Of(0, 2).Servo);
            Assert.True(CCMNet.Axes.Of(0, 3).Servo);
        }
    }
}
