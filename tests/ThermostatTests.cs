/*
 * Checks the thermostat module for zones 16, 32 and so on. Enable and centralize gate every
 * command, and a centralized zone sends its setpoint and valve frames on TX$. Poll scans each
 * enabled zone, and RX$ replies set the valve, temperature, offset and setpoint outputs. Setpoints
 * are stored in NVRAM, reset at start when outside 160 to 320, and resent about once a minute.
 * Each frame carries the zone number as a byte, such as 10 for zone 16.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UserModule_BRIBELIA_GARNETO_THERMO_FULL_ADDRESS_V2_01;
using Xunit;

// 007, zone z in 16, 32, ... 240: POLL d-in 0, ENABLE z, CENTRALIZE 240+z, EV_ON 480+z, EV_OFF 720+z,
// MODE_HEAT 960+z, MODE_COOL 1200+z, RX$ s-in 0, SETPOINT a-in z; BUSY d-out 0, ENABLE_FB z,
// CENTRALIZE_FB 240+z, EV_HEAT_FB 480+z, EV_COOL_FB 720+z, SIGN 960+z, LOCALOFF 1200+z, TX$ s-out 0,
// SETPOINT_FB a-out z, TEMP 240+z, OFFSET 480+z.
public class ThermostatTests
{
    internal static Rig Run(string nvram = null, params uint[] centralizedBeforeStart)
    {
        return new Rig(typeof(UserModuleClass_BRIBELIA_GARNETO_THERMO_FULL_ADDRESS_V2_01), nvram, rig =>
        {
            foreach (uint zone in centralizedBeforeStart)
            {
                // These drives run inside the start hook, so the zones are enabled and centralized
                // before initialization completes; their tasks are not awaited.
                rig.Module.DriveDigital(zone, true);
                rig.Module.DriveDigital(240 + zone, true);
            }
        });
    }

    /// <summary>The output changes but BUSY's.</summary>
    static string[] Changes(Rig rig) { return rig.Outputs.Where(o => !o.StartsWith("d 0 ")).ToArray(); }

    /// <summary>
    /// Zone 16 enabled and centralized before start; returns once FunctionMain's start-up valve-off
    /// frames are out and, a generous second later, its first pass over the stored setpoints is done.
    /// </summary>
    internal static Rig RunStarted16(string nvram = null)
    {
        Rig rig = Run(nvram, 16);
        rig.WaitForOutput("s 0 = 09 09 10 00 D0 D0 00 00");
        Thread.Sleep(1000);
        return rig;
    }

    /// <summary>Enables and centralizes zone 16 and waits for its setpoint frame and the valve-off pause.</summary>
    static Rig RunCentralized16()
    {
        Rig rig = Run();
        rig.D(16, 1);
        rig.D(256, 1);
        return rig;
    }

    [Fact]
    public void EnableIsMirrored()
    {
        Rig rig = Run();
        rig.D(16, 1);
        Assert.Equal(new[] { "d 16 = 1" }, Changes(rig));
    }

    [Fact]
    public void CentralizeSendsTheSetpointThenTheValveOffFrameOfTheMode()
    {
        Rig rig = Run();
        rig.D(16, 1);
        rig.D(976, 1);
        rig.D(256, 1);
        Assert.Equal("1", rig.Last('d', 256));
        rig.A(16, 215);
        rig.D(256, 0);
        rig.D(256, 1);
        // Before a setpoint is entered, the centralize frame ends in 00 00; setpoint 215 shows as
        // 00 D7. Each centralize press is followed by the heat-mode valve-off frame.
        Assert.Equal(new[] { "02 09 10 00 C0 63 00 00", "09 09 10 00 D0 D1 00 00", "09 09 10 00 D0 D1 00 00",
            "02 09 10 00 C0 63 00 D7", "09 09 10 00 D0 D1 00 00" }, rig.Sent(0));
        Assert.Equal(new[] { "a 16 = 215" }, rig.Outputs.Where(o => o.StartsWith("a 16 ")));
    }

    [Fact]
    public void CentralizeKeepsItsZoneWhileAnotherZoneChanges()
    {
        Rig rig = Run();
        rig.D(16, 1);
        rig.D(976, 1);
        // Centralize is started without waiting, and zone 32 is enabled after the first frame;
        // zone 16 must still get its own valve-off frame.
        Task centralize = rig.Module.DriveDigital(256, true);
        rig.WaitFor(() => rig.Sent(0).Length == 1, "the setpoint frame");
        rig.D(32, 1);
        Assert.True(centralize.Wait(30000));
        Assert.Equal(new[] { "02 09 10 00 C0 63 00 00", "09 09 10 00 D0 D1 00 00" }, rig.Sent(0));
    }

    [Fact]
    public void SetpointInRangeIsKeptInNvram()
    {
        Rig first = RunCentralized16();
        // Only 215 is taken: 150 and 330 fall outside 160 to 320, so the setpoint output does not
        // change for them.
        first.A(16, 215);
        first.A(16, 150);
        first.A(16, 330);
        Assert.Equal(new[] { "a 16 = 215" }, first.Outputs.Where(o => o.StartsWith("a 16 ")));

        Rig restarted = RunStarted16(first.NvramFolder);
        // A poll after the restart shows the setpoint read back from the shared NVRAM folder.
        restarted.D(0, 1);
        Assert.Equal("215", restarted.Last('a', 16));
    }

    [Fact]
    public void StartResetsStoredSetpointsOfEnabledZonesOutside160To320()
    {
        // With a fresh folder, zone 16, enabled at start, comes out at 160. Zone 32, enabled only
        // afterwards, has no setpoint output even after the poll.
        Rig rig = RunStarted16();
        rig.D(32, 1);
        rig.D(272, 1);
        rig.D(0, 1);
        Assert.Equal("160", rig.Last('a', 16));
        Assert.Null(rig.Last('a', 32));
    }

    [Fact]
    public void ValveFramesFollowTheMode()
    {
        Rig rig = Run();
        rig.D(16, 1);
        rig.D(976, 1);
        rig.D(256, 1);
        rig.D(496, 1);
        rig.D(736, 1);
        rig.D(976, 0);
        rig.D(1216, 1);
        rig.D(496, 0);
        rig.D(496, 1);
        rig.D(736, 0);
        rig.D(736, 1);
        // Past the two centralize frames, valve on and off give D0 51 and D0 D1 while heating, and
        // D0 50 and D0 D0 after the switch to cooling.
        Assert.Equal(new[] { "09 09 10 00 D0 51 00 00", "09 09 10 00 D0 D1 00 00", "09 09 10 00 D0 D1 00 00",
            "09 09 10 00 D0 50 00 00", "09 09 10 00 D0 D0 00 00" }, rig.Sent(0).Skip(2));
    }

    [Fact]
    public void ZoneNotEnabledOrNotCentralizedTakesNoCommand()
    {
        Rig rig = Run();
        // Each command arrives while zone 16 is either not enabled or not centralized, so no frame
        // goes out and no setpoint shows.
        rig.D(976, 1);
        rig.D(496, 1);
        rig.D(16, 1);
        rig.D(496, 0);
        rig.D(496, 1);
        rig.A(16, 215);
        rig.D(976, 0);
        rig.D(976, 1);
        Assert.Empty(rig.Sent(0));
        Assert.Null(rig.Last('a', 16));
    }

    [Fact]
    public void ModePushTurnsOffTheOtherValveOfEveryEnabledZone()
    {
        Rig rig = RunCentralized16();
        rig.D(32, 1);
        rig.D(48, 1);
        // Zone 48 is put in cool mode first. Heat on zone 16 then sends D0 D0 for zones 16 and 32,
        // and cool on zone 16 sends D0 D1 for zones 32 and 48.
        rig.D(1248, 1);
        rig.D(976, 1);
        Assert.Equal(new[] { "09 09 10 00 D0 D0 00 00", "09 09 20 00 D0 D0 00 00" }, rig.Sent(0).Skip(1));
        rig.D(1216, 1);
        Assert.Equal(new[] { "09 09 20 00 D0 D1 00 00", "09 09 30 00 D0 D1 00 00" }, rig.Sent(0).Skip(3));
    }

    [Fact]
    public void PollAsksEveryEnabledZoneAndSendsCentralizedSetpoints()
    {
        Rig rig = RunCentralized16();
        rig.D(32, 1);
        rig.D(0, 1);
        // Each enabled zone gets two requests; only zone 16, being centralized, also gets its
        // setpoint frame after its requests.
        Assert.Equal(new[] { "18 07 10 00 C0 37", "18 07 10 00 C0 51", "02 09 10 00 C0 63 00 00",
            "18 07 20 00 C0 37", "18 07 20 00 C0 D3" }, rig.Sent(0).Skip(1));
    }

    [Fact]
    public void SingleZoneCommandIsDroppedDuringAPollScan()
    {
        Rig rig = Run();
        foreach (uint zone in new uint[] { 16, 32, 48, 64, 80 }) rig.D(zone, 1);
        Task scan = rig.Module.DriveDigital(0, true);
        rig.WaitFor(() => rig.Sent(0).Contains("18 07 20 00 C0 37"), "the scan of zone 32");
        // Centralizing zone 16 while the scan is at zone 32 is dropped, so the scan's ten frames,
        // two per zone, are all that is sent.
        rig.D(256, 1);
        Assert.True(scan.Wait(30000));
        Assert.Equal(10, rig.Sent(0).Length);
        Assert.DoesNotContain("02 09 10 00 C0 63 00 00", rig.Sent(0));
    }

    [Fact]
    public void ValveAndTemperatureReplies()
    {
        Rig rig = RunCentralized16();
        int before = rig.Outputs.Length;
        rig.S(0, "0A 10 01");
        rig.S(0, "0A 10 00");
        rig.S(0, "0A 10 81");
        // Only the temperature reply changes an analog output: the pair 01 04 reads as 260 on
        // TEMP.
        rig.S(0, "0B 10 23 01 04");
        Assert.Equal(new[] { "d 496 = 1", "d 736 = 1", "d 496 = 0", "a 256 = 260" }, rig.Outputs.Skip(before));
    }

    [Fact]
    public void OffsetRepliesCorrectTheSetpoint()
    {
        Rig rig = RunCentralized16();
        rig.A(16, 215);
        // FE gives SIGN 1 and OFFSET 2, so 215 becomes 213. 03 gives SIGN 0 and OFFSET 3, and 218
        // is 215 + 3, so each offset applies to the entered setpoint, not the last corrected one.
        rig.S(0, "0C 10 43 80 FE");
        Assert.Equal(new[] { "1", "2", "213" }, new[] { rig.Last('d', 976), rig.Last('a', 496), rig.Last('a', 16) });
        rig.S(0, "0C 10 43 00 03");
        Assert.Equal(new[] { "0", "3", "218" }, new[] { rig.Last('d', 976), rig.Last('a', 496), rig.Last('a', 16) });
        // 80 00 raises LOCALOFF and leaves sign, offset and setpoint as they were. A 15 reply sets
        // the setpoint directly to DC, which is 220.
        rig.S(0, "0C 10 43 80 00");
        Assert.Equal(new[] { "1", "1", "3", "218" }, new[] { rig.Last('d', 1216), rig.Last('d', 976), rig.Last('a', 496), rig.Last('a', 16) });
        rig.S(0, "15 10 D3 00 DC");
        Assert.Equal("220", rig.Last('a', 16));
    }

    [Fact]
    public void RepliesForADisabledOrNotCentralizedZoneAreIgnored()
    {
        Rig rig = Run();
        // These replies reach zone 16 before it is enabled, and the offset reply arrives while it
        // is not centralized, so only the enable mirror changes.
        rig.S(0, "0B 10 23 00 D2");
        rig.S(0, "0A 10 01");
        rig.S(0, "15 10 D3 00 DC");
        rig.D(16, 1);
        rig.S(0, "0C 10 43 80 FE");
        Assert.Equal(new[] { "d 16 = 1" }, Changes(rig));
    }
}

public class ThermostatResyncTests
{
    [Fact]
    public void EnabledCentralizedZonesGetTheirSetpointAgainAboutEveryMinute()
    {
        // With a fresh folder, the reset setpoint of 160 is what the resync sends, as 00 A0 in the
        // single frame after the NumSync print. The period prints as 59000 ms, so the wait allows
        // two minutes.
        Rig rig = ThermostatTests.RunStarted16();
        rig.D(0, 1);
        Assert.Equal("160", rig.Last('a', 16));
        int sent = rig.Sent(0).Length;
        rig.WaitFor(() => rig.Console.Contains("NumSync= 1"), "the resync print", 120000);
        Assert.Contains("TimeScan= 59000ms", rig.Console);
        Assert.Equal("02 09 10 00 C0 63 00 A0", rig.Sent(0).Skip(sent).Single());
    }
}
