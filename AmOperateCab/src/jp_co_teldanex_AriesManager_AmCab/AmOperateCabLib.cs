/*
 * Holds a pointer to a native AmOperateCab and uses the IDisposable pattern to pass it to
 * Module1.delete on Dispose, then clears the field.
 */
namespace jp_co_teldanex_AriesManager_AmCab
{
    using System;
    using System.Runtime.InteropServices;

    public class AmOperateCabLib : IDisposable
    {
        private unsafe AmOperateCab* cab;

        private unsafe void ReleaseCab()
        {
            Module1.delete((void*) this.cab);
            this.cab = null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only a call with true releases the pointer; a call with false does nothing.
            if (disposing)
            {
                this.ReleaseCab();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Tells the runtime not to call a finalizer for this object.
            GC.SuppressFinalize(this);
        }
    }
}
