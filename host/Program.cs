// Does the control processor's part for one module: creates it, initializes it, starts its
// FunctionMain, then reads one command a line from standard input and prints every output change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Crestron.Logos.SplusObjects;

static class Program
{
    /// <summary>
    /// Takes the module name from args[0] and the NVRAM folder from args[1], which defaults to
    /// "nvram". It returns 1 for an unknown name. Otherwise it returns 0 once standard input ends
    /// and every driven event has finished.
    /// </summary>
    static int Main(string[] args)
    {
        // Ordering by namespace keeps the list printed for an unknown name in a stable order.
        Type[] modules = typeof(SplusObject).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(SplusObject))).OrderBy(t => t.Namespace).ToArray();
        string name = args.Length > 0 ? args[0] : "";
        // The name must match the class-name suffix exactly, so "VELROMEX" selects
        // UserModuleClass_VELROMEX.
        Type type = modules.FirstOrDefault(t => t.Name == "UserModuleClass_" + name);
        if (type == null)
        {
            Console.WriteLine("Unknown module '{0}'. The modules are:", name);
            foreach (Type t in modules) Console.WriteLine("  " + t.Name.Substring("UserModuleClass_".Length));
            return 1;
        }

        // The module name is also the instance name, and the NVRAM file is named after the
        // instance name.
        var module = (SplusObject)Activator.CreateInstance(type, name, "1", CrestronStringEncoding.eEncodingASCII);
        // Must be set before LogosSplusInitialize, because assigning NVRAM during initialization
        // reads the file from this folder.
        module.NvramFolder = args.Length > 1 ? args[1] : "nvram";
        // Serial values are escaped so that a control byte cannot break the one-line output
        // format.
        module.OutputChanged += (kind, number, value) =>
            Console.WriteLine("{0} {1} = {2}", kind, number, kind == 's' ? Escape(value) : value);
        module.LogosSplusInitialize();
        module.LogosSimplSharpInitialize();
        // Input events still wait until FunctionMain first delays or returns, and its
        // WaitForInitializationComplete holds until the "start" command.
        module.StartFunctionMain();

        // The event tasks are kept so that Main does not return while their background handler
        // threads are still running.
        var events = new List<Task>();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting into at most three words keeps the spaces inside serial text, so "s 0 a b"
            // gives "s", "0" and "a b"; Trim still drops spaces at either end of that text.
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // A missing word throws IndexOutOfRangeException, an unknown signal number throws
                // KeyNotFoundException, and either becomes "Bad command". "wait n" sleeps n ticks
                // of 10 ms, and for "d" any value other than "0" drives high.
                if (words.Length == 0) continue;
                else if (words[0] == "start") module.CompleteInitialization();
                else if (words[0] == "wait") Thread.Sleep(int.Parse(words[1]) * 10);
                else if (words[0] == "param") module.SetParameter(uint.Parse(words[1]), ushort.Parse(words[2]));
                else if (words[0] == "connect") module.Connect(words[1][0], uint.Parse(words[2]));
                else if (words[0] == "d") events.Add(module.DriveDigital(uint.Parse(words[1]), words[2] != "0"));
                else if (words[0] == "a") events.Add(module.DriveAnalog(uint.Parse(words[1]), ushort.Parse(words[2])));
                else if (words[0] == "s") events.Add(module.DriveSerial(uint.Parse(words[1]), Unescape(words.Length > 2 ? words[2] : "")));
                else Console.WriteLine("Unknown command: " + line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException || e is OverflowException)
            {
                // Any other exception type is not caught here, so it ends the program.
                Console.WriteLine("Bad command: " + line);
            }
        }
        Task.WaitAll(events.ToArray());
        return 0;
    }

    /// <summary>Printable ASCII as is, every other byte as \xHH.</summary>
    static string Escape(string text)
    {
        var result = new StringBuilder();
        foreach (char c in text)
            result.Append(c >= ' ' && c <= '~' ? c.ToString() : "\\x" + ((int)c).ToString("X2"));
        return result.ToString();
    }

    /// <summary>\xHH stands for any byte.</summary>
    static string Unescape(string text)
    {
        var result = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            // An escape needs all four characters, so "A\x0D" gives 'A' followed by byte 13. A bad
            // hex pair throws FormatException, which the command loop reports as a bad command.
            if (text[i] == '\\' && i + 3 < text.Length && text[i + 1] == 'x')
            {
                result.Append((char)int.Parse(text.Substring(i + 2, 2), NumberStyles.HexNumber));
                // Together with the loop's own i++, this skips the four characters of the escape.
                i += 3;
            }
            else result.Append(text[i]);
        }
        return result.ToString();
    }
}
