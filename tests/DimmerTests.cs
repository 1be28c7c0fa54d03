/*
 * Drives the VELROMEX dimmer module through Rig and checks the frames it sends on TX$ 0, written
 * as space-separated hex bytes. Replies are fed in on RX$ 0. Level requests come from a delayed
 * clock, so several tests poll with WaitFor instead of asserting at once.
 */
using System.Linq;
using System.Threading;
using UserModule_VELROMEX;
using Xunit;

// 002: POLL d-in 0, DIM_ON[i] d-in i, DIM_OFF[i] d-in 255+i, BUSY d-out 0, RX$ s-in 0,
// LEVELIN[i] a-in i, TX$ s-out 0, LEVELOUT[i] a-out i.
public class DimmerTests
{
    /// <summary>
    /// The level-request frame for channel 5; channel 6 differs only in its third byte.
    /// </summary>
    const string Request5 = "04 07 05 00 70 01";

    static Rig Run() { return new Rig(typeof(UserModuleClass_VELROMEX)); }

    [Fact]
    public void LevelIsSentThenRequestedAfterTheLastChange()
    {
        Rig rig = Run();
        rig.A(5, 32768);
        rig.WaitFor(() => rig.Sent(0).Contains(Request5), "the level request");
        // The level 32768 is 0x8000, and it shows up as the last two bytes, 80 00. The request for
        // channel 5 follows the level frame.
        Assert.Equal(new[] { "09 09 05 00 70 51 80 00", Request5 }, rig.Sent(0));
    }

    [Fact]
    public void RequestWaitsWhileTheLevelKeepsChanging()
    {
        Rig rig = Run();
        for (ushort level = 1; level <= 15; level++)
        {
            // Fifteen changes 100 ms apart keep restarting the delay, so the request must be
            // absent until the changes stop.
            rig.A(5, (ushort)(level * 256));
            Thread.Sleep(100);
        }
        Assert.DoesNotContain(Request5, rig.Sent(0));
        rig.WaitFor(() => rig.Sent(0).Contains(Request5), "the level request");
    }

    [Fact]
    public void EveryChangedChannelAndItsLastLevelAreSent()
    {
        Rig rig = Run();
        rig.A(5, 32768);
        rig.A(6, 16384);
        rig.WaitFor(() => rig.Sent(0).Contains("04 07 06 00 70 01"), "the request of channel 6");
        // Both level frames go out before either request. Level 16384 is 0x4000, which gives 40
        // 00.
        Assert.Equal(new[] { "09 09 05 00 70 51 80 00", "09 09 06 00 70 51 40 00", Request5, "04 07 06 00 70 01" }, rig.Sent(0));
        rig.A(5, 256);
        rig.WaitFor(() => rig.Sent(0).Contains("09 09 05 00 70 51 01 00"), "the level");
        rig.A(5, 512);
        rig.WaitFor(() => rig.Sent(0).Contains("09 09 05 00 70 51 02 00"), "the level changed while the clock ran");
    }

    [Fact]
    public void OnOffAndPollFrames()
    {
        Rig rig = Run();
        rig.D(5, 1);
        // DIM_OFF[5] is digital input 255 + 5 = 260. The on frame ends in 41, the off frame in C1,
        // and POLL sends an empty string.
        rig.D(260, 1);
        rig.D(0, 1);
        Assert.Equal(new[] { "09 07 05 00 70 41", "09 07 05 00 70 C1", "" }, rig.Sent(0));
    }

    [Fact]
    public void RepliesSetTheLevelOutput()
    {
        Rig rig = Run();
        // Per these assertions, type 0B with 80 sets 32768, while type 08 with 80 gives 0 and with
        // 00 gives 32768.
        rig.S(0, "0B 05 80");
        Assert.Equal("32768", rig.Last('a', 5));
        rig.S(0, "08 05 80");
        Assert.Equal("0", rig.Last('a', 5));
        rig.S(0, "08 05 00");
        Assert.Equal("32768", rig.Last('a', 5));
        rig.A(6, 1000);
        // Type 0A copies the level last driven on LEVELIN 6, here 1000, to LEVELOUT 6.
        rig.S(0, "0A 06");
        Assert.Equal("1000", rig.Last('a', 6));
    }

    [Fact]
    public void UnansweredAddressAndType9AskForTheLevel()
    {
        Rig rig = Run();
        rig.S(0, "08 06 00");
        // A type 08 reply for channel 6 makes the module ask for that channel's level at once.
        Assert.Equal(new[] { "04 07 06 00 70 01" }, rig.Sent(0));
        rig.S(0, "09 05");
        // Type 09 sends nothing right away; its request for channel 5 comes only after a delay.
        Assert.Single(rig.Sent(0));
        rig.WaitFor(() => rig.Sent(0).Contains(Request5), "the delayed request");
    }

    [Fact]
    public void AddressZeroOrAbove239IsIgnored()
    {
        Rig rig = Run();
        // Address 0 and address 0xF0 (240) are rejected for every reply type, leaving no output
        // and no error print.
        foreach (string reply in new[] { "0B 00 80", "0B F0 80", "08 F0 00", "0A F0" }) rig.S(0, reply);
        Assert.Empty(rig.Outputs);
        Assert.DoesNotContain("Error", rig.Console);
    }
}
