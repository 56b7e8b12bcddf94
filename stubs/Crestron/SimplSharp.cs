// Plain stand-in for the Crestron SIMPL# SDK (Crestron.SimplSharp), which no registry here serves.
// It holds only the members that ControlSystem calls: console output goes to standard output.
using System;

namespace Crestron.SimplSharp
{
    public static class CrestronConsole
    {
        public static void PrintLine(string message)
        {
            Console.WriteLine(message);
        }
    }

    public static class ErrorLog
    {
        public static void Error(string format, params object[] args)
        {
            Console.Error.WriteLine("Error: " + string.Format(format, args));
        }
    }

    public static class CrestronEnvironment
    {
        public static void Sleep(int milliseconds)
        {
            System.Threading.Thread.Sleep(milliseconds);
        }
    }
}
