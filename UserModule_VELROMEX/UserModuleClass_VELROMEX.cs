/*
 * Bridges a byte-oriented serial link to per-channel control signals: pushes and level changes
 * become outgoing frames on TX, and incoming frames on RX update LEVELOUT and the retained levels
 * in NVRAM. Level changes on LEVELIN are not sent at once but flagged per channel in SENDLEVEL and
 * SENDREQ, then flushed by two timer chains. The clock chain (WAITCLOCKON, then WAITCLOCKOFF)
 * sends level frames in batches, and WAITREQ sends one request frame per touched channel after
 * changes stop. Every outgoing frame goes through COMMANDTYPE. FLAGDIM and the NVRAM DIM array
 * decide whether an incoming status frame is answered from the stored level or with a fresh
 * request. LogosSplusInitialize must run before any handler, since it allocates every array and
 * wait callback the handlers use.
 */
using System;
using System.Threading;
using Crestron;
using Crestron.Logos.SplusObjects;
using Crestron.Logos.SplusLibrary;
using Crestron.SimplSharp; 

namespace UserModule_VELROMEX
{
    /// <summary>
    /// One instance drives one link; all fields below are per instance except the static lock, and
    /// every handler and wait callback reads and writes them.
    /// </summary>
    public class UserModuleClass_VELROMEX : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        Crestron.Logos.SplusObjects.DigitalInput POLL;
        /// <summary>
        /// 255 push inputs indexed 1 to 255; a push on index n sends a type 2 frame for address n,
        /// and DIM_OFF does the same with type 3.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.DigitalInput> DIM_ON;
        InOutArray<Crestron.Logos.SplusObjects.DigitalInput> DIM_OFF;
        Crestron.Logos.SplusObjects.DigitalOutput BUSY;
        Crestron.Logos.SplusObjects.StringInput RX__DOLLAR__;
        Crestron.Logos.SplusObjects.StringOutput TX__DOLLAR__;
        /// <summary>
        /// LEVELIN has 255 entries, LEVELOUT only 239, so any code indexing LEVELOUT must keep the
        /// index between 1 and 239.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.AnalogInput> LEVELIN;
        InOutArray<Crestron.Logos.SplusObjects.AnalogOutput> LEVELOUT;
        /// <summary>
        /// Index of the most recently changed or pushed array input, shared by the LEVELIN, DIM_ON
        /// and DIM_OFF handlers; it is overwritten by each event.
        /// </summary>
        ushort IARRAY = 0;
        ushort DEST = 0;
        ushort SENDER = 0;
        /// <summary>
        /// Address byte of the most recent RX frame; WAITREQFEEDBACK reads it when it fires, not
        /// when it was armed, so a later frame within the wait time changes which address is
        /// requested.
        /// </summary>
        ushort IADDR = 0;
        /// <summary>
        /// Set to 1 from the moment WAITCLOCKON fires until WAITCLOCKOFF fires; while set, LEVELIN
        /// changes only raise flags and do not arm a new clock wait.
        /// </summary>
        ushort CLOCK = 0;
        /// <summary>
        /// Per-address state for addresses 0 to 239: 1 means no nonzero level has been reported
        /// since start, 0 means the NVRAM level is current; a command 8 frame uses it to choose
        /// between reporting and requesting.
        /// </summary>
        ushort [] FLAGDIM;
        /// <summary>
        /// Pending level-send flags for channels 1 to 255, set by LEVELIN changes and cleared by
        /// WAITCLOCKON as each level frame is written.
        /// </summary>
        ushort [] SENDLEVEL;
        /// <summary>
        /// Pending request flags for channels 1 to 255, set by LEVELIN changes and cleared by
        /// WAITREQ as each type 11 frame is written.
        /// </summary>
        ushort [] SENDREQ;
        SplusNVRAM _SplusNVRAM = null;
        
        private WaitFunction WAITREQFEEDBACK_Callback;
        private WaitFunction WAITCLOCKON_Callback;
        private WaitFunction WAITCLOCKOFF_Callback;
        private WaitFunction WAITREQ_Callback;
        
        const uint POLL__DigitalInput__ = 0;
        const uint DIM_ON__DigitalInput__ = 1;
        /// <summary>
        /// DIM_ON takes joins 1 to 255, so DIM_OFF starts at 256 to keep the two ranges from
        /// overlapping.
        /// </summary>
        const uint DIM_OFF__DigitalInput__ = 256;
        const uint BUSY__DigitalOutput__ = 0;
        const uint RX__DOLLAR____AnalogSerialInput__ = 0;
        const uint TX__DOLLAR____AnalogSerialOutput__ = 0;
        /// <summary>
        /// RX takes join 0 on the serial input side, so LEVELIN starts at 1; LEVELOUT likewise
        /// follows TX at 0.
        /// </summary>
        const uint LEVELIN__AnalogSerialInput__ = 1;
        const uint LEVELOUT__AnalogSerialOutput__ = 1;
        
        #region FUNCTIONS
        /// <summary>
        /// Builds one outgoing frame for TYPE, writes it to TX and holds BUSY high only while doing
        /// so; a TYPE not listed leaves COMANDO as created, which is the same text type 12 writes.
        /// ID and LEVEL each become one byte, so callers pass addresses up to 255 and levels
        /// already scaled to 0 to 255. Always returns 0.
        /// </summary>
        ushort COMMANDTYPE ( SplusExecutionContext __context__, ushort TYPE, ushort ID, ushort LEVEL )
        {
            CrestronString COMANDO;
            COMANDO  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 255, this );
            
            __context__.SourceCodeLine = 211;
            BUSY  .Value = (ushort) ( 1 ) ;
            __context__.SourceCodeLine = 212;
            
            if ( Functions.TestForTrue  ( ( (TYPE == 1 ) )) ) 
                {
                __context__.SourceCodeLine = 216;
                // Eight-byte frame carrying the address as the third byte and the level as the
                // seventh; for example ID 3 with LEVEL 128 places 3 and 128 at those positions.
                COMANDO  .UpdateValue ( Functions.Chr (9) + Functions.Chr (9) + Functions.Chr ( ID ) + Functions.Chr (0) + Functions.Chr (112) + Functions.Chr (81) + Functions.Chr ( LEVEL ) + Functions.Chr (0) ) ; 
                }
            
            else if  ( Functions.TestForTrue  ( ( (TYPE == 2 ) )) ) 
                {
                __context__.SourceCodeLine = 220;
                // Types 2 and 3 build the same six-byte layout with the address third and differ
                // only in the final byte.
                COMANDO  .UpdateValue ( Functions.Chr (9) + Functions.Chr (7) + Functions.Chr ( ID ) + Functions.Chr (0) + Functions.Chr (112) + Functions.Chr (65) ) ; 
                }
            
            else if  ( Functions.TestForTrue  ( ( (TYPE == 3 ) )) ) 
                {
                __context__.SourceCodeLine = 225;
                COMANDO  .UpdateValue ( Functions.Chr (9) + Functions.Chr (7) + Functions.Chr ( ID ) + Functions.Chr (0) + Functions.Chr (112) + Functions.Chr (193) ) ; 
                }
            
            else if  ( Functions.TestForTrue  ( ( (TYPE == 11 ) )) ) 
                {
                __context__.SourceCodeLine = 230;
                // Six-byte frame for the address given; it is used by every request path, both the
                // RX status handling and the WAITREQ and WAITREQFEEDBACK callbacks.
                COMANDO  .UpdateValue ( Functions.Chr (4) + Functions.Chr (7) + Functions.Chr ( ID ) + Functions.Chr (0) + Functions.Chr (112) + Functions.Chr (1) ) ; 
                }
            
            else if  ( Functions.TestForTrue  ( ( (TYPE == 12 ) )) ) 
                {
                __context__.SourceCodeLine = 235;
                COMANDO  .UpdateValue ( ""  ) ; 
                }
            
            __context__.SourceCodeLine = 239;
            // The frame is written once through a plain format, so TX receives exactly the bytes
            // built above.
            MakeString ( TX__DOLLAR__ , "{0}", COMANDO ) ; 
            __context__.SourceCodeLine = 240;
            TYPE = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 241;
            BUSY  .Value = (ushort) ( 0 ) ; 
            
            return 0;
        }
        #endregion
        
        /// <summary>
        /// Startup step after initialization completes: clears the shared indexes and CLOCK so the
        /// first LEVELIN change arms a clock wait, and marks addresses 1 to 239 as not yet
        /// reported. Until a nonzero level arrives, a command 8 frame for any of them therefore
        /// triggers a request instead of echoing a stored level. FLAGDIM[0] stays 0, but no RX path
        /// accepts address 0.
        /// </summary>
        public override object FunctionMain (  object __obj__ ) 
            { 
            ushort CHANNEL = 0;
            
            try
            {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            
            
            __context__.SourceCodeLine = 250;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (WaitForInitializationComplete() == 0 ))  ) ) 
                { 
                __context__.SourceCodeLine = 252;
                IARRAY = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 253;
                IADDR = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 254;
                CLOCK = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 256;
                ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
                ushort __FN_FOREND_VAL__1 = (ushort)( 239 ); 
                int __FN_FORSTEP_VAL__1 = (int)1; 
                // The step is positive, so only the first condition applies and CHANNEL runs from
                // 1 to 239 inclusive.
                for ( CHANNEL  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (CHANNEL  >= __FN_FORSTART_VAL__1) && (CHANNEL  <= __FN_FOREND_VAL__1) ) : ( (CHANNEL  <= __FN_FORSTART_VAL__1) && (CHANNEL  >= __FN_FOREND_VAL__1) ) ; CHANNEL  += (ushort)__FN_FORSTEP_VAL__1) 
                    { 
                    __context__.SourceCodeLine = 258;
                    FLAGDIM [ (int)( CHANNEL ) ] = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 259;
                    if ( Functions.TestForTrue  ( ( _SplusNVRAM.DIM[ CHANNEL ])  ) ) 
                        {
                        __context__.SourceCodeLine = 261;
                        } 
                    
                    __context__.SourceCodeLine = 256;
                    } 
                
                } 
            
            
            }
            catch (Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            return __obj__;
            } 
            
        /// <summary>
        /// Parses one RX frame: the first byte selects the command and the second is the address.
        /// Commands 8, 10 and 11 act only when ADDRINRANGE holds, and command 9 arms a delayed
        /// request regardless of address. Any other command byte is ignored.
        /// </summary>
        private object RX__DOLLAR___OnChange_0 ( Object __eventInfo__ )
        {
            SignalEventArgs __infoObj__ = (SignalEventArgs)__eventInfo__;
            try
            {
            SplusExecutionContext __context__ = SplusThreadStartCode(__infoObj__);
            
            
            __context__.SourceCodeLine = 276;
                    ushort FCMD = 0;
            ushort B = 0;
            
            __context__.SourceCodeLine = 276;
            // Byte is 1-based here; for RX bytes 11, 5, 128, FCMD becomes 11 and IADDR becomes 5.
            FCMD = (ushort) ( Byte( RX__DOLLAR__ , (int)( 1 ) ) ) ; 
            __context__.SourceCodeLine = 277;
            IADDR = (ushort) ( Byte( RX__DOLLAR__ , (int)( 2 ) ) ) ; 
            // True only for addresses 1 to 239 that also fit FLAGDIM, NVRAM DIM and, through the
            // 239 cap, LEVELOUT; an address of 0 or 240 makes commands 8, 10 and 11 do nothing.
            bool ADDRINRANGE = ( IADDR >= 1 && IADDR < FLAGDIM.Length && IADDR < _SplusNVRAM.DIM.Length && IADDR <= 239 );
            __context__.SourceCodeLine = 279;
            int __SPLS_TMPVAR__SWTCH__10 = ((int)FCMD);
            
            if ( Functions.TestForTrue  ( ( (__SPLS_TMPVAR__SWTCH__10 == (int)( 8 ) ))  ) && ADDRINRANGE ) 
                {
                __context__.SourceCodeLine = 283;
                int TBIT = 0;
                
                __context__.SourceCodeLine = 283;
                // Reads bit 7 of the third byte: when it is 0, the channel is reported or
                // requested; when it is 1, LEVELOUT for the address is forced to 0.
                TBIT = (int) ( Bit( RX__DOLLAR__ , (int)( 3 ) , (int)( 7 ) ) ) ; 
                __context__.SourceCodeLine = 286;
                if ( Functions.TestForTrue  ( ( (TBIT == 0 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 287;
                    int FTMP = 0;
                    
                    __context__.SourceCodeLine = 290;
                    FTMP = (int) ( FLAGDIM[ IADDR ] ) ; 
                    __context__.SourceCodeLine = 291;
                    if ( Functions.TestForTrue  ( ( (FTMP == 0 ))  ) ) 
                        {
                        __context__.SourceCodeLine = 291;
                        // The level is already known, so the stored value is echoed without
                        // traffic; for example, DIM[5] = 32768 drives LEVELOUT[5] to 32768.
                        LEVELOUT [ (int)( IADDR ) ]  .Value = (ushort) ( _SplusNVRAM.DIM[ IADDR ] ) ; 
                        __context__.SourceCodeLine = 292;
                        }
                    
                    else 
                        {
                        __context__.SourceCodeLine = 297;
                        if ( Functions.TestForTrue  ( ( (FTMP == 1 ))  ) ) 
                            { 
                            __context__.SourceCodeLine = 300;
                            // No level has been reported for this address yet, so a type 11
                            // request is sent straight away instead.
                            COMMANDTYPE (  __context__ ,  (ushort) ( 11 ) ,  (ushort) ( IADDR ) ,  (ushort) ( 0 ) ) ; 
                            __context__.SourceCodeLine = 301;
                            } 
                        
                        }
                    
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 306;
                    if ( Functions.TestForTrue  ( ( (TBIT == 1 ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 311;
                        LEVELOUT [ (int)( IADDR ) ]  .Value = (ushort) ( 0 ) ; 
                        } 
                    
                    }
                
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 315;
                if ( Functions.TestForTrue  ( ( (__SPLS_TMPVAR__SWTCH__10 == (int)( 9 ) ))  ) ) 
                    {
                    __context__.SourceCodeLine = 318;
                    ;
                    __context__.SourceCodeLine = 322;
                    // Each command 9 frame restarts the 50-tick countdown through RetimeWait, so a
                    // burst of them leads to one request sent 50 ticks after the last frame, for
                    // whatever address IADDR holds then.
                    CreateWait ( "WAITREQFEEDBACK" , 50 , WAITREQFEEDBACK_Callback ) ;
                    __context__.SourceCodeLine = 330;
                    RetimeWait ( (int)50, "WAITREQFEEDBACK" ) ; 
                    
                    }
                
                else 
                    { 
                    __context__.SourceCodeLine = 331;
                    if ( Functions.TestForTrue  ( ( (__SPLS_TMPVAR__SWTCH__10 == (int)( 10 ) ))  ) && ADDRINRANGE ) 
                        { 
                        __context__.SourceCodeLine = 335;
                        // Copies the current LEVELIN value of the same index to LEVELOUT without
                        // sending anything.
                        LEVELOUT [ (int)( IADDR ) ]  .Value = (ushort) ( LEVELIN[ IADDR ] .UshortValue ) ; 
                        } 
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 339;
                        if ( Functions.TestForTrue  ( ( (__SPLS_TMPVAR__SWTCH__10 == (int)( 11 ) ))  ) && ADDRINRANGE ) 
                            { 
                            __context__.SourceCodeLine = 340;
                            // The third byte is scaled to the 16-bit range by multiplying by 256:
                            // B = 128 gives 32768 and B = 255 gives 65280, which still fits a
                            // ushort.
                            B = (ushort) ( Byte( RX__DOLLAR__ , (int)( 3 ) ) ) ; 
                            __context__.SourceCodeLine = 341;
                            LEVELOUT [ (int)( IADDR ) ]  .Value = (ushort) ( (B * 256) ) ; 
                            __context__.SourceCodeLine = 343;
                            // Only a nonzero level is stored and marks the address as known; a
                            // zero report updates LEVELOUT but leaves FLAGDIM and NVRAM unchanged,
                            // so a later command 8 frame may still echo the older stored level.
                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( LEVELOUT[ IADDR ] .Value > 0 ) )  ) ) 
                                { 
                                __context__.SourceCodeLine = 345;
                                FLAGDIM [ (int)( IADDR ) ] = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 346;
                                _SplusNVRAM.DIM [ (int)( IADDR ) ] = (ushort) ( LEVELOUT[ IADDR ] .Value ) ; 
                                __context__.SourceCodeLine = 347;
                                } 
                            
                            }
                        
                        }
                    
                    }
                
                }
            
            
            
            }
            catch (Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __infoObj__ ); }
            return this;
            
        }
        /// <summary>
        /// Fires after the command 9 countdown and sends a type 11 request for the current IADDR.
        /// </summary>
        public void WAITREQFEEDBACK_CallbackFn( object stateInfo )
        {
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 324;
                COMMANDTYPE (  __context__ ,  (ushort) ( 11 ) ,  (ushort) ( IADDR ) ,  (ushort) ( 0 ) ) ; 
                __context__.SourceCodeLine = 326;
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( ); }
        }
            
        /// <summary>
        /// Handles a change on any LEVELIN entry by flagging that channel for both a level frame
        /// and a later request. It starts the clock chain only when CLOCK is 0; otherwise the
        /// running chain picks up the flag. WAITREQ is pushed back to 50 ticks after the latest
        /// change on any channel, so a moving slider produces level frames during the move and one
        /// request per touched channel after it stops.
        /// </summary>
        private object LEVELIN_OnChange_1 ( Object __eventInfo__ )
        {
            SignalEventArgs __infoObj__ = (SignalEventArgs)__eventInfo__;
            try
            {
            SplusExecutionContext __context__ = SplusThreadStartCode(__infoObj__);
            
            
            __context__.SourceCodeLine = 359;
            // The index is 1-based, up to 255, and the 256-entry flag arrays hold it directly.
            IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __infoObj__ ) ) ; 
            SENDLEVEL [ IARRAY ] = (ushort) ( 1 ) ; 
            SENDREQ [ IARRAY ] = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 361;
            if ( Functions.TestForTrue  ( ( Functions.Not( CLOCK ))  ) ) 
                {
                __context__.SourceCodeLine = 363;
                // Arms the first half of the clock cycle 10 ticks out; when CLOCK is already 1
                // this step is skipped so no second chain starts.
                CreateWait ( "WAITCLOCKON" , 10 , WAITCLOCKON_Callback ) ;
                }
            
            __context__.SourceCodeLine = 375;
            ;
            __context__.SourceCodeLine = 379;
            CreateWait ( "WAITREQ" , 50 , WAITREQ_Callback ) ;
            __context__.SourceCodeLine = 388;
            RetimeWait ( (int)50, "WAITREQ" ) ; 
            
            
            }
            catch (Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __infoObj__ ); }
            return this;
            
        }
        /// <summary>
        /// First half of the clock cycle: sets CLOCK, sends one type 1 frame for each flagged
        /// channel, then arms WAITCLOCKOFF. The level byte is the 16-bit input divided by 256, so
        /// 32768 becomes 128 and 65535 becomes 255. Flags raised while CLOCK is 1 wait for the next
        /// cycle.
        /// </summary>
        public void WAITCLOCKON_CallbackFn( object stateInfo )
        {
            ushort CHANNEL = 0;
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 365;
                CLOCK = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 366;
                for ( CHANNEL = 1; CHANNEL <= 255; CHANNEL++ )
                    if ( Functions.TestForTrue ( SENDLEVEL[ CHANNEL ] ) )
                        {
                        // The flag is cleared before the send, so a change arriving during the
                        // send sets it again and is not lost.
                        SENDLEVEL [ CHANNEL ] = (ushort) ( 0 ) ; 
                        COMMANDTYPE (  __context__ ,  (ushort) ( 1 ) ,  (ushort) ( CHANNEL ) ,  (ushort) ( (LEVELIN[ CHANNEL ] .UshortValue / 256) ) ) ; 
                        }
                __context__.SourceCodeLine = 368;
                CreateWait ( "WAITCLOCKOFF" , 10 , WAITCLOCKOFF_Callback ) ;
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( ); }
        }
            
        /// <summary>
        /// Second half of the clock cycle: clears CLOCK and, if any channel is still flagged, arms
        /// a new WAITCLOCKON. A steady stream of changes therefore produces at most one batch of
        /// level frames per pair of 10-tick waits.
        /// </summary>
        public void WAITCLOCKOFF_CallbackFn( object stateInfo )
        {
            ushort CHANNEL = 0;
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 370;
                CLOCK = (ushort) ( 0 ) ; 
                // A level that changed while CLOCK was set goes out on the next clock.
                for ( CHANNEL = 1; CHANNEL <= 255; CHANNEL++ )
                    if ( Functions.TestForTrue ( SENDLEVEL[ CHANNEL ] ) )
                        CreateWait ( "WAITCLOCKON" , 10 , WAITCLOCKON_Callback ) ;
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( ); }
        }
            
        /// <summary>
        /// Runs 50 ticks after the last LEVELIN change and sends one type 11 request for each
        /// channel flagged since the previous run, clearing each flag first.
        /// </summary>
        public void WAITREQ_CallbackFn( object stateInfo )
        {
            ushort CHANNEL = 0;
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 381;
                for ( CHANNEL = 1; CHANNEL <= 255; CHANNEL++ )
                    if ( Functions.TestForTrue ( SENDREQ[ CHANNEL ] ) )
                        {
                        SENDREQ [ CHANNEL ] = (ushort) ( 0 ) ; 
                        COMMANDTYPE (  __context__ ,  (ushort) ( 11 ) ,  (ushort) ( CHANNEL ) ,  (ushort) ( 0 ) ) ; 
                        }
                __context__.SourceCodeLine = 383;
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( ); }
        }
            
        /// <summary>
        /// Sends a type 2 frame for the pushed index immediately, without touching the pending
        /// flags or CLOCK.
        /// </summary>
        private object DIM_ON_OnPush_2 ( Object __eventInfo__ )
        {
            SignalEventArgs __infoObj__ = (SignalEventArgs)__eventInfo__;
            try
            {
            SplusExecutionContext __context__ = SplusThreadStartCode(__infoObj__);
            
            
            __context__.SourceCodeLine = 395;
            IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __infoObj__ ) ) ; 
            __context__.SourceCodeLine = 396;
            COMMANDTYPE (  __context__ ,  (ushort) ( 2 ) ,  (ushort) ( IARRAY ) ,  (ushort) ( 0 ) ) ; 
            
            
            }
            catch (Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __infoObj__ ); }
            return this;
            
        }
        
        /// <summary>
        /// Sends a type 3 frame for the pushed index immediately, in the same way as DIM_ON.
        /// </summary>
        private object DIM_OFF_OnPush_3 ( Object __eventInfo__ )
        {
            SignalEventArgs __infoObj__ = (SignalEventArgs)__eventInfo__;
            try
            {
            SplusExecutionContext __context__ = SplusThreadStartCode(__infoObj__);
            
            
            __context__.SourceCodeLine = 401;
            IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __infoObj__ ) ) ; 
            __context__.SourceCodeLine = 402;
            COMMANDTYPE (  __context__ ,  (ushort) ( 3 ) ,  (ushort) ( IARRAY ) ,  (ushort) ( 0 ) ) ; 
            
            
            }
            catch (Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __infoObj__ ); }
            return this;
            
        }
        
        /// <summary>
        /// A push calls COMMANDTYPE with type 12, which writes an empty frame to TX and pulses
        /// BUSY.
        /// </summary>
        private object POLL_OnPush_4 ( Object __eventInfo__ )
        {
            SignalEventArgs __infoObj__ = (SignalEventArgs)__eventInfo__;
            try
            {
            SplusExecutionContext __context__ = SplusThreadStartCode(__infoObj__);
            
            
            __context__.SourceCodeLine = 407;
            COMMANDTYPE (  __context__ ,  (ushort) ( 12 ) ,  (ushort) ( 0 ) ,  (ushort) ( 0 ) ) ; 
            
            
            }
            catch (Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __infoObj__ ); }
            return this;
            
        }
        
        /// <summary>
        /// Allocates state and registers every signal and handler; it must complete before any
        /// event arrives. FLAGDIM and DIM have 240 entries to cover addresses 0 to 239, and the
        /// flag arrays have 256 entries to cover channels up to 255.
        /// </summary>
        public override void LogosSplusInitialize()
        {
            _SplusNVRAM = new SplusNVRAM( this );
            
            FLAGDIM  = new ushort[ 240 ];
            SENDLEVEL  = new ushort[ 256 ];
            SENDREQ  = new ushort[ 256 ];
            _SplusNVRAM.DIM  = new ushort[ 240 ];
            
            POLL = new Crestron.Logos.SplusObjects.DigitalInput( POLL__DigitalInput__, this );
            m_DigitalInputList.Add( POLL__DigitalInput__, POLL );
            
            // The arrays are 1-based: element i+1 receives join base+i, so DIM_ON[1] is join 1,
            // DIM_ON[255] is join 255 and DIM_OFF[1] is join 256.
            DIM_ON = new InOutArray<DigitalInput>( 255, this );
            for( uint i = 0; i < 255; i++ )
            {
                DIM_ON[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( DIM_ON__DigitalInput__ + i, DIM_ON__DigitalInput__, this );
                m_DigitalInputList.Add( DIM_ON__DigitalInput__ + i, DIM_ON[i+1] );
            }
            
            DIM_OFF = new InOutArray<DigitalInput>( 255, this );
            for( uint i = 0; i < 255; i++ )
            {
                DIM_OFF[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( DIM_OFF__DigitalInput__ + i, DIM_OFF__DigitalInput__, this );
                m_DigitalInputList.Add( DIM_OFF__DigitalInput__ + i, DIM_OFF[i+1] );
            }
            
            BUSY = new Crestron.Logos.SplusObjects.DigitalOutput( BUSY__DigitalOutput__, this );
            m_DigitalOutputList.Add( BUSY__DigitalOutput__, BUSY );
            
            LEVELIN = new InOutArray<AnalogInput>( 255, this );
            for( uint i = 0; i < 255; i++ )
            {
                LEVELIN[i+1] = new Crestron.Logos.SplusObjects.AnalogInput( LEVELIN__AnalogSerialInput__ + i, LEVELIN__AnalogSerialInput__, this );
                m_AnalogInputList.Add( LEVELIN__AnalogSerialInput__ + i, LEVELIN[i+1] );
            }
            
            // LEVELOUT gets 239 entries, matching the 239 cap in ADDRINRANGE.
            LEVELOUT = new InOutArray<AnalogOutput>( 239, this );
            for( uint i = 0; i < 239; i++ )
            {
                LEVELOUT[i+1] = new Crestron.Logos.SplusObjects.AnalogOutput( LEVELOUT__AnalogSerialOutput__ + i, this );
                m_AnalogOutputList.Add( LEVELOUT__AnalogSerialOutput__ + i, LEVELOUT[i+1] );
            }
            
            RX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringInput( RX__DOLLAR____AnalogSerialInput__, 255, this );
            m_StringInputList.Add( RX__DOLLAR____AnalogSerialInput__, RX__DOLLAR__ );
            
            TX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( TX__DOLLAR____AnalogSerialOutput__, this );
            m_StringOutputList.Add( TX__DOLLAR____AnalogSerialOutput__, TX__DOLLAR__ );
            
            // The wait delegates are created here because CreateWait in the handlers and callbacks
            // uses these fields.
            WAITREQFEEDBACK_Callback = new WaitFunction( WAITREQFEEDBACK_CallbackFn );
            WAITCLOCKON_Callback = new WaitFunction( WAITCLOCKON_CallbackFn );
            WAITCLOCKOFF_Callback = new WaitFunction( WAITCLOCKOFF_CallbackFn );
            WAITREQ_Callback = new WaitFunction( WAITREQ_CallbackFn );
            
            // Every element of each input array shares one handler, which recovers its element
            // through GetLastModifiedArrayIndex.
            RX__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( RX__DOLLAR___OnChange_0, true ) );
            for( uint i = 0; i < 255; i++ )
                LEVELIN[i+1].OnAnalogChange.Add( new InputChangeHandlerWrapper( LEVELIN_OnChange_1, false ) );
                
            for( uint i = 0; i < 255; i++ )
                DIM_ON[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( DIM_ON_OnPush_2, false ) );
                
            for( uint i = 0; i < 255; i++ )
                DIM_OFF[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( DIM_OFF_OnPush_3, false ) );
                
            POLL.OnDigitalPush.Add( new InputChangeHandlerWrapper( POLL_OnPush_4, false ) );
            
            // Registers the DIM array as the module's NVRAM structure after it has been allocated
            // above.
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            NVRAM = _SplusNVRAM;
        }
        
        public override void LogosSimplSharpInitialize()
        {
        }
        
        /// <summary>
        /// All signal setup happens in LogosSplusInitialize rather than here; the constructor only
        /// forwards its arguments to the base class.
        /// </summary>
        public UserModuleClass_VELROMEX ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
        
        #region IsNull
        /// <summary>
        /// Returns 1 for a null reference and 0 otherwise.
        /// </summary>
        public int IsNull(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return 0;
        }
        #endregion
        
        #region SplusNVRAM
        /// <summary>
        /// Holds DIM, the last nonzero level reported per address, written by RX command 11 and
        /// read by command 8.
        /// </summary>
        [SplusStruct(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
            [SplusStruct(0, false, true)]
            public ushort[] DIM;
            public SplusNVRAM(SplusObject __caller__) : base(__caller__) {}
            
        }
        
        #endregion
        
        #region Extra Classes
        #pragma warning disable 1591
        /// <summary>
        /// Exposes the base event calls with integer results, 1 for true and 0 for false.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            /// <summary>
            /// Close all resources used by the event.
            /// </summary>
            public new void Close() { base.Close(); }
            
            /// <summary>
            /// Resets an auto event to an unsignaled state.
            /// </summary>
            public int Reset() { if (base.Reset()) return 1; return 0; }
            
            /// <summary>
            /// Sets an event to a signaled state.
            /// </summary>
            public int Set() { if (base.Set()) return 1; return 0; }
            
            /// <summary>
            /// Blocks the current thread until the event is signaled or the timeout expires.
            /// </summary>
            public int Wait(int timeOutInMs) { if (base.Wait(timeOutInMs)) return 1; return 0; }
            
        }
        
        /// <summary>
        /// Exposes the base mutex calls, turning the wait result into 1 or 0.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            /// <summary>
            /// Close all resources used by the mutex.
            /// </summary>
            public new void Close() { base.Close(); }
            
            /// <summary>
            /// Releases a Mutex.
            /// </summary>
            public void ReleaseMutex() { base.ReleaseMutex(); }
            
            /// <summary>
            /// Blocks the current thread until this Mutex receives a signal.
            /// </summary>
            public int WaitForMutex( ) { if (base.WaitForMutex()) return 1; return 0; }
            
        }
        #pragma warning restore 1591
        #endregion
    }
}
