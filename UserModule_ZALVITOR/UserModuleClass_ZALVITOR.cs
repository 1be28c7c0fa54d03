/*
 * Builds fixed-layout request frames for a device addressed by the ID input and sends them on TX$,
 * then decodes the binary replies arriving on RX$ into analog and digital outputs. POLL and the
 * five COUNTRST inputs are the only triggers that transmit, and all of them go through
 * COMMANDTYPE, which raises BUSY while a frame is built. Each reply is dispatched on its first
 * byte: 18 fills W, VAR, KWH, KVARH and KVAH; 16 fills four COUNTER outputs; 12 fills two TEMP
 * values with their SIGN and ERRORPROBE flags. The last COUNTRST index is kept in IARRAY, which
 * the push handler, the release handler and the delayed WAITCNTREQ callback all share.
 */
using System;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp; // For Basic SIMPL# Classes
				
namespace UserModule_ZALVITOR
{
    public class UserModuleClass_ZALVITOR : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        Crestron.Logos.SplusObjects.DigitalInput POLL;
        /// <summary>
        /// Five digital inputs addressed as COUNTRST[1] to COUNTRST[5]; the index of the one that
        /// changed picks which slot of the outgoing frame carries the format byte.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.DigitalInput> COUNTRST;
        Crestron.Logos.SplusObjects.AnalogInput ID;
        /// <summary>
        /// Receive string of up to 255 bytes; every change runs the reply decoder, which reads
        /// bytes by 1-based position.
        /// </summary>
        Crestron.Logos.SplusObjects.StringInput RX__DOLLAR__;
        Crestron.Logos.SplusObjects.DigitalOutput BUSY;
        InOutArray<Crestron.Logos.SplusObjects.DigitalOutput> SIGN;
        InOutArray<Crestron.Logos.SplusObjects.DigitalOutput> ERRORPROBE;
        Crestron.Logos.SplusObjects.StringOutput TX__DOLLAR__;
        Crestron.Logos.SplusObjects.AnalogOutput W;
        Crestron.Logos.SplusObjects.AnalogOutput VAR;
        Crestron.Logos.SplusObjects.AnalogOutput KWH;
        Crestron.Logos.SplusObjects.AnalogOutput KVARH;
        Crestron.Logos.SplusObjects.AnalogOutput KVAH;
        InOutArray<Crestron.Logos.SplusObjects.AnalogOutput> TEMP;
        InOutArray<Crestron.Logos.SplusObjects.AnalogOutput> COUNTER;
        /// <summary>
        /// Last COUNTRST index, written by both COUNTRST handlers and read later by
        /// WAITCNTREQ_CallbackFn, so the delayed send uses whichever input changed most recently.
        /// </summary>
        ushort IARRAY = 0;
        ushort IFLAG = 0;
        
        /// <summary>
        /// Builds one request frame and sends it on TX$. Every frame opens with bytes 15, 12, the
        /// low byte of ID, 0, 0x80 and 2; then come five slot bytes in which TYPE 1 to 5 puts
        /// FORMAT in that one slot and 0xFF in the others, and TYPE 11 puts FORMAT in all five.
        /// Returns 0 in every case and the callers ignore it.
        /// </summary>
        private ushort COMMANDTYPE (  SplusExecutionContext __context__, ushort TYPE , ushort FORMAT ) 
        { 
            CrestronString CMD;
            CMD  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 255, this );
            
            
            __context__.SourceCodeLine = 182;
            // BUSY is high only while this call builds and sends the frame; it goes low again at
            // the end of the same call.
            BUSY  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 183;
            // Only TYPE 1, 2, 3, 4, 5 and 11 have a case; for any other value no case assigns CMD
            // before it is sent.
            switch (TYPE)
            
                { 
                case 1 : 
                    { 
                    __context__.SourceCodeLine = 187;
                    CMD  .UpdateValue ( Functions.Chr ( 15 )  + Functions.Chr ( 12 )  + Functions.Chr ( (int) ( ID  .UshortValue ) )  + Functions.Chr ( 0 )  + "\u0080"  + Functions.Chr ( 2 )  + Functions.Chr ( FORMAT )  + "\xFF\xFF\xFF\xFF") ; 
                    
                    }
                
                break; 
                case 2 : 
                    { 
                    __context__.SourceCodeLine = 192;
                    // Example with ID 5, TYPE 2 and FORMAT 3: the frame is 15, 12, 5, 0, 0x80, 2,
                    // 0xFF, 3, 0xFF, 0xFF, 0xFF, so FORMAT sits in the second of the five slots.
                    CMD  .UpdateValue ( Functions.Chr ( 15 )  + Functions.Chr ( 12 )  + Functions.Chr ( (int) ( ID  .UshortValue ) )  + Functions.Chr ( 0 )  + "\u0080"  + Functions.Chr ( 2 )  + "\xFF"  + Functions.Chr ( FORMAT )  + "\xFF\xFF\xFF") ; 
                    
                    }
                
                break; 
                case 3 : 
                    { 
                    __context__.SourceCodeLine = 197;
                    CMD  .UpdateValue ( Functions.Chr ( 15 )  + Functions.Chr ( 12 )  + Functions.Chr ( (int) ( ID  .UshortValue ) )  + Functions.Chr ( 0 )  + "\u0080"  + Functions.Chr ( 2 )  + "\xFF\xFF"  + Functions.Chr ( FORMAT )  + "\xFF\xFF") ; 
                    
                    }
                
                break; 
                case 4 : 
                    { 
                    __context__.SourceCodeLine = 202;
                    CMD  .UpdateValue ( Functions.Chr ( 15 )  + Functions.Chr ( 12 )  + Functions.Chr ( (int) ( ID  .UshortValue ) )  + Functions.Chr ( 0 )  + "\u0080"  + Functions.Chr ( 2 )  + "\xFF\xFF\xFF"  + Functions.Chr ( FORMAT )  + "\xFF") ; 
                    
                    }
                
                break; 
                case 5 : 
                    { 
                    __context__.SourceCodeLine = 207;
                    CMD  .UpdateValue ( Functions.Chr ( 15 )  + Functions.Chr ( 12 )  + Functions.Chr ( (int) ( ID  .UshortValue ) )  + Functions.Chr ( 0 )  + "\u0080"  + Functions.Chr ( 2 )  + "\xFF\xFF\xFF\xFF"  + Functions.Chr ( FORMAT )) ; 
                    
                    }
                
                break; 
                case 11 : 
                    { 
                    __context__.SourceCodeLine = 212;
                    // Used by POLL with FORMAT 4, which gives 15, 12, ID, 0, 0x80, 2 followed by 4
                    // repeated five times.
                    CMD  .UpdateValue ( Functions.Chr ( 15 )  + Functions.Chr ( 12 )  + Functions.Chr ( (int) ( ID  .UshortValue ) )  + Functions.Chr ( 0 )  + "\u0080"  + Functions.Chr ( 2 )  + Functions.Chr ( FORMAT )  + Functions.Chr ( FORMAT )  + Functions.Chr ( FORMAT )  + Functions.Chr ( FORMAT )  + Functions.Chr ( FORMAT )) ; 
                    
                    }
                
                break; 
            
            } 
            
            __context__.SourceCodeLine = 216;
            // The frame goes out as one serial string, in the same call that raised BUSY.
            MakeString ( TX__DOLLAR__ , "{0}", CMD ) ; 
            __context__.SourceCodeLine = 218;
            TYPE = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 219;
            BUSY  .Value = (ushort) ( 0 ) ; 
            
            return (ushort)( 0) ; 
            
        }
        
    /// <summary>
    /// Start-up entry; after initialization completes it clears IARRAY and IFLAG so no COUNTRST
    /// index is left over before the first input event.
    /// </summary>
    public override object FunctionMain (  object __obj__ ) 
        { 
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            
            
            __context__.SourceCodeLine = 228;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( WaitForInitializationComplete() == 0 ))  ) ) 
                { 
                __context__.SourceCodeLine = 230;
                IARRAY = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 231;
                IFLAG = (ushort) ( 0 ) ; 
                } 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(); }
        return __obj__;
        
    }
    
/// <summary>
/// Decodes one reply from RX$. The first byte selects the layout, and each value is a big-endian
/// 16-bit number built as high byte shifted left 8 plus low byte. The three type checks are
/// separate ifs, but a single TYPE value can match only one of them; any other first byte leaves
/// every output unchanged.
/// </summary>
private object RX__DOLLAR___OnChange_0 ( Object __EventInfo__ )
    {
        SignalEventArgs __SignalEventArgs__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArgs__);
            ushort TYPE = 0;
            
            ushort [] ADDR;
            ADDR  = new ushort[ 3 ];
            
            
            __context__.SourceCodeLine = 243;
            TYPE = (ushort) ( Byte( RX__DOLLAR__ , (int)( 1 ) ) ) ; 
            __context__.SourceCodeLine = 244;
            Byte (  RX__DOLLAR__ , (int)( 2 ) ) ; 
            __context__.SourceCodeLine = 246;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TYPE == 18 ))  ) ) 
                { 
                __context__.SourceCodeLine = 248;
                // Byte 3 is split into its top 3 bits and its low 5 bits; for 0x6B (107) this
                // gives 107 >> 5 = 3 and 107 & 31 = 11.
                ADDR [ 1 ]  = (ushort) ( (7 & (Byte( RX__DOLLAR__ , (int)( 3 ) ) >> 5)) ) ; 
                __context__.SourceCodeLine = 249;
                ADDR [ 2 ]  = (ushort) ( (31 & Byte( RX__DOLLAR__ , (int)( 3 ) ) ) ) ; 
                __context__.SourceCodeLine = 251;
                // W and VAR are the 16-bit value times 10, cast to ushort. Bytes 0x01, 0x2C give
                // 300 and then 3000; a raw value above 6553 wraps, for example 6667 * 10 = 66670
                // becomes 66670 - 65536 = 1134.
                W  .Value = (ushort) ( (((Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 4 ) ) ) ) << 8) + Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 5 ) ) ) )) * 10) ) ; 
                __context__.SourceCodeLine = 252;
                VAR  .Value = (ushort) ( (((Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 6 ) ) ) ) << 8) + Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 7 ) ) ) )) * 10) ) ; 
                __context__.SourceCodeLine = 253;
                // KWH, KVARH and KVAH take bytes 8–9, 10–11 and 12–13 unscaled, so bytes 0x12,
                // 0x34 give 4660.
                KWH  .Value = (ushort) ( ((Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 8 ) ) ) ) << 8) + Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 9 ) ) ) )) ) ; 
                __context__.SourceCodeLine = 254;
                KVARH  .Value = (ushort) ( ((Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 10 ) ) ) ) << 8) + Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 11 ) ) ) )) ) ; 
                __context__.SourceCodeLine = 255;
                KVAH  .Value = (ushort) ( ((Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 12 ) ) ) ) << 8) + Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 13 ) ) ) )) ) ; 
                __context__.SourceCodeLine = 257;
                } 
            
            __context__.SourceCodeLine = 267;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TYPE == 16 ))  ) ) 
                { 
                __context__.SourceCodeLine = 269;
                ADDR [ 1 ]  = (ushort) ( (7 & (Byte( RX__DOLLAR__ , (int)( 3 ) ) >> 5)) ) ; 
                __context__.SourceCodeLine = 270;
                ADDR [ 2 ]  = (ushort) ( (31 & Byte( RX__DOLLAR__ , (int)( 3 ) ) ) ) ; 
                __context__.SourceCodeLine = 272;
                // The four counters come from byte pairs 4–5, 6–7, 8–9 and 10–11, in that order,
                // with no scaling.
                COUNTER [ 1 ]  .Value = (ushort) ( ((Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 4 ) ) ) ) << 8) + Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 5 ) ) ) )) ) ; 
                __context__.SourceCodeLine = 273;
                COUNTER [ 2 ]  .Value = (ushort) ( ((Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 6 ) ) ) ) << 8) + Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 7 ) ) ) )) ) ; 
                __context__.SourceCodeLine = 274;
                COUNTER [ 3 ]  .Value = (ushort) ( ((Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 8 ) ) ) ) << 8) + Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 9 ) ) ) )) ) ; 
                __context__.SourceCodeLine = 275;
                COUNTER [ 4 ]  .Value = (ushort) ( ((Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 10 ) ) ) ) << 8) + Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 11 ) ) ) )) ) ; 
                __context__.SourceCodeLine = 277;
                } 
            
            __context__.SourceCodeLine = 286;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TYPE == 12 ))  ) ) 
                { 
                __context__.SourceCodeLine = 288;
                ADDR [ 1 ]  = (ushort) ( (7 & (Byte( RX__DOLLAR__ , (int)( 3 ) ) >> 5)) ) ; 
                __context__.SourceCodeLine = 289;
                ADDR [ 2 ]  = (ushort) ( (31 & Byte( RX__DOLLAR__ , (int)( 3 ) ) ) ) ; 
                __context__.SourceCodeLine = 291;
                // SIGN takes bit 7 of the high byte, while TEMP below is built from the full high
                // byte, so that bit also shows in the TEMP value: bytes 0x80, 0x05 give SIGN 1 and
                // TEMP 32773.
                SIGN [ 1 ]  .Value = (int) ( Bit( RX__DOLLAR__ , (int)( 4 ) , (ushort)( 7 ) ) ) ; 
                __context__.SourceCodeLine = 292;
                TEMP [ 1 ]  .Value = (ushort) ( ((Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 4 ) ) ) ) << 8) + Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 5 ) ) ) )) ) ; 
                __context__.SourceCodeLine = 293;
                SIGN [ 2 ]  .Value = (int) ( Bit( RX__DOLLAR__ , (int)( 6 ) , (ushort)( 7 ) ) ) ; 
                __context__.SourceCodeLine = 294;
                TEMP [ 2 ]  .Value = (ushort) ( ((Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 6 ) ) ) ) << 8) + Functions.Low( (ushort)( Byte( RX__DOLLAR__ , (int)( 7 ) ) ) )) ) ; 
                __context__.SourceCodeLine = 296;
                // ERRORPROBE is set only on an exact match with 2048 (bytes 0x08, 0x00); any other
                // value, including one received later, clears it.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TEMP [ 1 ] . Value == 2048 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 298;
                    ERRORPROBE [ 1 ]  .Value = (ushort) ( 1 ) ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 302;
                    ERRORPROBE [ 1 ]  .Value = (ushort) ( 0 ) ; 
                    } 
                
                __context__.SourceCodeLine = 305;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( TEMP [ 2 ] . Value == 2048 ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 307;
                    ERRORPROBE [ 2 ]  .Value = (ushort) ( 1 ) ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 311;
                    ERRORPROBE [ 2 ]  .Value = (ushort) ( 0 ) ; 
                    } 
                
                __context__.SourceCodeLine = 314;
                } 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( __SignalEventArgs__ ); }
        return this;
        }
        
        
        /// <summary>
        /// On push of COUNTRST[k], sends at once a frame with TYPE k and FORMAT 3, so the format
        /// byte lands in slot k.
        /// </summary>
        private object COUNTRST_OnPush_1 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArgs__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArgs__);
                
                
                __context__.SourceCodeLine = 326;
                // The 1-based index of the input that changed; it is stored in the shared field so
                // that the later release path can also use it.
                IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArgs__ ) ) ; 
                __context__.SourceCodeLine = 327;
                COMMANDTYPE (  __context__ , (ushort)( IARRAY), (ushort)( 3)) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArgs__ ); }
            return this;
            
        }
        
    /// <summary>
    /// On release, waits 20 hundredths of a second and then sends the same slot with FORMAT 4,
    /// through WAITCNTREQ_CallbackFn.
    /// </summary>
    private object COUNTRST_OnRelease_2 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __SignalEventArgs__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArgs__);
            
            
            __context__.SourceCodeLine = 332;
            IARRAY = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArgs__ ) ) ; 
            __context__.SourceCodeLine = 334;
            // The wait is named, so every release works on the single pending WAITCNTREQ.
            CreateWait ( "WAITCNTREQ" , 20 , WAITCNTREQ_Callback ) ;
            __context__.SourceCodeLine = 338;
            // Restarts the named wait at 20, so another release within that time moves the send
            // later instead of adding a second one.
            RetimeWait ( (int)( 20), "WAITCNTREQ"); 
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( __SignalEventArgs__ ); }
        return this;
        
    }
    
/// <summary>
/// Runs when WAITCNTREQ expires. It reads IARRAY at that moment, not at release time, so if
/// COUNTRST[2] is released and COUNTRST[4] is pushed before the wait ends, the FORMAT 4 frame goes
/// to slot 4.
/// </summary>
public void WAITCNTREQ_CallbackFn( object stateInfo )
{

	try
	{
		Wait __Wait__ = (Wait)stateInfo;
		SplusExecutionContext __context__ = SplusThreadStartCode(__Wait__);
		// Takes the wait off the module's list of pending waits before the frame is sent.
		__Wait__.RemoveFromList();
		
		__context__.SourceCodeLine = 336;
		COMMANDTYPE (  __context__ , (ushort)( IARRAY), (ushort)( 4)) ; 
		
		
	}
	catch(Exception e) { ObjectCatchHandler(e); }
	finally { ObjectFinallyHandler(); }
    
}

/// <summary>
/// Each POLL push sends the TYPE 11 frame, with 4 in all five slots.
/// </summary>
private object POLL_OnPush_3 ( Object __EventInfo__ )

    { 
    SignalEventArgs __SignalEventArgs__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArgs__);
        
        
        __context__.SourceCodeLine = 343;
        COMMANDTYPE (  __context__ , (ushort)( 11), (ushort)( 4)) ; 
        
        
    }
    catch(Exception e) { ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArgs__ ); }
    return this;
    
}

/// <summary>
/// Creates every input and output and registers each under its join constant, attaches the event
/// handlers and sets up the NVRAM structure. Signals must exist before their handlers are attached,
/// so the order of these blocks matters.
/// </summary>
public override void LogosSplusInitialize()
{
    _SplusNVRAM = new SplusNVRAM( this );
    
    POLL = new Crestron.Logos.SplusObjects.DigitalInput( POLL__DigitalInput__, this );
    m_DigitalInputList.Add( POLL__DigitalInput__, POLL );
    
    // The array is addressed from 1, so element i+1 gets join COUNTRST__DigitalInput__ + i, which
    // is 1 to 5; all five share the array's base join.
    COUNTRST = new InOutArray<DigitalInput>( 5, this );
    for( uint i = 0; i < 5; i++ )
    {
        COUNTRST[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( COUNTRST__DigitalInput__ + i, COUNTRST__DigitalInput__, this );
        m_DigitalInputList.Add( COUNTRST__DigitalInput__ + i, COUNTRST[i+1] );
    }
    
    BUSY = new Crestron.Logos.SplusObjects.DigitalOutput( BUSY__DigitalOutput__, this );
    m_DigitalOutputList.Add( BUSY__DigitalOutput__, BUSY );
    
    SIGN = new InOutArray<DigitalOutput>( 2, this );
    for( uint i = 0; i < 2; i++ )
    {
        SIGN[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( SIGN__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( SIGN__DigitalOutput__ + i, SIGN[i+1] );
    }
    
    ERRORPROBE = new InOutArray<DigitalOutput>( 2, this );
    for( uint i = 0; i < 2; i++ )
    {
        ERRORPROBE[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( ERRORPROBE__DigitalOutput__ + i, this );
        m_DigitalOutputList.Add( ERRORPROBE__DigitalOutput__ + i, ERRORPROBE[i+1] );
    }
    
    ID = new Crestron.Logos.SplusObjects.AnalogInput( ID__AnalogSerialInput__, this );
    m_AnalogInputList.Add( ID__AnalogSerialInput__, ID );
    
    W = new Crestron.Logos.SplusObjects.AnalogOutput( W__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( W__AnalogSerialOutput__, W );
    
    VAR = new Crestron.Logos.SplusObjects.AnalogOutput( VAR__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( VAR__AnalogSerialOutput__, VAR );
    
    KWH = new Crestron.Logos.SplusObjects.AnalogOutput( KWH__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( KWH__AnalogSerialOutput__, KWH );
    
    KVARH = new Crestron.Logos.SplusObjects.AnalogOutput( KVARH__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( KVARH__AnalogSerialOutput__, KVARH );
    
    KVAH = new Crestron.Logos.SplusObjects.AnalogOutput( KVAH__AnalogSerialOutput__, this );
    m_AnalogOutputList.Add( KVAH__AnalogSerialOutput__, KVAH );
    
    TEMP = new InOutArray<AnalogOutput>( 2, this );
    for( uint i = 0; i < 2; i++ )
    {
        TEMP[i+1] = new Crestron.Logos.SplusObjects.AnalogOutput( TEMP__AnalogSerialOutput__ + i, this );
        m_AnalogOutputList.Add( TEMP__AnalogSerialOutput__ + i, TEMP[i+1] );
    }
    
    COUNTER = new InOutArray<AnalogOutput>( 4, this );
    for( uint i = 0; i < 4; i++ )
    {
        COUNTER[i+1] = new Crestron.Logos.SplusObjects.AnalogOutput( COUNTER__AnalogSerialOutput__ + i, this );
        m_AnalogOutputList.Add( COUNTER__AnalogSerialOutput__ + i, COUNTER[i+1] );
    }
    
    RX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringInput( RX__DOLLAR____AnalogSerialInput__, 255, this );
    m_StringInputList.Add( RX__DOLLAR____AnalogSerialInput__, RX__DOLLAR__ );
    
    TX__DOLLAR__ = new Crestron.Logos.SplusObjects.StringOutput( TX__DOLLAR____AnalogSerialOutput__, this );
    m_StringOutputList.Add( TX__DOLLAR____AnalogSerialOutput__, TX__DOLLAR__ );
    
    
    WAITCNTREQ_Callback = new WaitFunction( WAITCNTREQ_CallbackFn );
    // The reply decoder runs on every change of RX$.
    RX__DOLLAR__.OnSerialChange.Add( new InputChangeHandlerWrapper( RX__DOLLAR___OnChange_0, true ) );
    // The same push handler, and below the same release handler, serves all five inputs; the
    // handler tells them apart by the index it reads from the event arguments.
    for( uint i = 0; i < 5; i++ )
        COUNTRST[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( COUNTRST_OnPush_1, false ) );
        
    for( uint i = 0; i < 5; i++ )
        COUNTRST[i+1].OnDigitalRelease.Add( new InputChangeHandlerWrapper( COUNTRST_OnRelease_2, false ) );
        
    POLL.OnDigitalPush.Add( new InputChangeHandlerWrapper( POLL_OnPush_3, false ) );
    _SplusNVRAM.PopulateCustomAttributeList( true );
    
    NVRAM = _SplusNVRAM;
    
}

public override void LogosSimplSharpInitialize()
{
    
    
}

public UserModuleClass_ZALVITOR ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}


/// <summary>
/// Delegate for WAITCNTREQ_CallbackFn, created in LogosSplusInitialize before any wait can be
/// started.
/// </summary>
private WaitFunction WAITCNTREQ_Callback;


/// <summary>
/// Joins are numbered separately for each signal kind, so a number can repeat across kinds.
/// </summary>
const uint POLL__DigitalInput__ = 0;
const uint COUNTRST__DigitalInput__ = 1;
const uint ID__AnalogSerialInput__ = 0;
/// <summary>
/// Analog and string signals share one numbering: ID is analog input 0, RX$ is input 1, TX$ is
/// output 0 and W onward are outputs 1 and up.
/// </summary>
const uint RX__DOLLAR____AnalogSerialInput__ = 1;
const uint BUSY__DigitalOutput__ = 0;
const uint SIGN__DigitalOutput__ = 1;
/// <summary>
/// SIGN takes digital outputs 1 and 2, so ERRORPROBE starts at 3.
/// </summary>
const uint ERRORPROBE__DigitalOutput__ = 3;
const uint TX__DOLLAR____AnalogSerialOutput__ = 0;
const uint W__AnalogSerialOutput__ = 1;
const uint VAR__AnalogSerialOutput__ = 2;
const uint KWH__AnalogSerialOutput__ = 3;
const uint KVARH__AnalogSerialOutput__ = 4;
const uint KVAH__AnalogSerialOutput__ = 5;
const uint TEMP__AnalogSerialOutput__ = 6;
/// <summary>
/// TEMP takes analog outputs 6 and 7, so the four COUNTER outputs are 8 to 11.
/// </summary>
const uint COUNTER__AnalogSerialOutput__ = 8;

/// <summary>
/// NVRAM structure with no fields; it is still created and attached as NVRAM during initialization.
/// </summary>
[SplusStructAttribute(-1, true, false)]
public class SplusNVRAM : SplusStructureBase
{

    public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
    
    
}

SplusNVRAM _SplusNVRAM = null;

/// <summary>
/// Returns 1 for null and 0 otherwise, an integer instead of a bool.
/// </summary>
public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
        
        
        
        
        
        /// <summary>
        /// Thin wrapper over CEvent that returns 1 or 0 instead of a bool from Reset, Set and Wait.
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
        /// Thin wrapper over CMutex; WaitForMutex returns 1 or 0 instead of a bool.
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
