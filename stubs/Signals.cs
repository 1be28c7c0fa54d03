// Stand-in for the control processor's S+ runtime: byte strings, input and output signals and
// parameters, as the module files call them. Not the processor's own code.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Crestron.Logos.SplusObjects
{
    public enum CrestronStringEncoding { eEncodingASCII, eEncodingANSI }

    /// <summary>A byte string: one char per byte 0..255, kept to its maximum length.</summary>
    public class CrestronString
    {
        readonly int maxLength;
        string text = "";

        public CrestronString(CrestronStringEncoding encoding, int maxLength, SplusObject module)
        {
            this.maxLength = maxLength;
        }

        public virtual void UpdateValue(string value)
        {
            lock (this) text = value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        public void UpdateValue(CrestronString value) { UpdateValue(value.ToString()); }

        public override string ToString() { lock (this) return text; }

        internal void Append(string value) { lock (this) UpdateValue(text + value); }

        /// <summary>Removes and returns the first n bytes, or nothing while fewer are there.</summary>
        internal string Take(int n)
        {
            lock (this)
            {
                if (n > text.Length) return "";
                string head = text.Substring(0, n);
                text = text.Substring(n);
                return head;
            }
        }

        public static bool operator ==(CrestronString a, string b) { return (object)a == null ? b == null : a.ToString() == b; }
        public static bool operator !=(CrestronString a, string b) { return !(a == b); }
        public override bool Equals(object other) { return other != null && ToString() == other.ToString(); }
        public override int GetHashCode() { return ToString().GetHashCode(); }
    }

    public delegate object InputChangeHandler(object signalEventArgs);

    public class InputChangeHandlerWrapper
    {
        internal readonly InputChangeHandler Handler;

        public InputChangeHandlerWrapper(InputChangeHandler handler, bool flag) { Handler = handler; }
    }

    /// <summary>The handlers of one kind of input event, run in the order they were added.</summary>
    public class InputChangeHandlerList
    {
        readonly List<InputChangeHandlerWrapper> handlers = new List<InputChangeHandlerWrapper>();

        public void Add(InputChangeHandlerWrapper handler) { handlers.Add(handler); }

        internal void Run(SignalEventArgs args)
        {
            foreach (InputChangeHandlerWrapper wrapper in handlers) wrapper.Handler(args);
        }
    }

    public class SignalEventArgs : EventArgs
    {
        internal readonly int ArrayIndex;

        internal SignalEventArgs(int arrayIndex) { ArrayIndex = arrayIndex; }
    }

    public class DigitalInput
    {
        readonly SplusObject module;
        readonly int arrayIndex;
        public readonly InputChangeHandlerList OnDigitalPush = new InputChangeHandlerList();
        public readonly InputChangeHandlerList OnDigitalRelease = new InputChangeHandlerList();
        public readonly InputChangeHandlerList OnDigitalChange = new InputChangeHandlerList();

        public DigitalInput(uint number, SplusObject module) : this(number, number, module) { }

        public DigitalInput(uint number, uint arrayBase, SplusObject module)
        {
            this.module = module;
            arrayIndex = (int)(number - arrayBase + 1);
        }

        public ushort Value { get; private set; }

        internal Task Drive(bool high)
        {
            if (Value == (high ? 1 : 0)) return Task.CompletedTask;
            Value = (ushort)(high ? 1 : 0);
            return module.RunEvent(new SignalEventArgs(arrayIndex), high ? OnDigitalPush : OnDigitalRelease, OnDigitalChange);
        }
    }

    public class AnalogInput
    {
        readonly SplusObject module;
        readonly int arrayIndex;
        public readonly InputChangeHandlerList OnAnalogChange = new InputChangeHandlerList();

        public AnalogInput(uint number, SplusObject module) : this(number, number, module) { }

        public AnalogInput(uint number, uint arrayBase, SplusObject module)
        {
            this.module = module;
            arrayIndex = (int)(number - arrayBase + 1);
        }

        public ushort UshortValue { get; private set; }

        internal Task Drive(ushort value)
        {
            if (UshortValue == value) return Task.CompletedTask;
            UshortValue = value;
            return module.RunEvent(new SignalEventArgs(arrayIndex), OnAnalogChange);
        }
    }

    /// <summary>A serial input: text from the host replaces what is there.</summary>
    public class StringInput : CrestronString
    {
        readonly SplusObject module;
        readonly int arrayIndex;
        public readonly InputChangeHandlerList OnSerialChange = new InputChangeHandlerList();

        public StringInput(uint number, int maxLength, SplusObject module) : this(number, number, maxLength, module) { }

        public StringInput(uint number, uint arrayBase, int maxLength, SplusObject module)
            : base(CrestronStringEncoding.eEncodingASCII, maxLength, module)
        {
            this.module = module;
            arrayIndex = (int)(number - arrayBase + 1);
        }

        protected virtual void Receive(string text) { UpdateValue(text); }

        internal Task Drive(string text)
        {
            Receive(text);
            return module.RunEvent(new SignalEventArgs(arrayIndex), OnSerialChange);
        }
    }

    /// <summary>A serial input whose arriving text is appended to what is there.</summary>
    public class BufferInput : StringInput
    {
        public BufferInput(uint number, int maxLength, SplusObject module) : base(number, maxLength, module) { }

        protected override void Receive(string text) { Append(text); }
    }

    public class DigitalOutput
    {
        readonly SplusObject module;
        readonly uint number;
        int value;

        public DigitalOutput(uint number, SplusObject module)
        {
            this.module = module;
            this.number = number;
        }

        /// <summary>Any nonzero value drives the output high, and it reads back as 1.</summary>
        public int Value
        {
            get { return value; }
            set
            {
                int level = value != 0 ? 1 : 0;
                if (this.value == level) return;
                this.value = level;
                module.ReportOutput('d', number, level.ToString());
            }
        }
    }

    public class AnalogOutput
    {
        readonly SplusObject module;
        readonly uint number;
        ushort value;

        public AnalogOutput(uint number, SplusObject module)
        {
            this.module = module;
            this.number = number;
        }

        public ushort Value
        {
            get { return value; }
            set
            {
                if (this.value == value) return;
                this.value = value;
                module.ReportOutput('a', number, value.ToString());
            }
        }
    }

    /// <summary>A serial output: every text written to it is sent.</summary>
    public class StringOutput : CrestronString
    {
        readonly SplusObject module;
        readonly uint number;

        public StringOutput(uint number, SplusObject module) : base(CrestronStringEncoding.eEncodingASCII, 65535, module)
        {
            this.module = module;
            this.number = number;
        }

        public override void UpdateValue(string value)
        {
            base.UpdateValue(value);
            module.ReportOutput('s', number, value);
        }
    }

    public class UShortParameter
    {
        public UShortParameter(uint number, SplusObject module) { }

        public ushort Value { get; internal set; }
    }

    /// <summary>A signal array indexed from 1; a read outside 1..count throws.</summary>
    public class InOutArray<T>
    {
        readonly T[] items;

        public InOutArray(int count, SplusObject module) { items = new T[count]; }

        public T this[long index]
        {
            get { return items[Slot(index)]; }
            set { items[Slot(index)] = value; }
        }

        int Slot(long index)
        {
            if (index < 1 || index > items.Length)
                throw new IndexOutOfRangeException("array index " + index + " outside 1.." + items.Length);
            return (int)(index - 1);
        }
    }
}
