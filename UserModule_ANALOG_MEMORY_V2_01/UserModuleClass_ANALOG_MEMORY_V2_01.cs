/*
 * Gives every analog input a remembered value that survives restarts, by copying each input change
 * into a nonvolatile array and onto the output at the same index. LogosSplusInitialize builds 1024
 * input/output pairs and the NVRAM array and wires the handlers. After startup, FunctionMain finds
 * the highest wired input, stores that count in NUMINPUTS and drives each output from its saved
 * nonzero value. AINPUT_OnChange_0 keeps memory and output in step with each change.
 * INITIALIZE_OnPush_1 zeroes memory and outputs up to NUMINPUTS, raising BUSY while it works, so
 * pushes are meant to come after the startup scan.
 */
using System;
using Crestron.SimplSharp;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;

namespace UserModule_ANALOG_MEMORY_V2_01
{
    public class UserModuleClass_ANALOG_MEMORY_V2_01 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        /// <summary>
        /// Wraps CEvent so Reset, Set and Wait return 1 or 0 in place of bool, matching the integer
        /// truth values the S+ style code tests with Functions.TestForTrue.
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
        /// Same 1/0 treatment for CMutex, so WaitForMutex yields an int.
        /// </summary>
        public class __CMutex__ : CMutex
        {
            public __CMutex__() {}
            public void Close() { base.Close(); }
            public void ReleaseMutex() { base.ReleaseMutex(); }
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        /// <summary>
        /// Returns 1 for null and 0 otherwise, in the same integer-truth form.
        /// </summary>
        public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
        
        
        /// <summary>
        /// Base signal numbers for each signal kind, all zero; each array element's number is its
        /// base plus the element offset given in LogosSplusInitialize.
        /// </summary>
        const uint INITIALIZE__DigitalInput__ = 0;
        const uint BUSY__DigitalOutput__ = 0;
        const uint AINPUT__AnalogSerialInput__ = 0;
        const uint AOUTPUT__AnalogSerialOutput__ = 0;
        
        DigitalInput INITIALIZE;
        DigitalOutput BUSY;
        InOutArray<AnalogInput> AINPUT;
        InOutArray<AnalogOutput> AOUTPUT;
        
        /// <summary>
        /// Highest AINPUT index with a defined signal, set by the scan in FunctionMain and used as
        /// the upper bound by the restore and clear loops; stays 0 until that scan runs.
        /// </summary>
        ushort NUMINPUTS = 0;
        ushort I = 0;
        
        [SplusStructAttribute(-1, true, false)]
            public class SplusNVRAM : SplusStructureBase
        {
        
            /// <summary>
            /// Indexed 1 to 1024 like the signal arrays, so it is sized 1025 and element 0 is not
            /// written by the handlers.
            /// </summary>
            [SplusStructAttribute(0, false, true)]
            public ushort[] MEMORY;
            
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
        }
        
        SplusNVRAM _SplusNVRAM = null;
        
        public override object FunctionMain (  object __obj__ ) 
            { 
            ushort I = 0;
            try
            {
                SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                
                __context__.SourceCodeLine = 65;
                // Only runs the restore once the startup wait reports 0; otherwise nothing is
                // restored and NUMINPUTS stays 0.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (WaitForInitializationComplete() == 0))  ) ) 
                    { 
                    __context__.SourceCodeLine = 67;
                    I = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 69;
                    ushort __FN_FOREND_VAL__1 = (ushort) ( 1 ); 
                    ushort __FN_FORINIT_VAL__1 = (ushort) ( 1024 ); 
                    int __FN_FORSTEP_VAL__1 = (int)((Functions.ToLongInteger( -(1) ))  ) ; 
                    // Counts down from 1024 and stops at the first defined input, so NUMINPUTS is
                    // the highest wired index. Example: inputs 1 to 12 wired gives 1024, 1023, …
                    // 13 undefined, then break at 12. With none wired the loop runs past 1,
                    // NUMINPUTS reaches 0 and the condition fails.
                    for ( NUMINPUTS  = __FN_FORINIT_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (NUMINPUTS  >= __FN_FORINIT_VAL__1) && (NUMINPUTS  <= __FN_FOREND_VAL__1) ) : ( (NUMINPUTS  <= __FN_FORINIT_VAL__1) && (NUMINPUTS  >= __FN_FOREND_VAL__1) ) ; NUMINPUTS  += (ushort)__FN_FORSTEP_VAL__1) 
                        { 
                        __context__.SourceCodeLine = 71;
                        if ( Functions.TestForTrue  ( ( IsSignalDefined( AINPUT[ NUMINPUTS ] ))  ) ) 
                            { 
                            __context__.SourceCodeLine = 72;
                            break ; 
                            } 
                        
                        __context__.SourceCodeLine = 69;
                        } 
                    
                    __context__.SourceCodeLine = 75;
                    ushort __FN_FOREND_VAL__2 = (ushort)NUMINPUTS; 
                    ushort __FN_FORINIT_VAL__2 = (ushort) ( 1 ); 
                    int __FN_FORSTEP_VAL__2 = (int)( 1 ); 
                    for ( I  = __FN_FORINIT_VAL__2; (__FN_FORSTEP_VAL__2 > 0)  ? ( (I  >= __FN_FORINIT_VAL__2) && (I  <= __FN_FOREND_VAL__2) ) : ( (I  <= __FN_FORINIT_VAL__2) && (I  >= __FN_FOREND_VAL__2) ) ; I  += (ushort)__FN_FORSTEP_VAL__2) 
                        { 
                        __context__.SourceCodeLine = 77;
                        // Outputs whose saved value is 0 are left untouched rather than written.
                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( (_SplusNVRAM.MEMORY[ I ] > 0 ) ))  ) ) 
                            { 
                            __context__.SourceCodeLine = 79;
                            AOUTPUT[ I ] . Value = (ushort) ( _SplusNVRAM.MEMORY[ I ] ) ; 
                            }
                        
                        __context__.SourceCodeLine = 75;
                        } 
                    
                    __context__.SourceCodeLine = 84;
                    __context__.SourceCodeLine = 85;
                    // Reports the instance name and the detected count once startup finishes.
                    Print( "ID: ({0}) NumInputs= {1:d}\r\n", GetSymbolInstanceName() , (short)NUMINPUTS) ; 
                    } 
                
                
                }
                
            catch (Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            return __obj__; }
            
        /// <summary>
        /// One shared handler for all 1024 inputs; the changed element is found from the event, not
        /// from a parameter.
        /// </summary>
        object AINPUT_OnChange_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __eInfo__ = (SignalEventArgs) __EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
                ushort I = 0;
                __context__.SourceCodeLine = 94;
                // One-based index of the input that fired, matching the one-based indexing of
                // AINPUT, AOUTPUT and MEMORY.
                I = (ushort) ( Functions.GetLastModifiedArrayIndex( __eInfo__ ) ) ; 
                __context__.SourceCodeLine = 96;
                // Nonzero values are saved and echoed; a zero takes the else branch, which writes
                // 0 to both, so the stored value always equals the latest input.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt( (AINPUT[ I ].UshortValue > 0 ) ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 98;
                    _SplusNVRAM.MEMORY [ I] = (ushort) ( AINPUT[ I ] . UshortValue ) ; 
                    __context__.SourceCodeLine = 99;
                    AOUTPUT[ I ] . Value = (ushort) ( AINPUT[ I ] . UshortValue ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 103;
                    _SplusNVRAM.MEMORY [ I] = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 104;
                    AOUTPUT[ I ] . Value = (ushort) ( 0 ) ; 
                    }
                
                
            }
            catch (Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(__eInfo__); }
            return this;
            
        }
    /// <summary>
    /// Clears saved values and outputs for indexes 1 to NUMINPUTS; if the startup scan left
    /// NUMINPUTS at 0, the loop body never runs and BUSY just pulses.
    /// </summary>
    object INITIALIZE_OnPush_1 ( Object __EventInfo__ )
    
        { 
        SignalEventArgs __eInfo__ = (SignalEventArgs) __EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__eInfo__);
            ushort I = 0;
            __context__.SourceCodeLine = 110;
            // BUSY stays high for the whole clear and drops only after the last output is zeroed,
            // so it marks when the clear has finished.
            BUSY  .Value = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 111;
            ushort __FN_FOREND_VAL__1 = (ushort)NUMINPUTS; 
            ushort __FN_FORINIT_VAL__1 = (ushort) ( 1 ); 
            int __FN_FORSTEP_VAL__1 = (int)( 1 ); 
            for ( I  = __FN_FORINIT_VAL__1; (__FN_FORSTEP_VAL__1 > 0)  ? ( (I  >= __FN_FORINIT_VAL__1) && (I  <= __FN_FOREND_VAL__1) ) : ( (I  <= __FN_FORINIT_VAL__1) && (I  >= __FN_FOREND_VAL__1) ) ; I  += (ushort)__FN_FORSTEP_VAL__1) 
                { 
                __context__.SourceCodeLine = 113;
                _SplusNVRAM.MEMORY [ I] = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 114;
                // Reads back the memory just set to 0, so output and memory end up equal.
                AOUTPUT[ I ] . Value = (ushort) ( _SplusNVRAM.MEMORY[ I ] ) ; 
                __context__.SourceCodeLine = 111;
                } 
            
            __context__.SourceCodeLine = 116;
            BUSY  .Value = (ushort) ( 0 ) ; 
            
        }
        catch (Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler(__eInfo__); }
        return this;
        
    }
    /// <summary>
    /// Builds storage and signals before FunctionMain or any handler can touch them.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        // 1025 entries so indexes 1 to 1024 match AINPUT and AOUTPUT positions directly.
        _SplusNVRAM.MEMORY  = new ushort[ 1025 ];
        
        INITIALIZE  = new Crestron.Logos.SplusObjects.DigitalInput( INITIALIZE__DigitalInput__, this );
        m_DigitalInputList.Add( INITIALIZE__DigitalInput__, INITIALIZE );
        
        BUSY = new Crestron.Logos.SplusObjects.DigitalOutput( BUSY__DigitalOutput__, this );
        m_DigitalOutputList.Add( BUSY__DigitalOutput__, BUSY );
        
        AINPUT = new InOutArray<AnalogInput>( 1024, this );
        for( uint i = 0; i < 1024; i++ )
        {
            // Array slots are one-based (i+1) while signal numbers are zero-based offsets from the
            // base constant, so slot 1 is signal 0.
            AINPUT[i+1] = new Crestron.Logos.SplusObjects.AnalogInput( AINPUT__AnalogSerialInput__ + i, AINPUT__AnalogSerialInput__, this );
            m_AnalogInputList.Add( AINPUT__AnalogSerialInput__ + i, AINPUT[i+1] );
        }
        
        AOUTPUT = new InOutArray<AnalogOutput>( 1024, this );
        for( uint i = 0; i < 1024; i++ )
        {
            AOUTPUT[i+1] = new Crestron.Logos.SplusObjects.AnalogOutput( AOUTPUT__AnalogSerialOutput__ + i, this );
            m_AnalogOutputList.Add( AOUTPUT__AnalogSerialOutput__ + i, AOUTPUT[i+1] );
        }
        
        // Every input gets the same change handler, which tells the elements apart by the modified
        // index.
        for( uint i = 0; i < 1024; i++ )
            AINPUT[i+1].OnAnalogChange.Add( new InputChangeHandlerWrapper( AINPUT_OnChange_0, false ) );
            
        INITIALIZE.OnDigitalPush.Add( new InputChangeHandlerWrapper( INITIALIZE_OnPush_1, false ) );
        
        // Registers MEMORY's attribute so the structure can be handed over as the module's
        // nonvolatile storage on the next line.
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    /// <summary>
    /// Left empty; all setup happens in LogosSplusInitialize.
    /// </summary>
    public override void LogosSimplSharpInitialize()
    {
        
        
    }
    
    /// <summary>
    /// Passes the instance name, reference ID and string encoding to SplusObject; no other setup
    /// occurs here.
    /// </summary>
    public UserModuleClass_ANALOG_MEMORY_V2_01 ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    }
    
}
