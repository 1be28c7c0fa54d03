/*
 * Tests the bus gateway module. Commands written to FROM_MODULE$ inputs are queued and sent on TX$
 * in wire form. Frames arriving on RX$ are checked, buffered and routed to TO_MODULE$ outputs by
 * the MODULE parameters. A collision, CTS rising then falling, drives an RTS pulse loop and a
 * stored collision count. Each rig gets MODULE1 before start and its own NVRAM folder, unless an
 * earlier rig's folder is passed in to simulate a restart.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UserModule_GALRONO;
using Xunit;

// 005: CTS d-in 0, COLLISION_RST d-in 1, RX$ s-in 0 (buffer), FROM_MODULE$[k] s-in k,
// COLLISION_F a-out 0, RTS d-out 0, TX$ s-out 1, TO_MODULE$[k] s-out 1+k, MODULE1..6 parameters 10..15.
public class GatewayTests
{
    /// <summary>
    /// A complete frame that MODULE1 = 1 routes to TO_MODULE$[1] as 08 11 22.
    /// </summary>
    const string Frame = "DF F8 EE 00 FB DD 04 9D";

    static Rig Run(ushort module1 = 1, string nvram = null)
    {
        return new Rig(typeof(UserModuleClass_GALRONO), nvram, rig => rig.Module.SetParameter(10, module1));
    }

    static int Pulses(Rig rig) { return rig.Outputs.Count(o => o == "d 0 = 1"); }

    /// <summary>Releases CTS without waiting for the collision loop, then lets it end after one RTS pulse.</summary>
    static void ShortCollision(Rig rig)
    {
        rig.D(0, 1);
        Task release = rig.Module.DriveDigital(0, false);
        rig.WaitForOutput("d 0 = 1");
        rig.D(0, 1);
        Assert.True(release.Wait(30000));
    }

    [Fact]
    public void CommandIsSentInWireForm()
    {
        Rig rig = Run();
        rig.S(1, "01 02");
        rig.WaitFor(() => rig.Sent(1).Length == 1, "TX$");
        Assert.Equal("F7 FD 01 F4", rig.Sent(1)[0]);
    }

    [Fact]
    public void SeveralCommandsGoOutInOrderAndTheSameTextTwice()
    {
        Rig rig = Run();
        rig.S(1, "01 02");
        rig.S(2, "05");
        rig.S(1, "01 02");
        rig.WaitFor(() => rig.Sent(1).Length == 3, "three sends");
        Assert.Equal(new[] { "F7 FD 01 F4", "D7 00 D7", "F7 FD 01 F4" }, rig.Sent(1));
    }

    [Fact]
    public void QueueGoesOnPastSlot128()
    {
        Rig rig = Run();
        for (int n = 1; n <= 130; n++)
        {
            rig.S(1, "01 " + n.ToString("X2"));
            // Waiting at 120 until ten frames are out means the remaining commands are queued
            // after earlier ones have left, so the queue is used past 128 entries in total.
            if (n == 120) rig.WaitFor(() => rig.Sent(1).Length >= 10, "the first sends");
        }
        rig.WaitFor(() => rig.Sent(1).Length >= 130, "130 sends", 120000);
        // Each expected frame is F7, then the inverted second command byte, then the 16-bit sum of
        // F7 and that byte. For n = 2 the inverted byte is FD and F7 + FD = 01F4, giving F7 FD 01
        // F4.
        string[] frames = Enumerable.Range(1, 130).Select(n => ~n & 0xFF)
            .Select(b => string.Format("F7 {0:X2} {1:X2} {2:X2}", b, (0xF7 + b) >> 8, (0xF7 + b) & 0xFF)).ToArray();
        Assert.Equal(frames, rig.Sent(1));
    }

    [Fact]
    public void NothingIsSentWhileRxIsBusy()
    {
        Rig rig = Run();
        rig.S(0, "00");
        rig.S(1, "01 02");
        // Feeding RX$ every 20 ms for about a second keeps the bus busy, so the queued command
        // must wait until the feeding stops.
        for (int i = 0; i < 50; i++)
        {
            rig.S(0, "00");
            Thread.Sleep(20);
        }
        Assert.Empty(rig.Sent(1));
        rig.WaitFor(() => rig.Sent(1).Length == 1, "TX$ after the bus is quiet");
    }

    [Fact]
    public void CollisionResendsAndPulsesRtsUntilTenPulses()
    {
        Rig rig = Run();
        rig.S(2, "05");
        rig.S(1, "01 02");
        rig.WaitFor(() => rig.Sent(1).Length == 2, "TX$");
        // CTS rising then falling marks a collision: RTS pulses ten times, the count becomes 1,
        // and the last frame sent goes out again.
        rig.D(0, 1);
        rig.D(0, 0);
        Assert.Equal(10, Pulses(rig));
        Assert.Equal("1", rig.Last('a', 0));
        Assert.Equal(new[] { "D7 00 D7", "F7 FD 01 F4", "F7 FD 01 F4" }, rig.Sent(1));
    }

    [Fact]
    public void CollisionLoopEndsWhenCtsComesBack()
    {
        Rig rig = Run();
        ShortCollision(rig);
        Assert.Equal(1, Pulses(rig));
        Assert.Equal("1", rig.Last('a', 0));
    }

    [Fact]
    public void ResetClearsTheCount()
    {
        Rig rig = Run();
        ShortCollision(rig);
        rig.D(1, 1);
        Assert.Equal("0", rig.Last('a', 0));
    }

    [Fact]
    public void SavedCountShowsAtStart()
    {
        Rig first = Run();
        ShortCollision(first);
        // Reusing the first rig's NVRAM folder makes the new module read the saved collision count
        // at start.
        Rig restarted = Run(nvram: first.NvramFolder);
        restarted.WaitForOutput("a 0 = 1");
    }

    [Fact]
    public void FrameIsRoutedByItsModuleParameter()
    {
        Rig rig = Run();
        rig.S(0, Frame);
        Assert.Equal(new[] { "08 11 22" }, rig.Sent(2));
    }

    [Fact]
    public void ModuleParameterZeroRoutesNothing()
    {
        Rig rig = Run(module1: 0);
        rig.S(0, Frame);
        Assert.Empty(rig.Outputs);
        Assert.DoesNotContain("Error", rig.Console);
    }

    [Fact]
    public void WrongChecksumDiscardsTheWholeBuffer()
    {
        Rig rig = Run();
        // The bad frame differs from the good one only in its last byte. The good frame behind it
        // is lost as well, and a further byte does not bring it back.
        rig.S(0, "DF F8 EE 00 FB DD 04 9E " + Frame);
        rig.S(0, "00");
        Assert.Empty(rig.Sent(2));
    }

    [Fact]
    public void SevenBytesAreDiscarded()
    {
        Rig rig = Run();
        // Seven bytes fall short of a frame, and an eighth byte arriving separately does not
        // complete it.
        rig.S(0, "DF F8 EE 00 FB DD 04");
        rig.S(0, "9D");
        Assert.Empty(rig.Sent(2));
    }

    [Fact]
    public void SplitFrameIsRoutedOnceComplete()
    {
        Rig rig = Run();
        rig.S(0, "DF F8 EE 00");
        Assert.Empty(rig.Sent(2));
        rig.S(0, "FB DD 04 9D");
        Assert.Equal(new[] { "08 11 22" }, rig.Sent(2));
    }

    [Fact]
    public void LeftoversAreDroppedAfterOneSecondOfQuiet()
    {
        Rig rig = Run();
        rig.S(0, "DF F8 EE 00");
        // 2.5 s of silence exceeds the one-second limit, so the first half is gone by the time the
        // rest arrives.
        Thread.Sleep(2500);
        rig.S(0, "FB DD 04 9D");
        Assert.Empty(rig.Sent(2));
    }
}
