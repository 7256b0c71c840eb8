using System.Threading;
using Xunit.Runner.InProc.SystemConsole;

namespace Velbevio.Tests
{
    /// <summary>
    /// xunit's own entry point with a pause before the exit: Mono 6.8 aborts the process when it
    /// ends while the runner's exit watchdog is still starting its timer.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int result = ConsoleRunner.Run(args).GetAwaiter().GetResult();
            Thread.Sleep(500);
            return result;
        }
    }
}
