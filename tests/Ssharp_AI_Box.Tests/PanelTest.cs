using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AIBoxStandIn;
using Crestron.SimplSharpPro.DeviceSupport;
using Ssharp_AI_Box;
using Xunit;

// Tests read the shared console output, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ssharp_AI_Box.Tests
{
    /// <summary>
    /// The program as the processor starts it, its panel, and an AI box stand-in on a free
    /// loopback port.
    /// </summary>
    public abstract class PanelTest
    {
        protected static readonly uint[] CommandButtons = Joins(10051, 10055).Concat(Joins(10151, 10161))
            .Concat(Joins(10251, 10268)).Concat(Joins(10451, 10458)).ToArray();

        protected readonly ControlSystem system = new ControlSystem();
        protected readonly BasicTriList panel;
        protected readonly AIBoxServer box = new AIBoxServer(0);

        protected PanelTest()
        {
            system.InitializeSystem();
            panel = system.RegisteredDevices[0];
        }

        protected static IEnumerable<uint> Joins(uint first, uint last)
        {
            for (uint join = first; join <= last; join++) yield return join;
        }

        protected string S(uint join)
        {
            return panel.StringInput[join].StringValue;
        }

        protected bool B(uint join)
        {
            return panel.BooleanInput[join].BoolValue;
        }

        /// <summary>
        /// Types 127.0.0.1 and the box's port into the URL and port fields and presses button.
        /// </summary>
        protected void Connect(uint button = 1)
        {
            panel.Type(2, "127.0.0.1");
            panel.Type(3, box.Port.ToString());
            panel.Press(button);
            Assert.Contains(">Connected<", S(10));
        }

        /// <summary>
        /// What the program and the box print on the console while action runs.
        /// </summary>
        protected static string Printed(Action action)
        {
            StringWriter printed = new StringWriter();
            TextWriter before = Console.Out;
            Console.SetOut(TextWriter.Synchronized(printed));
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(before);
            }
            return printed.ToString();
        }

        /// <summary>
        /// The start page, blank feedback, the command buttons off and the connect button on.
        /// </summary>
        protected void AssertPanelAtStart()
        {
            Assert.Equal(new uint[] { 104 }, Joins(100, 120).Where(B));
            Assert.Contains(">Disconnected<", S(10));
            Assert.Contains(">Connect<", S(1));
            Assert.False(B(1));
            Assert.All(new uint[] { 10000, 10001, 10002, 10003, 10004, 10100, 10102, 10103, 10201, 10202, 10203, 10400 }, join => Assert.Equal("", S(join)));
            Assert.Contains("1.0.0", S(10401));
            Assert.DoesNotContain(CommandButtons, B);
            Assert.True(B(51));
        }
    }
}
