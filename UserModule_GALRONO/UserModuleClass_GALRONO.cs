/*
 * Takes command strings from up to six FROM_MODULE$ inputs, sends them one at a time on TX$, and
 * routes frames read back on RX$ to up to six TO_MODULE$ outputs. Each incoming command is stored
 * in a 128-slot ring. The FunctionMain loop drains that ring through CSUMFUNC, but only while BUSY
 * is clear. The RX$ handler sets BUSY and checks each frame's length and trailing checksum. It
 * then decodes header fields and writes short payloads to the TO_MODULE$ elements chosen by the
 * MODULE1..MODULE6 parameters, and its named waits later clear BUSY and RX$. A CTS release
 * re-queues the latest command, pulses RTS until CTS reads high or ten tries pass, and counts the
 * event in a nonvolatile counter shown on COLLISION_F.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace UserModule_GALRONO
{
    /// <summary>
    /// The event handlers registered in LogosSplusInitialize and the endless FunctionMain loop all
    /// read and write the same fields: H, M, BUSY, COMMAND$ and the queue slots.
    /// </summary>
    public class UserModuleClass_GALRONO : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Each constant is the number a signal is registered under in LogosSplusInitialize.
        /// Numbering is per signal kind, so an input and an output of different kinds can share a
        /// number.
        /// </summary>
        private const uint CTS__DigitalInput__ = 0;
        private const uint COLLISION_RST__DigitalInput__ = 1;
        private const uint RX__DOLLAR____AnalogSerialInput__ = 0;
        private const uint FROM_MODULE__DOLLAR____AnalogSerialInput__ = 1;
        private const uint COLLISION_F__AnalogSerialOutput__ = 0;
        private const uint RTS__DigitalOutput__ = 0;
        private const uint TX__DOLLAR____AnalogSerialOutput__ = 1;
        /// <summary>
        /// TO_MODULE$ starts at 2 because each array takes six consecutive numbers, one per
        /// element, after the single TX$ output at 1.
        /// </summary>
        private const uint TO_MODULE__DOLLAR____AnalogSerialOutput__ = 2;
        /// <summary>
        /// Each MODULEn value does two jobs. Zero disables that module's routing rules, and a
        /// nonzero value is the 1-based TO_MODULE$ element that receives its frames.
        /// </summary>
        private const uint MODULE1__Parameter__ = 10;
        private const uint MODULE2__Parameter__ = 11;
        private const uint MODULE3__Parameter__ = 12;
        private const uint MODULE4__Parameter__ = 13;
        private const uint MODULE5__Parameter__ = 14;
        private const uint MODULE6__Parameter__ = 15;
        
        DigitalInput CTS;
        DigitalInput COLLISION_RST;
        BufferInput RX__DOLLAR__;
        InOutArray<StringInput> FROM_MODULE__DOLLAR__;
        AnalogOutput COLLISION_F;
        DigitalOutput RTS;
        StringOutput TX__DOLLAR__;
        InOutArray<StringOutput> TO_MODULE__DOLLAR__;
        /// <summary>
        /// Holds the last command accepted from any FROM_MODULE$ input, so a CTS release can queue
        /// it again. It is emptied right after that.
        /// </summary>
        CrestronString COMMAND__DOLLAR__;
        ushort A = 0;
        /// <summary>
        /// Count of queued commands: raised on each enqueue, lowered on each send, and set to 0
        /// when the queue drains.
        /// </summary>
        ushort M = 0;
        /// <summary>
        /// Element of FROM_MODULE$ that changed last; the change handler sets it before reading
        /// that element.
        /// </summary>
        ushort X = 0;
        ushort Y = 0;
        /// <summary>
        /// Slot of the most recently queued command, 0 when the queue is empty. The send loop stops
        /// once it has sent slot H.
        /// </summary>
        ushort H = 0;
        ushort LOOP = 0;
        /// <summary>
        /// Set to 1 whenever RX$ changes and back to 0 by the TIMEOUTBUSY wait. This keeps the send
        /// loop silent while frames are arriving and for a short time after.
        /// </summary>
        ushort BUSY = 0;
        CrestronString[] QUEUE__DOLLAR__;
        UShortParameter MODULE1;
        UShortParameter MODULE2;
        UShortParameter MODULE3;
        UShortParameter MODULE4;
        UShortParameter MODULE5;
        UShortParameter MODULE6;
        /// <summary>
        /// Callbacks for the named waits that the RX$ handler restarts on every change: one clears
        /// BUSY, the other empties RX$.
        /// </summary>
        WaitFunction TIMEOUTBUSY_Callback;
        WaitFunction TIMEOUTBUFF_Callback;
        /// <summary>
        /// Nonvolatile storage holding NCOLLISION, so the collision count is kept across restarts
        /// and shown again by FunctionMain.
        /// </summary>
        SplusNVRAM _SplusNVRAM;
        /// <summary>
        /// Builds the line form of a queued command. Every byte is inverted, and the first byte is
        /// shifted left three bits before inversion. A 16-bit sum of the low bytes of those
        /// inverted values is then appended, high byte first. For "\x01\x02": 1&lt;&lt;3 is 8,
        /// whose inverted low byte is 0xF7; 2 inverted gives 0xFD; the sum is 0x01F4, so the result
        /// ends 0x01 0xF4. An empty frame skips the loop and yields two zero bytes.
        /// </summary>
        private CrestronString CSUMFUNC( SplusExecutionContext __context__, CrestronString FRAMEIN__DOLLAR__ ) 
            { 
            ushort I = 0;
            ushort LENGTHOFFRAME = 0;
            ushort CSUM = 0;
            
            CrestronString OUTPUT__DOLLAR__;
            // Capacity 255 characters, the same as a queue slot; the result is two characters
            // longer than the input.
            OUTPUT__DOLLAR__  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 255, this );
            
            
            __context__.SourceCodeLine = 181;
            LENGTHOFFRAME = (ushort)( Functions.Length( FRAMEIN__DOLLAR__ ) ) ; 
            __context__.SourceCodeLine = 182;
            CSUM = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 183;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = (ushort)LENGTHOFFRAME; 
            int __FN_FORSTEP_VAL__1 = (int)( 1 ) ; 
            for ( I  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= __FN_FORSTART_VAL__1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= __FN_FORSTART_VAL__1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 185;
                // Only the first byte is shifted. The receive side reverses this by shifting its
                // inverted first byte right three bits into CSUMX.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( I == 1 ) )) 
                    { 
                    __context__.SourceCodeLine = 187;
                    // The sum takes only the low byte of the inverted value, while the character
                    // appended on the next line is built from the full value.
                    CSUM = (ushort) ( CSUM + Functions.Low( (ushort) Functions.OnesComplement( Byte( FRAMEIN__DOLLAR__ , (int)( 1 ) ) << 3 ) ) ) ; 
                    __context__.SourceCodeLine = 188;
                    OUTPUT__DOLLAR__  .UpdateValue ( OUTPUT__DOLLAR__ + Functions.Chr( (int) ( Functions.OnesComplement( Byte( FRAMEIN__DOLLAR__ , (int)( 1 ) ) << 3 ) ) ) ) ; 
                    }
                
                else 
                    { 
                    __context__.SourceCodeLine = 192;
                    // Later bytes are inverted without a shift. Their low bytes extend the same
                    // running sum, which wraps at 65536 as a ushort.
                    CSUM = (ushort) ( CSUM + Functions.Low( Functions.OnesComplement( Byte( FRAMEIN__DOLLAR__ , (int)( I ) ) ) ) ) ; 
                    __context__.SourceCodeLine = 193;
                    OUTPUT__DOLLAR__  .UpdateValue ( OUTPUT__DOLLAR__ + Functions.Chr( (int) ( Functions.OnesComplement( Byte( FRAMEIN__DOLLAR__ , (int)( I ) ) ) ) ) ) ; 
                    }
                
                __context__.SourceCodeLine = 196;
                __context__.SourceCodeLine = 183;
                } 
            
            __context__.SourceCodeLine = 201;
            // High byte first; received frames are checked in the same order, with the high byte
            // at position LENGTH-1 and the low byte at LENGTH.
            OUTPUT__DOLLAR__  .UpdateValue ( OUTPUT__DOLLAR__ + Functions.Chr( (int) ( Functions.High( (ushort)( CSUM ) ) ) ) + Functions.Chr( (int) ( Functions.Low( (ushort)( CSUM ) ) ) ) ) ; 
            __context__.SourceCodeLine = 203;
            return ( OUTPUT__DOLLAR__ ) ; 
            
            }
            
        /// <summary>
        /// Runs once at start. After a successful initialization it zeroes the working counters and
        /// shows any stored collision count. It then loops forever, sending at most one queued
        /// command per pass while BUSY is clear. SENDING, PENDING, IDLE and INDEX are locals that
        /// keep their values across passes, so a drain that has started continues on later passes.
        /// </summary>
        public override object FunctionMain (  object __obj__ ) 
            { 
            ushort SENDING = 0;
            ushort PENDING = 0;
            ushort IDLE = 0;
            ushort INDEX = 0;
            try
            {
                SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                
                __context__.SourceCodeLine = 215;
                // Setup runs only when WaitForInitializationComplete returns 0; otherwise the loop
                // starts without it.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( WaitForInitializationComplete() == 0 ) )) 
                    { 
                    __context__.SourceCodeLine = 217;
                    A = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 218;
                    M = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 219;
                    X = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 220;
                    Y = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 221;
                    H = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 222;
                    LOOP = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 223;
                    BUSY = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 225;
                    // A zero count is left alone; a nonzero stored count is put back on
                    // COLLISION_F after a restart.
                    if ( Functions.TestForTrue  ( _SplusNVRAM.NCOLLISION )) 
                        { 
                        __context__.SourceCodeLine = 227;
                        COLLISION_F  .Value = (ushort) ( _SplusNVRAM.NCOLLISION ) ; 
                        } 
                    
                    } 
                
                __context__.SourceCodeLine = 234;
                while ( Functions.TestForTrue  ( 1 )) 
                    { 
                    __context__.SourceCodeLine = 236;
                    // Nothing is sent while BUSY is set, so transmission waits for RX$ traffic to
                    // stop. H, INDEX and SENDING keep their values until then.
                    if ( Functions.TestForTrue  ( Functions.Not( BUSY ) )) 
                        { 
                        __context__.SourceCodeLine = 238;
                        // Starts a drain when something is queued. Example: after three commands H
                        // is 3 and INDEX is 0, so SENDING turns on.
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( (H > 0) && (INDEX <= H) ) )) 
                            { 
                            __context__.SourceCodeLine = 240;
                            SENDING = (ushort) ( 1 ) ; 
                            __context__.SourceCodeLine = 241;
                            PENDING = (ushort) ( 1 ) ; 
                            __context__.SourceCodeLine = 242;
                            if ( Functions.TestForTrue  ( IDLE )) 
                                { 
                                __context__.SourceCodeLine = 244;
                                IDLE = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 245;
                                } 
                            
                            } 
                        
                        __context__.SourceCodeLine = 251;
                        if ( Functions.TestForTrue  ( SENDING )) 
                            { 
                            __context__.SourceCodeLine = 253;
                            // INDEX is advanced before use, so the queue is 1-based and QUEUE$[0]
                            // is never sent. Like H, it wraps from slot 128 back to slot 1.
                            INDEX = (ushort) ( ((INDEX % 128) + 1) ) ; 
                            __context__.SourceCodeLine = 257;
                            // M drops by one per command sent and is set to 0 outright when the
                            // last one goes out.
                            M = (ushort) ( (M - 1) ) ; 
                            __context__.SourceCodeLine = 258;
                            // TX$ receives the encoded form from CSUMFUNC, never the raw queued
                            // text.
                            MakeString ( (CrestronString)TX__DOLLAR__ , "{0}", CSUMFUNC( __context__ , QUEUE__DOLLAR__[ INDEX ] ) ) ; 
                            __context__.SourceCodeLine = 260;
                            // Once the slot just sent equals H, the queue counts as empty. H,
                            // INDEX and M go to 0, so the next command is stored in slot 1.
                            // Continuing the example, three quiet passes send slots 1, 2 and 3,
                            // and the third pass does this reset.
                            if ( Functions.TestForTrue  ( Functions.BoolToInt ( INDEX == H ) )) 
                                { 
                                __context__.SourceCodeLine = 262;
                                SENDING = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 263;
                                H = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 264;
                                INDEX = (ushort) ( 0 ) ; 
                                __context__.SourceCodeLine = 265;
                                M = (ushort) ( 0 ) ; 
                                } 
                            
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 270;
                            if ( Functions.TestForTrue  ( PENDING )) 
                                { 
                                __context__.SourceCodeLine = 276;
                                PENDING = (ushort) ( 0 ) ; 
                                } 
                            
                            __context__.SourceCodeLine = 279;
                            if ( Functions.TestForTrue  ( Functions.Not( IDLE ) )) 
                                { 
                                __context__.SourceCodeLine = 281;
                                IDLE = (ushort) ( 1 ) ; 
                                } 
                            
                            } 
                        
                        } 
                    
                    __context__.SourceCodeLine = 285;
                    // Waits 10 hundredths of a second between passes, which caps sending at one
                    // command per pass.
                    Functions.Delay (  (int) ( 10 ) ) ; 
                    __context__.SourceCodeLine = 234;
                    } 
                
                
            }
            catch(Exception __Exception__) { ObjectCatchHandler(__Exception__); }
            finally { ObjectFinallyHandler(); }
            return __obj__;
            }
            
        /// <summary>
        /// Queues the string from whichever FROM_MODULE$ element changed. It advances H around the
        /// ring, increments M, and copies the string into QUEUE$[H] and into COMMAND$ for a
        /// possible resend after a CTS release. It then empties that element's stored value.
        /// </summary>
        object FROM_MODULE__DOLLAR___OnChange_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 293;
                X = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
                __context__.SourceCodeLine = 295;
                // H is advanced before the store. With H at 0 the first command lands in slot 1,
                // and from 128 it wraps to 1.
                H = (ushort) ( ((H % 128) + 1) ) ; 
                __context__.SourceCodeLine = 296;
                M = (ushort) ( (M + 1) ) ; 
                __context__.SourceCodeLine = 297;
                QUEUE__DOLLAR__ [ H]  .UpdateValue ( FROM_MODULE__DOLLAR__ [ X]  ) ; 
                __context__.SourceCodeLine = 298;
                COMMAND__DOLLAR__  .UpdateValue ( FROM_MODULE__DOLLAR__ [ X]  ) ; 
                __context__.SourceCodeLine = 299;
                ((CrestronString)FROM_MODULE__DOLLAR__[ X] ) . UpdateValue ( ""  ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this;
            
        }
        
    /// <summary>
    /// Runs when CTS drops. It queues the last command again and counts one collision in NVRAM. It
    /// then pulses RTS up to ten times, stopping early once CTS reads high, and finally shows the
    /// count on COLLISION_F.
    /// </summary>
    object CTS_OnRelease_1 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            ushort I = 0;
            
            
            __context__.SourceCodeLine = 308;
            // COMMAND$ holds only the most recent command, so only that one is queued again. It is
            // then emptied, so a second release without a new command queues nothing.
            if ( Functions.TestForTrue ( Functions.BoolToInt ( COMMAND__DOLLAR__ != "" ) ) )
                {
            H = (ushort) ( ((H % 128) + 1) ) ; 
            __context__.SourceCodeLine = 309;
            M = (ushort) ( (M + 1) ) ; 
            __context__.SourceCodeLine = 310;
            QUEUE__DOLLAR__ [ H]  .UpdateValue ( COMMAND__DOLLAR__  ) ; 
                }
            __context__.SourceCodeLine = 311;
            COMMAND__DOLLAR__  .UpdateValue ( ""  ) ; 
            __context__.SourceCodeLine = 313;
            __context__.SourceCodeLine = 319;
            // The ushort counter wraps from 65535 back to 0. Apart from that, only a COLLISION_RST
            // push brings it back to zero.
            _SplusNVRAM.NCOLLISION = (ushort) ( (_SplusNVRAM.NCOLLISION + 1) ) ; 
            __context__.SourceCodeLine = 321;
            ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
            ushort __FN_FOREND_VAL__1 = (ushort) ( 10 ) ; 
            int __FN_FORSTEP_VAL__1 = (int)( 1 ) ; 
            // At most 10 tries, each an RTS pulse of 25 hundredths followed by a CTS check. The
            // 25-hundredths delay is skipped on the try that finds CTS high.
            for ( I  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= __FN_FORSTART_VAL__1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= __FN_FORSTART_VAL__1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 323;
                Functions.Pulse ( 25, RTS ) ; 
                __context__.SourceCodeLine = 324;
                // CTS is read right after the pulse call, and a high value at that point ends the
                // retries.
                if ( Functions.TestForTrue  ( CTS  .Value )) 
                    { 
                    __context__.SourceCodeLine = 326;
                    break ; 
                    } 
                
                __context__.SourceCodeLine = 328;
                Functions.Delay (  (int) ( 25 ) ) ; 
                __context__.SourceCodeLine = 321;
                }
            
            __context__.SourceCodeLine = 330;
            // The output changes only after the RTS loop ends, which can take all ten tries.
            COLLISION_F  .Value = (ushort) ( _SplusNVRAM.NCOLLISION ) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
/// <summary>
/// Zeroes the stored collision count and the COLLISION_F output together, so the two stay equal.
/// </summary>
object COLLISION_RST_OnPush_2 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        
        __context__.SourceCodeLine = 335;
        _SplusNVRAM.NCOLLISION = (ushort) ( 0 ) ; 
        __context__.SourceCodeLine = 336;
        COLLISION_F  .Value = (ushort) ( _SplusNVRAM.NCOLLISION ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Parses data arriving on RX$. It sets BUSY, drops a buffer that holds exactly 7 characters, and
/// at 8 or more decodes the frame length from byte 2 and gathers the frame. It then verifies the
/// trailing 16-bit sum and, on success, routes decoded fields to TO_MODULE$ elements. Under 7
/// characters nothing is read and the data stays buffered for the next change.
/// </summary>
object RX__DOLLAR___OnChange_3 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort I = 0;
        ushort CSUMCHECK = 0;
        ushort ACK = 0;
        ushort CSUMX = 0;
        ushort LENGTH = 0;
        ushort YRANGE = 0;
        ushort XRANGE = 0;
        CrestronString LFrame__DOLLAR__;
        LFrame__DOLLAR__  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 1024, this );
        
        
        __context__.SourceCodeLine = 357;
        BUSY = (ushort) ( 1 ) ; 
        __context__.SourceCodeLine = 359;
        // A 7-character buffer is dropped outright; shorter ones are left to grow.
        if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.Length( RX__DOLLAR__ ) == 7 ) )) 
            { 
            __context__.SourceCodeLine = 361;
            Functions.ClearBuffer ( RX__DOLLAR__ ) ; 
            } 
        
        else 
            { 
            __context__.SourceCodeLine = 364;
            if ( Functions.TestForTrue  ( Functions.BoolToInt ( Functions.Length( RX__DOLLAR__ ) >= 8 ) )) 
                { 
                __context__.SourceCodeLine = 366;
                // Byte 2 holds the length less one, inverted. Adding 1 and keeping 5 bits bounds
                // LENGTH to 0..31. Example: byte 2 of 0xF8 inverts to 0xFF07, plus 1 is 0xFF08,
                // and 31 & that is 8.
                LENGTH = (ushort) ( 31 & (Functions.OnesComplement( Byte( RX__DOLLAR__ , (int)( 2 ) ) ) + 1) ) ; 
                __context__.SourceCodeLine = 367;
                // LFrame$ is filled before the range check, so the gathered text is simply
                // discarded when LENGTH turns out to be out of range.
                LFrame__DOLLAR__  .UpdateValue ( Functions.Gather( (int) ( LENGTH ) , RX__DOLLAR__ )  ) ; 
                __context__.SourceCodeLine = 369;
                // ACK stays 0 unless LENGTH is in range, and the check below needs ACK, so lengths
                // 0..7 go straight to the buffer clear. The upper bound 32 is never reached
                // because the mask caps LENGTH at 31.
                if ( Functions.TestForTrue  ( Functions.BoolToInt ( (LENGTH >= 8) && (LENGTH <= 32) ) )) 
                    { 
                    __context__.SourceCodeLine = 371;
                    CSUMCHECK = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 372;
                    ACK = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 373;
                    ushort __FN_FORSTART_VAL__1 = (ushort) ( 1 ) ;
                    ushort __FN_FOREND_VAL__1 = (ushort) ( (LENGTH - 2) ) ; 
                    int __FN_FORSTEP_VAL__1 = (int)( 1 ) ; 
                    // Sums the raw, not inverted, bytes 1 to LENGTH-2; the last two bytes are the
                    // checksum itself.
                    for ( I  = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= __FN_FORSTART_VAL__1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= __FN_FORSTART_VAL__1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                        { 
                        __context__.SourceCodeLine = 375;
                        CSUMCHECK = (ushort) ( (CSUMCHECK + Byte( LFrame__DOLLAR__ , (int)( I ) )) ) ; 
                        __context__.SourceCodeLine = 383;
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( LENGTH > 32 ) )) 
                            { 
                            __context__.SourceCodeLine = 385;
                            break ; 
                            } 
                        
                        __context__.SourceCodeLine = 373;
                        } 
                    
                    } 
                
                __context__.SourceCodeLine = 390;
                // Three conditions must all hold: ACK is set, the sum's high byte equals byte
                // LENGTH-1, and its low byte equals byte LENGTH. The && short-circuits, so with
                // ACK at 0 those positions are never read, even when LENGTH is 0. Example: an
                // 8-byte frame whose bytes 1..6 sum to 0x02A1 must end 0x02 0xA1.
                if ( Functions.TestForTrue  ( ACK ) && Functions.TestForTrue ( Functions.BoolToInt ( Functions.High( (ushort)( CSUMCHECK ) ) == Byte( LFrame__DOLLAR__ , (int)( LENGTH - 1 ) ) ) ) && Functions.TestForTrue ( Functions.BoolToInt ( Functions.Low( (ushort)( CSUMCHECK ) ) == Byte( LFrame__DOLLAR__ , (int)( LENGTH ) ) ) ) ) 
                    { 
                    __context__.SourceCodeLine = 392;
                    ACK = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 394;
                    // CSUMX is bits 3..7 of the inverted first byte, reversing the shift CSUMFUNC
                    // applies. Example: byte 1 of 0xDF inverts to 0xFF20; shifting right 3 gives
                    // 0x1FE4, and 31 & that is 4.
                    CSUMX = (ushort) ( 31 & (Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 1 ) ) ) >> 3) ) ; 
                    __context__.SourceCodeLine = 398;
                    // YRANGE and XRANGE are the high and low nibbles of inverted byte 5. Example:
                    // byte 5 of 0xB8 inverts to low byte 0x47, giving YRANGE 4 and XRANGE 7.
                    YRANGE = (ushort) ( 15 & (Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 5 ) ) ) >> 4) ) ; 
                    __context__.SourceCodeLine = 399;
                    XRANGE = (ushort) ( 15 & Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 5 ) ) ) ) ; 
                    __context__.SourceCodeLine = 404;
                    // Each rule sends Chr(LENGTH), or a close variant, followed by chosen frame
                    // bytes inverted back. The module groups are separate ifs, so one frame can
                    // reach several outputs.
                    if ( Functions.TestForTrue ( MODULE1  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && ( (YRANGE == 4) || (XRANGE == 4) ) && ( (CSUMX == 4) || (CSUMX == 8) ) ) 
                        { 
                        __context__.SourceCodeLine = 406;
                        // MODULE1 forwards bytes 3 and 6 of 8-byte frames and bytes 4 and 7 of
                        // 10-byte frames. Other lengths pass the header test but send nothing.
                        I = (ushort) ( LENGTH ) ; 
                        if ( Functions.TestForTrue  ( Functions.BoolToInt ( I == 8 ) )) 
                            {
                            __context__.SourceCodeLine = 410;
                            TO_MODULE__DOLLAR__ [ MODULE1  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 3 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 6 ) ) ) ) )  ) ; 
                            } 
                        
                        else if ( Functions.TestForTrue  ( Functions.BoolToInt ( I == 10 ) )) 
                            { 
                            __context__.SourceCodeLine = 415;
                            TO_MODULE__DOLLAR__ [ MODULE1  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 4 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 7 ) ) ) ) )  ) ; 
                            } 
                        
                        } 
                    
                    __context__.SourceCodeLine = 423;
                    // The MODULE2 rules form an else-if chain, so the first match wins. Only this
                    // 8-byte rule forwards two bytes under the YRANGE 7, CSUMX 9 header.
                    if ( Functions.TestForTrue ( MODULE2  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (YRANGE == 7) && (CSUMX == 9) && (LENGTH == 8) ) 
                        { 
                        __context__.SourceCodeLine = 425;
                        TO_MODULE__DOLLAR__ [ MODULE2  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 3 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 6 ) ) ) ) )  ) ; 
                        } 
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 428;
                        if ( Functions.TestForTrue ( MODULE2  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (YRANGE == 7) && (CSUMX == 9) && (LENGTH == 9) ) 
                            { 
                            __context__.SourceCodeLine = 430;
                            TO_MODULE__DOLLAR__ [ MODULE2  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 3 ) ) ) ) )  ) ; 
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 433;
                            // Bit tests bit 0 of raw byte 6, not the inverted value. This rule and
                            // the next fire only when that bit is clear.
                            if ( Functions.TestForTrue ( MODULE2  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (YRANGE == 7) && (CSUMX == 9) && (LENGTH == 10) && Functions.TestForTrue ( Functions.Not( Bit( LFrame__DOLLAR__ , (int)( 6 ) , 0) ) ) ) 
                                { 
                                __context__.SourceCodeLine = 436;
                                TO_MODULE__DOLLAR__ [ MODULE2  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 3 ) ) ) ) )  ) ; 
                                } 
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 439;
                                // This last MODULE2 rule keys on XRANGE instead of YRANGE, with
                                // CSUMX 4 and an 11-byte frame, and forwards bytes 4 and 7.
                                if ( Functions.TestForTrue ( MODULE2  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (XRANGE == 7) && (CSUMX == 4) && (LENGTH == 11) && Functions.TestForTrue ( Functions.Not( Bit( LFrame__DOLLAR__ , (int)( 6 ) , 0) ) ) ) 
                                    { 
                                    __context__.SourceCodeLine = 441;
                                    TO_MODULE__DOLLAR__ [ MODULE2  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 4 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 7 ) ) ) ) )  ) ; 
                                    } 
                                
                                } 
                            
                            } 
                        
                        } 
                    
                    __context__.SourceCodeLine = 447;
                    // MODULE3 forwards five inverted bytes from 15-byte frames: 4, 6, 7, 10 and
                    // 11.
                    if ( Functions.TestForTrue ( MODULE3  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (XRANGE == 7) && (CSUMX == 4) && (LENGTH == 15) ) 
                        { 
                        __context__.SourceCodeLine = 449;
                        TO_MODULE__DOLLAR__ [ MODULE3  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 4 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 6 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 7 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 10 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 11 ) ) ) ) )  ) ; 
                        } 
                    
                    __context__.SourceCodeLine = 455;
                    // The two MODULE4 rules are independent ifs, but they need different LENGTH
                    // and CSUMX values, so at most one fires per frame.
                    if ( Functions.TestForTrue ( MODULE4  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (XRANGE == 5) && (CSUMX == 4) && (LENGTH == 9) ) 
                        { 
                        __context__.SourceCodeLine = 457;
                        TO_MODULE__DOLLAR__ [ MODULE4  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 4 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 7 ) ) ) ) )  ) ; 
                        } 
                    
                    __context__.SourceCodeLine = 463;
                    if ( Functions.TestForTrue ( MODULE4  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (XRANGE == 5) && (CSUMX == 28) && (LENGTH == 8) ) 
                        { 
                        __context__.SourceCodeLine = 465;
                        TO_MODULE__DOLLAR__ [ MODULE4  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 4 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 6 ) ) ) ) )  ) ; 
                        } 
                    
                    __context__.SourceCodeLine = 471;
                    // MODULE5 chain: 18-, 16- and 12-byte frames send 12, 10 and 6 payload bytes.
                    // Each payload starts at byte 4, skips byte 5, then runs on from byte 6.
                    if ( Functions.TestForTrue ( MODULE5  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (XRANGE == 8) && (CSUMX == 17) && (LENGTH == 18) ) 
                        { 
                        __context__.SourceCodeLine = 473;
                        TO_MODULE__DOLLAR__ [ MODULE5  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 4 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 6 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 7 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 8 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 9 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 10 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 11 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 12 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 13 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 14 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 15 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 16 ) ) ) ) )  ) ; 
                        } 
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 476;
                        if ( Functions.TestForTrue ( MODULE5  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (XRANGE == 8) && (CSUMX == 23) && (LENGTH == 16) ) 
                            { 
                            __context__.SourceCodeLine = 478;
                            TO_MODULE__DOLLAR__ [ MODULE5  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 4 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 6 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 7 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 8 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 9 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 10 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 11 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 12 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 13 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 14 ) ) ) ) )  ) ; 
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 481;
                            if ( Functions.TestForTrue ( MODULE5  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (XRANGE == 8) && (CSUMX == 23) && (LENGTH == 12) ) 
                                { 
                                __context__.SourceCodeLine = 483;
                                TO_MODULE__DOLLAR__ [ MODULE5  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 4 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 6 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 7 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 8 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 9 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 10 ) ) ) ) )  ) ; 
                                } 
                            
                            } 
                        
                        } 
                    
                    __context__.SourceCodeLine = 489;
                    // MODULE6 chain: the first rule tests YRANGE 13 with CSUMX 9. The rest test
                    // XRANGE 12 with CSUMX 23, 17 or 15.
                    if ( Functions.TestForTrue ( MODULE6  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (YRANGE == 13) && (CSUMX == 9) && (LENGTH == 10) ) 
                        { 
                        __context__.SourceCodeLine = 491;
                        TO_MODULE__DOLLAR__ [ MODULE6  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 3 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 6 ) ) ) ) )  ) ; 
                        } 
                    
                    else 
                        { 
                        __context__.SourceCodeLine = 494;
                        if ( Functions.TestForTrue ( MODULE6  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (XRANGE == 12) && (CSUMX == 23) && (LENGTH == 10) ) 
                            { 
                            __context__.SourceCodeLine = 496;
                            // The leading character here is LENGTH+1, and LENGTH+2 in the next
                            // rule. A 10-byte frame therefore yields 11 or 12 as its first
                            // character, depending on which rule matched.
                            TO_MODULE__DOLLAR__ [ MODULE6  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH + 1 ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 4 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 6 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 7 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 8 ) ) ) ) )  ) ; 
                            } 
                        
                        else 
                            { 
                            __context__.SourceCodeLine = 499;
                            if ( Functions.TestForTrue ( MODULE6  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (XRANGE == 12) && (CSUMX == 17) && (LENGTH == 10) ) 
                                { 
                                __context__.SourceCodeLine = 501;
                                TO_MODULE__DOLLAR__ [ MODULE6  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH + 2 ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 4 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 6 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 7 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 8 ) ) ) ) )  ) ; 
                                } 
                            
                            else 
                                { 
                                __context__.SourceCodeLine = 504;
                                if ( Functions.TestForTrue ( MODULE6  .Value ) && Functions.TestForTrue ( Functions.BoolToInt ( LFrame__DOLLAR__ != "" ) ) && (XRANGE == 12) && (CSUMX == 15) && (LENGTH == 21) ) 
                                    { 
                                    __context__.SourceCodeLine = 506;
                                    // For 21-byte frames only bytes 4, 6, 18 and 19 are forwarded;
                                    // bytes 20 and 21 are the checksum.
                                    TO_MODULE__DOLLAR__ [ MODULE6  .Value]  .UpdateValue ( Functions.Chr( (int) ( LENGTH ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 4 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 6 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 18 ) ) ) ) ) + Functions.Chr( (int) ( Functions.OnesComplement( Byte( LFrame__DOLLAR__ , (int)( 19 ) ) ) ) )  ) ; 
                                    } 
                                
                                } 
                            
                            } 
                        
                        } 
                    
                    __context__.SourceCodeLine = 511;
                    // Empties the local frame copy after routing; RX$ is not cleared on this path.
                    LFrame__DOLLAR__  .UpdateValue ( ""  ) ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 515;
                    // Reached on a checksum mismatch or an out-of-range LENGTH. The whole receive
                    // buffer is dropped, including any bytes after the bad frame.
                    Functions.ClearBuffer ( RX__DOLLAR__ ) ; 
                    }
                
                } 
            
            }
        
        __context__.SourceCodeLine = 519;
        // These waits are restarted on every change, including rejected ones. RetimeWait restarts
        // the named wait, so BUSY clears 5 hundredths after the last change rather than the first.
        // RX$ is emptied 100 hundredths after the last change.
        CreateWait ( "TIMEOUTBUSY" , 5 , TIMEOUTBUSY_Callback ) ;
        __context__.SourceCodeLine = 523;
        RetimeWait ( (int) ( 5 ) , "TIMEOUTBUSY" ) ; 
        __context__.SourceCodeLine = 525;
        CreateWait ( "TIMEOUTBUFF" , 100 , TIMEOUTBUFF_Callback ) ;
        __context__.SourceCodeLine = 529;
        RetimeWait ( (int) ( 100 ) , "TIMEOUTBUFF" ) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Clears BUSY, which lets the FunctionMain loop resume sending on its next pass.
/// </summary>
public void TIMEOUTBUSY_CallbackFn( object stateInfo )
{
    try {
        Wait __LocalWait__ = (Wait)stateInfo;
        SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
        __LocalWait__.RemoveFromList();
        
        __context__.SourceCodeLine = 521;
        BUSY = (ushort) ( 0 ) ; 
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    }

/// <summary>
/// Empties RX$ once no change has come for 100 hundredths, dropping any partial frame still waiting
/// for bytes.
/// </summary>
public void TIMEOUTBUFF_CallbackFn( object stateInfo )
{
    try {
        Wait __LocalWait__ = (Wait)stateInfo;
        SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
        __LocalWait__.RemoveFromList();
        
        __context__.SourceCodeLine = 527;
        Functions.ClearBuffer ( RX__DOLLAR__ ) ; 
        
        }
        
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(); }
    }
    
    /// <summary>
    /// Creates the module's signals and registers each under its number. It then attaches change
    /// handlers to the created signals and hooks up NVRAM.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        SocketInfo __socketinfo__ = new SocketInfo( 1, this );
        InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
        _SplusNVRAM = new SplusNVRAM( this );
        
        COMMAND__DOLLAR__  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 255, this );
        // There are 129 slots because index 0 is unused. Commands occupy slots 1..128, used as a
        // ring: H and INDEX wrap from 128 back to 1, so up to 128 commands can wait to be sent.
        QUEUE__DOLLAR__ = new CrestronString[ 129 ];
        for( uint i = 0; i < 129; i++ )
            QUEUE__DOLLAR__[i] = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 255, this );
            
        CTS = new DigitalInput( CTS__DigitalInput__, this );
        m_DigitalInputList.Add( CTS__DigitalInput__, CTS );
        
        COLLISION_RST = new DigitalInput( COLLISION_RST__DigitalInput__, this );
        m_DigitalInputList.Add( COLLISION_RST__DigitalInput__, COLLISION_RST );
        
        RTS = new DigitalOutput( RTS__DigitalOutput__, this );
        m_DigitalOutputList.Add( RTS__DigitalOutput__, RTS );
        
        COLLISION_F = new AnalogOutput( COLLISION_F__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( COLLISION_F__AnalogSerialOutput__, COLLISION_F );
        
        // InOutArray is indexed from 1 here. Elements 1..6 map to numbers 1..6 for FROM_MODULE$
        // and 2..7 for TO_MODULE$.
        FROM_MODULE__DOLLAR__ = new InOutArray<StringInput>( 6, this );
        for( uint i = 0; i < 6; i++ )
        {
            FROM_MODULE__DOLLAR__[i+1] = new StringInput( FROM_MODULE__DOLLAR____AnalogSerialInput__ + i, FROM_MODULE__DOLLAR____AnalogSerialInput__, 1024, this );
            m_StringInputList.Add( FROM_MODULE__DOLLAR____AnalogSerialInput__ + i, FROM_MODULE__DOLLAR__[i+1] );
        }
        
        TX__DOLLAR__ = new StringOutput( TX__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( TX__DOLLAR____AnalogSerialOutput__, TX__DOLLAR__ );
        
        TO_MODULE__DOLLAR__ = new InOutArray<StringOutput>( 6, this );
        for( uint i = 0; i < 6; i++ )
        {
            TO_MODULE__DOLLAR__[i+1] = new StringOutput( TO_MODULE__DOLLAR____AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( TO_MODULE__DOLLAR____AnalogSerialOutput__ + i, TO_MODULE__DOLLAR__[i+1] );
        }
        
        // RX$ is a 1024-character buffer input. The RX handler reads it directly, and the
        // TIMEOUTBUFF wait empties it.
        RX__DOLLAR__ = new BufferInput( RX__DOLLAR____AnalogSerialInput__, 1024, this );
        m_StringInputList.Add( RX__DOLLAR____AnalogSerialInput__, RX__DOLLAR__ );
        
        MODULE1 = new UShortParameter( MODULE1__Parameter__, this );
        m_ParameterList.Add( MODULE1__Parameter__, MODULE1 );
        
        MODULE2 = new UShortParameter( MODULE2__Parameter__, this );
        m_ParameterList.Add( MODULE2__Parameter__, MODULE2 );
        
        MODULE3 = new UShortParameter( MODULE3__Parameter__, this );
        m_ParameterList.Add( MODULE3__Parameter__, MODULE3 );
        
        MODULE4 = new UShortParameter( MODULE4__Parameter__, this );
        m_ParameterList.Add( MODULE4__Parameter__, MODULE4 );
        
        MODULE5 = new UShortParameter( MODULE5__Parameter__, this );
        m_ParameterList.Add( MODULE5__Parameter__, MODULE5 );
        
        MODULE6 = new UShortParameter( MODULE6__Parameter__, this );
        m_ParameterList.Add( MODULE6__Parameter__, MODULE6 );
        
        TIMEOUTBUSY_Callback = new WaitFunction( TIMEOUTBUSY_CallbackFn );
        TIMEOUTBUFF_Callback = new WaitFunction( TIMEOUTBUFF_CallbackFn );
        
        // One shared handler serves all six FROM_MODULE$ elements and finds the changed one with
        // GetLastModifiedArrayIndex.
        for( uint i = 0; i < 6; i++ )
        {
            FROM_MODULE__DOLLAR__[i+1].OnSerialChange.Add( new InputChangeHandlerWrapper( FROM_MODULE__DOLLAR___OnChange_0, false ) );
        }
        
        CTS.OnDigitalRelease.Add( new InputChangeHandlerWrapper( CTS_OnRelease_1, false ) );
        COLLISION_RST.OnDigitalPush.Add( new InputChangeHandlerWrapper( COLLISION_RST_OnPush_2, false ) );
        RX__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( RX__DOLLAR___OnChange_3, true ) );
        
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    public override void LogosSimplSharpInitialize()
    {
        
        
    }
    
    public UserModuleClass_GALRONO ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    /// <summary>
    /// Returns 1 when obj is null and 0 otherwise, as an integer SIMPL+ code can test.
    /// </summary>
    public int IsNull( object obj )
    {
        return (obj == null) ? 1 : 0;        
    }
    
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        /// <summary>
        /// Index 0 of the NVRAM structure: the collision count, raised by each CTS release and
        /// zeroed by COLLISION_RST.
        /// </summary>
        [SplusStructAttribute(0, false, true)]
        public ushort NCOLLISION = 0;
        
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
        
        
    }
    
    /// <summary>
    /// Wraps CEvent so that each bool result comes back as 1 or 0.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() : base() {}
        public void Close() { base.Close(); }
        public int Reset() { return base.Reset() ? 1 : 0; } 
        public int Set() { return base.Set() ? 1 : 0; }
        public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
    }
    /// <summary>
    /// Wraps CMutex so that WaitForMutex reports 1 or 0 instead of a bool.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() : base() {}
        public void Close() { base.Close(); }
        public void ReleaseMutex() { base.ReleaseMutex(); }
        public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
     }
}
}
