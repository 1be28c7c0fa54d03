/*
 * Exercises the fan-coil controller. The three speed thresholds, the valve limits, the refresh
 * period and the frost threshold are set as parameters before start. The tests then drive enable,
 * mode, setpoint and temperature, and read FAN1..3 with COIL_EV back as a four-character pattern.
 * Most tests rely on the change handlers' own control step, while the tests with a short refresh
 * wait for the periodic step.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UserModule_CLIMATE_ENGINE_FANCOIL_V2_01;
using Xunit;

// 008: d-in ENABLE 0, HEAT 1, COOL 2, ZONEOFF 3, SELFAN1..3 4..6, SELFANAUTO 7, COIL_EV_F 11,
// ANTIFREEZE 12; a-in SP_ANTIFREEZE 0, TEMP 1, SETPOINT 2; d-out HEAT_F 0, COOL_F 1, ZONE_OFF_F 2,
// FAN1..3 3..5, FANAUTO 6, COIL_EV 7, ANTIFREEZE_F 8; parameters SET_FAN1..3 10..12 (5, 10, 20),
// COIL_EV_CLOSE 13 (5), COIL_EV_OPEN 14 (5), TIME_REFRESH 15, THRESHOLD 16 (20).
public class FanCoilTests
{
    /// <summary>
    /// With the default refresh of 30 s the periodic step stays out of a test's way, and each
    /// change handler's control step gives the result.
    /// </summary>
    static Rig Run(ushort timeRefresh = 3000)
    {
        return new Rig(typeof(UserModuleClass_CLIMATE_ENGINE_FANCOIL_V2_01), null, rig =>
        {
            ushort[] values = { 5, 10, 20, 5, 5, timeRefresh, 20 };
            // Parameters 10 to 16 take, in order, speed thresholds 5, 10 and 20, valve close and
            // open limits of 5, the refresh time and 20 for THRESHOLD.
            for (uint i = 0; i < values.Length; i++) rig.Module.SetParameter(10 + i, values[i]);
        });
    }

    /// <summary>Enabled, heating or cooling (HEAT 1, COOL 2) at setpoint 210.</summary>
    static Rig RunEnabled(uint mode, ushort timeRefresh = 3000)
    {
        Rig rig = Run(timeRefresh);
        rig.D(0, 1);
        rig.A(2, 210);
        rig.D(mode, 1);
        return rig;
    }

    static bool On(Rig rig, uint output) { return rig.Last('d', output) == "1"; }

    /// <summary>FAN1, FAN2, FAN3 and COIL_EV as 0/1, e.g. "010 1".</summary>
    static string Fans(Rig rig)
    {
        return string.Concat(new uint[] { 3, 4, 5 }.Select(n => On(rig, n) ? "1" : "0")) + " " + (On(rig, 7) ? "1" : "0");
    }

    [Fact]
    public void AutomaticAtStartAndTheControlStepRunsEveryRefresh()
    {
        // A refresh of 100 is a thirtieth of the 30 s default of 3000, which is one second, so the
        // periodic step comes soon enough to wait for.
        Rig rig = Run(100);
        rig.WaitForOutput("d 6 = 1");
        rig.D(0, 1);
        rig.A(2, 210);
        rig.A(1, 195);
        rig.D(1, 1);
        // Heat is pressed after the temperature is set, and just after it the fans are still off;
        // the expected FAN2 with the valve comes from the periodic step.
        Assert.Equal("000 0", Fans(rig));
        rig.WaitFor(() => Fans(rig) == "010 1", "the periodic control step");
    }

    [Fact]
    public void HeatAndCoolFeedbackAndTheirRelease()
    {
        Rig rig = RunEnabled(1);
        Assert.True(On(rig, 0));
        rig.A(1, 195);
        Assert.Equal("010 1", Fans(rig));
        rig.D(1, 0);
        Assert.False(On(rig, 0));
        Assert.Equal("000 0", Fans(rig));
        rig.D(2, 1);
        Assert.True(On(rig, 1));
        rig.A(1, 225);
        Assert.Equal("010 1", Fans(rig));
        rig.D(2, 0);
        Assert.False(On(rig, 1));
        Assert.Equal("000 0", Fans(rig));
    }

    [Fact]
    public void HeatingSpeedFollowsTheTemperature()
    {
        Rig rig = RunEnabled(1);
        // Below setpoint 210 the speed tracks the gap against thresholds 5, 10 and 20: 195 is 15
        // below and gives FAN2, 185 is 25 below and gives FAN3, and 203 is 7 below and gives FAN1.
        rig.A(1, 195);
        Assert.Equal("010 1", Fans(rig));
        rig.A(1, 185);
        Assert.Equal("001 1", Fans(rig));
        rig.A(1, 203);
        Assert.Equal("100 1", Fans(rig));
        rig.A(1, 2157);
        Assert.Equal("000 0", Fans(rig));
    }

    [Fact]
    public void CoolingSpeedMirrorsWithAScaledSetpoint()
    {
        Rig rig = RunEnabled(2);
        // The expected speeds match reading 2100 and 2250 as tenths, 210 and 225. On that reading
        // 225 is 15 above for FAN2, 235 is 25 above for FAN3, 217 is 7 above for FAN1, and 205 is
        // below, with everything off.
        rig.A(2, 2100);
        rig.A(1, 2250);
        Assert.Equal("010 1", Fans(rig));
        rig.A(1, 235);
        Assert.Equal("001 1", Fans(rig));
        rig.A(1, 217);
        Assert.Equal("100 1", Fans(rig));
        rig.A(1, 205);
        Assert.Equal("000 0", Fans(rig));
    }

    [Fact]
    public void ValveHoldsItsStateBetweenTheOpenAndCloseLimits()
    {
        Rig rig = RunEnabled(1);
        // At the setpoint itself FAN2 and the valve keep the state they had at 195. At 215, 5
        // above, everything stops; back at 210 it stays off, and only at 205, 5 below, does the
        // valve open again.
        rig.A(1, 195);
        rig.A(1, 210);
        Assert.Equal("010 1", Fans(rig));
        rig.A(1, 215);
        rig.A(1, 210);
        Assert.Equal("000 0", Fans(rig));
        rig.A(1, 205);
        Assert.True(On(rig, 7));
    }

    [Fact]
    public void ManualSpeedWithTheValveOpenThenBackToAutomatic()
    {
        Rig rig = RunEnabled(1);
        rig.A(1, 195);
        // With COIL_EV_F high, SELFAN3 takes effect: FANAUTO drops and FAN3 runs. SELFANAUTO then
        // restores automatic speed, which is FAN2 for a gap of 15.
        rig.D(11, 1);
        rig.D(6, 1);
        Assert.False(On(rig, 6));
        Assert.Equal("001 1", Fans(rig));
        rig.D(7, 1);
        Assert.True(On(rig, 6));
        Assert.Equal("010 1", Fans(rig));
    }

    [Fact]
    public void ManualSpeedIsRefusedWithoutCoilFeedback()
    {
        Rig rig = RunEnabled(1);
        rig.A(1, 195);
        rig.D(6, 1);
        Assert.True(On(rig, 6));
        Assert.Equal("010 1", Fans(rig));
    }

    [Fact]
    public void ZoneOffStopsTheFanCoilUntilReleased()
    {
        Rig rig = RunEnabled(1);
        rig.A(1, 195);
        rig.D(3, 1);
        Assert.True(On(rig, 2));
        rig.A(1, 194);
        Assert.Equal("000 0", Fans(rig));
        rig.D(3, 0);
        Assert.False(On(rig, 2));
        rig.A(1, 193);
        Assert.Equal("010 1", Fans(rig));
    }

    [Fact]
    public void ZoneOffDuringASpeedChangeLeavesEveryFanOff()
    {
        Rig rig = RunEnabled(1);
        // The temperature change is started without waiting, and zone off is pressed once the
        // valve output opens mid-change; finishing the change must not turn any fan back on.
        Task speed = rig.Module.DriveAnalog(1, 195);
        rig.WaitForOutput("d 7 = 1");
        rig.D(3, 1);
        Assert.True(speed.Wait(30000));
        Assert.Equal("000 0", Fans(rig));
    }

    [Fact]
    public void DisableStopsTheFanCoilAndShowsTheZoneOff()
    {
        Rig rig = RunEnabled(1);
        rig.A(1, 195);
        rig.D(0, 0);
        Assert.True(On(rig, 2));
        Assert.Equal("000 0", Fans(rig));
        rig.D(0, 1);
        Assert.False(On(rig, 2));
    }

    [Fact]
    public void FrostProtectionWorksWithEnableLowAndHasHysteresis()
    {
        // Refresh 10 runs the periodic step every tenth of a second. Frost protection is checked
        // with ENABLE still low, SP_ANTIFREEZE at 50 and the temperature at 45.
        Rig rig = Run(10);
        rig.A(0, 50);
        rig.D(12, 1);
        rig.D(1, 1);
        rig.A(1, 45);
        rig.WaitFor(() => On(rig, 8) && Fans(rig) == "100 0" && rig.Console.Contains("ON Antifreeze= 50"), "frost protection");
        // At 60 protection stays on for a full second, so its release point lies above 60 and at
        // most at 75, where FAN1 and ANTIFREEZE_F drop.
        rig.A(1, 60);
        Thread.Sleep(1000);
        Assert.True(On(rig, 8));
        Assert.Equal("100 0", Fans(rig));
        rig.A(1, 75);
        rig.WaitFor(() => !On(rig, 8) && Fans(rig) == "000 0" && rig.Console.Contains("OFF Antifreeze= 50"), "frost protection's end");
    }
}
