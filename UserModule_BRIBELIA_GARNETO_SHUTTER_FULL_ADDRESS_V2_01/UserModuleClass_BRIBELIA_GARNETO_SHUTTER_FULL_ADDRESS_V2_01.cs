/*
 * Drives up to 239 shutters over a single serial link. A push on one of the up, down or stop input
 * arrays stores the pushed index in IARRAY and hands a type code with that index to COMMANDTYPE.
 * COMMANDTYPE builds a short frame, sends it on TX$ when it is non-empty and holds BUSY high while
 * doing so. Replies arriving on RX$ are parsed by byte position and written to the per-shutter
 * direction, limit and stop feedback outputs. LogosSplusInitialize must run before any of this,
 * since it creates every signal, numbers them and attaches the handlers.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.SimplSharp;
using Crestron.Logos.SplusObjects;

namespace UserModule_BRIBELIA_GARNETO_SHUTTER_FULL_ADDRESS_V2_01
{
    public partial class UserModuleClass_BRIBELIA_GARNETO_SHUTTER_FULL_ADDRESS_V2_01 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Join numbers place the arrays back to back, each holding 239 signals: up inputs use 1 to
        /// 239, down 240 to 478 (1 + 239 = 240), and stop 479 to 717. The outputs follow the same
        /// scheme, with the up-limit base at 479 + 239 = 718 and the down-limit base at 718 + 239 =
        /// 957. Changing an array size means shifting every later base.
        /// </summary>
        const uint POLL__DigitalInput__ = 0;
        const uint SHUTTERUP__DigitalInput__ = 1;
        const uint SHUTTERDN__DigitalInput__ = 240;
        const uint SHUTTERSTOP__DigitalInput__ = 479;
        /// <summary>
        /// BUSY and POLL sit at join 0 of their lists, ahead of the arrays that start at 1.
        /// </summary>
        const uint BUSY__DigitalOutput__ = 0;
        const uint SHUTTERUP_FB__DigitalOutput__ = 1;
        const uint SHUTTERDN_FB__DigitalOutput__ = 240;
        const uint SHUTTERSTOP_FB__DigitalOutput__ = 479;
        const uint LIMITUP_FB__DigitalOutput__ = 718;
        const uint LIMITDN_FB__DigitalOutput__ = 957;
        const uint RX__DOLLAR____AnalogSerialInput__ = 0;
        const uint TX__DOLLAR____AnalogSerialOutput__ = 0;
        
        
        
        DigitalInput POLL;
        /// <summary>
        /// Each array is filled at indices 1 to 239, so shutter IDs are 1-based throughout.
        /// </summary>
        InOutArray<DigitalInput> SHUTTERUP;
        InOutArray<DigitalInput> SHUTTERDN;
        InOutArray<DigitalInput> SHUTTERSTOP;
        DigitalOutput BUSY;
        InOutArray<DigitalOutput> SHUTTERUP_FB;
        InOutArray<DigitalOutput> SHUTTERDN_FB;
        InOutArray<DigitalOutput> SHUTTERSTOP_FB;
        InOutArray<DigitalOutput> LIMITUP_FB;
        InOutArray<DigitalOutput> LIMITDN_FB;
        
        StringInput RX__DOLLAR__;
        StringOutput TX__DOLLAR__;
        
        /// <summary>
        /// Index of the most recently pushed shutter. The three push handlers share it, and each
        /// one overwrites it just before calling COMMANDTYPE.
        /// </summary>
        ushort IARRAY = 0;
        
        SplusNVRAM _SplusNVRAM;
        
        /// <summary>
        /// Builds and sends the frame for one shutter. TYPE 1 and 2 come from the up and down
        /// handlers, 3 from stop and 12 from poll, and ID is the 1-based shutter index. BUSY is
        /// raised for the duration and lowered before returning, and the return value is always 0.
        /// </summary>
        ushort COMMANDTYPE ( SplusExecutionContext __context__, ushort TYPE , ushort ID )
        { 
            // The string is created fresh on each call with room for 255 ASCII characters, so it
            // holds a frame only if one of the branches below fills it.
            CrestronString CMD;
            				CMD  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 255, this );
            
            __context__.SourceCodeLine = 177;
            BUSY  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 178;
            ushort TYPE__SWITCH_EXPRESSION = ( TYPE ) ;
            if ( ( ( TYPE__SWITCH_EXPRESSION == (ushort)( 1) ) ) ) 
                {
                
                
                    __context__.SourceCodeLine = 182;
                    // Frame layout: two fixed leading bytes, the shutter index as a single
                    // character, a zero byte, then a two-character tail. Only the tail differs
                    // between up and down. For ID 5 the third byte is 0x05, and any index up to
                    // 239 fits in that one byte.
                    CMD  .UpdateValue ( "\t\u0007" + Functions.Chr (  ID) + "\0" + "pB"  ) ; 
                    
                    
                }
            
            
            else 
            { 
                if ( ( ( TYPE__SWITCH_EXPRESSION == (ushort)( 2) ) ) ) 
                    {
                    
                    
                        __context__.SourceCodeLine = 187;
                        // Same frame as the up branch, with the down tail in place of the up one.
                        CMD  .UpdateValue ( "\t\u0007" + Functions.Chr (  ID) + "\0" + "p\u00C2"  ) ; 
                        
                        
                    }
                
                
                else 
                { 
                    if ( ( ( TYPE__SWITCH_EXPRESSION == (ushort)( 3) ) ) ) 
                        {
                        
                        
                            __context__.SourceCodeLine = 192;
                            // Stop has no frame of its own. It resends the frame for whichever
                            // direction the shutter's feedback shows as active, checking up first,
                            // so if both feedbacks are set the up frame is sent.
                            if ( Functions.TestForTrue ( SHUTTERUP_FB [ ID ] .Value ) ) 
                                { 
                                
                                
                                    
                                    
                                    __context__.SourceCodeLine = 194;
                                    CMD  .UpdateValue ( "\t\u0007" + Functions.Chr (  ID) + "\0" + "pB"  ) ; 
                                    
                                    
                                } 
                            
                            
                            else 
                                {
                                
                                
                                    __context__.SourceCodeLine = 197;
                                    if ( Functions.TestForTrue ( SHUTTERDN_FB [ ID ] .Value ) ) 
                                        { 
                                        
                                        
                                            __context__.SourceCodeLine = 199;
                                            CMD  .UpdateValue ( "\t\u0007" + Functions.Chr (  ID) + "\0" + "p\u00C2"  ) ; 
                                            
                                            
                                        } 
                                    
                                    
                                    else 
                                        {
                                        
                                        
                                            __context__.SourceCodeLine = 202;
                                            // With neither direction active, CMD stays empty and
                                            // nothing is transmitted.
                                            if ( (SHUTTERUP_FB [ ID ] .Value == 0) && (SHUTTERDN_FB [ ID ] .Value == 0) ) 
                                                {
                                                
                                                
                                                    __context__.SourceCodeLine = 204;
                                                    CMD  .UpdateValue ( ""  ) ; 
                                                    
                                                    
                                                }
                                            
                                            
                                            
                                        }
                                    
                                    
                                    
                                }
                            
                            
                            
                            
                        }
                    
                    
                    else 
                    { 
                        // Poll calls with ID 0. This branch never reads the feedback arrays, so
                        // index 0 is not looked up.
                        if ( ( ( TYPE__SWITCH_EXPRESSION == (ushort)( 12) ) ) ) 
                            {
                            
                            
                                __context__.SourceCodeLine = 211;
                                CMD  .UpdateValue ( ""  ) ; 
                                
                                
                            }
                        
                        } 
                    
                    } 
                
                } 
                
            
            
            __context__.SourceCodeLine = 214;
            // The empty check keeps an unset or cleared CMD from producing an empty transmission
            // on TX$.
            if ( ( ( CMD != "" ) ) ) 
                { 
                
                
                    __context__.SourceCodeLine = 216;
                    MakeString ( TX__DOLLAR__ , "{0}", CMD ) ; 
                    
                    
                } 
            
            
            __context__.SourceCodeLine = 218;
            TYPE = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 219;
            // BUSY drops only after TX$ has been written, so a listener sees it high across the
            // whole send.
            BUSY  .Value = (ushort) ( 0 ) ; 
            
            
            return (ushort)( 0) ; 
            
        }
        
    /// <summary>
    /// Startup entry point. Once WaitForInitializationComplete returns 0, IARRAY is reset to 0, and
    /// any exception is passed to ObjectCatchHandler.
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        { 
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            
            
            
            __context__.SourceCodeLine = 227;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( WaitForInitializationComplete ( ) == 0))  ) ) 
                { 
                
                
                    __context__.SourceCodeLine = 229;
                    IARRAY = (ushort) ( 0 ) ; 
                    
                    
                } 
                
            
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(); }
        return __obj__;
        }
        
    /// <summary>
    /// Parses a reply from the serial input. Byte positions are 1-based: byte 1 is the command code
    /// and byte 2 is the shutter index used to pick the feedback outputs. Only command code 15
    /// updates feedback, and any other code is ignored.
    /// </summary>
    private object RX__DOLLAR___OnChange_0 ( Object __EventInfo__ ) 
        { 
        SignalEventArgs args = (SignalEventArgs)__EventInfo__;
        try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(args);
        
        ushort CMD = 0;
        ushort SHUTTERID = 0;
        
        
        __context__.SourceCodeLine = 240;
        CMD = (ushort) ( Byte( RX__DOLLAR__ , (int)( 1 ) ) ) ; 
        __context__.SourceCodeLine = 241;
        SHUTTERID = (ushort) ( Byte( RX__DOLLAR__ , (int)( 2 ) ) ) ; 
        __context__.SourceCodeLine = 243;
        if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( CMD == 15 ))  ) ) 
            { 
            
            
                __context__.SourceCodeLine = 245;
                // Up and down feedback come from bit 7 of bytes 3 and 5, and the limits come from
                // bit 0 of bytes 4 and 6. Example: bytes 3 to 6 of 0x80, 0x01, 0x00, 0x00 give up
                // 1, up-limit 1, down 0 and down-limit 0.
                SHUTTERUP_FB [ SHUTTERID] .Value = (ushort) ( Bit( RX__DOLLAR__ , (int)( 3 ) , (uint)( 7 ) ) ) ; 
                
                __context__.SourceCodeLine = 246;
                LIMITUP_FB [ SHUTTERID] .Value = (ushort) ( Bit( RX__DOLLAR__ , (int)( 4 ) , (uint)( 0 ) ) ) ; 
                
                __context__.SourceCodeLine = 247;
                SHUTTERDN_FB [ SHUTTERID] .Value = (ushort) ( Bit( RX__DOLLAR__ , (int)( 5 ) , (uint)( 7 ) ) ) ; 
                
                __context__.SourceCodeLine = 248;
                LIMITDN_FB [ SHUTTERID] .Value = (ushort) ( Bit( RX__DOLLAR__ , (int)( 6 ) , (uint)( 0 ) ) ) ; 
                
                
                __context__.SourceCodeLine = 249;
                // Stop feedback is derived from the values just written rather than read from the
                // reply. It goes high only when both up and down feedback are 0, which is why it
                // must follow the four writes above. With the example above it is 0.
                SHUTTERSTOP_FB[ SHUTTERID]  .Value = (ushort) ( Functions.BoolToInt ( (SHUTTERUP_FB [ SHUTTERID] .Value == 0) && (SHUTTERDN_FB [ SHUTTERID] .Value == 0) ) ) ; 
                __context__.SourceCodeLine = 251;
                } 
            
            
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(args); }
        return this;
        }
        
    private object SHUTTERUP_OnPush_1 ( Object __EventInfo__ ) 
        { 
        SignalEventArgs args = (SignalEventArgs)__EventInfo__;
        try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(args);
        
        
        __context__.SourceCodeLine = 266;
        // GetLastModifiedArrayIndex gives the 1-based position of the pushed signal within
        // SHUTTERUP, for example 7 for the input at join 7 (base 1 + offset 6).
        IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex ( args ) ) ; 
        __context__.SourceCodeLine = 267;
        COMMANDTYPE (  __context__ , (ushort) 1, (ushort) ( IARRAY )) ; 
        
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(args); }
        return this;
        }
        
    private object SHUTTERDN_OnPush_2 ( Object __EventInfo__ ) 
        { 
        SignalEventArgs args = (SignalEventArgs)__EventInfo__;
        try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(args);
        
        
        __context__.SourceCodeLine = 272;
        // Same pattern as the up handler, with type 2. The index is the position within SHUTTERDN,
        // so a push on join 244 yields 240 + 4 → index 5.
        IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex ( args ) ) ; 
        __context__.SourceCodeLine = 273;
        COMMANDTYPE (  __context__ , (ushort) 2, (ushort) ( IARRAY )) ; 
        
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(args); }
        return this;
        }
        
    private object SHUTTERSTOP_OnPush_3 ( Object __EventInfo__ ) 
        { 
        SignalEventArgs args = (SignalEventArgs)__EventInfo__;
        try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(args);
        
        
        __context__.SourceCodeLine = 278;
        // Stop pushes pass type 3, and COMMANDTYPE then chooses the frame from that shutter's
        // current up and down feedback.
        IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex ( args ) ) ; 
        __context__.SourceCodeLine = 279;
        COMMANDTYPE (  __context__ , (ushort) 3, (ushort) ( IARRAY )) ; 
        
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(args); }
        return this;
        }
        
    private object POLL_OnPush_4 ( Object __EventInfo__ ) 
        { 
        SignalEventArgs args = (SignalEventArgs)__EventInfo__;
        try
        {
        SplusExecutionContext __context__ = SplusThreadStartCode(args);
        
        
        __context__.SourceCodeLine = 284;
        // Poll carries no shutter index, so a fixed 0 is passed together with type 12.
        COMMANDTYPE (  __context__ , (ushort) 12, (ushort) ( 0 )) ; 
        
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(args); }
        return this;
        }
        
    
    /// <summary>
    /// Creates every signal and registers it in the framework's lists under its join number, and
    /// only then attaches the handlers, so that every signal exists before any handler is added.
    /// Each array loop runs i from 0 to 238 and stores at i+1, so element 0 of each array is never
    /// filled.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        
        _SplusNVRAM = new SplusNVRAM( this );
        
        POLL  = new Crestron.Logos.SplusObjects.DigitalInput( POLL__DigitalInput__, this );
        m_DigitalInputList.Add( POLL__DigitalInput__, POLL );
        
        SHUTTERUP  = new Crestron.Logos.SplusObjects.InOutArray<DigitalInput>( 239, this );
        for( uint i = 0; i < 239; i++ )
        {
            SHUTTERUP[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( SHUTTERUP__DigitalInput__ + i, SHUTTERUP__DigitalInput__, this );
            m_DigitalInputList.Add( SHUTTERUP__DigitalInput__ + i, SHUTTERUP[i+1] );
        }
        
        SHUTTERDN  = new Crestron.Logos.SplusObjects.InOutArray<DigitalInput>( 239, this );
        for( uint i = 0; i < 239; i++ )
        {
            SHUTTERDN[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( SHUTTERDN__DigitalInput__ + i, SHUTTERDN__DigitalInput__, this );
            m_DigitalInputList.Add( SHUTTERDN__DigitalInput__ + i, SHUTTERDN[i+1] );
        }
        
        SHUTTERSTOP  = new Crestron.Logos.SplusObjects.InOutArray<DigitalInput>( 239, this );
        for( uint i = 0; i < 239; i++ )
        {
            SHUTTERSTOP[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( SHUTTERSTOP__DigitalInput__ + i, SHUTTERSTOP__DigitalInput__, this );
            m_DigitalInputList.Add( SHUTTERSTOP__DigitalInput__ + i, SHUTTERSTOP[i+1] );
        }
        
        BUSY = new Crestron.Logos.SplusObjects.DigitalOutput( BUSY__DigitalOutput__, this );
        m_DigitalOutputList.Add( BUSY__DigitalOutput__, BUSY );
        
        SHUTTERUP_FB  = new Crestron.Logos.SplusObjects.InOutArray<DigitalOutput>( 239, this );
        for( uint i = 0; i < 239; i++ )
        {
            SHUTTERUP_FB[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( SHUTTERUP_FB__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( SHUTTERUP_FB__DigitalOutput__ + i, SHUTTERUP_FB[i+1] );
        }
        
        SHUTTERDN_FB  = new Crestron.Logos.SplusObjects.InOutArray<DigitalOutput>( 239, this );
        for( uint i = 0; i < 239; i++ )
        {
            SHUTTERDN_FB[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( SHUTTERDN_FB__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( SHUTTERDN_FB__DigitalOutput__ + i, SHUTTERDN_FB[i+1] );
        }
        
        SHUTTERSTOP_FB  = new Crestron.Logos.SplusObjects.InOutArray<DigitalOutput>( 239, this );
        for( uint i = 0; i < 239; i++ )
        {
            SHUTTERSTOP_FB[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( SHUTTERSTOP_FB__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( SHUTTERSTOP_FB__DigitalOutput__ + i, SHUTTERSTOP_FB[i+1] );
        }
        
        LIMITUP_FB  = new Crestron.Logos.SplusObjects.InOutArray<DigitalOutput>( 239, this );
        for( uint i = 0; i < 239; i++ )
        {
            LIMITUP_FB[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( LIMITUP_FB__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( LIMITUP_FB__DigitalOutput__ + i, LIMITUP_FB[i+1] );
        }
        
        LIMITDN_FB  = new Crestron.Logos.SplusObjects.InOutArray<DigitalOutput>( 239, this );
        for( uint i = 0; i < 239; i++ )
        {
            LIMITDN_FB[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( LIMITDN_FB__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( LIMITDN_FB__DigitalOutput__ + i, LIMITDN_FB[i+1] );
        }
        
        // RX$ accepts strings of up to 255 characters, which bounds the reply the change handler
        // can parse.
        RX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringInput( RX__DOLLAR____AnalogSerialInput__, 255, this );
        m_StringInputList.Add( RX__DOLLAR____AnalogSerialInput__, RX__DOLLAR__ );
        
        TX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( TX__DOLLAR____AnalogSerialOutput__, this );
        m_StringOutputList.Add( TX__DOLLAR____AnalogSerialOutput__, TX__DOLLAR__ );
        
        
        // One handler instance serves a whole array. The handler recovers which shutter fired from
        // the event args rather than from the wrapper.
        RX__DOLLAR__.OnSerialChange.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( RX__DOLLAR___OnChange_0, true ) );
        for( uint i = 0; i < 239; i++ )
            SHUTTERUP[i+1].OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( SHUTTERUP_OnPush_1, false ) );
            
        for( uint i = 0; i < 239; i++ )
            SHUTTERDN[i+1].OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( SHUTTERDN_OnPush_2, false ) );
            
        for( uint i = 0; i < 239; i++ )
            SHUTTERSTOP[i+1].OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( SHUTTERSTOP_OnPush_3, false ) );
            
        POLL.OnDigitalPush.Add( new Crestron.Logos.SplusObjects.InputChangeHandlerWrapper( POLL_OnPush_4, false ) );
        
        
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
    }
    
    public override void LogosSimplSharpInitialize()
    {
        
        
    }
    
    public UserModuleClass_BRIBELIA_GARNETO_SHUTTER_FULL_ADDRESS_V2_01 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    /// <summary>
    /// Returns 1 for null and 0 otherwise, giving an integer result instead of a bool.
    /// </summary>
    public int IsNull(object obj)
    { 
    return (obj == null) ? 1 : 0;
    
    }
    
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
        
    }
    
    
}
}
