/*
 * Drives the energy meter module with ID set to 7. The tests check the exact frames sent on TX$
 * and the outputs set from RX$ replies, in the order they were recorded.
 */
using System.Linq;
using UserModule_ZALVITOR;
using Xunit;

// 003: POLL d-in 0, COUNTRST[k] d-in k, ID a-in 0, RX$ s-in 1, BUSY d-out 0, SIGN[k] d-out k,
// ERRORPROBE[k] d-out 2+k, TX$ s-out 0, W..KVAH a-out 1..5, TEMP[k] a-out 5+k, COUNTER[k] a-out 7+k.
public class EnergyMeterTests
{
    static Rig Run()
    {
        var rig = new Rig(typeof(UserModuleClass_ZALVITOR));
        rig.A(0, 7);
        return rig;
    }

    [Fact]
    public void PollAsksForEverything()
    {
        Rig rig = Run();
        rig.D(0, 1);
        Assert.Equal(new[] { "0F 0C 07 00 80 02 04 04 04 04 04" }, rig.Sent(0));
        Assert.Equal(new[] { "d 0 = 1", "s 0 = 0F 0C 07 00 80 02 04 04 04 04 04", "d 0 = 0" }, rig.Outputs);
    }

    [Fact]
    public void CounterResetThenRequestAfterRelease()
    {
        Rig rig = Run();
        // COUNTRST[3] sends its reset frame on press, but the counter request comes only after
        // release, so the test polls for that second frame.
        rig.D(3, 1);
        Assert.Equal(new[] { "0F 0C 07 00 80 02 FF FF 03 FF FF" }, rig.Sent(0));
        rig.D(3, 0);
        rig.WaitFor(() => rig.Sent(0).Length == 2, "the counter request");
        Assert.Equal("0F 0C 07 00 80 02 FF FF 04 FF FF", rig.Sent(0)[1]);
    }

    [Fact]
    public void FirstAndLastCounterUseTheirOwnSlot()
    {
        Rig rig = Run();
        rig.D(1, 1);
        rig.D(5, 1);
        Assert.Equal(new[] { "0F 0C 07 00 80 02 03 FF FF FF FF", "0F 0C 07 00 80 02 FF FF FF FF 03" }, rig.Sent(0));
    }

    [Fact]
    public void PowerAndEnergyReply()
    {
        Rig rig = Run();
        // Pairs read big-endian: 01 2C is 300 and 00 0A is 10, yet W and the next output show 3000
        // and 100, while 00 64, 00 C8 and 01 00 come out as 100, 200 and 256.
        rig.S(1, "12 00 65 01 2C 00 0A 00 64 00 C8 01 00");
        Assert.Equal(new[] { "a 1 = 3000", "a 2 = 100", "a 3 = 100", "a 4 = 200", "a 5 = 256" }, rig.Outputs);
    }

    [Fact]
    public void CountersReply()
    {
        Rig rig = Run();
        rig.S(1, "10 00 00 12 34 00 01 00 02 FF FF");
        Assert.Equal(new[] { "a 8 = 4660", "a 9 = 1", "a 10 = 2", "a 11 = 65535" }, rig.Outputs);
    }

    [Fact]
    public void ProbesReplyAndUnknownType()
    {
        Rig rig = Run();
        // A reply of type 0D changes nothing. With type 0C, 80 05 gives 32773 with SIGN[1] high
        // and 08 00 gives 2048, and a last byte of 00 raises ERRORPROBE[2] while 01 clears it.
        rig.S(1, "0D 00 00 80 05 08 00");
        Assert.Empty(rig.Outputs);
        rig.S(1, "0C 00 00 80 05 08 00");
        Assert.Equal(new[] { "d 1 = 1", "a 6 = 32773", "a 7 = 2048", "d 4 = 1" }, rig.Outputs);
        rig.S(1, "0C 00 00 00 05 08 01");
        Assert.Equal(new[] { "d 1 = 0", "a 6 = 5", "a 7 = 2049", "d 4 = 0" }, rig.Outputs.Skip(4));
    }
}
