// Stand-in for the control processor's S+ runtime: the library functions and the NVRAM structure
// base the module files call. Not the processor's own code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        /// <summary>One S+ tick is 10 ms.</summary>
        public static void Delay(int ticks)
        {
            SplusObject.Delaying();
            Thread.Sleep(Math.Max(0, ticks) * 10);
        }

        /// <summary>Drives the output high for the given ticks, then low.</summary>
        public static void Pulse(int ticks, DigitalOutput output)
        {
            output.Value = 1;
            Delay(ticks);
            output.Value = 0;
        }

        public static bool TestForTrue(int value) { return value != 0; }
        public static bool TestForTrue(bool value) { return value; }
        public static int BoolToInt(bool value) { return value ? 1 : 0; }
        public static int Not(int value) { return value == 0 ? 1 : 0; }
        public static long ToLongInteger(long value) { return value; }

        public static int GetLastModifiedArrayIndex(SignalEventArgs args) { return args.ArrayIndex; }

        /// <summary>One char: the low byte of the value.</summary>
        public static string Chr(int value) { return ((char)(value & 0xFF)).ToString(); }

        public static int Length(CrestronString s) { return s.ToString().Length; }

        public static int OnesComplement(int value) { return ~value & 0xFFFF; }
        public static int Low(int value) { return value & 0xFF; }
        public static int High(int value) { return (value >> 8) & 0xFF; }

        /// <summary>Removes and returns the first n bytes; with fewer there, takes nothing and returns "".</summary>
        public static string Gather(int n, CrestronString buffer) { return buffer.Take(n); }

        public static void ClearBuffer(CrestronString buffer) { buffer.UpdateValue(""); }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int index, bool first, bool second) { }
    }

    /// <summary>
    /// Base of a module's NVRAM: its attributed ushort and ushort[] fields are kept across restarts,
    /// one line "NAME=v,v,..." each, in the file the module's NVRAM setter names.
    /// </summary>
    public class SplusStructureBase
    {
        List<FieldInfo> fields = new List<FieldInfo>();

        public SplusStructureBase(SplusObject caller) { }

        public void PopulateCustomAttributeList(bool flag)
        {
            fields = GetType().GetFields().Where(f => f.IsDefined(typeof(SplusStructAttribute), false)).ToList();
        }

        internal IEnumerable<string> Save()
        {
            foreach (FieldInfo field in fields)
            {
                object value = field.GetValue(this);
                ushort[] values = value as ushort[] ?? new[] { (ushort)value };
                yield return field.Name + "=" + string.Join(",", values);
            }
        }

        internal void Load(IEnumerable<string> lines)
        {
            foreach (string line in lines)
            {
                string[] parts = line.Split('=');
                FieldInfo field = fields.FirstOrDefault(f => f.Name == parts[0]);
                if (field == null || parts.Length != 2) continue;
                ushort[] saved = parts[1].Split(',').Select(ushort.Parse).ToArray();
                if (field.FieldType == typeof(ushort)) field.SetValue(this, saved[0]);
                else Array.Copy(saved, (ushort[])field.GetValue(this), Math.Min(saved.Length, ((ushort[])field.GetValue(this)).Length));
            }
        }
    }
}
