/*
 * Drives a set of thermostat zones over one serial link and mirrors their replies onto per-zone
 * feedback joins. COMMANDTYPE builds and sends every outgoing frame. It is called by FunctionMain
 * at startup and in its periodic resend cycle, and by the push and change handlers, each passing a
 * command type and a zone address. RX$ decodes incoming frames into heat/cool state, temperature,
 * offset, sign, local-off and setpoint feedback. The stored setpoint lives in NVRAM; ISETPOINT
 * holds it shifted by the zone's reported offset and is recomputed wherever setpoint, offset or
 * sign change. IARRAY and POLLING are instance fields read and written by event handlers that can
 * run concurrently.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace UserModule_BRIBELIA_GARNETO_THERMO_FULL_ADDRESS_V2_01
{
    public class UserModuleClass_BRIBELIA_GARNETO_THERMO_FULL_ADDRESS_V2_01 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Join numbers. Each 240-wide array starts 240 after the previous one, so ENABLE uses
        /// digital inputs 1–240, CENTRALIZE 241–480, EV_ON 481–720 and so on, with POLL alone at 0.
        /// Outputs and analog/serial joins follow the same layout, with BUSY, RX$ and TX$ alone at
        /// 0.
        /// </summary>
        const uint POLL__DigitalInput__ = 0;
        const uint ENABLE__DigitalInput__ = 1;
        const uint CENTRALIZE__DigitalInput__ = 241;
        const uint EV_ON__DigitalInput__ = 481;
        const uint EV_OFF__DigitalInput__ = 721;
        const uint MODE_HEAT__DigitalInput__ = 961;
        const uint MODE_COOL__DigitalInput__ = 1201;
        const uint RX__DOLLAR____AnalogSerialInput__ = 0;
        const uint SETPOINT__AnalogSerialInput__ = 1;
        const uint BUSY__DigitalOutput__ = 0;
        const uint ENABLE_FB__DigitalOutput__ = 1;
        const uint CENTRALIZE_FB__DigitalOutput__ = 241;
        const uint EV_HEAT_FB__DigitalOutput__ = 481;
        const uint EV_COOL_FB__DigitalOutput__ = 721;
        const uint SIGN__DigitalOutput__ = 961;
        const uint LOCALOFF__DigitalOutput__ = 1201;
        const uint TX__DOLLAR____AnalogSerialOutput__ = 0;
        const uint SETPOINT_FB__AnalogSerialOutput__ = 1;
        const uint TEMP__AnalogSerialOutput__ = 241;
        const uint OFFSET__AnalogSerialOutput__ = 481;
        
        DigitalInput POLL;
        InOutArray<DigitalInput> ENABLE;
        InOutArray<DigitalInput> CENTRALIZE;
        InOutArray<DigitalInput> EV_ON;
        InOutArray<DigitalInput> EV_OFF;
        InOutArray<DigitalInput> MODE_HEAT;
        InOutArray<DigitalInput> MODE_COOL;
        StringInput RX__DOLLAR__;
        InOutArray<AnalogInput> SETPOINT;
        DigitalOutput BUSY;
        InOutArray<DigitalOutput> ENABLE_FB;
        InOutArray<DigitalOutput> CENTRALIZE_FB;
        InOutArray<DigitalOutput> EV_HEAT_FB;
        InOutArray<DigitalOutput> EV_COOL_FB;
        InOutArray<DigitalOutput> SIGN;
        InOutArray<DigitalOutput> LOCALOFF;
        StringOutput TX__DOLLAR__;
        InOutArray<AnalogOutput> SETPOINT_FB;
        InOutArray<AnalogOutput> TEMP;
        InOutArray<AnalogOutput> OFFSET;
        /// <summary>
        /// Zone index of the latest array event. Every handler that uses it first sets it from
        /// GetLastModifiedArrayIndex and then reads it while it runs.
        /// </summary>
        ushort IARRAY = 0;
        /// <summary>
        /// Set to 1 for the whole type-13 poll loop and back to 0 after it. Single-zone commands of
        /// types 5, 10, 11, 12 and 14 send nothing while it is 1, so their frames do not interleave
        /// with the poll sequence.
        /// </summary>
        ushort POLLING = 0;
        ushort TIMEOUTREQ = 0;
        /// <summary>
        /// Per-zone setpoint after applying OFFSET: subtracted when SIGN is 1, added when it is 0.
        /// It is indexed by zone address like the join arrays, so it is allocated with 241 slots
        /// and slot 0 stays unused.
        /// </summary>
        ushort [ ]  ISETPOINT;
        /// <summary>
        /// Non-volatile storage holding SETPOINTNV, the accepted setpoint per zone. Created in
        /// LogosSplusInitialize and handed to the base class there.
        /// </summary>
        SplusNVRAM _SplusNVRAM = null;
        
        /// <summary>
        /// Builds and writes one or more frames to TX$ according to TYPE, with BUSY high for the
        /// duration. ID is the target zone for types 1, 2, 5, 10, 11, 12 and 14. Types 3, 4 and 13
        /// ignore ID and walk zone addresses 16 to 240 themselves. Any other TYPE value sends
        /// nothing. Each frame is assembled as a fresh string whose third byte is the low byte of
        /// the zone address. Functions.Delay counts hundredths of a second, so the 25-tick pauses
        /// space frames 250 ms apart.
        /// </summary>
        ushort COMMANDTYPE ( SplusExecutionContext __context__, ushort TYPE , ushort ID )
            {
            // Scratch buffer for one outgoing frame, up to 255 ASCII characters. UpdateValue
            // replaces its contents each time, so no earlier frame's bytes remain.
            CrestronString TXCOR = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 255, this ); 
            ushort S = 0;
            ushort IDX = 0;
            
            
            __context__.SourceCodeLine = 350;
            // BUSY is a single shared output; every call raises it here and lowers it at the end,
            // whichever caller is running.
            BUSY  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 352;
            int __SPLS_TMPVAR__SWTCH_1__ = ((int)TYPE);
            
                { 
                // Type 13, the poll started by POLL. It walks every enabled zone and sends its
                // query frames plus, for centralized zones, the current setpoint.
                if  ( Functions.TestForTrue  (  ( __SPLS_TMPVAR__SWTCH_1__ == ( 13 ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 356;
                    POLLING = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 357;
                    // Loop runs over 16, 32, … 240, which is fifteen addresses. After 240 the step
                    // gives 256, which fails the upper bound and ends the loop.
                    ushort __FN_FORSTART_VAL__1 = (ushort) ( 16 ) ;
                    ushort __FN_FOREND_VAL__1 = (ushort)(240); 
                    ushort __FN_FORSTEP_VAL__1 = (ushort)(16); 
                    for ( S  = __FN_FORSTART_VAL__1 ; (__FN_FORSTEP_VAL__1 > 0)  ? ( (S  >= __FN_FORSTART_VAL__1) && (S  <= __FN_FOREND_VAL__1) ) : ( (S  <= __FN_FORSTART_VAL__1) && (S  >= __FN_FOREND_VAL__1) ) ; S  += (ushort)__FN_FORSTEP_VAL__1) 
                        { 
                        __context__.SourceCodeLine = 359;
                        // Disabled zones are skipped entirely; nothing is sent and their ISETPOINT
                        // is left as it was.
                        if ( Functions.TestForTrue  ( ( ENABLE[ S  ].Value)  ) ) 
                            { 
                            __context__.SourceCodeLine = 361;
                            // First frame for every enabled zone. It is the same six bytes that
                            // type 10 sends for a single zone.
                            TXCOR  .UpdateValue ( "" + (char) ( (ushort) ( 24 ) ) + (char) ( (ushort) ( 7 ) ) + (char) ( Functions.Low( (ushort) ( S )) ) + (char) ( (ushort) ( 0 ) ) + (char) ( (ushort) ( 192 ) ) + (char) ( (ushort) ( 55 ) )  ) ; 
                            __context__.SourceCodeLine = 362;
                            MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                            __context__.SourceCodeLine = 363;
                            Functions.Delay (  (int) ( 25 ) ) ; 
                            __context__.SourceCodeLine = 365;
                            // Non-centralized zones get only one further frame (the type-11
                            // bytes). Centralized zones take the other branch, which also pushes
                            // and refreshes the setpoint.
                            if ( Functions.TestForTrue  ( ( Functions.Not( CENTRALIZE[ S ].Value ))  ) ) 
                                { 
                                __context__.SourceCodeLine = 367;
                                TXCOR  .UpdateValue ( "" + (char) ( (ushort) ( 24 ) ) + (char) ( (ushort) ( 7 ) ) + (char) ( Functions.Low( (ushort) ( S )) ) + (char) ( (ushort) ( 0 ) ) + (char) ( (ushort) ( 192 ) ) + (char) ( (ushort) ( 211 ) )  ) ; 
                                __context__.SourceCodeLine = 368;
                                MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                                __context__.SourceCodeLine = 369;
                                Functions.Delay (  (int) ( 25 ) ) ; 
                                }
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 373;
                                // Same six bytes as the type-14 single-zone frame, sent before the
                                // setpoint frame.
                                TXCOR  .UpdateValue ( "" + (char) ( (ushort) ( 24 ) ) + (char) ( (ushort) ( 7 ) ) + (char) ( Functions.Low( (ushort) ( S )) ) + (char) ( (ushort) ( 0 ) ) + (char) ( (ushort) ( 192 ) ) + (char) ( (ushort) ( 81 ) )  ) ; 
                                __context__.SourceCodeLine = 374;
                                MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                                __context__.SourceCodeLine = 375;
                                Functions.Delay (  (int) ( 25 ) ) ; 
                                __context__.SourceCodeLine = 377;
                                // Eight-byte setpoint frame, the same layout type 5 uses. It
                                // carries ISETPOINT high byte then low byte; for example 225 gives
                                // bytes 0 and 225, and 300 gives 1 and 44. The value sent is the
                                // one computed before this poll; the recomputation follows after.
                                TXCOR  .UpdateValue ( "" + (char) ( (ushort) ( 2 ) ) + (char) ( (ushort) ( 9 ) ) + (char) ( Functions.Low( (ushort) ( S )) ) + (char) ( (ushort) ( 0 ) ) + (char) ( (ushort) ( 192 ) ) + (char) ( (ushort) ( 99 ) ) + (char) ( Functions.High( (ushort) ( ISETPOINT[ S ] )) ) + (char) ( Functions.Low( (ushort) ( ISETPOINT[ S ] )) )  ) ; 
                                __context__.SourceCodeLine = 378;
                                MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                                __context__.SourceCodeLine = 379;
                                Functions.Delay (  (int) ( 25 ) ) ; 
                                __context__.SourceCodeLine = 381;
                                // SIGN is the output last written by the RX$ handler from bit 7 of
                                // the reply's fourth byte. When it is 1 the offset is subtracted.
                                if ( Functions.TestForTrue  ( ( SIGN[ S ].Value)  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 383;
                                    // Example with SETPOINTNV 220 and OFFSET 5: SIGN 1 gives 215
                                    // here, and the else branch would give 225. The result is
                                    // truncated to ushort.
                                    ISETPOINT [ S ] = (ushort) ( (_SplusNVRAM.SETPOINTNV[ S ] - OFFSET[ S ].Value) ) ; 
                                    }
                                
                                else 
                                    { 
                                    __context__.SourceCodeLine = 387;
                                    ISETPOINT [ S ] = (ushort) ( (_SplusNVRAM.SETPOINTNV[ S ] + OFFSET[ S ].Value) ) ; 
                                    }
                                
                                __context__.SourceCodeLine = 390;
                                // Publishes the refreshed value, so after a poll SETPOINT_FB shows
                                // NVRAM setpoint plus or minus offset.
                                SETPOINT_FB [ S]. Value = (ushort) ( ISETPOINT[ S ] ) ; 
                                }
                            
                            }
                        
                        
                        __context__.SourceCodeLine = 357;
                        } 
                    
                    __context__.SourceCodeLine = 394;
                    // Cleared only after the whole loop, so single-zone commands stay blocked for
                    // the full poll, including every 250 ms pause.
                    POLLING = (ushort) ( 0 ) ; 
                    } 
                
                else if  ( Functions.TestForTrue  (  ( __SPLS_TMPVAR__SWTCH_1__ == ( 10 ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 399;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue( ENABLE[ ID ].Value ) && Functions.TestForTrue( Functions.Not( POLLING ) ) ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 401;
                        Functions.Delay (  (int) ( 25 ) ) ; 
                        __context__.SourceCodeLine = 402;
                        TXCOR  .UpdateValue ( "" + (char) ( (ushort) ( 24 ) ) + (char) ( (ushort) ( 7 ) ) + (char) ( Functions.Low( (ushort) ( ID )) ) + (char) ( (ushort) ( 0 ) ) + (char) ( (ushort) ( 192 ) ) + (char) ( (ushort) ( 55 ) )  ) ; 
                        __context__.SourceCodeLine = 403;
                        MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                        }
                    
                    } 
                
                else if  ( Functions.TestForTrue  (  ( __SPLS_TMPVAR__SWTCH_1__ == ( 11 ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 409;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue( ENABLE[ ID ].Value ) && Functions.TestForTrue( Functions.Not( POLLING ) ) ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 411;
                        Functions.Delay (  (int) ( 25 ) ) ; 
                        __context__.SourceCodeLine = 412;
                        TXCOR  .UpdateValue ( "" + (char) ( (ushort) ( 24 ) ) + (char) ( (ushort) ( 7 ) ) + (char) ( Functions.Low( (ushort) ( ID )) ) + (char) ( (ushort) ( 0 ) ) + (char) ( (ushort) ( 192 ) ) + (char) ( (ushort) ( 211 ) )  ) ; 
                        __context__.SourceCodeLine = 413;
                        MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                        }
                    
                    } 
                
                else if  ( Functions.TestForTrue  (  ( __SPLS_TMPVAR__SWTCH_1__ == ( 12 ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 419;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue( ENABLE[ ID ].Value ) && Functions.TestForTrue( Functions.Not( POLLING ) ) ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 421;
                        Functions.Delay (  (int) ( 25 ) ) ; 
                        __context__.SourceCodeLine = 422;
                        TXCOR  .UpdateValue ( "" + (char) ( (ushort) ( 4 ) ) + (char) ( (ushort) ( 7 ) ) + (char) ( Functions.Low( (ushort) ( ID )) ) + (char) ( (ushort) ( 0 ) ) + (char) ( (ushort) ( 208 ) ) + (char) ( (ushort) ( 1 ) )  ) ; 
                        __context__.SourceCodeLine = 423;
                        MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                        }
                    
                    } 
                
                else if  ( Functions.TestForTrue  (  ( __SPLS_TMPVAR__SWTCH_1__ == ( 14 ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 429;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue( ENABLE[ ID ].Value ) && Functions.TestForTrue( Functions.Not( POLLING ) ) ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 431;
                        Functions.Delay (  (int) ( 25 ) ) ; 
                        __context__.SourceCodeLine = 432;
                        TXCOR  .UpdateValue ( "" + (char) ( (ushort) ( 24 ) ) + (char) ( (ushort) ( 7 ) ) + (char) ( Functions.Low( (ushort) ( ID )) ) + (char) ( (ushort) ( 0 ) ) + (char) ( (ushort) ( 192 ) ) + (char) ( (ushort) ( 81 ) )  ) ; 
                        __context__.SourceCodeLine = 433;
                        MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                        }
                    
                    } 
                
                else if  ( Functions.TestForTrue  (  ( __SPLS_TMPVAR__SWTCH_1__ == ( 5 ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 439;
                    // Type 5 sends the zone's ISETPOINT. It is used by the resend cycle and by
                    // CENTRALIZE going high, and it needs the zone enabled and no poll in
                    // progress. Otherwise it sends nothing and no retry follows here.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue( ENABLE[ ID ].Value ) && Functions.TestForTrue( Functions.Not( POLLING ) ) ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 441;
                        Functions.Delay (  (int) ( 25 ) ) ; 
                        __context__.SourceCodeLine = 442;
                        // Setpoint frame for one zone. Bytes 7 and 8 are ISETPOINT split high/low;
                        // for example 215 gives 0 and 215.
                        TXCOR  .UpdateValue ( "" + (char) ( (ushort) ( 2 ) ) + (char) ( (ushort) ( 9 ) ) + (char) ( Functions.Low( (ushort) ( ID )) ) + (char) ( (ushort) ( 0 ) ) + (char) ( (ushort) ( 192 ) ) + (char) ( (ushort) ( 99 ) ) + (char) ( Functions.High( (ushort) ( ISETPOINT[ ID ] )) ) + (char) ( Functions.Low( (ushort) ( ISETPOINT[ ID ] )) )  ) ; 
                        __context__.SourceCodeLine = 443;
                        MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                        }
                    
                    } 
                
                else if  ( Functions.TestForTrue  (  ( __SPLS_TMPVAR__SWTCH_1__ == ( 1 ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 449;
                    // Type 1 from EV_ON. It has no POLLING guard and no leading delay, so it can
                    // go out in the middle of a poll sequence.
                    if ( Functions.TestForTrue  ( ( ENABLE[ ID ].Value)  ) ) 
                        { 
                        __context__.SourceCodeLine = 451;
                        // Heat mode is checked first. If both MODE_HEAT and MODE_COOL are high,
                        // only the heat frame is sent; if neither is high, nothing is sent.
                        if ( Functions.TestForTrue  ( ( MODE_HEAT[ ID ].Value)  ) ) 
                            { 
                            __context__.SourceCodeLine = 453;
                            TXCOR  .UpdateValue ( "" + (char) ( 9 ) + (char) ( 9 ) + (char) ( Functions.Low( (ushort) ( ID )) ) + (char) ( 0 ) + (char) ( 208 ) + (char) ( 81 ) + (char) ( 0 ) + (char) ( 0 )  ) ; 
                            __context__.SourceCodeLine = 454;
                            MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                            }
                        
                        else 
                            {
                            __context__.SourceCodeLine = 456;
                            if ( Functions.TestForTrue  ( ( MODE_COOL[ ID ].Value)  ) ) 
                                { 
                                __context__.SourceCodeLine = 458;
                                TXCOR  .UpdateValue ( "" + (char) ( 9 ) + (char) ( 9 ) + (char) ( Functions.Low( (ushort) ( ID )) ) + (char) ( 0 ) + (char) ( 208 ) + (char) ( 80 ) + (char) ( 0 ) + (char) ( 0 )  ) ; 
                                __context__.SourceCodeLine = 459;
                                MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                                }
                            
                            }
                        
                        }
                    
                    } 
                
                else if  ( Functions.TestForTrue  (  ( __SPLS_TMPVAR__SWTCH_1__ == ( 2 ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 466;
                    // Type 2 from EV_OFF and from CENTRALIZE changes. It has the same structure as
                    // type 1 but different sixth bytes, and likewise has no POLLING guard.
                    if ( Functions.TestForTrue  ( ( ENABLE[ ID ].Value)  ) ) 
                        { 
                        __context__.SourceCodeLine = 468;
                        if ( Functions.TestForTrue  ( ( MODE_HEAT[ ID ].Value)  ) ) 
                            { 
                            __context__.SourceCodeLine = 470;
                            TXCOR  .UpdateValue ( "" + (char) ( 9 ) + (char) ( 9 ) + (char) ( Functions.Low( (ushort) ( ID )) ) + (char) ( 0 ) + (char) ( 208 ) + (char) ( 209 ) + (char) ( 0 ) + (char) ( 0 )  ) ; 
                            __context__.SourceCodeLine = 471;
                            MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                            }
                        
                        else 
                            {
                            __context__.SourceCodeLine = 473;
                            if ( Functions.TestForTrue  ( ( MODE_COOL[ ID ].Value)  ) ) 
                                { 
                                __context__.SourceCodeLine = 475;
                                TXCOR  .UpdateValue ( "" + (char) ( 9 ) + (char) ( 9 ) + (char) ( Functions.Low( (ushort) ( ID )) ) + (char) ( 0 ) + (char) ( 208 ) + (char) ( 208 ) + (char) ( 0 ) + (char) ( 0 )  ) ; 
                                __context__.SourceCodeLine = 476;
                                MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                                }
                            
                            }
                        
                        }
                    
                    } 
                
                else if  ( Functions.TestForTrue  (  ( __SPLS_TMPVAR__SWTCH_1__ == ( 3 ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 484;
                    ushort __FN_FORSTART_VAL__2 = (ushort) ( 16 ) ;
                    ushort __FN_FOREND_VAL__2 = (ushort)(240); 
                    ushort __FN_FORSTEP_VAL__2 = (ushort)(16); 
                    for ( S  = __FN_FORSTART_VAL__2 ; (__FN_FORSTEP_VAL__2 > 0)  ? ( (S  >= __FN_FORSTART_VAL__2) && (S  <= __FN_FOREND_VAL__2) ) : ( (S  <= __FN_FORSTART_VAL__2) && (S  >= __FN_FOREND_VAL__2) ) ; S  += (ushort)__FN_FORSTEP_VAL__2) 
                        { 
                        __context__.SourceCodeLine = 486;
                        // Type 3, broadcast from MODE_COOL and at startup. Every enabled zone
                        // whose MODE_HEAT input is low gets the same eight bytes as the type-2
                        // heat frame, 250 ms apart.
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue( Functions.Not( MODE_HEAT[ S ].Value ) ) && Functions.TestForTrue( ENABLE[ S ].Value ) ))  ) ) 
                            { 
                            __context__.SourceCodeLine = 488;
                            TXCOR  .UpdateValue ( "" + (char) ( 9 ) + (char) ( 9 ) + (char) ( Functions.Low( (ushort) ( S )) ) + (char) ( 0 ) + (char) ( 208 ) + (char) ( 209 ) + (char) ( 0 ) + (char) ( 0 )  ) ; 
                            __context__.SourceCodeLine = 489;
                            MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                            __context__.SourceCodeLine = 490;
                            Functions.Delay (  (int) ( 25 ) ) ; 
                            }
                        
                        
                        __context__.SourceCodeLine = 484;
                        } 
                    
                    } 
                
                else if  ( Functions.TestForTrue  (  ( __SPLS_TMPVAR__SWTCH_1__ == ( 4 ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 497;
                    ushort __FN_FORSTART_VAL__3 = (ushort) ( 16 ) ;
                    ushort __FN_FOREND_VAL__3 = (ushort)(240); 
                    ushort __FN_FORSTEP_VAL__3 = (ushort)(16); 
                    for ( S  = __FN_FORSTART_VAL__3 ; (__FN_FORSTEP_VAL__3 > 0)  ? ( (S  >= __FN_FORSTART_VAL__3) && (S  <= __FN_FOREND_VAL__3) ) : ( (S  <= __FN_FORSTART_VAL__3) && (S  >= __FN_FOREND_VAL__3) ) ; S  += (ushort)__FN_FORSTEP_VAL__3) 
                        { 
                        __context__.SourceCodeLine = 499;
                        // Type 4, broadcast from MODE_HEAT and at startup. Every enabled zone
                        // whose MODE_COOL input is low gets the same bytes as the type-2 cool
                        // frame.
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue( Functions.Not( MODE_COOL[ S ].Value ) ) && Functions.TestForTrue( ENABLE[ S ].Value ) ))  ) ) 
                            { 
                            __context__.SourceCodeLine = 501;
                            TXCOR  .UpdateValue ( "" + (char) ( 9 ) + (char) ( 9 ) + (char) ( Functions.Low( (ushort) ( S )) ) + (char) ( 0 ) + (char) ( 208 ) + (char) ( 208 ) + (char) ( 0 ) + (char) ( 0 )  ) ; 
                            __context__.SourceCodeLine = 502;
                            MakeString ( TX__DOLLAR__ , "{0}", TXCOR ) ; 
                            __context__.SourceCodeLine = 503;
                            Functions.Delay (  (int) ( 25 ) ) ; 
                            }
                        
                        
                        __context__.SourceCodeLine = 497;
                        } 
                    
                    } 
                
                } 
            
            
            __context__.SourceCodeLine = 509;
            TYPE = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 510;
            // Lowered even if another call raised BUSY meanwhile, so BUSY reflects only the most
            // recent finisher.
            BUSY  .Value = (ushort) ( 0 ) ; 
            
            // Callers ignore the return value.
            return 0; // default return value (none specified in module)
            
            }
            
        /// <summary>
        /// Startup and the endless resend cycle. It first sends the type-3 and type-4 broadcasts.
        /// It then loops forever over the fifteen zone addresses, resending each centralized zone's
        /// setpoint and sleeping so that a cycle lasts about 60 s.
        /// </summary>
        public override object FunctionMain (  object __obj__ ) 
            { 
            ushort S = 0;
            
            ushort IDLE = 0;
            
            ushort NUMSYNC = 0;
            
            
            try
            {
                SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                
                __context__.SourceCodeLine = 521;
                // Runs only when initialization completes with result 0. Otherwise nothing here
                // runs and no periodic resend happens.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( WaitForInitializationComplete( ) == 0 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 523;
                    IDLE = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 524;
                    IARRAY = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 525;
                    POLLING = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 527;
                    // Both broadcasts go out once before the loop. ID 1 is passed only because a
                    // value is required; types 3 and 4 ignore it.
                    COMMANDTYPE (  __context__ , (ushort)( 3), (ushort)( 1)) ; 
                    __context__.SourceCodeLine = 528;
                    COMMANDTYPE (  __context__ , (ushort)( 4), (ushort)( 1)) ; 
                    __context__.SourceCodeLine = 530;
                    // Never exits. All later work in this thread is the periodic resend, and
                    // exceptions end it through ObjectCatchHandler.
                    while ( Functions.TestForTrue  ( ( 1)  ) ) 
                        { 
                        __context__.SourceCodeLine = 532;
                        S = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 533;
                        NUMSYNC = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 535;
                        ushort __FN_FORSTART_VAL__4 = (ushort) ( 16 ) ;
                        ushort __FN_FOREND_VAL__4 = (ushort)(240); 
                        ushort __FN_FORSTEP_VAL__4 = (ushort)(16); 
                        for ( S  = __FN_FORSTART_VAL__4 ; (__FN_FORSTEP_VAL__4 > 0)  ? ( (S  >= __FN_FORSTART_VAL__4) && (S  <= __FN_FOREND_VAL__4) ) : ( (S  <= __FN_FORSTART_VAL__4) && (S  >= __FN_FOREND_VAL__4) ) ; S  += (ushort)__FN_FORSTEP_VAL__4) 
                            { 
                            __context__.SourceCodeLine = 537;
                            // On the first pass IDLE is 0, so this branch only checks stored
                            // setpoints and sends nothing. From the second pass on, the else
                            // branch resends.
                            if ( Functions.TestForTrue  ( ( Functions.Not( IDLE ))  ) ) 
                                { 
                                __context__.SourceCodeLine = 539;
                                // Any enabled zone whose stored setpoint lies outside 160–320,
                                // including the 0 of never-written NVRAM, is reset to 160.
                                // ISETPOINT and SETPOINT_FB are not updated here.
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue( ENABLE[ S ].Value ) && ( (_SplusNVRAM.SETPOINTNV[ S ] < 160) || (_SplusNVRAM.SETPOINTNV[ S ] > 320) ) ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 541;
                                    _SplusNVRAM.SETPOINTNV[ S ] = (ushort) ( 160 ) ; 
                                    __context__.SourceCodeLine = 542;
                                    } 
                                
                                } 
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 550;
                                // Only zones that are both enabled and centralized are resent and
                                // counted in NUMSYNC. The count can be at most 15, the number of
                                // addresses visited.
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue( ENABLE[ S ].Value ) && Functions.TestForTrue( CENTRALIZE[ S ].Value ) ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 552;
                                    NUMSYNC = (ushort) ( (NUMSYNC + 1) ) ; 
                                    __context__.SourceCodeLine = 553;
                                    // Type 5 also needs POLLING clear. During a poll it sends
                                    // nothing, yet the zone is still counted and the 1 s pause
                                    // still taken.
                                    COMMANDTYPE (  __context__ , (ushort)( 5), (ushort)( S)) ; 
                                    __context__.SourceCodeLine = 554;
                                    // 100 ticks is 1 s per synced zone. The closing sleep
                                    // subtracts the same amount, so a cycle stays near 60 s.
                                    Functions.Delay (  (int) ( 100 ) ) ; 
                                    } 
                                
                                } 
                            
                            
                            __context__.SourceCodeLine = 535;
                            } 
                        
                        __context__.SourceCodeLine = 559;
                        // Logs to the console only when at least one zone was resent.
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt (NUMSYNC > 0))  ) ) 
                            { 
                            __context__.SourceCodeLine = 562;
                            Print( "MODULE: [{0}] 'BRIBELIA-Garneto_Thermo_Full-address_v2.01'\r\n", GetSymbolInstanceName() ) ; 
                            __context__.SourceCodeLine = 563;
                            Print( "NumSync= {0:d}\r\n", (short)NUMSYNC) ; 
                            __context__.SourceCodeLine = 564;
                            // The tick count is printed followed by a literal "0ms", turning
                            // hundredths into milliseconds in text. For example NUMSYNC 3 prints
                            // 5700 followed by 0ms, that is 57000 ms.
                            Print( "TimeScan= {0:d}0ms\r\n", (short)(6000 - (NUMSYNC * 100))) ; 
                            }
                        
                        __context__.SourceCodeLine = 568;
                        // Set after the check pass, so the first real resend happens one full
                        // sleep, about 60 s, after startup.
                        IDLE = (ushort) ( 1 ) ; 
                        __context__.SourceCodeLine = 569;
                        // Sleep of 6000 − NUMSYNC·100 ticks. With 3 zones that is 5700 ticks, or
                        // 57 s, after about 3.75 s spent sending, since each type-5 call adds 250
                        // ms. With 15 zones the sleep falls to 4500 ticks, or 45 s.
                        Functions.Delay (  (int) ( (6000 - (NUMSYNC * 100)) ) ) ; 
                        __context__.SourceCodeLine = 530;
                        } 
                    
                    }
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            return __obj__;
            }
            
        /// <summary>
        /// Parses one frame from RX$. Byte 1 selects the message kind, byte 2 is the zone address
        /// and byte 3 a subcode. Each of the four kinds handled updates feedback only when ENABLE
        /// is high for that address; frames matching none of them are ignored.
        /// </summary>
        object RX__DOLLAR___OnChange_0 ( Object __EventInfo__ )
        
            {
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                ushort COMIDX = 0;
                ushort ADDR = 0;
                ushort SUBC = 0;
                
                
                __context__.SourceCodeLine = 582;
                // Byte() positions start at 1, so these are the first three characters of the
                // received string.
                COMIDX = (ushort) ( Byte( RX__DOLLAR__, (int)( 1 ) ) ) ; 
                __context__.SourceCodeLine = 583;
                ADDR = (ushort) ( Byte( RX__DOLLAR__, (int)( 2 ) ) ) ; 
                __context__.SourceCodeLine = 584;
                SUBC = (ushort) ( Byte( RX__DOLLAR__, (int)( 3 ) ) ) ; 
                __context__.SourceCodeLine = 586;
                // Kind 10 reports heat/cool state from bits of byte 3. No subcode check is made.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (COMIDX == 10) && Functions.TestForTrue( ENABLE[ ADDR ].Value ) ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 588;
                    // Bit 7 of byte 3 decides on or off. When it is 0 the matching feedback is set
                    // to 1; when it is 1 it is cleared.
                    ushort __SPLS_TMPVAR__WTCASEVAL__1 = (ushort)( Bit( RX__DOLLAR__, (ushort)( 3 ), (ushort)( 7 ) ) ) ; 
                    
                    { } 
                    
                    // Runs exactly once: the unconditional break at the end turns this loop into a
                    // single switch.
                    while ( true )
                        {
                        __context__.SourceCodeLine = 588;
                        if ( __SPLS_TMPVAR__WTCASEVAL__1 == ( 0 ) ) 
                            { 
                            __context__.SourceCodeLine = 592;
                            // Bit 0 of byte 3 chooses which feedback to change: 1 means
                            // EV_HEAT_FB, 0 means EV_COOL_FB.
                            ushort __SPLS_TMPVAR__CASEVAL__1 = (ushort)( Bit( RX__DOLLAR__, (ushort)( 3 ), (ushort)( 0 ) ) ) ; 
                            
                            { } 
                            if (  /* _SPLS_SELECT */  __SPLS_TMPVAR__CASEVAL__1 == (ushort) ( 1 ) )  // _SPLS_CASE
                                { 
                                __context__.SourceCodeLine = 596;
                                EV_HEAT_FB[ ADDR].Value = (ushort) ( 1 ) ; 
                                }
                            
                            else 
                                  {  // _SPLS_CASE
                                if (  /* _SPLS_SELECT */  __SPLS_TMPVAR__CASEVAL__1 == (ushort) ( 0 ) )  // _SPLS_CASE
                                    { 
                                    __context__.SourceCodeLine = 600;
                                    EV_COOL_FB[ ADDR].Value = (ushort) ( 1 ) ; 
                                    } 
                                
                                } 
                            
                            } 
                        
                        else if ( __SPLS_TMPVAR__WTCASEVAL__1 == ( 1 ) ) 
                            {
                            __context__.SourceCodeLine = 606;
                            ushort __SPLS_TMPVAR__CASEVAL__2 = (ushort)( Bit( RX__DOLLAR__, (ushort)( 3 ), (ushort)( 0 ) ) ) ; 
                            
                            { } 
                            if (  /* _SPLS_SELECT */  __SPLS_TMPVAR__CASEVAL__2 == (ushort) ( 1 ) )  // _SPLS_CASE
                                { 
                                __context__.SourceCodeLine = 610;
                                EV_HEAT_FB[ ADDR].Value = (ushort) ( 0 ) ; 
                                }
                            
                            else 
                                  {  // _SPLS_CASE
                                if (  /* _SPLS_SELECT */  __SPLS_TMPVAR__CASEVAL__2 == (ushort) ( 0 ) )  // _SPLS_CASE
                                    { 
                                    __context__.SourceCodeLine = 614;
                                    EV_COOL_FB[ ADDR].Value = (ushort) ( 0 ) ; 
                                    } 
                                
                                } 
                            
                            } 
                        
                    
                        break ; 
                        } 
                    
                    __context__.SourceCodeLine = 620;
                    } 
                
                __context__.SourceCodeLine = 626;
                // Kind 11 with subcode 35 carries a temperature.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (COMIDX == 11) && (SUBC == 35) && Functions.TestForTrue( ENABLE[ ADDR ].Value ) ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 628;
                    // Bytes 4 and 5 are combined high byte first. For example bytes 1 and 44 give
                    // 1·256 + 44 = 300.
                    TEMP [ ADDR]. Value = (ushort) ( (Functions.Low( Byte( RX__DOLLAR__, (int)( 4 ) ) ) * 256 + Functions.Low( Byte( RX__DOLLAR__, (int)( 5 ) ) )) ) ; 
                    __context__.SourceCodeLine = 630;
                    } 
                
                __context__.SourceCodeLine = 636;
                // Kind 12 with subcode 67 carries the offset. It is accepted only for zones that
                // are enabled and centralized.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (COMIDX == 12) && (SUBC == 67) && Functions.TestForTrue( ENABLE[ ADDR ].Value ) && Functions.TestForTrue( CENTRALIZE[ ADDR ].Value ) ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 638;
                    // SIGN takes bit 7 of byte 4. It is written first because the branches below
                    // read it back to choose how to decode byte 5.
                    SIGN [ ADDR]. Value = (int) ( Bit( RX__DOLLAR__, (ushort)( 4 ), (ushort)( 7 ) ) ) ; 
                    __context__.SourceCodeLine = 639;
                    // Bytes 128 and 0 raise LOCALOFF and leave OFFSET and ISETPOINT untouched.
                    // SIGN has still been set to 1 above, since 128 has bit 7 set.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (Functions.Low( Byte( RX__DOLLAR__, (int)( 4 ) ) ) == 128) && (Functions.Low( Byte( RX__DOLLAR__, (int)( 5 ) ) ) == 0) ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 641;
                        LOCALOFF [ ADDR]. Value = (int) ( 1 ) ; 
                        }
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 645;
                        LOCALOFF [ ADDR]. Value = (int) ( 0 ) ; 
                        __context__.SourceCodeLine = 646;
                        if ( Functions.TestForTrue  ( ( SIGN[ ADDR ].Value)  ) ) 
                            { 
                            __context__.SourceCodeLine = 648;
                            // Byte 5 is read as a negative two's-complement byte, and its
                            // magnitude is stored. For example byte 5 = 253 gives a ones
                            // complement of 2, plus 1 is 3, so OFFSET becomes 3 and is subtracted
                            // from the setpoint.
                            OFFSET [ ADDR]. Value = (ushort) ( (Functions.Low( Functions.OnesComplement( Byte( RX__DOLLAR__, (int)( 5 ) ) ) ) + 1) ) ; 
                            __context__.SourceCodeLine = 649;
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( OFFSET[ ADDR ].Value != Functions.Low( Functions.OnesComplement( Byte( RX__DOLLAR__, (int)( 5 ) ) ) ) ))  ) ) 
                                { 
                                __context__.SourceCodeLine = 651;
                                ISETPOINT [ ADDR ] = (ushort) ( (_SplusNVRAM.SETPOINTNV[ ADDR ] - OFFSET[ ADDR ].Value) ) ; 
                                }
                            
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 656;
                            // Positive case: byte 5 is used as is. For example 3 gives OFFSET 3,
                            // and ISETPOINT becomes SETPOINTNV + 3.
                            OFFSET [ ADDR]. Value = (ushort) ( Functions.Low( Byte( RX__DOLLAR__, (int)( 5 ) ) ) ) ; 
                            __context__.SourceCodeLine = 657;
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (OFFSET[ ADDR ].Value == Functions.Low( Byte( RX__DOLLAR__, (int)( 5 ) ) )))  ) ) 
                                { 
                                __context__.SourceCodeLine = 659;
                                ISETPOINT [ ADDR ] = (ushort) ( (_SplusNVRAM.SETPOINTNV[ ADDR ] + OFFSET[ ADDR ].Value) ) ; 
                                }
                            
                            } 
                        
                        __context__.SourceCodeLine = 663;
                        // Published for every non-local-off reply of this kind, whether or not
                        // ISETPOINT changed.
                        SETPOINT_FB [ ADDR]. Value = (ushort) ( ISETPOINT[ ADDR ] ) ; 
                        }
                    
                    __context__.SourceCodeLine = 666;
                    } 
                
                __context__.SourceCodeLine = 674;
                // Kind 21 with subcode 211 reports the device's own setpoint. SETPOINT_FB is
                // overwritten from bytes 4 and 5, high byte first, without touching ISETPOINT or
                // NVRAM.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (COMIDX == 21) && (SUBC == 211) && Functions.TestForTrue( ENABLE[ ADDR ].Value ) ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 676;
                    SETPOINT_FB [ ADDR]. Value = (ushort) ( (Functions.Low( Byte( RX__DOLLAR__, (int)( 4 ) ) ) * 256 + Functions.Low( Byte( RX__DOLLAR__, (int)( 5 ) ) )) ) ; 
                    __context__.SourceCodeLine = 678;
                    }
                
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this;
            
        }
        
    /// <summary>
    /// Accepts a new setpoint for one zone into NVRAM and feedback. It sends nothing itself; the
    /// value reaches the device on the next type-5 resend or when CENTRALIZE goes high.
    /// </summary>
    object SETPOINT_OnChange_1 ( Object __EventInfo__ )
    
        {
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            
            
            __context__.SourceCodeLine = 689;
            // Array index of the SETPOINT input that changed, from 1 to 240.
            IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
            __context__.SourceCodeLine = 690;
            // Values outside 160–320, or zones not both enabled and centralized, are ignored
            // completely. NVRAM and feedback keep their old values.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( ENABLE[ IARRAY ].Value ) && Functions.TestForTrue( CENTRALIZE[ IARRAY ].Value ) && ( SETPOINT[ IARRAY ].UshortValue >= 160 ) && ( SETPOINT[ IARRAY ].UshortValue <= 320 ) ))  ) ) 
                { 
                __context__.SourceCodeLine = 692;
                // Stored in NVRAM, so the accepted value survives a restart and feeds the later
                // ISETPOINT recomputations and the startup range check.
                _SplusNVRAM.SETPOINTNV[ IARRAY ] = (ushort) ( SETPOINT[ IARRAY ].UshortValue ) ; 
                __context__.SourceCodeLine = 694;
                // SIGN and OFFSET come from the last kind-12 reply for this zone; both are 0
                // before any reply, so ISETPOINT equals the stored value.
                if ( Functions.TestForTrue  ( ( SIGN[ IARRAY ].Value)  ) ) 
                    { 
                    __context__.SourceCodeLine = 696;
                    ISETPOINT [ IARRAY ] = (ushort) ( (_SplusNVRAM.SETPOINTNV[ IARRAY ] - OFFSET[ IARRAY ].Value) ) ; 
                    }
                
                else 
                    { 
                    __context__.SourceCodeLine = 700;
                    ISETPOINT [ IARRAY ] = (ushort) ( (_SplusNVRAM.SETPOINTNV[ IARRAY ] + OFFSET[ IARRAY ].Value) ) ; 
                    }
                
                __context__.SourceCodeLine = 703;
                // Shows the offset-adjusted value, not the raw SETPOINT input.
                SETPOINT_FB [ IARRAY]. Value = (ushort) ( ISETPOINT[ IARRAY ] ) ; 
                }
            
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
/// <summary>
/// Mirrors each ENABLE input onto its ENABLE_FB output on both edges.
/// </summary>
object ENABLE_OnChange_2 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        
        __context__.SourceCodeLine = 709;
        IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 710;
        // Same index on both sides, so ENABLE[n] drives ENABLE_FB[n].
        ENABLE_FB [ IARRAY]. Value = (int) ( (ushort)ENABLE[ IARRAY ].Value ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Mirrors CENTRALIZE to its feedback. On a rising edge it pushes the zone's setpoint; on either
/// edge it then sends a type-2 frame half a second later.
/// </summary>
object CENTRALIZE_OnChange_3 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        // The zone index is local here: the sends below wait, and other zones' events write the
        // shared IARRAY meanwhile.
        ushort IARRAY = 0;
        
        
        __context__.SourceCodeLine = 715;
        IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 716;
        // Feedback follows the input on both rising and falling edges.
        CENTRALIZE_FB [ IARRAY]. Value = (int) ( (ushort)CENTRALIZE[ IARRAY ].Value ) ; 
        __context__.SourceCodeLine = 717;
        if ( Functions.TestForTrue  ( ( CENTRALIZE[ IARRAY ].Value)  ) ) 
            { 
            __context__.SourceCodeLine = 719;
            // Type 5 sends only if the zone is enabled and no poll is running. SETPOINT_FB is
            // refreshed below either way.
            COMMANDTYPE (  __context__ , (ushort)( 5), (ushort)( IARRAY)) ; 
            __context__.SourceCodeLine = 720;
            SETPOINT_FB [ IARRAY]. Value = (ushort) ( ISETPOINT[ IARRAY ] ) ; 
            }
        
        __context__.SourceCodeLine = 722;
        // 50 ticks, half a second, between the setpoint frame and the type-2 frame. It also
        // applies when CENTRALIZE fell and nothing was sent before.
        Functions.Delay (  (int) ( 50 ) ) ; 
        __context__.SourceCodeLine = 723;
        // Type 2 sends only if the zone is enabled and MODE_HEAT or MODE_COOL is high.
        COMMANDTYPE (  __context__ , (ushort)( 2), (ushort)( IARRAY)) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// A press on EV_ON[n] sends the type-1 frame to zone n, but only for zones that are enabled and
/// centralized.
/// </summary>
object EV_ON_OnPush_4 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        
        __context__.SourceCodeLine = 730;
        IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 731;
        // The same enable-and-centralized gate is used by EV_OFF, MODE_HEAT and MODE_COOL.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( ENABLE[ IARRAY ].Value ) && Functions.TestForTrue( CENTRALIZE[ IARRAY ].Value ) ))  ) ) 
            { 
            __context__.SourceCodeLine = 733;
            COMMANDTYPE (  __context__ , (ushort)( 1), (ushort)( IARRAY)) ; 
            }
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// A press on EV_OFF[n] sends the type-2 frame to zone n when it is enabled and centralized.
/// </summary>
object EV_OFF_OnPush_5 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        
        __context__.SourceCodeLine = 739;
        IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 740;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( ENABLE[ IARRAY ].Value ) && Functions.TestForTrue( CENTRALIZE[ IARRAY ].Value ) ))  ) ) 
            { 
            __context__.SourceCodeLine = 742;
            COMMANDTYPE (  __context__ , (ushort)( 2), (ushort)( IARRAY)) ; 
            }
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// A press on POLL starts the type-13 poll over all enabled zones. The 0 passed as ID is ignored by
/// that type.
/// </summary>
object POLL_OnPush_6 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        
        __context__.SourceCodeLine = 748;
        COMMANDTYPE (  __context__ , (ushort)( 13), (ushort)( 0)) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// A press on MODE_HEAT[n] is checked only against zone n's enable and centralize inputs. If they
/// pass, the type-4 broadcast goes to every enabled zone whose MODE_COOL is low, not just zone n.
/// </summary>
object MODE_HEAT_OnPush_7 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        
        __context__.SourceCodeLine = 753;
        IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 754;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( ENABLE[ IARRAY ].Value ) && Functions.TestForTrue( CENTRALIZE[ IARRAY ].Value ) ))  ) ) 
            { 
            __context__.SourceCodeLine = 756;
            COMMANDTYPE (  __context__ , (ushort)( 4), (ushort)( IARRAY)) ; 
            }
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Mirror of the MODE_HEAT handler. It triggers the type-3 broadcast to every enabled zone whose
/// MODE_HEAT is low.
/// </summary>
object MODE_COOL_OnPush_8 ( Object __EventInfo__ )

    {
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        
        __context__.SourceCodeLine = 762;
        IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 763;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( Functions.TestForTrue( ENABLE[ IARRAY ].Value ) && Functions.TestForTrue( CENTRALIZE[ IARRAY ].Value ) ))  ) ) 
            { 
            __context__.SourceCodeLine = 765;
            COMMANDTYPE (  __context__ , (ushort)( 3), (ushort)( IARRAY)) ; 
            }
        
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Creates every join object and registers it under its join number, allocates ISETPOINT and the
/// NVRAM array, attaches the event handlers, then hands the NVRAM object to the base class.
/// </summary>
public override void LogosSplusInitialize()
    {
    _SplusNVRAM = new SplusNVRAM( this );
    // 241 slots so zone address n indexes slot n directly, matching the join arrays, which are
    // filled from index 1.
    ISETPOINT  = new ushort[ 241 ];
    _SplusNVRAM.SETPOINTNV  = new ushort[ 241 ];
    
    POLL = new DigitalInput( POLL__DigitalInput__, this );
    m_DigitalInputList.Add( POLL__DigitalInput__, POLL );
    
    // Array slots run 1..240; slot i+1 is bound to join ENABLE__DigitalInput__ + i, so ENABLE[1]
    // is join 1 and ENABLE[240] is join 240.
    ENABLE = new InOutArray<DigitalInput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        ENABLE[i+1] = new DigitalInput( ENABLE__DigitalInput__ + i, ENABLE__DigitalInput__, this );
        m_DigitalInputList.Add( ENABLE__DigitalInput__ + i, ENABLE[i+1] );
        }
    
    CENTRALIZE = new InOutArray<DigitalInput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        CENTRALIZE[i+1] = new DigitalInput( CENTRALIZE__DigitalInput__ + i, CENTRALIZE__DigitalInput__, this );
        m_DigitalInputList.Add( CENTRALIZE__DigitalInput__ + i, CENTRALIZE[i+1] );
        }
    
    EV_ON = new InOutArray<DigitalInput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        EV_ON[i+1] = new DigitalInput( EV_ON__DigitalInput__ + i, EV_ON__DigitalInput__, this );
        m_DigitalInputList.Add( EV_ON__DigitalInput__ + i, EV_ON[i+1] );
        }
    
    EV_OFF = new InOutArray<DigitalInput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        EV_OFF[i+1] = new DigitalInput( EV_OFF__DigitalInput__ + i, EV_OFF__DigitalInput__, this );
        m_DigitalInputList.Add( EV_OFF__DigitalInput__ + i, EV_OFF[i+1] );
        }
    
    MODE_HEAT = new InOutArray<DigitalInput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        MODE_HEAT[i+1] = new DigitalInput( MODE_HEAT__DigitalInput__ + i, MODE_HEAT__DigitalInput__, this );
        m_DigitalInputList.Add( MODE_HEAT__DigitalInput__ + i, MODE_HEAT[i+1] );
        }
    
    MODE_COOL = new InOutArray<DigitalInput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        MODE_COOL[i+1] = new DigitalInput( MODE_COOL__DigitalInput__ + i, MODE_COOL__DigitalInput__, this );
        m_DigitalInputList.Add( MODE_COOL__DigitalInput__ + i, MODE_COOL[i+1] );
        }
    
    BUSY = new DigitalOutput( BUSY__DigitalOutput__, this );
    m_DigitalOutputList.Add( BUSY__DigitalOutput__, BUSY );
    
    ENABLE_FB = new InOutArray<DigitalOutput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        ENABLE_FB[i+1] = new DigitalOutput( ENABLE_FB__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( ENABLE_FB__DigitalOutput__ + i, ENABLE_FB[i+1] );
        }
    
    CENTRALIZE_FB = new InOutArray<DigitalOutput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        CENTRALIZE_FB[i+1] = new DigitalOutput( CENTRALIZE_FB__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( CENTRALIZE_FB__DigitalOutput__ + i, CENTRALIZE_FB[i+1] );
        }
    
    EV_HEAT_FB = new InOutArray<DigitalOutput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        EV_HEAT_FB[i+1] = new DigitalOutput( EV_HEAT_FB__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( EV_HEAT_FB__DigitalOutput__ + i, EV_HEAT_FB[i+1] );
        }
    
    EV_COOL_FB = new InOutArray<DigitalOutput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        EV_COOL_FB[i+1] = new DigitalOutput( EV_COOL_FB__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( EV_COOL_FB__DigitalOutput__ + i, EV_COOL_FB[i+1] );
        }
    
    SIGN = new InOutArray<DigitalOutput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        SIGN[i+1] = new DigitalOutput( SIGN__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( SIGN__DigitalOutput__ + i, SIGN[i+1] );
        }
    
    LOCALOFF = new InOutArray<DigitalOutput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        LOCALOFF[i+1] = new DigitalOutput( LOCALOFF__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( LOCALOFF__DigitalOutput__ + i, LOCALOFF[i+1] );
        }
    
    SETPOINT = new InOutArray<AnalogInput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        SETPOINT[i+1] = new AnalogInput( SETPOINT__AnalogSerialInput__ + i, SETPOINT__AnalogSerialInput__, this );
        m_AnalogInputList.Add( SETPOINT__AnalogSerialInput__ + i, SETPOINT[i+1] );
        }
    
    SETPOINT_FB = new InOutArray<AnalogOutput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        SETPOINT_FB[i+1] = new AnalogOutput( SETPOINT_FB__AnalogSerialOutput__ + i, this );
        m_AnalogOutputList.Add( SETPOINT_FB__AnalogSerialOutput__ + i, SETPOINT_FB[i+1] );
        }
    
    TEMP = new InOutArray<AnalogOutput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        TEMP[i+1] = new AnalogOutput( TEMP__AnalogSerialOutput__ + i, this );
        m_AnalogOutputList.Add( TEMP__AnalogSerialOutput__ + i, TEMP[i+1] );
        }
    
    OFFSET = new InOutArray<AnalogOutput>( 240, this );
    for( uint i = 0; i < 240; i++ )
        {
        OFFSET[i+1] = new AnalogOutput( OFFSET__AnalogSerialOutput__ + i, this );
        m_AnalogOutputList.Add( OFFSET__AnalogSerialOutput__ + i, OFFSET[i+1] );
        }
    
    RX__DOLLAR__ = new StringInput( RX__DOLLAR____AnalogSerialInput__, 255, this );
    m_StringInputList.Add( RX__DOLLAR____AnalogSerialInput__, RX__DOLLAR__ );
    
    TX__DOLLAR__ = new StringOutput( TX__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( TX__DOLLAR____AnalogSerialOutput__, TX__DOLLAR__ );
    
    
    // RX$ is the only input registered with true as the second wrapper argument; every array
    // handler uses false.
    RX__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( RX__DOLLAR___OnChange_0, true ) );
    // One shared handler per array. Each handler recovers which element fired through
    // GetLastModifiedArrayIndex.
    for( uint i = 0; i < 240; i++ )
        SETPOINT[i+1].OnAnalogChange.Add( new InputChangeHandlerWrapper( SETPOINT_OnChange_1, false ) );
        
    for( uint i = 0; i < 240; i++ )
        ENABLE[i+1].OnDigitalChange.Add( new InputChangeHandlerWrapper( ENABLE_OnChange_2, false ) );
        
    for( uint i = 0; i < 240; i++ )
        CENTRALIZE[i+1].OnDigitalChange.Add( new InputChangeHandlerWrapper( CENTRALIZE_OnChange_3, false ) );
        
    for( uint i = 0; i < 240; i++ )
        EV_ON[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( EV_ON_OnPush_4, false ) );
        
    for( uint i = 0; i < 240; i++ )
        EV_OFF[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( EV_OFF_OnPush_5, false ) );
        
    POLL.OnDigitalPush.Add( new InputChangeHandlerWrapper( POLL_OnPush_6, false ) );
    
    for( uint i = 0; i < 240; i++ )
        MODE_HEAT[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( MODE_HEAT_OnPush_7, false ) );
        
    for( uint i = 0; i < 240; i++ )
        MODE_COOL[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( MODE_COOL_OnPush_8, false ) );
        
    // Registers SETPOINTNV with the base class before the NVRAM object is assigned below.
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    // Assigned last, after all NVRAM arrays exist.
    NVRAM = _SplusNVRAM;
    
    }

/// <summary>
/// No SIMPL# setup is needed; all initialization is done in LogosSplusInitialize.
/// </summary>
public override void LogosSimplSharpInitialize()
    {
    
    }

/// <summary>
/// Passes the instance name, reference ID and string encoding straight to SplusObject.
/// </summary>
public UserModuleClass_BRIBELIA_GARNETO_THERMO_FULL_ADDRESS_V2_01 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
        
        /// <summary>
        /// Holds the values kept in non-volatile memory. SETPOINTNV is its only field and is read
        /// and written by index 1..240.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
public class SplusNVRAM : SplusStructureBase
{

    /// <summary>
    /// Accepted setpoint per zone address. Only the SETPOINT handler and the out-of-range reset in
    /// FunctionMain write it.
    /// </summary>
    [SplusStructAttribute(0, false, true)]
    public ushort [] SETPOINTNV;
    
    
    
    public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
    
}

 /// <summary>
 /// Returns 1 for null and 0 otherwise.
 /// </summary>
 public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }

 /// <summary>
 /// Thin wrapper over CEvent that reports each boolean result from Reset, Set and Wait as 1 or 0.
 /// </summary>
 public class __CEvent__ : CEvent
{
    public __CEvent__() : base() {}
    public new void Close() { base.Close(); }

    public new int Reset() { return base.Reset() ? 1 : 0; }

    public new int Set() { return base.Set() ? 1 : 0; }
    public new int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
}

/// <summary>
/// Thin wrapper over CMutex; WaitForMutex reports its boolean result as 1 or 0.
/// </summary>
public class __CMutex__ : CMutex
{
    public __CMutex__() : base() {}
    public new void Close() { base.Close(); }
    public new void ReleaseMutex() { base.ReleaseMutex(); }

    public new int WaitForMutex()
    { return base.WaitForMutex() ? 1 : 0; }
}
}
}
