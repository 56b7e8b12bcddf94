// Plain stand-in for the Crestron SIMPL# Pro SDK: the control processor and the XPanel touch panel.
// It holds only the members that ControlSystem uses, plus what the host runner needs to play the
// panel's part: Press (a button pressed and released) and Type (text the user typed).
using System;
using System.Collections;
using System.Collections.Generic;
using Crestron.SimplSharpPro.DeviceSupport;

namespace Crestron.SimplSharpPro
{
    public abstract class CrestronControlSystem
    {
        /// <summary>
        /// The panels whose Register() succeeded, so the processor can hand them presses.
        /// </summary>
        public readonly List<BasicTriList> RegisteredDevices = new List<BasicTriList>();

        public virtual void InitializeSystem()
        {
        }
    }

    public enum eDeviceRegistrationUnRegistrationResponse
    {
        Success,
        Failure
    }

    public enum eSigType
    {
        Bool,
        UShort,
        String
    }

    public class Sig
    {
        public Sig(eSigType type, uint number)
        {
            Type = type;
            Number = number;
        }

        public eSigType Type { get; private set; }
        public uint Number { get; private set; }
        public bool BoolValue { get; set; }
        public string StringValue { get; set; } = "";
    }

    public class SigEventArgs : EventArgs
    {
        public SigEventArgs(Sig sig)
        {
            Sig = sig;
        }

        public Sig Sig { get; private set; }
    }

    public delegate void SigEventHandler(BasicTriList currentDevice, SigEventArgs args);
}

namespace Crestron.SimplSharpPro.CrestronThread
{
    public static class Thread
    {
        public static int MaxNumberOfUserThreads { get; set; }
    }
}

namespace Crestron.SimplSharpPro.DeviceSupport
{
    /// <summary>
    /// The joins of one kind on a panel, made on first use for any join number.
    /// </summary>
    public class SigCollection : IEnumerable<Sig>
    {
        readonly eSigType type;
        readonly SortedDictionary<uint, Sig> sigs = new SortedDictionary<uint, Sig>();

        public SigCollection(eSigType type)
        {
            this.type = type;
        }

        public Sig this[uint join]
        {
            get
            {
                lock (sigs)
                {
                    if (!sigs.TryGetValue(join, out Sig sig))
                    {
                        sig = new Sig(type, join);
                        sigs.Add(join, sig);
                    }
                    return sig;
                }
            }
        }

        public IEnumerator<Sig> GetEnumerator()
        {
            lock (sigs)
            {
                return new List<Sig>(sigs.Values).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public abstract class BasicTriList
    {
        readonly CrestronControlSystem controlSystem;

        protected BasicTriList(uint ipid, CrestronControlSystem controlSystem)
        {
            ID = ipid;
            this.controlSystem = controlSystem;
        }

        public event SigEventHandler SigChange;

        public uint ID { get; private set; }
        public string RegistrationFailureReason { get; private set; } = "NoFailure";

        // Feedback the program sets on the panel.
        public SigCollection BooleanInput { get; } = new SigCollection(eSigType.Bool);
        public SigCollection StringInput { get; } = new SigCollection(eSigType.String);
        // Text the user typed on the panel.
        public SigCollection StringOutput { get; } = new SigCollection(eSigType.String);

        public eDeviceRegistrationUnRegistrationResponse Register()
        {
            if (!controlSystem.RegisteredDevices.Contains(this))
            {
                controlSystem.RegisteredDevices.Add(this);
            }
            return eDeviceRegistrationUnRegistrationResponse.Success;
        }

        /// <summary>
        /// A button pressed and released: a Bool sig, true and then false.
        /// </summary>
        public void Press(uint join)
        {
            SigChange?.Invoke(this, new SigEventArgs(new Sig(eSigType.Bool, join) { BoolValue = true }));
            SigChange?.Invoke(this, new SigEventArgs(new Sig(eSigType.Bool, join) { BoolValue = false }));
        }

        public void Type(uint join, string text)
        {
            StringOutput[join].StringValue = text;
            SigChange?.Invoke(this, new SigEventArgs(StringOutput[join]));
        }
    }
}

namespace Crestron.SimplSharpPro.UI
{
    public class XpanelForSmartGraphics : BasicTriList
    {
        public XpanelForSmartGraphics(uint ipid, CrestronControlSystem controlSystem)
            : base(ipid, controlSystem)
        {
        }
    }
}

// ControlSystem imports these two namespaces and uses nothing from them.
namespace Crestron.SimplSharpPro.Diagnostics
{
    public static class NamespaceMarker
    {
    }
}

namespace Crestron.SimplSharpPro.DM
{
    public static class NamespaceMarker
    {
    }
}
