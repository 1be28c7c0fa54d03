/*
 * Wraps the platform event and mutex types so that Set, Reset, Wait and WaitForMutex return 1 or 0
 * instead of a bool, for callers that test integers, while Close and ReleaseMutex simply forward
 * to the base.
 */
using Crestron.Logos.SplusLibrary;
using Crestron.SimplSharp;
using Crestron.Logos.SplusObjects;

namespace UserModule_BRIBELIA_GARNETO_SHUTTER_FULL_ADDRESS_V2_01
{
    public partial class UserModuleClass_BRIBELIA_GARNETO_SHUTTER_FULL_ADDRESS_V2_01 : SplusObject
    {
        public class __CEvent__ : CEvent
        {
            public __CEvent__() : base() {}
            public void Close() { base.Close(); } 
            public int Reset() { return base.Reset() ? 1 : 0; } 
            public int Set() { return base.Set() ? 1 : 0; } 
            /// <summary>
            /// timeOutInMs is handed unchanged to the base Wait, and the result is 1 exactly when
            /// that call returns true.
            /// </summary>
            public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; } 
        } 
        
        public class __CMutex__ : CMutex
        {
            public __CMutex__() : base() {}
            public void Close() { base.Close(); } 
            public void ReleaseMutex() { base.ReleaseMutex(); } 
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; } 
        } 
        
    }
}
