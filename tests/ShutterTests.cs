/*
 * Checks the shutter module. Up, down and stop inputs for shutter i make frames on TX$, poll makes
 * none, and status replies on RX$ set the feedback outputs.
 */
using UserModule_BRIBELIA_GARNETO_SHUTTER_FULL_ADDRESS_V2_01;
using Xunit;

// 006: POLL d-in 0, SHUTTERUP[i] d-in i, SHUTTERDN[i] 239+i, SHUTTERSTOP[i] 478+i; BUSY d-out 0,
// UP_FB[i] i, DN_FB[i] 239+i, STOP_FB[i] 478+i, LIMITUP_FB[i] 717+i, LIMITDN_FB[i] 956+i.
public class ShutterTests
{
    const string Up3 = "09 07 03 00 70 42", Down3 = "09 07 03 00 70 C2";

    static Rig Run() { return new Rig(typeof(UserModuleClass_BRIBELIA_GARNETO_SHUTTER_FULL_ADDRESS_V2_01)); }

    [Fact]
    public void UpAndDownFrames()
    {
        Rig rig = Run();
        rig.D(3, 1);
        rig.D(242, 1);
        Assert.Equal(new[] { Up3, Down3 }, rig.Sent(0));
    }

    [Fact]
    public void StopResendsTheRunningDirection()
    {
        Rig rig = Run();
        // Stop for shutter 3 sends nothing until a status reply shows a direction, and then
        // resends that direction.
        rig.D(481, 1);
        Assert.Empty(rig.Sent(0));
        rig.S(0, "0F 03 80 00 00 00");
        rig.D(481, 0);
        rig.D(481, 1);
        rig.S(0, "0F 03 00 00 80 00");
        rig.D(481, 0);
        rig.D(481, 1);
        Assert.Equal(new[] { Up3, Down3 }, rig.Sent(0));
    }

    [Fact]
    public void PollSendsNothing()
    {
        Rig rig = Run();
        rig.D(0, 1);
        Assert.Equal(new[] { "d 0 = 1", "d 0 = 0" }, rig.Outputs);
    }

    [Fact]
    public void StatusReplySetsTheFeedbacks()
    {
        Rig rig = Run();
        rig.S(0, "0F 03 80 00 00 00");
        Assert.Equal(new[] { "d 3 = 1" }, rig.Outputs);
        rig.S(0, "0F 03 00 01 00 01");
        // The second reply clears UP_FB[3] and raises LIMITUP_FB[3], LIMITDN_FB[3] and STOP_FB[3],
        // while a reply starting 0E changes nothing.
        Assert.Equal(new[] { "d 3 = 1", "d 3 = 0", "d 720 = 1", "d 959 = 1", "d 481 = 1" }, rig.Outputs);
        rig.S(0, "0E 03 80 00 00 00");
        Assert.Equal(5, rig.Outputs.Length);
    }
}
