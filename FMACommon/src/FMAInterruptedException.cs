using System;
using System.Runtime.Serialization;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// 終了要求(シグナル)により処理を中断したことを示す例外
    /// </summary>
    [Serializable]
    public class FMAInterruptedException : FMAException
    {
        /// <summary>
        /// Catch clauses for this type must come before any for FMAException, because that base
        /// clause would otherwise take it.
        /// </summary>
        public FMAInterruptedException(FMAExceptionType type, FMAExceptionCause cause, string message)
            : base(type, cause, message)
        {
        }

        /// <summary>
        /// This constructor lets the exception be rebuilt during deserialization. It passes the
        /// stored state straight to the base.
        /// </summary>
        protected FMAInterruptedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
