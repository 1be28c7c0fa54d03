/*
 * Runs one fan-coil unit. A refresh loop started in FunctionMain calls FANCOIL_ON_OFF when ENABLE
 * is high, then always calls FANCOIL_ANTIFREEZE, then waits TIME_REFRESH. Change handlers rescale
 * TEMP and SETPOINT into TEMP_ and SETPOINT_. Both routines compare those values with parameter
 * offsets to open or close the coil valve and to pick a fan speed. Push and release handlers on
 * HEAT, COOL, ZONEOFF, ENABLE and the fan selectors set the mode state (FANAUTO, FANMAN) and the
 * feedback outputs. All fan output changes go through AUXCOMMAND, whose lock makes concurrent
 * callers take turns, and LogosSplusInitialize must run first because it creates the signal
 * objects that every other method reads.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace UserModule_CLIMATE_ENGINE_FANCOIL_V2_01
{
    /// <summary>
    /// The refresh loop and the signal handlers both read and write the fields below and the
    /// outputs. Only AUXCOMMAND takes AUXLOCK, so reads of TEMP_, SETPOINT_, FANMAN and FLAG
    /// elsewhere are not done under any lock.
    /// </summary>
    public class UserModuleClass_CLIMATE_ENGINE_FANCOIL_V2_01 : SplusObject
    {
        /// <summary>
        /// Static, so a single instance is shared by every object of this class rather than one per
        /// module.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Each value is the index of a signal within its own kind of list. Digital inputs, analog
        /// inputs, digital outputs and parameters are numbered separately, so 0 appears in several
        /// groups. LogosSplusInitialize passes each index to the signal's constructor and also uses
        /// it as that signal's key in the base-class list.
        /// </summary>
        const uint ENABLE__DigitalInput__ = 0;
        const uint HEAT__DigitalInput__ = 1;
        const uint COOL__DigitalInput__ = 2;
        const uint ZONEOFF__DigitalInput__ = 3;
        const uint SELFAN1__DigitalInput__ = 4;
        const uint SELFAN2__DigitalInput__ = 5;
        const uint SELFAN3__DigitalInput__ = 6;
        const uint SELFANAUTO__DigitalInput__ = 7;
        const uint FAN1_F__DigitalInput__ = 8;
        const uint FAN2_F__DigitalInput__ = 9;
        const uint FAN3_F__DigitalInput__ = 10;
        const uint COIL_EV_F__DigitalInput__ = 11;
        const uint ANTIFREEZE__DigitalInput__ = 12;
        const uint SP_ANTIFREEZE__AnalogSerialInput__ = 0;
        const uint TEMP__AnalogSerialInput__ = 1;
        const uint SETPOINT__AnalogSerialInput__ = 2;
        const uint HEAT_F__DigitalOutput__ = 0;
        const uint COOL_F__DigitalOutput__ = 1;
        const uint ZONE_OFF_F__DigitalOutput__ = 2;
        const uint FAN1__DigitalOutput__ = 3;
        const uint FAN2__DigitalOutput__ = 4;
        const uint FAN3__DigitalOutput__ = 5;
        const uint FANAUTO__DigitalOutput__ = 6;
        const uint COIL_EV__DigitalOutput__ = 7;
        const uint ANTIFREEZE_F__DigitalOutput__ = 8;
        /// <summary>
        /// Parameter indices start at 10 rather than 0 and are used in the same two places as the
        /// signal indices above.
        /// </summary>
        const uint SET_FAN1__Parameter__ = 10;
        const uint SET_FAN2__Parameter__ = 11;
        const uint SET_FAN3__Parameter__ = 12;
        const uint COIL_EV_CLOSE__Parameter__ = 13;
        const uint COIL_EV_OPEN__Parameter__ = 14;
        const uint TIME_REFRESH__Parameter__ = 15;
        const uint THRESHOLD__Parameter__ = 16;
        
        DigitalInput ENABLE;
        DigitalInput HEAT;
        DigitalInput COOL;
        DigitalInput ZONEOFF;
        DigitalInput SELFAN1;
        DigitalInput SELFAN2;
        DigitalInput SELFAN3;
        DigitalInput SELFANAUTO;
        DigitalInput FAN1_F;
        DigitalInput FAN2_F;
        DigitalInput FAN3_F;
        DigitalInput COIL_EV_F;
        DigitalInput ANTIFREEZE;
        /// <summary>
        /// SP_ANTIFREEZE is compared with TEMP_ exactly as received. TEMP and SETPOINT, by
        /// contrast, first pass through the scaling in their change handlers.
        /// </summary>
        AnalogInput SP_ANTIFREEZE;
        AnalogInput TEMP;
        AnalogInput SETPOINT;
        DigitalOutput HEAT_F;
        DigitalOutput COOL_F;
        DigitalOutput ZONE_OFF_F;
        DigitalOutput FAN1;
        DigitalOutput FAN2;
        DigitalOutput FAN3;
        DigitalOutput FANAUTO;
        DigitalOutput COIL_EV;
        DigitalOutput ANTIFREEZE_F;
        /// <summary>
        /// SET_FAN1 to SET_FAN3 are offsets from SETCOIL for the automatic speed thresholds.
        /// COIL_EV_CLOSE offsets the test that sets COIL_EV and COIL_EV_OPEN the test that clears
        /// it. THRESHOLD is the antifreeze release margin, and TIME_REFRESH is the Delay between
        /// loop passes.
        /// </summary>
        UShortParameter SET_FAN1;
        UShortParameter SET_FAN2;
        UShortParameter SET_FAN3;
        UShortParameter COIL_EV_CLOSE;
        UShortParameter COIL_EV_OPEN;
        UShortParameter TIME_REFRESH;
        UShortParameter THRESHOLD;
        /// <summary>
        /// Copy of SETPOINT_ taken at the start of each FANCOIL_ON_OFF call. Every test in that
        /// call therefore uses the same setpoint, even if the SETPOINT handler updates SETPOINT_
        /// partway through.
        /// </summary>
        ushort SETCOIL = 0;
        /// <summary>
        /// Speed thresholds recomputed from SETCOIL in each automatic branch. In heat they lie
        /// below SETCOIL, and in cool above it.
        /// </summary>
        ushort SETFAN1 = 0;
        ushort SETFAN2 = 0;
        ushort SETFAN3 = 0;
        ushort REFRESH = 0;
        /// <summary>
        /// Scaled readings written only by the change handlers and RESETTABLE. Both stay 0 until
        /// the first analog change arrives.
        /// </summary>
        ushort TEMP_ = 0;
        ushort SETPOINT_ = 0;
        ushort SELECTOR_ = 0;
        /// <summary>
        /// Manual speed choice. It is 0 for none, or 1 to 3 as set by the SELFAN1 to SELFAN3 push
        /// handlers, and FANCOIL_ON_OFF maps 1 to 3 onto AUXCOMMAND codes 2 to 4. It returns to 0
        /// whenever automatic mode is selected.
        /// </summary>
        ushort FANMAN = 0;
        /// <summary>
        /// Raised just before an automatic speed command and lowered at the end of every AUXCOMMAND
        /// call, whatever its code. While it is 1, every automatic speed branch in FANCOIL_ON_OFF
        /// is skipped, so a second caller arriving during a command does not queue another speed
        /// change behind AUXLOCK.
        /// </summary>
        ushort FLAG = 0;
        /// <summary>
        /// Per-instance lock held for the whole of AUXCOMMAND, including its delays, so a waiting
        /// caller can block for up to about 0.4 s.
        /// </summary>
        CCriticalSection AUXLOCK = new CCriticalSection();
        SplusNVRAM _SplusNVRAM = null;
        
        private void READTABLE ( SplusExecutionContext __context__ ) 
            { 
            
            __context__.SourceCodeLine = 189;
            } 
            
        /// <summary>
        /// Sets TEMP_, SETPOINT_ and SELECTOR_ back to their starting value of 0.
        /// </summary>
        private void RESETTABLE ( SplusExecutionContext __context__ ) 
            { 
            
            __context__.SourceCodeLine = 198;
            TEMP_ = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 199;
            SETPOINT_ = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 200;
            SELECTOR_ = (ushort) ( 0 ) ; 
            
            } 
            
        /// <summary>
        /// Drives the fan relays and valve from a command code. 2 selects fan 1 only, 3 fan 2 only,
        /// 4 fan 3 only, 5 all fans off, and 0 all fans off plus coil valve closed. Any other code
        /// changes no output. Outputs that must drop are always cleared before the chosen speed is
        /// raised, so two speed relays are never commanded on together. Each step waits 10 Delay
        /// ticks, so a change takes about 0.3 s, or 0.4 s for code 0. Calls from the refresh loop
        /// and from input handlers run one at a time, so their steps never interleave.
        /// </summary>
        private ushort AUXCOMMAND ( SplusExecutionContext __context__, ushort CODE ) 
            {
            // The lock is taken before the switch and released only after FLAG is cleared. A
            // caller waiting here therefore sees the outputs and FLAG exactly as the previous
            // command left them.
            AUXLOCK.Enter();
            
            __context__.SourceCodeLine = 207;
            // This while(true)/break wrapper runs exactly once. It only acts as a switch on CODE.
            while ( true )
                {
                // CODE is read once into this temporary, and the chain of ifs below tests only
                // that copy.
                ushort __SPLS_TMPVAR__SWTCH_1__ = (ushort) ( CODE );
                // Example for code 2 while fan 3 is running: FAN2 is cleared (already 0), then
                // FAN3 is cleared, then FAN1 is raised, each step about 0.1 s after the last.
                if ( (__SPLS_TMPVAR__SWTCH_1__ == 2) ) 
                    {
                    __context__.SourceCodeLine = 211;
                    Functions.Delay (  (int) ( 10 ) ) ; 
                    __context__.SourceCodeLine = 212;
                    FAN2  .Value = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 213;
                    Functions.Delay (  (int) ( 10 ) ) ; 
                    __context__.SourceCodeLine = 214;
                    FAN3  .Value = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 215;
                    Functions.Delay (  (int) ( 10 ) ) ; 
                    __context__.SourceCodeLine = 216;
                    FAN1  .Value = (ushort) ( 1 ) ; 
                    } 
                    
                else 
                    {
                    if ( (__SPLS_TMPVAR__SWTCH_1__ == 3) ) 
                        {
                        __context__.SourceCodeLine = 221;
                        Functions.Delay (  (int) ( 10 ) ) ; 
                        __context__.SourceCodeLine = 222;
                        FAN1  .Value = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 223;
                        Functions.Delay (  (int) ( 10 ) ) ; 
                        __context__.SourceCodeLine = 224;
                        FAN3  .Value = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 225;
                        Functions.Delay (  (int) ( 10 ) ) ; 
                        __context__.SourceCodeLine = 226;
                        FAN2  .Value = (ushort) ( 1 ) ; 
                        } 
                        
                    else 
                        {
                        if ( (__SPLS_TMPVAR__SWTCH_1__ == 4) ) 
                            {
                            __context__.SourceCodeLine = 231;
                            Functions.Delay (  (int) ( 10 ) ) ; 
                            __context__.SourceCodeLine = 232;
                            FAN1  .Value = (ushort) ( 0 ) ; 
                            __context__.SourceCodeLine = 233;
                            Functions.Delay (  (int) ( 10 ) ) ; 
                            __context__.SourceCodeLine = 234;
                            FAN2  .Value = (ushort) ( 0 ) ; 
                            __context__.SourceCodeLine = 235;
                            Functions.Delay (  (int) ( 10 ) ) ; 
                            __context__.SourceCodeLine = 236;
                            FAN3  .Value = (ushort) ( 1 ) ; 
                            } 
                            
                        else 
                            {
                            // Code 5 stops every fan but leaves COIL_EV alone. FANCOIL_ON_OFF uses
                            // it right after clearing COIL_EV itself.
                            if ( (__SPLS_TMPVAR__SWTCH_1__ == 5) ) 
                                {
                                __context__.SourceCodeLine = 241;
                                Functions.Delay (  (int) ( 10 ) ) ; 
                                __context__.SourceCodeLine = 242;
                                FAN1  .Value = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 243;
                                Functions.Delay (  (int) ( 10 ) ) ; 
                                __context__.SourceCodeLine = 244;
                                FAN2  .Value = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 245;
                                Functions.Delay (  (int) ( 10 ) ) ; 
                                __context__.SourceCodeLine = 246;
                                FAN3  .Value = (ushort) ( 0 ) ; 
                                } 
                                
                            else 
                                {
                                // Code 0 closes the valve last, only after all three fan outputs
                                // are already low.
                                if ( (__SPLS_TMPVAR__SWTCH_1__ == 0) ) 
                                    {
                                    __context__.SourceCodeLine = 251;
                                    Functions.Delay (  (int) ( 10 ) ) ; 
                                    __context__.SourceCodeLine = 252;
                                    FAN1  .Value = (ushort) ( 0 ) ; 
                                    __context__.SourceCodeLine = 253;
                                    Functions.Delay (  (int) ( 10 ) ) ; 
                                    __context__.SourceCodeLine = 254;
                                    FAN2  .Value = (ushort) ( 0 ) ; 
                                    __context__.SourceCodeLine = 255;
                                    Functions.Delay (  (int) ( 10 ) ) ; 
                                    __context__.SourceCodeLine = 256;
                                    FAN3  .Value = (ushort) ( 0 ) ; 
                                    __context__.SourceCodeLine = 257;
                                    Functions.Delay (  (int) ( 10 ) ) ; 
                                    __context__.SourceCodeLine = 258;
                                    COIL_EV  .Value = (ushort) ( 0 ) ; 
                                    }
                                
                                }
                            
                            }
                        
                        }
                    
                    }
                
                
                break;
                }
            
            __context__.SourceCodeLine = 261;
            // Clearing FLAG here ends the guard that the automatic branches of FANCOIL_ON_OFF
            // raise. It also runs for codes that matched no branch.
            FLAG = (ushort) ( 0 ) ; 
            AUXLOCK.Leave();
            // The result is always 0, and every shown caller ignores it.
            return (ushort)( 0) ; 
            }
            
        /// <summary>
        /// Protects against freezing while in heat mode. It forces fan 1 when TEMP_ falls to
        /// SP_ANTIFREEZE, then stops the fans and closes the valve once TEMP_ climbs back THRESHOLD
        /// above it. ANTIFREEZE_F records whether the protection is active, which makes the release
        /// fire only once.
        /// </summary>
        private ushort FANCOIL_ANTIFREEZE ( SplusExecutionContext __context__ ) 
            {
            
            __context__.SourceCodeLine = 268;
            // Acts only while both the HEAT and ANTIFREEZE inputs are high. ENABLE is not checked,
            // so this runs on every loop pass even when FANCOIL_ON_OFF is skipped.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (HEAT  .Value == 1 && ANTIFREEZE  .Value == 1 ))  ) ) 
                {
                __context__.SourceCodeLine = 270;
                // FANCOIL_ON_OFF runs earlier in the same pass, so in a pass where this test
                // holds, the fan-1 command below is the last one issued. Example: with
                // SP_ANTIFREEZE 5 and TEMP_ 4, the flag rises and code 2 runs.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMP_ <= SP_ANTIFREEZE  .UshortValue))  ) ) 
                    {
                    __context__.SourceCodeLine = 272;
                    ANTIFREEZE_F  .Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 273;
                    // Reissued and traced on every pass while the reading stays at or below the
                    // set point, each time holding AUXLOCK for about 0.3 s. Code 2 does not touch
                    // COIL_EV.
                    AUXCOMMAND (  __context__ , (ushort)( 2 )) ; 
                    __context__.SourceCodeLine = 274;
                    Trace( "ON Antifreeze= {0:d}\r\nTemp= {1:d}", (short)SP_ANTIFREEZE  .UshortValue, (short)TEMP_) ; 
                    } 
                    
                else 
                    {
                    __context__.SourceCodeLine = 277;
                    // Release needs TEMP_ to be at least THRESHOLD above SP_ANTIFREEZE and the
                    // flag still raised, which leaves a band where nothing changes. Example with
                    // SP_ANTIFREEZE 5 and THRESHOLD 2: a reading of 6 changes nothing, 7 clears
                    // the flag and runs code 0 once, and the next pass finds the flag low and does
                    // nothing. The sum is computed as an int.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ((TEMP_ >= (SP_ANTIFREEZE  .UshortValue + THRESHOLD  .Value)) && ANTIFREEZE_F  .Value == 1))  ) ) 
                        {
                        __context__.SourceCodeLine = 279;
                        ANTIFREEZE_F  .Value = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 280;
                        // Code 0 also closes COIL_EV, so the valve stays closed until a later
                        // FANCOIL_ON_OFF pass passes its open test.
                        AUXCOMMAND (  __context__ , (ushort)( 0 )) ; 
                        __context__.SourceCodeLine = 281;
                        Trace( "OFF Antifreeze= {0:d}\r\nTemp= {1:d}", (short)SP_ANTIFREEZE  .UshortValue, (short)TEMP_) ; 
                        }
                    
                    }
                
                } 
                
            else 
                {
                __context__.SourceCodeLine = 286;
                // Leaving heat or antifreeze mode only lowers the flag; the fan outputs keep
                // whatever state they had.
                ANTIFREEZE_F  .Value = (ushort) ( 0 ) ; 
                }
            
            return (ushort)( 0) ; 
            }
            
        /// <summary>
        /// Decides the valve state and fan speed from SETCOIL, TEMP_, the heat/cool/zone inputs and
        /// the fan mode. It first sets or clears COIL_EV with separate open and close tests. It
        /// then issues at most one automatic heat command, one automatic cool command, or one
        /// manual command, each only while COIL_EV is high. It is called by the loop and by
        /// TEMP_OnChange_2.
        /// </summary>
        private ushort FANCOIL_ON_OFF ( SplusExecutionContext __context__ ) 
            {
            
            __context__.SourceCodeLine = 294;
            SETCOIL = (ushort) ( SETPOINT_ ) ; 
            __context__.SourceCodeLine = 297;
            // Open test: the zone must be on, and in heat the reading must be at least
            // COIL_EV_CLOSE below SETCOIL, or in cool at least COIL_EV_CLOSE above it. The
            // arithmetic is done in int, so SETCOIL minus the offset can go below zero without
            // wrapping. Heat example with SETCOIL 21 and COIL_EV_CLOSE 1: a TEMP_ of 20 or less
            // sets COIL_EV.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ZONEOFF  .Value == 0 && ( (HEAT  .Value == 1 && (SETCOIL - COIL_EV_CLOSE  .Value >= TEMP_) ) || (COOL  .Value == 1 && (SETCOIL + COIL_EV_CLOSE  .Value <= TEMP_) ) ) ))  ) ) 
                {
                __context__.SourceCodeLine = 299;
                COIL_EV  .Value = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 300;
                __context__.SourceCodeLine = 302;
                } 
                
            __context__.SourceCodeLine = 306;
            // The close test is separate rather than an else, and it ignores ZONEOFF. Heat example
            // with COIL_EV_OPEN 1: a TEMP_ of 22 or more clears COIL_EV and stops the fans, while
            // at 21 neither test fires and the valve keeps its state. With both offsets at 0 and
            // TEMP_ equal to SETCOIL, both tests pass and the valve ends the call closed.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ((HEAT  .Value == 1 && (SETCOIL + COIL_EV_OPEN  .Value <= TEMP_) ) || (COOL  .Value == 1 && (SETCOIL - COIL_EV_OPEN  .Value >= TEMP_) ) ))  ) ) 
                {
                __context__.SourceCodeLine = 308;
                COIL_EV  .Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 309;
                // Runs again on every call while the reading stays past the band, even if the fans
                // are already off.
                AUXCOMMAND (  __context__ , (ushort)( 5 )) ; 
                }
            
            __context__.SourceCodeLine = 313;
            // Automatic heat needs the valve open and the FANAUTO output high; the mode handlers
            // write FANAUTO.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (HEAT  .Value == 1 && ZONEOFF  .Value == 0 && FANAUTO  .Value == 1 && COIL_EV  .Value == 1))  ) ) 
                {
                __context__.SourceCodeLine = 315;
                // Each threshold is SETCOIL minus its offset, computed in int and then cast to
                // ushort, so a result below zero wraps to a large value.
                SETFAN1 = (ushort) ( (SETCOIL - SET_FAN1  .Value) ) ; 
                __context__.SourceCodeLine = 316;
                SETFAN2 = (ushort) ( (SETCOIL - SET_FAN2  .Value) ) ; 
                __context__.SourceCodeLine = 317;
                SETFAN3 = (ushort) ( (SETCOIL - SET_FAN3  .Value) ) ; 
                __context__.SourceCodeLine = 319;
                // Tested from the highest speed down, so the coldest reading wins. Example with
                // SETCOIL 21 and offsets 1, 2 and 3: the thresholds are 20, 19 and 18. TEMP_ 18 or
                // less gives code 4, 19 gives code 3, 20 gives code 2, and 21 or more sends no
                // command and leaves the fans as they were.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (SETFAN3 >= TEMP_ && Functions.TestForTrue ( Functions.Not( FLAG ) ))  ) ) ) 
                    {
                    __context__.SourceCodeLine = 321;
                    FLAG = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 322;
                    AUXCOMMAND (  __context__ , (ushort)( 4 )) ; 
                    } 
                    
                else 
                    {
                    __context__.SourceCodeLine = 325;
                    // Each branch also requires FLAG to be low. While another call's command is
                    // running, the whole chain therefore falls through without issuing anything.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (SETFAN2 >= TEMP_ && SETFAN3 < TEMP_ && Functions.TestForTrue ( Functions.Not( FLAG ) ))  ) ) ) 
                        {
                        __context__.SourceCodeLine = 327;
                        FLAG = (ushort) ( 1 ) ; 
                        __context__.SourceCodeLine = 328;
                        AUXCOMMAND (  __context__ , (ushort)( 3 )) ; 
                        } 
                        
                    else 
                        {
                        __context__.SourceCodeLine = 331;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (SETFAN1 >= TEMP_ && SETFAN2 < TEMP_ && Functions.TestForTrue ( Functions.Not( FLAG ) ))  ) ) ) 
                            {
                            __context__.SourceCodeLine = 333;
                            FLAG = (ushort) ( 1 ) ; 
                            __context__.SourceCodeLine = 334;
                            AUXCOMMAND (  __context__ , (ushort)( 2 )) ; 
                            }
                        
                        }
                    
                    }
                
                }
            
            __context__.SourceCodeLine = 339;
            // Mirror of the heat block, with thresholds above SETCOIL. Example with SETCOIL 24 and
            // offsets 1, 2 and 3: the thresholds are 25, 26 and 27. TEMP_ 27 or more gives code 4,
            // 26 gives code 3, 25 gives code 2, and 24 or less sends no command.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (COOL  .Value == 1 && ZONEOFF  .Value == 0 && FANAUTO  .Value == 1 && COIL_EV  .Value == 1))  ) ) 
                {
                __context__.SourceCodeLine = 341;
                SETFAN1 = (ushort) ( (SETCOIL + SET_FAN1  .Value) ) ; 
                __context__.SourceCodeLine = 342;
                SETFAN2 = (ushort) ( (SETCOIL + SET_FAN2  .Value) ) ; 
                __context__.SourceCodeLine = 343;
                SETFAN3 = (ushort) ( (SETCOIL + SET_FAN3  .Value) ) ; 
                __context__.SourceCodeLine = 345;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (SETFAN3 <= TEMP_ && Functions.TestForTrue ( Functions.Not( FLAG ) ))  ) ) ) 
                    {
                    __context__.SourceCodeLine = 347;
                    FLAG = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 348;
                    AUXCOMMAND (  __context__ , (ushort)( 4 )) ; 
                    } 
                    
                else 
                    {
                    __context__.SourceCodeLine = 351;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (SETFAN3 > TEMP_ && SETFAN2 <= TEMP_ && Functions.TestForTrue ( Functions.Not( FLAG ) ))  ) ) ) 
                        {
                        __context__.SourceCodeLine = 353;
                        FLAG = (ushort) ( 1 ) ; 
                        __context__.SourceCodeLine = 354;
                        AUXCOMMAND (  __context__ , (ushort)( 3 )) ; 
                        } 
                        
                    else 
                        {
                        __context__.SourceCodeLine = 357;
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (SETFAN2 > TEMP_ && SETFAN1 <= TEMP_ && Functions.TestForTrue ( Functions.Not( FLAG ) ))  ) ) ) 
                            {
                            __context__.SourceCodeLine = 359;
                            FLAG = (ushort) ( 1 ) ; 
                            __context__.SourceCodeLine = 360;
                            AUXCOMMAND (  __context__ , (ushort)( 2 )) ; 
                            }
                        
                        }
                    
                    }
                
                }
            
            __context__.SourceCodeLine = 365;
            // Manual mode needs heat or cool, the zone on, the valve open and FANAUTO low. FANMAN
            // values 1, 2 and 3 become codes 2, 3 and 4, and 0 sends nothing. Unlike the automatic
            // branches it ignores FLAG, so the chosen speed is resent on every call.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ((HEAT  .Value == 1 || COOL  .Value == 1) && FANAUTO  .Value == 0 && ZONEOFF  .Value == 0 && COIL_EV  .Value == 1))  ) ) 
                {
                __context__.SourceCodeLine = 367;
                while ( true )
                    {
                    ushort __SPLS_TMPVAR__SWTCH_2__ = (ushort) ( FANMAN );
                    if ( (__SPLS_TMPVAR__SWTCH_2__ == 3) ) 
                        {
                        __context__.SourceCodeLine = 371;
                        AUXCOMMAND (  __context__ , (ushort)( 4 )) ; 
                        } 
                        
                    else 
                        {
                        if ( (__SPLS_TMPVAR__SWTCH_2__ == 2) ) 
                            {
                            __context__.SourceCodeLine = 376;
                            AUXCOMMAND (  __context__ , (ushort)( 3 )) ; 
                            } 
                            
                        else 
                            {
                            if ( (__SPLS_TMPVAR__SWTCH_2__ == 1) ) 
                                {
                                __context__.SourceCodeLine = 381;
                                AUXCOMMAND (  __context__ , (ushort)( 2 )) ; 
                                }
                            
                            }
                        
                        }
                    
                    
                    break;
                    }
                
                }
            
            // The result is always 0 and callers ignore it.
            return (ushort)( 0) ; 
            }
            
        /// <summary>
        /// Starts the module's refresh loop once the framework signals that initialization is
        /// finished. The loop then runs for the life of the module.
        /// </summary>
        public override object FunctionMain (  object __obj__ ) 
            { 
            try
                {
                SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                __context__.SourceCodeLine = 391;
                // The loop starts only if WaitForInitializationComplete returns zero; otherwise
                // FunctionMain returns at once.
                if ( Functions.TestForTrue  ( ( Functions.Not( WaitForInitializationComplete( ) ))  ) ) 
                    {
                    __context__.SourceCodeLine = 393;
                    // The starting state is automatic fan mode with no manual speed and FLAG
                    // clear. FAN1 to FAN3 and COIL_EV are not written here.
                    FANAUTO . Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 394;
                    FANMAN = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 395;
                    FLAG = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 397;
                    // The condition is constant, so the loop only ends if an exception reaches
                    // ObjectCatchHandler, which lies outside it.
                    while ( Functions.TestForTrue  ( ( 1)  ) ) 
                        { 
                        __context__.SourceCodeLine = 399;
                        // ENABLE gates only the on/off logic; the antifreeze check below runs on
                        // every pass.
                        if ( Functions.TestForTrue  ( ( ENABLE  .Value)  ) ) 
                            { 
                            __context__.SourceCodeLine = 401;
                            FANCOIL_ON_OFF (  __context__  ) ; 
                            } 
                        
                        __context__.SourceCodeLine = 403;
                        FANCOIL_ANTIFREEZE (  __context__  ) ; 
                        __context__.SourceCodeLine = 405;
                        // TIME_REFRESH sets the pause between passes, and the full cycle also
                        // includes any AUXCOMMAND delays taken during the pass. Delay counts
                        // hundredths of a second, so 100 gives about 1 s.
                        Functions.Delay (  (int) ( TIME_REFRESH  .Value ) ) ; 
                        __context__.SourceCodeLine = 397;
                        }
                    
                    } 
                
                
                }
                
            catch(System.Exception __Splus_Exception__)
                {
                ObjectCatchHandler(__Splus_Exception__);
                }
            finally
                {
                ObjectFinallyHandler();
                }
            return __obj__;
            }
            
            
        /// <summary>
        /// Raw readings of 1000 or more are divided by 10 with integer division, and smaller ones
        /// are kept as they are. For example, 2157 becomes 215, while 215 and 999 stay unchanged.
        /// </summary>
        object TEMP_OnChange_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 415;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TEMP  .UshortValue >= 1000))  ) ) 
                    { 
                    __context__.SourceCodeLine = 417;
                    TEMP_ = (ushort) ( (TEMP  .UshortValue / 10) ) ; 
                    } 
                    
                else 
                    { 
                    __context__.SourceCodeLine = 421;
                    TEMP_ = (ushort) ( TEMP  .UshortValue ) ; 
                    }
                
                __context__.SourceCodeLine = 424;
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// Uses the same scaling as TEMP: 2150 becomes 215, 1009 becomes 100, and 980 stays 980.
        /// </summary>
        object SETPOINT_OnChange_1 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 431;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (SETPOINT  .UshortValue >= 1000))  ) ) 
                    { 
                    __context__.SourceCodeLine = 433;
                    SETPOINT_ = (ushort) ( (SETPOINT  .UshortValue / 10) ) ; 
                    } 
                    
                else 
                    { 
                    __context__.SourceCodeLine = 437;
                    SETPOINT_ = (ushort) ( SETPOINT  .UshortValue ) ; 
                    }
                
                __context__.SourceCodeLine = 439;
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// This one handler is attached to changes on TEMP, SETPOINT, SELFAN1 to SELFAN3 and
        /// SELFANAUTO. Each such change runs FANCOIL_ON_OFF at once, as long as ENABLE is high,
        /// instead of waiting for the next loop pass.
        /// </summary>
        object TEMP_OnChange_2 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 448;
                if ( Functions.TestForTrue  ( ( ENABLE  .Value)  ) ) 
                    { 
                    __context__.SourceCodeLine = 450;
                    FANCOIL_ON_OFF (  __context__  ) ; 
                    }
                
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// Returns the unit to automatic mode. The automatic branches in FANCOIL_ON_OFF require
        /// FANAUTO to be 1 and the manual branch requires it to be 0.
        /// </summary>
        object SELFANAUTO_OnPush_3 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 458;
                if ( Functions.TestForTrue  ( ( ENABLE  .Value)  ) ) 
                    { 
                    __context__.SourceCodeLine = 460;
                    FANAUTO . Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 461;
                    FANMAN = (ushort) ( 0 ) ; 
                    }
                
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// A manual speed is accepted only while ENABLE and COIL_EV_F are both high; otherwise the
        /// push changes nothing. FANCOIL_ON_OFF turns FANMAN 1 into code 2 on its next run.
        /// </summary>
        object SELFAN1_OnPush_4 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 467;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ENABLE  .Value == 1 && COIL_EV_F  .Value == 1))  ) ) 
                    { 
                    __context__.SourceCodeLine = 469;
                    FANAUTO . Value = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 470;
                    FANMAN = (ushort) ( 1 ) ; 
                    }
                
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// Same rule as SELFAN1; FANMAN 2 becomes code 3 in FANCOIL_ON_OFF.
        /// </summary>
        object SELFAN2_OnPush_5 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 477;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ENABLE  .Value == 1 && COIL_EV_F  .Value == 1))  ) ) 
                    { 
                    __context__.SourceCodeLine = 479;
                    FANAUTO . Value = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 480;
                    FANMAN = (ushort) ( 2 ) ; 
                    }
                
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// Same rule as SELFAN1; FANMAN 3 becomes code 4 in FANCOIL_ON_OFF.
        /// </summary>
        object SELFAN3_OnPush_6 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 486;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (ENABLE  .Value == 1 && COIL_EV_F  .Value == 1))  ) ) 
                    { 
                    __context__.SourceCodeLine = 488;
                    FANAUTO . Value = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 489;
                    FANMAN = (ushort) ( 3 ) ; 
                    }
                
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// When ENABLE is high, HEAT_F follows HEAT and the fan mode is always reset to automatic.
        /// </summary>
        object HEAT_OnPush_7 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 496;
                if ( Functions.TestForTrue  ( ( ENABLE  .Value)  ) ) 
                    { 
                    __context__.SourceCodeLine = 498;
                    HEAT_F . Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 499;
                    FANAUTO . Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 500;
                    FANMAN = (ushort) ( 0 ) ; 
                    }
                
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// Runs without checking ENABLE. HEAT_F drops and code 0 stops all fans and closes COIL_EV,
        /// which takes about 0.4 s under AUXLOCK.
        /// </summary>
        object HEAT_OnRelease_8 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 506;
                HEAT_F . Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 507;
                AUXCOMMAND (  __context__ , (ushort)( 0 )) ; 
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// Mirror of the HEAT push: COOL_F rises and the fan mode returns to automatic, but only
        /// while ENABLE is high.
        /// </summary>
        object COOL_OnPush_9 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 513;
                if ( Functions.TestForTrue  ( ( ENABLE  .Value)  ) ) 
                    { 
                    __context__.SourceCodeLine = 515;
                    COOL_F . Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 516;
                    FANAUTO . Value = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 517;
                    FANMAN = (ushort) ( 0 ) ; 
                    }
                
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// Mirror of the HEAT release. It runs whatever the state of ENABLE and ends with all fans
        /// off and the valve closed.
        /// </summary>
        object COOL_OnRelease_10 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 523;
                COOL_F . Value = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 524;
                AUXCOMMAND (  __context__ , (ushort)( 0 )) ; 
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// The fans and valve are stopped first, and ZONE_OFF_F rises only after AUXCOMMAND
        /// returns, about 0.4 s later.
        /// </summary>
        object ZONEOFF_OnPush_11 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 529;
                if ( Functions.TestForTrue  ( ( ENABLE  .Value)  ) ) 
                    { 
                    __context__.SourceCodeLine = 531;
                    AUXCOMMAND (  __context__ , (ushort)( 0 )) ; 
                    __context__.SourceCodeLine = 532;
                    ZONE_OFF_F . Value = (ushort) ( 1 ) ; 
                    }
                
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// Only lowers the feedback. Fans restart once FANCOIL_ON_OFF next finds its conditions
        /// met.
        /// </summary>
        object ZONEOFF_OnRelease_12 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 538;
                if ( Functions.TestForTrue  ( ( ENABLE  .Value)  ) ) 
                    { 
                    __context__.SourceCodeLine = 540;
                    ZONE_OFF_F . Value = (ushort) ( 0 ) ; 
                    }
                
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// Only lowers ZONE_OFF_F. The fans and valve are driven again on the next loop pass or the
        /// next input change that reaches FANCOIL_ON_OFF.
        /// </summary>
        object ENABLE_OnPush_13 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 546;
                ZONE_OFF_F . Value = (ushort) ( 0 ) ; 
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// Stops everything with code 0 and then raises ZONE_OFF_F, so losing ENABLE shows the same
        /// feedback as a zone-off push.
        /// </summary>
        object ENABLE_OnRelease_14 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
                {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                __context__.SourceCodeLine = 551;
                AUXCOMMAND (  __context__ , (ushort)( 0 )) ; 
                __context__.SourceCodeLine = 552;
                ZONE_OFF_F . Value = (ushort) ( 1 ) ; 
                }
                
                catch(System.Exception __Splus_Exception__)
                {
                    ObjectCatchHandler(__Splus_Exception__);
                    }
                finally 
                    {
                    ObjectFinallyHandler( __SignalEventArg__ );
                    }
                return this;
            }
            
        /// <summary>
        /// Creates every input, output and parameter object with its index constant and adds it to
        /// the matching base-class list under that same index. It then attaches the event handlers,
        /// which must come after creation because the wiring uses those fields.
        /// </summary>
        public override void LogosSplusInitialize()
        {
            _SplusNVRAM = new SplusNVRAM( this ) ;
            
            ENABLE = new DigitalInput( ENABLE__DigitalInput__, this );
            m_DigitalInputList.Add( ENABLE__DigitalInput__, ENABLE );
            
            HEAT = new DigitalInput( HEAT__DigitalInput__, this );
            m_DigitalInputList.Add( HEAT__DigitalInput__, HEAT );
            
            COOL = new DigitalInput( COOL__DigitalInput__, this );
            m_DigitalInputList.Add( COOL__DigitalInput__, COOL );
            
            ZONEOFF = new DigitalInput( ZONEOFF__DigitalInput__, this );
            m_DigitalInputList.Add( ZONEOFF__DigitalInput__, ZONEOFF );
            
            SELFAN1 = new DigitalInput( SELFAN1__DigitalInput__, this );
            m_DigitalInputList.Add( SELFAN1__DigitalInput__, SELFAN1 );
            
            SELFAN2 = new DigitalInput( SELFAN2__DigitalInput__, this );
            m_DigitalInputList.Add( SELFAN2__DigitalInput__, SELFAN2 );
            
            SELFAN3 = new DigitalInput( SELFAN3__DigitalInput__, this );
            m_DigitalInputList.Add( SELFAN3__DigitalInput__, SELFAN3 );
            
            SELFANAUTO = new DigitalInput( SELFANAUTO__DigitalInput__, this );
            m_DigitalInputList.Add( SELFANAUTO__DigitalInput__, SELFANAUTO );
            
            FAN1_F = new DigitalInput( FAN1_F__DigitalInput__, this );
            m_DigitalInputList.Add( FAN1_F__DigitalInput__, FAN1_F );
            
            FAN2_F = new DigitalInput( FAN2_F__DigitalInput__, this );
            m_DigitalInputList.Add( FAN2_F__DigitalInput__, FAN2_F );
            
            FAN3_F = new DigitalInput( FAN3_F__DigitalInput__, this );
            m_DigitalInputList.Add( FAN3_F__DigitalInput__, FAN3_F );
            
            COIL_EV_F = new DigitalInput( COIL_EV_F__DigitalInput__, this );
            m_DigitalInputList.Add( COIL_EV_F__DigitalInput__, COIL_EV_F );
            
            ANTIFREEZE = new DigitalInput( ANTIFREEZE__DigitalInput__, this );
            m_DigitalInputList.Add( ANTIFREEZE__DigitalInput__, ANTIFREEZE );
            
            HEAT_F = new DigitalOutput( HEAT_F__DigitalOutput__, this );
            m_DigitalOutputList.Add( HEAT_F__DigitalOutput__, HEAT_F );
            
            COOL_F = new DigitalOutput( COOL_F__DigitalOutput__, this );
            m_DigitalOutputList.Add( COOL_F__DigitalOutput__, COOL_F );
            
            ZONE_OFF_F = new DigitalOutput( ZONE_OFF_F__DigitalOutput__, this );
            m_DigitalOutputList.Add( ZONE_OFF_F__DigitalOutput__, ZONE_OFF_F );
            
            FAN1 = new DigitalOutput( FAN1__DigitalOutput__, this );
            m_DigitalOutputList.Add( FAN1__DigitalOutput__, FAN1 );
            
            FAN2 = new DigitalOutput( FAN2__DigitalOutput__, this );
            m_DigitalOutputList.Add( FAN2__DigitalOutput__, FAN2 );
            
            FAN3 = new DigitalOutput( FAN3__DigitalOutput__, this );
            m_DigitalOutputList.Add( FAN3__DigitalOutput__, FAN3 );
            
            FANAUTO = new DigitalOutput( FANAUTO__DigitalOutput__, this );
            m_DigitalOutputList.Add( FANAUTO__DigitalOutput__, FANAUTO );
            
            COIL_EV = new DigitalOutput( COIL_EV__DigitalOutput__, this );
            m_DigitalOutputList.Add( COIL_EV__DigitalOutput__, COIL_EV );
            
            ANTIFREEZE_F = new DigitalOutput( ANTIFREEZE_F__DigitalOutput__, this );
            m_DigitalOutputList.Add( ANTIFREEZE_F__DigitalOutput__, ANTIFREEZE_F );
            
            SP_ANTIFREEZE = new AnalogInput( SP_ANTIFREEZE__AnalogSerialInput__, this );
            m_AnalogInputList.Add( SP_ANTIFREEZE__AnalogSerialInput__, SP_ANTIFREEZE );
            
            TEMP = new AnalogInput( TEMP__AnalogSerialInput__, this );
            m_AnalogInputList.Add( TEMP__AnalogSerialInput__, TEMP );
            
            SETPOINT = new AnalogInput( SETPOINT__AnalogSerialInput__, this );
            m_AnalogInputList.Add( SETPOINT__AnalogSerialInput__, SETPOINT );
            
            SET_FAN1 = new UShortParameter( SET_FAN1__Parameter__, this );
            m_ParameterList.Add( SET_FAN1__Parameter__, SET_FAN1 );
            
            SET_FAN2 = new UShortParameter( SET_FAN2__Parameter__, this );
            m_ParameterList.Add( SET_FAN2__Parameter__, SET_FAN2 );
            
            SET_FAN3 = new UShortParameter( SET_FAN3__Parameter__, this );
            m_ParameterList.Add( SET_FAN3__Parameter__, SET_FAN3 );
            
            COIL_EV_CLOSE = new UShortParameter( COIL_EV_CLOSE__Parameter__, this );
            m_ParameterList.Add( COIL_EV_CLOSE__Parameter__, COIL_EV_CLOSE );
            
            COIL_EV_OPEN = new UShortParameter( COIL_EV_OPEN__Parameter__, this );
            m_ParameterList.Add( COIL_EV_OPEN__Parameter__, COIL_EV_OPEN );
            
            TIME_REFRESH = new UShortParameter( TIME_REFRESH__Parameter__, this );
            m_ParameterList.Add( TIME_REFRESH__Parameter__, TIME_REFRESH );
            
            THRESHOLD = new UShortParameter( THRESHOLD__Parameter__, this );
            m_ParameterList.Add( THRESHOLD__Parameter__, THRESHOLD );
            
            
            // TEMP and SETPOINT each get two change handlers: their own scaling handler and the
            // shared TEMP_OnChange_2.
            TEMP.OnAnalogChange.Add( new InputChangeHandlerWrapper( TEMP_OnChange_0, false ) );
            SETPOINT.OnAnalogChange.Add( new InputChangeHandlerWrapper( SETPOINT_OnChange_1, false ) );
            TEMP.OnAnalogChange.Add( new InputChangeHandlerWrapper( TEMP_OnChange_2, false ) );
            SETPOINT.OnAnalogChange.Add( new InputChangeHandlerWrapper( TEMP_OnChange_2, false ) );
            // The fan selector inputs get the shared TEMP_OnChange_2 on any change, plus a push
            // handler further down that sets FANMAN and FANAUTO. The loop reads FANMAN and FANAUTO
            // on every pass, so the new mode is applied by the next pass at the latest.
            SELFAN1.OnDigitalChange.Add( new InputChangeHandlerWrapper( TEMP_OnChange_2, false ) );
            SELFAN2.OnDigitalChange.Add( new InputChangeHandlerWrapper( TEMP_OnChange_2, false ) );
            SELFAN3.OnDigitalChange.Add( new InputChangeHandlerWrapper( TEMP_OnChange_2, false ) );
            SELFANAUTO.OnDigitalChange.Add( new InputChangeHandlerWrapper( TEMP_OnChange_2, false ) );
            SELFANAUTO.OnDigitalPush.Add( new InputChangeHandlerWrapper( SELFANAUTO_OnPush_3, false ) );
            SELFAN1.OnDigitalPush.Add( new InputChangeHandlerWrapper( SELFAN1_OnPush_4, false ) );
            SELFAN2.OnDigitalPush.Add( new InputChangeHandlerWrapper( SELFAN2_OnPush_5, false ) );
            SELFAN3.OnDigitalPush.Add( new InputChangeHandlerWrapper( SELFAN3_OnPush_6, false ) );
            HEAT.OnDigitalPush.Add( new InputChangeHandlerWrapper( HEAT_OnPush_7, false ) );
            HEAT.OnDigitalRelease.Add( new InputChangeHandlerWrapper( HEAT_OnRelease_8, false ) );
            COOL.OnDigitalPush.Add( new InputChangeHandlerWrapper( COOL_OnPush_9, false ) );
            COOL.OnDigitalRelease.Add( new InputChangeHandlerWrapper( COOL_OnRelease_10, false ) );
            ZONEOFF.OnDigitalPush.Add( new InputChangeHandlerWrapper( ZONEOFF_OnPush_11, false ) );
            ZONEOFF.OnDigitalRelease.Add( new InputChangeHandlerWrapper( ZONEOFF_OnRelease_12, false ) );
            ENABLE.OnDigitalPush.Add( new InputChangeHandlerWrapper( ENABLE_OnPush_13, false ) );
            ENABLE.OnDigitalRelease.Add( new InputChangeHandlerWrapper( ENABLE_OnRelease_14, false ) );
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            NVRAM = _SplusNVRAM;
        }
        
        public override void LogosSimplSharpInitialize()
        {
            
            
        }
        
        /// <summary>
        /// Passes the instance name, reference ID and string encoding straight to the SplusObject
        /// base; all signal setup happens in LogosSplusInitialize.
        /// </summary>
        public UserModuleClass_CLIMATE_ENGINE_FANCOIL_V2_01 ( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        /// <summary>
        /// Returns 1 for null and 0 otherwise, as an int rather than a bool.
        /// </summary>
        public int IsNull( object obj ){ if (obj == null) return 1; else return 0; }
        
        
        
        /// <summary>
        /// Declares no fields, so this structure holds no values for the module.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
            
        }
        
        /// <summary>
        /// Wraps CEvent so that Reset, Set and Wait return 1 or 0 instead of a bool.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() {}
            public void Close() { base.Close(); }
            public int Reset() { return base.Reset() ? 1 : 0; }
            public int Set() { return base.Set() ? 1 : 0; }
            public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
        }
            /// <summary>
            /// Wraps CMutex so that WaitForMutex returns 1 or 0 instead of a bool.
            /// </summary>
            public class __CMutex__ : CMutex
            {
                public __CMutex__() {}
                public void Close() { base.Close(); }
                public void ReleaseMutex() { base.ReleaseMutex(); }
                public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        
    }
    
}
