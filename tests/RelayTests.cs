/*
 * Checks the relay module. RELEON, RELEOFF and RELETOGGLE inputs for relay i produce command
 * frames on TX$. State replies on RX$ set RELE_FB outputs, either for one relay or for group and
 * broadcast addresses. Feedback lists the relays whose last feedback value is 1.
 */
using System.Linq;
using UserModule_BRIBELIA_GARNETO_RELAY_FULL_ADDRESS_V2_01;
using Xunit;

// 004: POLL d-in 0, RELEON[i] d-in i, RELEOFF[i] d-in 255+i, RELETOGGLE[i] d-in 510+i,
// BUSY d-out 0, RELE_FB[i] d-out i, RX$ s-in 0, TX$ s-out 0.
public class RelayTests
{
    const string On5 = "08 07 05 00 4E 01", Off5 = "08 07 05 00 4E 03";

    static Rig Run() { return new Rig(typeof(UserModuleClass_BRIBELIA_GARNETO_RELAY_FULL_ADDRESS_V2_01)); }

    static string[] Feedback(Rig rig)
    {
        return Enumerable.Range(1, 255).Where(i => rig.Last('d', (uint)i) == "1").Select(i => i.ToString()).ToArray();
    }

    [Fact]
    public void OnAndOffFrames()
    {
        Rig rig = Run();
        rig.D(5, 1);
        rig.D(260, 1);
        Assert.Equal(new[] { On5, Off5 }, rig.Sent(0));
    }

    [Fact]
    public void ToggleSendsTheOppositeOfTheFeedback()
    {
        Rig rig = Run();
        // With no feedback yet, toggle sends the on frame; after the reply turns relay 5 on, a
        // second press sends the off frame. Input 750, the toggle for relay 240, is expected to
        // add no frame.
        rig.D(515, 1);
        rig.S(0, "0A 05 07");
        rig.D(515, 0);
        rig.D(515, 1);
        rig.D(750, 1);
        Assert.Equal(new[] { On5, Off5 }, rig.Sent(0));
    }

    [Fact]
    public void PollFrame()
    {
        Rig rig = Run();
        rig.D(0, 1);
        Assert.Equal(new[] { "04 06 FF 00 40" }, rig.Sent(0));
    }

    [Fact]
    public void StateReplySetsOneRelay()
    {
        Rig rig = Run();
        rig.S(0, "0A 05 07");
        Assert.Equal(new[] { "5" }, Feedback(rig));
        rig.S(0, "08 06 01");
        rig.S(0, "08 05 03");
        Assert.Equal(new[] { "6" }, Feedback(rig));
    }

    [Fact]
    public void GroupAndBroadcastAddresses()
    {
        Rig rig = Run();
        // F1 sets relays 17 to 32 and FF sets all 255. F0 with 03 then clears 1 to 16, leaving 239
        // on.
        rig.S(0, "08 F1 05");
        Assert.Equal(Enumerable.Range(17, 16).Select(i => i.ToString()), Feedback(rig));
        rig.S(0, "08 FF 01");
        Assert.Equal(255, Feedback(rig).Length);
        rig.S(0, "08 F0 03");
        Assert.Equal(Enumerable.Range(17, 239).Select(i => i.ToString()), Feedback(rig));
        rig.S(0, "08 F0 02");
        rig.S(0, "08 FF 03");
        Assert.Empty(Feedback(rig));
    }

    [Fact]
    public void FlipAppliesToSingleRelaysOnlyAndStateZeroDoesNothing()
    {
        Rig rig = Run();
        // State 02 turns relay 5 on and 06 turns it off. After that, 02 on group F0 and 04 on
        // relay 5 both leave every relay off.
        rig.S(0, "08 05 02");
        Assert.Equal(new[] { "5" }, Feedback(rig));
        rig.S(0, "08 05 06");
        Assert.Empty(Feedback(rig));
        rig.S(0, "08 F0 02");
        rig.S(0, "08 05 04");
        Assert.Empty(Feedback(rig));
    }
}
