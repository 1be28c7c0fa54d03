// Stand-in for the control processor's S+ runtime: the module base class, with the members the
// module files call and the processor-side members that start and drive a module (host/ and the
// tests use them). Not the processor's own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Crestron.Logos.SplusLibrary;

namespace Crestron.Logos.SplusObjects
{
    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    public delegate void WaitFunction(object stateInfo);

    /// <summary>A named wait: after its ticks the callback runs on its own thread.</summary>
    public class Wait
    {
        readonly SplusObject module;
        readonly string name;
        readonly Timer timer;

        internal Wait(SplusObject module, string name, int ticks, WaitFunction callback)
        {
            this.module = module;
            this.name = name;
            timer = new Timer(_ => new Thread(() => callback(this)) { IsBackground = true }.Start());
            Retime(ticks);
        }

        internal void Retime(int ticks) { timer.Change(Math.Max(0, ticks) * 10, Timeout.Infinite); }

        /// <summary>Ends the pending state, so that a later CreateWait of this name starts anew.</summary>
        public void RemoveFromList() { module.RemoveWait(name, this); }
    }

    public abstract class SplusObject
    {
        protected readonly Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        protected readonly Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        protected readonly Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        protected readonly Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        protected readonly Dictionary<uint, StringInput> m_StringInputList = new Dictionary<uint, StringInput>();
        protected readonly Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        protected readonly Dictionary<uint, UShortParameter> m_ParameterList = new Dictionary<uint, UShortParameter>();

        readonly string instanceName;
        readonly ManualResetEventSlim initializationComplete = new ManualResetEventSlim(false);
        // Set once FunctionMain, after initialization, first delays or returns: input events wait
        // for its start-up code, as on the processor. An input driven before that keeps its new
        // value, and its event comes then.
        readonly ManualResetEventSlim mainSettled = new ManualResetEventSlim(false);
        [ThreadStatic] static SplusObject functionMainOf;
        readonly HashSet<object> connectedInputs = new HashSet<object>();
        readonly Dictionary<string, Wait> pendingWaits = new Dictionary<string, Wait>();
        SplusStructureBase nvram;

        protected SplusObject(string instanceName, string referenceId, CrestronStringEncoding encoding)
        {
            this.instanceName = instanceName;
        }

        public abstract object FunctionMain(object obj);
        public abstract void LogosSplusInitialize();
        public abstract void LogosSimplSharpInitialize();

        // ---- Processor side: what the host and the tests call to start and drive a module ----

        /// <summary>Folder of the NVRAM files, one per instance; set before LogosSplusInitialize. Null keeps none.</summary>
        public string NvramFolder { get; set; }

        /// <summary>Where Print, Trace and reported errors go.</summary>
        public TextWriter ConsoleWriter { get; set; } = Console.Out;

        /// <summary>Raised on every output change: kind ('d', 'a' or 's'), signal number and value.</summary>
        public event Action<char, uint, string> OutputChanged;

        /// <summary>Runs FunctionMain on its own thread; call before CompleteInitialization.</summary>
        public void StartFunctionMain()
        {
            new Thread(() =>
            {
                functionMainOf = this;
                try { FunctionMain(null); }
                finally { mainSettled.Set(); }
            }) { IsBackground = true }.Start();
        }

        public void CompleteInitialization() { initializationComplete.Set(); }

        /// <summary>Called by Functions.Delay: FunctionMain's start-up code has run once it delays.</summary>
        internal static void Delaying()
        {
            if (functionMainOf != null) functionMainOf.mainSettled.Set();
        }

        /// <summary>Marks input n of a kind ('d', 'a' or 's') as connected.</summary>
        public void Connect(char kind, uint number)
        {
            lock (connectedInputs)
                connectedInputs.Add(kind == 'd' ? m_DigitalInputList[number] : kind == 'a' ? m_AnalogInputList[number] : (object)m_StringInputList[number]);
        }

        public void SetParameter(uint number, ushort value) { m_ParameterList[number].Value = value; }

        /// <summary>Sets a digital input; the task ends when the handlers of its event have run.</summary>
        public Task DriveDigital(uint number, bool high)
        {
            WaitForFunctionMainStartUp();
            return m_DigitalInputList[number].Drive(high);
        }

        public Task DriveAnalog(uint number, ushort value)
        {
            WaitForFunctionMainStartUp();
            return m_AnalogInputList[number].Drive(value);
        }

        public Task DriveSerial(uint number, string text)
        {
            WaitForFunctionMainStartUp();
            return m_StringInputList[number].Drive(text);
        }

        void WaitForFunctionMainStartUp()
        {
            if (initializationComplete.IsSet) mainSettled.Wait();
        }

        internal void ReportOutput(char kind, uint number, string value)
        {
            Action<char, uint, string> listeners = OutputChanged;
            if (listeners != null) listeners(kind, number, value);
        }

        /// <summary>Runs an input event on its own thread: each list's handlers in turn.</summary>
        internal Task RunEvent(SignalEventArgs args, params InputChangeHandlerList[] lists)
        {
            var done = new TaskCompletionSource<bool>();
            new Thread(() =>
            {
                mainSettled.Wait();
                try { foreach (InputChangeHandlerList list in lists) list.Run(args); }
                finally { done.SetResult(true); }
            }) { IsBackground = true }.Start();
            return done.Task;
        }

        // ---- Module side ----

        protected int WaitForInitializationComplete()
        {
            initializationComplete.Wait();
            return 0;
        }

        protected bool IsSignalDefined(object input)
        {
            lock (connectedInputs) return connectedInputs.Contains(input);
        }

        protected SplusStructureBase NVRAM
        {
            get { return nvram; }
            set
            {
                nvram = value;
                string path = NvramPath();
                if (path != null && File.Exists(path)) nvram.Load(File.ReadAllLines(path));
            }
        }

        string NvramPath()
        {
            return NvramFolder == null ? null : Path.Combine(NvramFolder, instanceName + ".nvram");
        }

        void SaveNvram()
        {
            string path = NvramPath();
            if (path == null || nvram == null) return;
            lock (nvram)
            {
                Directory.CreateDirectory(NvramFolder);
                File.WriteAllLines(path + ".new", nvram.Save());
                File.Move(path + ".new", path, true);
            }
        }

        protected SplusExecutionContext SplusFunctionMainStartCode() { return new SplusExecutionContext(); }

        protected SplusExecutionContext SplusThreadStartCode(object eventOrWait) { return new SplusExecutionContext(); }

        protected void ObjectCatchHandler(Exception e)
        {
            ConsoleWriter.WriteLine("Error in {0}: {1}: {2}", instanceName, e.GetType().Name, e.Message);
        }

        protected void ObjectFinallyHandler() { SaveNvram(); }

        protected void ObjectFinallyHandler(SignalEventArgs args) { SaveNvram(); }

        protected void Print(string format, params object[] args) { ConsoleWriter.Write(format, args); }

        protected void Trace(string format, params object[] args) { ConsoleWriter.WriteLine(format, args); }

        protected string GetSymbolInstanceName() { return instanceName; }

        protected void MakeString(CrestronString target, string format, params object[] args)
        {
            target.UpdateValue(string.Format(format, args));
        }

        /// <summary>Byte i of s counted from 1; 0 outside the string.</summary>
        protected int Byte(CrestronString s, int i)
        {
            string text = s.ToString();
            return i >= 1 && i <= text.Length ? text[i - 1] & 0xFF : 0;
        }

        /// <summary>Bit b (0 = lowest) of byte i of s.</summary>
        protected int Bit(CrestronString s, int i, long b) { return (Byte(s, i) >> (int)b) & 1; }

        protected void CreateWait(string name, int ticks, WaitFunction callback)
        {
            lock (pendingWaits)
                if (!pendingWaits.ContainsKey(name)) pendingWaits[name] = new Wait(this, name, ticks, callback);
        }

        protected void RetimeWait(int ticks, string name)
        {
            lock (pendingWaits)
            {
                Wait wait;
                if (pendingWaits.TryGetValue(name, out wait)) wait.Retime(ticks);
            }
        }

        internal void RemoveWait(string name, Wait wait)
        {
            lock (pendingWaits)
                if (pendingWaits.TryGetValue(name, out Wait pending) && pending == wait) pendingWaits.Remove(name);
        }
    }

    /// <summary>Module 005 hands this to InitialParametersClass; nothing reads it.</summary>
    public class SocketInfo
    {
        public SocketInfo(int count, SplusObject module) { }

        public string ResolveHostName(string hostName)
        {
            return System.Net.Dns.GetHostAddresses(hostName).First().ToString();
        }
    }

    public static class InitialParametersClass
    {
        public static Func<string, string> ResolveHostName;
    }
}
