/*
 * Hosts one module per test. It constructs the module, sets its NVRAM folder and console, records
 * every output change as text, and runs the processor's start sequence. Drive helpers wait for
 * each input handler to finish, and query helpers read the recorded changes. Tests read results
 * either right after a drive or by polling with WaitFor when the change comes from a timer or an
 * unawaited task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Crestron.Logos.SplusObjects;
using Xunit;

/// <summary>Starts a module the way the processor does and records everything it outputs.</summary>
sealed class Rig
{
    const int Timeout = 30000;
    public readonly SplusObject Module;
    public readonly string NvramFolder;
    readonly List<string> outputs = new List<string>();
    readonly StringWriter console = new StringWriter();

    /// <summary>Creates and initializes the module and starts FunctionMain; Start completes initialization.</summary>
    public Rig(Type moduleClass, string nvramFolder = null, Action<Rig> beforeStart = null)
    {
        // A fresh temp folder per rig keeps stored values apart, while passing an earlier rig's
        // folder lets a new rig start from what that rig saved.
        NvramFolder = nvramFolder ?? Path.Combine(Path.GetTempPath(), "splus-" + Guid.NewGuid().ToString("N"));
        Module = (SplusObject)Activator.CreateInstance(moduleClass, "Test", "1", CrestronStringEncoding.eEncodingASCII);
        Module.NvramFolder = NvramFolder;
        Module.ConsoleWriter = TextWriter.Synchronized(console);
        Module.OutputChanged += (kind, number, value) =>
        {
            // Serial values are stored as hex so tests compare readable bytes, and the lock pairs
            // with the snapshot that Outputs takes.
            lock (outputs) outputs.Add(kind + " " + number + " = " + (kind == 's' ? Hex(value) : value));
        };
        Module.LogosSplusInitialize();
        Module.LogosSimplSharpInitialize();
        Module.StartFunctionMain();
        // The hook runs after FunctionMain starts and before initialization completes, which is
        // where tests set parameters or drive inputs.
        beforeStart?.Invoke(this);
        Module.CompleteInitialization();
    }

    /// <summary>
    /// Each drive fails the test if its handler's task is not done within 30 s, and any nonzero
    /// digital value counts as high.
    /// </summary>
    public void D(uint number, int value) { Assert.True(Module.DriveDigital(number, value != 0).Wait(Timeout)); }
    public void A(uint number, ushort value) { Assert.True(Module.DriveAnalog(number, value).Wait(Timeout)); }
    public void S(uint number, string hex) { Assert.True(Module.DriveSerial(number, Bytes(hex)).Wait(Timeout)); }

    /// <summary>Every output change so far, in order, as "d 0 = 1", "a 5 = 3000" or "s 0 = 08 07".</summary>
    public string[] Outputs { get { lock (outputs) return outputs.ToArray(); } }

    public string Console { get { return console.ToString(); } }

    /// <summary>The texts sent on serial output n, as hex.</summary>
    public string[] Sent(uint number)
    {
        string prefix = "s " + number + " = ";
        // The prefix ends in " = ", so output 1 never picks up outputs 10 or 16.
        return Outputs.Where(o => o.StartsWith(prefix)).Select(o => o.Substring(prefix.Length)).ToArray();
    }

    /// <summary>The last value of output n of a kind, or null if it never changed.</summary>
    public string Last(char kind, uint number)
    {
        string prefix = kind + " " + number + " = ";
        return Outputs.Where(o => o.StartsWith(prefix)).Select(o => o.Substring(prefix.Length)).LastOrDefault();
    }

    public void WaitFor(Func<bool> condition, string what, int timeout = Timeout)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!condition())
        {
            // Polls every 20 ms; on timeout the failure message lists every recorded change.
            if (clock.ElapsedMilliseconds > timeout) Assert.Fail("Timed out waiting for " + what + "; outputs: " + string.Join(" | ", Outputs));
            Thread.Sleep(20);
        }
    }

    public void WaitForOutput(string output) { WaitFor(() => Outputs.Contains(output), output); }

    public static string Hex(string bytes) { return string.Join(" ", bytes.Select(c => ((int)c).ToString("X2"))); }

    public static string Bytes(string hex)
    {
        // Splits on spaces and turns each hex pair into a char, so "0A 05" becomes chars with
        // codes 10 and 5, which Hex turns back into "0A 05".
        return new string(hex.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(h => (char)Convert.ToInt32(h, 16)).ToArray());
    }
}
