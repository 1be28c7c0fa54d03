/*
 * Sends numbered channels on and off over a serial string pair and tracks their state. Pushes on
 * the three 255-entry input arrays (on, off, toggle), or on POLL, become short byte frames written
 * to TX$ through COMMANDTYPE. Each string arriving on RX$ is parsed from its first three bytes to
 * update the 255 RELE_FB feedback outputs. Every push handler writes the pushed index into the
 * shared IARRAY field and then passes it straight to COMMANDTYPE. Toggle reads RELE_FB to choose
 * between the on and off frames, so it depends on RX$ replies keeping the feedback current.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using Amib.Threading;
using Crestron.Core.Logos.CPlus;
namespace UserModule_BRIBELIA_GARNETO_RELAY_FULL_ADDRESS_V2_01
{
    public class UserModuleClass_BRIBELIA_GARNETO_RELAY_FULL_ADDRESS_V2_01 : SplusObject
    {
        /// <summary>
        /// Static, so one instance is shared by every instance of this module class.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        
        /// <summary>
        /// Pushing POLL sends the type 12 frame, which carries 255 in place of a channel number.
        /// </summary>
        DigitalInput POLL;
        /// <summary>
        /// These are 1-based arrays of 255 inputs. The pushed element's index is the channel number
        /// placed in the outgoing frame.
        /// </summary>
        InOutArray<DigitalInput> RELEON;
        InOutArray<DigitalInput> RELEOFF;
        InOutArray<DigitalInput> RELETOGGLE;
        DigitalOutput BUSY;
        /// <summary>
        /// One feedback output per channel, indexed 1 to 255 like the input arrays. Only the RX$
        /// handler writes these.
        /// </summary>
        InOutArray<DigitalOutput> RELE_FB;
        StringInput RX__DOLLAR__;
        StringOutput TX__DOLLAR__;
        /// <summary>
        /// Holds the index of the most recent push. All push handlers share it, and each overwrites
        /// it before use.
        /// </summary>
        ushort IARRAY = 0;
        
        /// <summary>
        /// Each 255-entry array takes a contiguous block of signal numbers: RELEON uses 1 to 255,
        /// RELEOFF 256 to 510 and RELETOGGLE 511 to 765. On the output side BUSY is 0 and RELE_FB
        /// takes 1 to 255.
        /// </summary>
        const uint POLL__DigitalInput__ = 0;
        const uint RELEON__DigitalInput__ = 1;
        const uint RELEOFF__DigitalInput__ = 256;
        const uint RELETOGGLE__DigitalInput__ = 511;
        const uint BUSY__DigitalOutput__ = 0;
        const uint RELE_FB__DigitalOutput__ = 1;
        const uint RX__DOLLAR____AnalogSerialInput__ = 0;
        const uint TX__DOLLAR____AnalogSerialOutput__ = 0;
        
        /// <summary>
        /// Builds one command frame for TYPE and sends it on TX$, holding BUSY high meanwhile; it
        /// returns 0 in all cases. Types 1, 2 and 3 address channel ID in a six-byte frame, type 11
        /// addresses ID in a five-byte frame, and type 12 uses 255 in place of ID.
        /// </summary>
        private ushort COMMANDTYPE (  SplusExecutionContext __context__, ushort TYPE , ushort ID ) 
            { 
            CrestronString CMD;
            // A 255-character ANSI buffer that holds the frame.
            CMD  = new CrestronString( CrestronStringEncoding.eEncodingANSI, 255, this ); 
            
            
            __context__.SourceCodeLine = 137;
            // BUSY goes high before the frame is built and low only after it is sent, so it stays
            // high for the whole call.
            BUSY  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 138;
            switch ((ushort)(TYPE))
            
                { 
                case 1 : 
                    { 
                    __context__.SourceCodeLine = 142;
                    // Types 1, 2 and 3 share the same layout and differ only in the last byte,
                    // which is 1, 3 and 2 respectively. ID becomes the third byte through Chr.
                    CMD  .UpdateValue ( "" + (char) (8) + (char) (7) + Functions.Chr ( (int) ( ID ) ) + (char) (0) + "N" + (char) (1) + ""  ) ; 
                    break ; 
                    } 
                
                case 2 : 
                    { 
                    __context__.SourceCodeLine = 147;
                    CMD  .UpdateValue ( "" + (char) (8) + (char) (7) + Functions.Chr ( (int) ( ID ) ) + (char) (0) + "N" + (char) (3) + ""  ) ; 
                    break ; 
                    } 
                
                case 3 : 
                    { 
                    __context__.SourceCodeLine = 152;
                    CMD  .UpdateValue ( "" + (char) (8) + (char) (7) + Functions.Chr ( (int) ( ID ) ) + (char) (0) + "N" + (char) (2) + ""  ) ; 
                    break ; 
                    } 
                
                case 11 : 
                    { 
                    __context__.SourceCodeLine = 157;
                    // A five-byte frame with ID as the third byte.
                    CMD  .UpdateValue ( "" + (char) (4) + (char) (6) + Functions.Chr ( (int) ( ID ) ) + (char) (0) + "@"  ) ; 
                    break ; 
                    } 
                
                case 12 : 
                    { 
                    __context__.SourceCodeLine = 162;
                    // Same layout as type 11, but the third byte is fixed at 255, so the ID
                    // argument has no effect.
                    CMD  .UpdateValue ( "" + (char) (4) + (char) (6) + (char) (255) + (char) (0) + "@"  ) ; 
                    break ; 
                    } 
                
                } 
            
            
            __context__.SourceCodeLine = 166;
            // The frame is written once after the switch, and BUSY is cleared only after this
            // write.
            TX__DOLLAR__  .UpdateValue ( CMD  ) ; 
            __context__.SourceCodeLine = 168;
            TYPE = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 169;
            BUSY  .Value = (ushort) ( 0 ) ; 
            
            return (ushort)( 0) ; 
            
            }
            
        /// <summary>
        /// Runs after the signals are created and clears IARRAY once WaitForInitializationComplete
        /// returns 0. Nothing is sent at startup, so RELE_FB keeps its starting values until a
        /// string arrives on RX$.
        /// </summary>
        public override object FunctionMain (  object __obj__ ) 
            { 
            try
            {
                SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                
                
                __context__.SourceCodeLine = 177;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( WaitForInitializationComplete ( ) == 0 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 179;
                    IARRAY = (ushort) ( 0 ) ; 
                    } 
                
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            return __obj__;
            }
            
        /// <summary>
        /// Parses each new RX$ value: byte 1 selects the message kind, byte 2 a channel or group
        /// address, and byte 3 a state. Kind 10 copies the state byte to one feedback output. Kind
        /// 8 uses the state byte's low two bits to set, invert or clear feedback for one channel, a
        /// group of 16, or all 255. Other kinds change nothing.
        /// </summary>
        object RX__DOLLAR___OnChange_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                ushort CTYPE = 0;
                ushort CACTION = 0;
                ushort CID = 0;
                ushort CSTATE = 0;
                ushort CTRIGGER = 0;
                
                
                __context__.SourceCodeLine = 193;
                // Byte positions are 1-based, so these three reads take the first three characters
                // of the received string.
                CTYPE = (ushort) ( Byte( RX__DOLLAR__ , (int)( 1 ) ) ) ; 
                __context__.SourceCodeLine = 194;
                CID = (ushort) ( Byte( RX__DOLLAR__ , (int)( 2 ) ) ) ; 
                __context__.SourceCodeLine = 195;
                CSTATE = (ushort) ( Byte( RX__DOLLAR__ , (int)( 3 ) ) ) ; 
                __context__.SourceCodeLine = 197;
                switch ((ushort)(CTYPE))
                
                    { 
                    case 10 : 
                        { 
                        __context__.SourceCodeLine = 201;
                        // The raw state byte is written as the output value, with no masking or
                        // range check.
                        RELE_FB [ CID] . Value = (ushort) ( CSTATE ) ; 
                        break ; 
                        } 
                    
                    case 8 : 
                        { 
                        __context__.SourceCodeLine = 206;
                        // Only the low two bits of the state byte count. For example, a state of 5
                        // masks to 1 (set), 6 to 2 (invert) and 7 to 3 (clear), while 4 masks to 0
                        // and changes nothing.
                        switch ((ushort)(3 & CSTATE))
                        
                            { 
                            case 1 : 
                                { 
                                __context__.SourceCodeLine = 210;
                                // Addresses up to 239 name a single channel.
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( CID <= 239 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 212;
                                    RELE_FB [ CID] . Value = (ushort) ( 1 ) ; 
                                    } 
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 215;
                                    // Addresses 240 to 254 name a group of 16 consecutive
                                    // channels.
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt( CID >= 240 ) )) && Functions.TestForTrue  ( ( Functions.BoolToInt( CID <= 254 ) ))) ) ) )
                                        { 
                                        __context__.SourceCodeLine = 217;
                                        // This is the first channel of the group. CID 240 gives 1
                                        // (channels 1 to 16), 241 gives 17 (17 to 32), and 254
                                        // gives 225 (225 to 240). CSTATE is reused as the loop
                                        // counter from here on.
                                        CSTATE = (ushort) ( ((CID - 240) * 16) + 1 ) ; 
                                        __context__.SourceCodeLine = 218;
                                        ushort __FN_FORSTART_VAL__1 = (ushort) CSTATE;
                                        ushort __FN_FOREND_VAL__1 = (ushort)(CSTATE + 15); 
                                        int __FN_FORSTEP_VAL__1 = (int)1; 
                                        // The loop runs the counter from the group's first channel
                                        // through that channel plus 15, one step at a time.
                                        for ( CSTATE = __FN_FORSTART_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (CSTATE >= __FN_FORSTART_VAL__1) && (CSTATE <= __FN_FOREND_VAL__1) ) : ( (CSTATE <= __FN_FORSTART_VAL__1) && (CSTATE >= __FN_FOREND_VAL__1) ) ; CSTATE += (ushort)__FN_FORSTEP_VAL__1) 
                                            {
                                            __context__.SourceCodeLine = 220;
                                            // Keeps the index at or below 255, the last feedback
                                            // output.
                                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( CSTATE <= 255 ))  ) ) 
                                                { 
                                                __context__.SourceCodeLine = 222;
                                                RELE_FB [ CSTATE] . Value = (ushort) ( 1 ) ; 
                                                } 
                                            
                                            __context__.SourceCodeLine = 218;
                                            }
                                        
                                        } 
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 227;
                                        // Address 255 sets every feedback output from 1 to 255.
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( CID == 255 ))  ) ) 
                                            { 
                                            __context__.SourceCodeLine = 229;
                                            ushort __FN_FORSTART_VAL__2 = (ushort) 1;
                                            ushort __FN_FOREND_VAL__2 = (ushort)255; 
                                            int __FN_FORSTEP_VAL__2 = (int)1; 
                                            for ( CSTATE = __FN_FORSTART_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (CSTATE >= __FN_FORSTART_VAL__2) && (CSTATE <= __FN_FOREND_VAL__2) ) : ( (CSTATE <= __FN_FORSTART_VAL__2) && (CSTATE >= __FN_FOREND_VAL__2) ) ; CSTATE += (ushort)__FN_FORSTEP_VAL__2) 
                                                { 
                                                __context__.SourceCodeLine = 231;
                                                RELE_FB [ CSTATE] . Value = (ushort) ( 1 ) ; 
                                                __context__.SourceCodeLine = 229;
                                                }
                                            
                                            } 
                                        
                                        }
                                    
                                    }
                                
                                break ; 
                                } 
                            
                            // Invert acts only on single-channel addresses; with this code, group
                            // addresses and 255 change nothing.
                            case 2 : 
                                { 
                                __context__.SourceCodeLine = 238;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( CID <= 239 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 240;
                                    // An output that is off is turned on, and CACTION records
                                    // that. The else branch requires CACTION to be clear before it
                                    // turns an output off.
                                    if ( Functions.TestForTrue  ( ( Functions.Not( RELE_FB[ CID ] .Value ))  ) ) 
                                        { 
                                        __context__.SourceCodeLine = 242;
                                        RELE_FB [ CID] . Value = (ushort) ( 1 ) ; 
                                        __context__.SourceCodeLine = 243;
                                        CACTION = (ushort) ( 1 ) ; 
                                        } 
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 245;
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue  ( ( RELE_FB[ CID ] .Value)  ) && Functions.TestForTrue  ( ( Functions.Not( CACTION ))  ))) ) ) 
                                            { 
                                            __context__.SourceCodeLine = 247;
                                            RELE_FB [ CID] . Value = (ushort) ( 0 ) ; 
                                            } 
                                        
                                        }
                                    
                                    __context__.SourceCodeLine = 249;
                                    CACTION = (ushort) ( 0 ) ; 
                                    } 
                                
                                break ; 
                                } 
                            
                            // Code 3 mirrors code 1 but drives the outputs low, with the same
                            // single-channel, group-of-16 and all-channels addressing.
                            case 3 : 
                                { 
                                __context__.SourceCodeLine = 256;
                                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( CID <= 239 ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 258;
                                    RELE_FB [ CID] . Value = (ushort) ( 0 ) ; 
                                    } 
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 260;
                                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt( CID >= 240 ) )) && Functions.TestForTrue  ( ( Functions.BoolToInt( CID <= 254 ) ))) ) ) )
                                        { 
                                        __context__.SourceCodeLine = 262;
                                        // Same group arithmetic as for code 1; for example, CID
                                        // 242 gives channels 33 to 48.
                                        CSTATE = (ushort) ( ((CID - 240) * 16) + 1 ) ; 
                                        __context__.SourceCodeLine = 263;
                                        ushort __FN_FORSTART_VAL__3 = (ushort) CSTATE;
                                        ushort __FN_FOREND_VAL__3 = (ushort)(CSTATE + 15); 
                                        int __FN_FORSTEP_VAL__3 = (int)1; 
                                        for ( CSTATE = __FN_FORSTART_VAL__3; (__FN_FORSTEP_VAL__3 > 0)  ? ( (CSTATE >= __FN_FORSTART_VAL__3) && (CSTATE <= __FN_FOREND_VAL__3) ) : ( (CSTATE <= __FN_FORSTART_VAL__3) && (CSTATE >= __FN_FOREND_VAL__3) ) ; CSTATE += (ushort)__FN_FORSTEP_VAL__3) 
                                            {
                                            __context__.SourceCodeLine = 265;
                                            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( CSTATE <= 255 ))  ) ) 
                                                { 
                                                __context__.SourceCodeLine = 267;
                                                RELE_FB [ CSTATE] . Value = (ushort) ( 0 ) ; 
                                                } 
                                            
                                            __context__.SourceCodeLine = 263;
                                            }
                                        
                                        } 
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 272;
                                        // Clears every feedback output from 1 to 255.
                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( CID == 255 ))  ) ) 
                                            { 
                                            __context__.SourceCodeLine = 274;
                                            ushort __FN_FORSTART_VAL__4 = (ushort) 1;
                                            ushort __FN_FOREND_VAL__4 = (ushort)255; 
                                            int __FN_FORSTEP_VAL__4 = (int)1; 
                                            for ( CSTATE = __FN_FORSTART_VAL__4; (__FN_FORSTEP_VAL__4 > 0)  ? ( (CSTATE >= __FN_FORSTART_VAL__4) && (CSTATE <= __FN_FOREND_VAL__4) ) : ( (CSTATE <= __FN_FORSTART_VAL__4) && (CSTATE >= __FN_FOREND_VAL__4) ) ; CSTATE += (ushort)__FN_FORSTEP_VAL__4) 
                                                { 
                                                __context__.SourceCodeLine = 276;
                                                RELE_FB [ CSTATE] . Value = (ushort) ( 0 ) ; 
                                                __context__.SourceCodeLine = 274;
                                                }
                                            
                                            } 
                                        
                                        }
                                    
                                    }
                                
                                break ; 
                                } 
                            
                            }
                        
                        break ; 
                        } 
                    
                    }
                
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__SignalEventArg__); }
            return this;
            
        }
        
    /// <summary>
    /// Sends the type 1 frame for the pushed element, whose array index (1 to 255) becomes the
    /// frame's third byte.
    /// </summary>
    object RELEON_OnPush_1 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            
            __context__.SourceCodeLine = 289;
            // GetLastModifiedArrayIndex gives the 1-based position of the pushed element. It is
            // stored in the shared field and then passed on.
            IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
            __context__.SourceCodeLine = 290;
            COMMANDTYPE (  __context__ , (ushort)( 1 ), (ushort)( IARRAY )) ; 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__SignalEventArg__); }
        return this;
        
    }
    
/// <summary>
/// Sends the type 2 frame for the pushed element, with the same addressing as RELEON.
/// </summary>
object RELEOFF_OnPush_2 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 295;
        IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 296;
        COMMANDTYPE (  __context__ , (ushort)( 2 ), (ushort)( IARRAY )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Chooses between frames from the pushed channel's current feedback. Feedback 1 sends type 2, as
/// RELEOFF does; feedback 0 sends type 1, as RELEON does. It relies on RELE_FB, so without a prior
/// RX$ update the choice follows the last value held.
/// </summary>
object RELETOGGLE_OnPush_3 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        int TOGGLE = 0;
        
        
        __context__.SourceCodeLine = 301;
        IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ; 
        __context__.SourceCodeLine = 302;
        // Only indices 1 to 239 act, the same single-channel range the RX$ parser uses. Pushes on
        // 240 to 255 send nothing.
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt( IARRAY >= 1 ) )) && Functions.TestForTrue  ( ( Functions.BoolToInt( IARRAY <= 239 ) ))) ) ) )
            { 
            __context__.SourceCodeLine = 304;
            TOGGLE = (int) ( RELE_FB[ IARRAY ] .Value ) ; 
            // A feedback value other than 0 or 1 matches no case and sends nothing.
            switch ((int)(TOGGLE))
            
                { 
                case 1 : 
                    { 
                    __context__.SourceCodeLine = 308;
                    COMMANDTYPE (  __context__ , (ushort)( 2 ), (ushort)( IARRAY )) ; 
                    break ; 
                    } 
                
                case 0 : 
                    { 
                    __context__.SourceCodeLine = 313;
                    COMMANDTYPE (  __context__ , (ushort)( 1 ), (ushort)( IARRAY )) ; 
                    break ; 
                    } 
                
                }
            
            } 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Sends the type 12 frame; that case ignores the ID argument of 0.
/// </summary>
object POLL_OnPush_4 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        
        __context__.SourceCodeLine = 321;
        COMMANDTYPE (  __context__ , (ushort)( 12 ), (ushort)( 0 )) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler(__SignalEventArg__); }
    return this;
    
}

/// <summary>
/// Creates every signal, registers each under the signal numbers declared above, and attaches the
/// handlers. It must run before any event can fire.
/// </summary>
public override void LogosSplusInitialize()
{
    _SplusNVRAM = new SplusNVRAM( this );
    
    POLL  = new DigitalInput( POLL__DigitalInput__, this );
    m_DigitalInputList.Add( POLL__DigitalInput__, POLL );
    
    // Element i+1 gets signal number base plus i, so RELEON[1] is signal 1 and RELEON[255] is
    // signal 255.
    RELEON = new InOutArray<DigitalInput>( 255, this );
    for( uint i = 0; i < 255; i++ )
    {
        RELEON[i+1] = new DigitalInput( RELEON__DigitalInput__ + i, RELEON__DigitalInput__, this );
        m_DigitalInputList.Add( RELEON__DigitalInput__ + i, RELEON[i+1] );
    }
    
    RELEOFF = new InOutArray<DigitalInput>( 255, this );
    for( uint i = 0; i < 255; i++ )
    {
        // RELEOFF[1] is signal 256 and RELEOFF[255] is signal 510.
        RELEOFF[i+1] = new DigitalInput( RELEOFF__DigitalInput__ + i, RELEOFF__DigitalInput__, this );
        m_DigitalInputList.Add( RELEOFF__DigitalInput__ + i, RELEOFF[i+1] );
    }
    
    RELETOGGLE = new InOutArray<DigitalInput>( 255, this );
    for( uint i = 0; i < 255; i++ )
    {
        // RELETOGGLE[1] is signal 511 and RELETOGGLE[255] is signal 765.
        RELETOGGLE[i+1] = new DigitalInput( RELETOGGLE__DigitalInput__ + i, RELETOGGLE__DigitalInput__, this );
        m_DigitalInputList.Add( RELETOGGLE__DigitalInput__ + i, RELETOGGLE[i+1] );
    }
    
    BUSY = new DigitalOutput( BUSY__DigitalOutput__, this );
    m_DigitalOutputList.Add( BUSY__DigitalOutput__, BUSY );
    
    RELE_FB = new InOutArray<DigitalOutput>( 255, this );
    for( uint i = 0; i < 255; i++ )
    {
        // RELE_FB[1] is output 1, one past BUSY at output 0.
        RELE_FB[i+1] = new DigitalOutput( RELE_FB__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( RELE_FB__DigitalOutput__ + i, RELE_FB[i+1] );
    }
    
    // RX$ holds at most 255 characters.
    RX__DOLLAR__ = new StringInput( RX__DOLLAR____AnalogSerialInput__, 255, this );
    m_StringInputList.Add( RX__DOLLAR____AnalogSerialInput__, RX__DOLLAR__ );
    
    TX__DOLLAR__ = new StringOutput( TX__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( TX__DOLLAR____AnalogSerialOutput__, TX__DOLLAR__ );
    
    
    // All elements of each array share one handler method, which finds the pushed element through
    // GetLastModifiedArrayIndex.
    RX__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( RX__DOLLAR___OnChange_0, true ) );
    for( uint i = 0; i < 255; i++ )
        RELEON[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( RELEON_OnPush_1, false ) );
        
    for( uint i = 0; i < 255; i++ )
        RELEOFF[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( RELEOFF_OnPush_2, false ) );
        
    for( uint i = 0; i < 255; i++ )
        RELETOGGLE[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( RELETOGGLE_OnPush_3, false ) );
        
    POLL.OnDigitalPush.Add( new InputChangeHandlerWrapper( POLL_OnPush_4, false ) );
    
    
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
    
}

public override void LogosSimplSharpInitialize()
{
    
    
    
}

/// <summary>
/// Only forwards to SplusObject; the signals are created later, in LogosSplusInitialize.
/// </summary>
public UserModuleClass_BRIBELIA_GARNETO_RELAY_FULL_ADDRESS_V2_01 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}





/// <summary>
/// Returns 1 for a null reference and 0 otherwise, as an int rather than a bool.
/// </summary>
public int IsNull ( object obj )
    { 
    return (ReferenceEquals(obj, null)) ? 1 : 0;
    }


SplusNVRAM _SplusNVRAM = null;

/// <summary>
/// Declares no fields, so this module stores nothing in its NVRAM structure.
/// </summary>
[SplusStructAttribute(-1, true, false)]
public class SplusNVRAM : SplusStructureBase
{

    public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
    
    
};

/// <summary>
/// Wraps CEvent so that Reset, Set and Wait return 1 or 0 instead of a bool.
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
/// Applies the same bool-to-int wrapping to CMutex, so WaitForMutex returns 1 or 0.
/// </summary>
public class __CMutex__ : CMutex
{
    public __CMutex__() : base() {}
    public void Close() { base.Close(); }
    
    
    public void ReleaseMutex() { base.ReleaseMutex(); }
    
    public int WaitForMutex()
    { 
        return base.WaitForMutex() ? 1 : 0;
    }
}
}
}
