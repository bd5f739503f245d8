/*
 * Event status codes with fixed numbers. Unknown is 0, so it is the default for an unset value.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

using jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject;

namespace jp.co.teldanex.fiscannerManager.Agent {
    internal enum FMSendEventStatus {
        Unknown = 0,
        Normal = 1,
        Occured = 2,
        NeedErrorClear = 3,
    }
}
