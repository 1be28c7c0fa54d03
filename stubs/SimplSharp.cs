// Stand-in for the control processor's runtime (Crestron.SimplSharp): the thread primitives the
// modules name, as thin wrappers over .NET's. Not the processor's own code.
using System.Threading;

namespace Crestron.SimplSharp
{
    public class CCriticalSection
    {
        public void Enter() { Monitor.Enter(this); }
        public void Leave() { Monitor.Exit(this); }
    }

    public class CEvent
    {
        readonly AutoResetEvent signal = new AutoResetEvent(false);

        public void Close() { signal.Dispose(); }
        public bool Reset() { return signal.Reset(); }
        public bool Set() { return signal.Set(); }
        public bool Wait(int timeOutInMs) { return signal.WaitOne(timeOutInMs); }
    }

    public class CMutex
    {
        readonly Mutex mutex = new Mutex();

        public void Close() { mutex.Dispose(); }
        public void ReleaseMutex() { mutex.ReleaseMutex(); }
        public bool WaitForMutex() { return mutex.WaitOne(); }
    }
}

// Module 004 imports these two namespaces and uses nothing from them.
namespace Amib.Threading { }
namespace Crestron.Core.Logos.CPlus { }
