/*
 * Drives the ANALOG_MEMORY_V2_01 module through Rig, whose setup callback connects the listed
 * analog inputs. A second Rig is then started on the first one's NVRAM folder to check which
 * levels the module restores at start-up. Each restart waits for the module's "NumInputs=" print
 * before it asserts on outputs.
 */
using System.Linq;
using UserModule_ANALOG_MEMORY_V2_01;
using Xunit;

// 001: AINPUT[i] = a-in i-1, AOUTPUT[i] = a-out i-1, INITIALIZE d-in 0, BUSY d-out 0.
public class AnalogMemoryTests
{
    static Rig Run(string nvram = null, params uint[] connected)
    {
        return new Rig(typeof(UserModuleClass_ANALOG_MEMORY_V2_01), nvram, rig =>
        {
            foreach (uint input in connected) rig.Module.Connect('a', input);
        });
    }

    [Fact]
    public void LevelIsPassedOnAndRememberedAndZeroClearsIt()
    {
        Rig first = Run(null, 0, 1, 2);
        first.A(1, 500);
        Assert.Equal("500", first.Last('a', 1));
        first.A(2, 700);
        first.A(2, 0);
        Assert.Equal("0", first.Last('a', 2));

        // Only a 1 = 500 comes back: input 2 was last set to 0, and a zero level is not restored.
        Rig restarted = Run(first.NvramFolder, 0, 1, 2);
        restarted.WaitFor(() => restarted.Console.Contains("NumInputs= 3"), "the start print");
        Assert.Equal(new[] { "a 1 = 500" }, restarted.Outputs);
    }

    [Fact]
    public void SavedLevelsReappearAtStartOnlyWhenInputsAreConnected()
    {
        Rig first = Run(null, 0, 1, 2);
        first.A(0, 100);
        first.A(2, 300);

        Rig restarted = Run(first.NvramFolder, 0, 1, 2);
        restarted.WaitFor(() => restarted.Console.Contains("ID: (Test) NumInputs= 3"), "the start print");
        Assert.Equal(new[] { "a 0 = 100", "a 2 = 300" }, restarted.Outputs);

        // With no analog inputs connected, the same saved file restores nothing.
        Rig unconnected = Run(first.NvramFolder);
        unconnected.WaitFor(() => unconnected.Console.Contains("NumInputs= 0"), "the start print");
        Assert.Empty(unconnected.Outputs);
    }

    [Fact]
    public void InitializeClearsEveryLevelWhileBusy()
    {
        Rig first = Run(null, 0, 1, 2);
        first.WaitFor(() => first.Console.Contains("NumInputs= 3"), "the start print");
        first.A(0, 100);
        first.A(2, 300);
        first.D(0, 1);
        // Skip(2) passes over the two level outputs from the drives above. INITIALIZE then raises
        // BUSY, zeroes each stored level and drops BUSY.
        Assert.Equal(new[] { "d 0 = 1", "a 0 = 0", "a 2 = 0", "d 0 = 0" }, first.Outputs.Skip(2));

        Rig restarted = Run(first.NvramFolder, 0, 1, 2);
        restarted.WaitFor(() => restarted.Console.Contains("NumInputs= 3"), "the start print");
        // Nothing reappears after the restart, so the cleared levels were also written to NVRAM.
        Assert.Empty(restarted.Outputs);
    }
}
