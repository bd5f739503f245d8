/*
 * Bridges a main process and its user interface through .NET Remoting. The remoted object turns
 * each incoming call (exit, status update, message box, suspend exit, scan mode change) into an
 * invocation of a static delegate that the hosting side subscribes to. MainUIStat bundles the
 * eight status values sent in one SetMainUI call. Because the delegates are static, every proxy
 * instance reaches the same handlers.
 */
using System;
using System.Runtime.CompilerServices;

namespace jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject
{
    /// <summary>
    /// Serializable so it can be copied by value across the remoting boundary as the single
    /// argument of SetMainUI.
    /// </summary>
    [Serializable]
    public struct MainUIStat
    {
        public UpdateStat updateStat;
        public SendMailStat sendMailStat;
        public SendTrapStat sendTrapStat;
        public ConnectServerStat connectSrvStat;
        public ConnectScannerStat connectScannerStat;
        public NetworkStat networkStat;
        public LinkServerStat linkSrvStat;
        public ExistUnsentEventStat existEventList;

        /// <summary>
        /// The eight parameters map in order to the eight fields; p7 goes to linkSrvStat and p8 to
        /// existEventList.
        /// </summary>
        public MainUIStat(
            UpdateStat p1,
            SendMailStat p2,
            SendTrapStat p3,
            ConnectServerStat p4,
            ConnectScannerStat p5,
            NetworkStat p6,
            LinkServerStat p7,
            ExistUnsentEventStat p8
            )
        {
            this.updateStat = p1;
            this.sendMailStat = p2;
            this.sendTrapStat = p3;
            this.connectSrvStat = p4;
            this.connectScannerStat = p5;
            this.networkStat = p6;
            this.linkSrvStat=p7;
            this.existEventList = p8;
        }

        /// <summary>
        /// Builds one line naming all eight fields with their values, for example "updateStat=...,
        /// sendMailStat=..., ...".
        /// </summary>
        public String ToString()
        {
            return string.Format(
                "updateStat={0}, sendMailStat={1}, sendTrapStat={2}, connectSrvStat={3}, connectScannerStat={4}, networkStat={5}, linkSrvStat={6}, existEventList={7}",
                 updateStat, sendMailStat, sendTrapStat, connectSrvStat, connectScannerStat, networkStat, linkSrvStat, existEventList);
        }
    }

    /// <summary>
    /// Each public method raises its matching static event synchronously on the calling thread, so
    /// a remote call blocks until every subscribed handler returns.
    /// </summary>
    public class FMAMainURemote : MarshalByRefObject
    {
        /// <summary>
        /// AJxî√— Remoteæ§Ï‰»ºÏº
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // A null lease gives the remoted object an unlimited lifetime, so it is not collected
            // for lack of renewal while the application domain lives.
            return null;
        }

        public delegate void CallHandlerMainUExit();

        /// <summary>
        /// Static, so handlers registered through any instance are shared by all instances and by
        /// all remote callers.
        /// </summary>
        private static CallHandlerMainUExit EventCallMainUExitStatic;

        public static event CallHandlerMainUExit EventCallMainUExit
        {
            // Synchronized on a static accessor locks on the type, so concurrent subscribe and
            // unsubscribe calls do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                EventCallMainUExitStatic += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                EventCallMainUExitStatic -= value;
            }
        }

        public void MainUExit()
        {
            // At least one handler must be subscribed before a client calls this, because the
            // delegate is invoked without a null check.
            EventCallMainUExitStatic();
        }

        public delegate void CallHandlerSetMainUI(MainUIStat uiStat);

        private static CallHandlerSetMainUI EventCallSetMainUIStatic;

        public static event CallHandlerSetMainUI EventCallSetMainUI
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                EventCallSetMainUIStatic += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                EventCallSetMainUIStatic -= value;
            }
        }

        public void SetMainUI(MainUIStat uiStat)
        {
            // Needs a subscribed handler for the same reason as MainUExit; the struct arrives as a
            // deserialized copy.
            EventCallSetMainUIStatic(uiStat);
        }

        public delegate void CallHandlerShowMessageBox(FMAException ex);

        private static CallHandlerShowMessageBox EventCallShowMessageBoxStatic;

        public static event CallHandlerShowMessageBox EventCallShowMessageBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                EventCallShowMessageBoxStatic += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                EventCallShowMessageBoxStatic -= value;
            }
        }

        public void ShowMessageBox(FMAException ex)
        {
            // Needs a subscribed handler; the exception object is passed to the handlers as
            // received from the caller.
            EventCallShowMessageBoxStatic(ex);
        }

        public delegate void CalHandlerSuspendMainUExit(bool status);

        private static CalHandlerSuspendMainUExit EventCallSuspendMainUExitStatic;

        public static event CalHandlerSuspendMainUExit EventCallSuspendMainUExit
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                EventCallSuspendMainUExitStatic += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                EventCallSuspendMainUExitStatic -= value;
            }
        }

        public void SuspendMainUExit(bool status)
        {
            // Needs a subscribed handler; status is passed through unchanged.
            EventCallSuspendMainUExitStatic(status);
        }

        public delegate FMAScanSnapModeResp CallHandlerSuspendScanSnapMode(FMAScanSnapMode toStat, int Retrycount, int Interval);

        private static CallHandlerSuspendScanSnapMode EventCallSuspendScanSnapModeStatic;

        public static event CallHandlerSuspendScanSnapMode EventCallSuspendScanSnapMode
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                EventCallSuspendScanSnapModeStatic += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                EventCallSuspendScanSnapModeStatic -= value;
            }
        }

        public FMAScanSnapModeResp SuspendScanSnapMode(FMAScanSnapMode toStat, int Retrycount, int Interval)
        {
            // With several handlers subscribed, the caller receives only the return value of the
            // last one invoked; with none, the call fails instead of returning a default.
            return EventCallSuspendScanSnapModeStatic(toStat, Retrycount, Interval);
        }
    }
}
