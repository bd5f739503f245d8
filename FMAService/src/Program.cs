/*
 * Runs the agent as a Windows service by handing one FMAService instance to ServiceBase.Run, which
 * blocks until the service stops.
 */
using System.ServiceProcess;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new FMAService() 
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
