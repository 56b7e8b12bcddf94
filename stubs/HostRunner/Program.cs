// Plain stand-in for the Crestron control processor and the XPanel touch panel. It does their part
// and no more: creates the real ControlSystem, calls InitializeSystem, then reads lines from
// standard input until it ends:
//   text <join> <text>   the user types <text> into serial join <join>
//   press <join>         the user presses and releases button <join>
// After starting and after each line it prints every feedback join that changed, one a line,
// as "S<join> = <text>" or "B<join> = True|False".
using System;
using System.Collections.Generic;
using Crestron.SimplSharpPro;
using Crestron.SimplSharpPro.DeviceSupport;
using Ssharp_AI_Box;

namespace HostRunner
{
    static class Program
    {
        static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

        static void Main()
        {
            ControlSystem controlSystem = new ControlSystem();
            controlSystem.InitializeSystem();
            BasicTriList panel = controlSystem.RegisteredDevices[0];
            PrintChanges(panel);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', 3);
                uint join;
                if (words.Length >= 2 && words[0] == "text" && uint.TryParse(words[1], out join))
                {
                    panel.Type(join, words.Length > 2 ? words[2] : "");
                }
                else if (words.Length == 2 && words[0] == "press" && uint.TryParse(words[1], out join))
                {
                    panel.Press(join);
                }
                else if (words[0] != "")
                {
                    Console.WriteLine("usage: text <join> <text> | press <join>");
                }
                PrintChanges(panel);
            }
        }

        static void PrintChanges(BasicTriList panel)
        {
            foreach (Sig sig in panel.BooleanInput)
            {
                PrintIfChanged("B" + sig.Number, sig.BoolValue.ToString(), false.ToString());
            }
            foreach (Sig sig in panel.StringInput)
            {
                PrintIfChanged("S" + sig.Number, sig.StringValue, "");
            }
        }

        static void PrintIfChanged(string join, string value, string unset)
        {
            string before;
            if (value != (shown.TryGetValue(join, out before) ? before : unset))
            {
                Console.WriteLine(join + " = " + value);
            }
            shown[join] = value;
        }
    }
}
