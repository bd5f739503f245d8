/*
 * Works out three locale IDs: the local system's, the registered server's OS language, and the one
 * set for mail notifications. Each is reduced through FMACommonLib.ConvertCultureID in
 * NeutralToERGCul mode and stored in a public field. The lookups are independent, so a failure in
 * one is logged and leaves that field at its prior value while the others still run.
 */
using System;
using jp.co.teldanex.AriesManager.AriesUtil;
using System.Globalization;


namespace jp.co.teldanex.fiscannerManager.Agent
{
	class LangAndCulture
	{
		AMTrace trace;
		public int AgentCultureID = 0x409;
        public CultureInfo AgentCultureInfo;
		public int SvrCultureID = 0x409;
		public int LCIDforMail = 0x409;

		/// <summary>
		/// GetCurrent runs here, so the fields are filled before the constructor returns; calling
		/// GetCurrent again refreshes them.
		/// </summary>
		public LangAndCulture(AMTrace trace)
		{
			this.trace = trace;
			this.GetCurrent();
		}

		public void GetCurrent()
		{
            string fname = "LangAndCulture.GetCurrent";
            trace.Info(fname, "start");

            #region 自分の環境のLCIDを取る
            
            try
            {
                // If the CultureInfo constructor or the conversion below throws, AgentCultureID
                // keeps this raw system LCID rather than 0x409.
                this.AgentCultureID = Win32.GetSystemDefaultLCID();
                this.AgentCultureInfo = new CultureInfo(AgentCultureID);
                // The parent culture is converted instead of the specific one, so regional
                // variants that share a parent map alike.
                this.AgentCultureID = FMACommonLib.ConvertCultureID(FMAConvCulMode.NeutralToERGCul, 
                                AgentCultureInfo.Parent.LCID);
            }
            catch (Exception e)
            {
                trace.Error(fname, "Get Local LCID Error...Use Defalut(en)");
                trace.Exception(fname, e);
            }
            #endregion

            #region サーバのLCIDを取る
            try
            {
                jp.co.teldanex.fiscannerManager.Agent.FMARegistedServerInfoXml FMARegistedServerInfoXml = new jp.co.teldanex.fiscannerManager.Agent.FMARegistedServerInfoXml();
                // If the stored server language is not a valid culture, this throws and
                // SvrCultureID keeps its prior value.
                System.Globalization.CultureInfo ORSctInfo = new System.Globalization.CultureInfo(FMARegistedServerInfoXml.ServerInfo_OSLanguage);
    			this.SvrCultureID = FMACommonLib.ConvertCultureID(
                    FMAConvCulMode.NeutralToERGCul,
                    ORSctInfo.LCID);
    		}
            catch (Exception e)
            {
                trace.Error(fname, "Get Server LCID Error...Use Defalut(en)");
                trace.Exception(fname, e);
            }
            #endregion

            #region メールで送るLCIDを持っとく
            try
            {
                FMAUserSettingXml OUserSettingXml = new FMAUserSettingXml();
                this.LCIDforMail = FMACommonLib.ConvertCultureID(FMAConvCulMode.NeutralToERGCul,
                OUserSettingXml.MailNotification_parentLCID);
            }
            catch (Exception e)
            {
                trace.Error(fname, "Get Mail LCID Error...Use Defalut(en)");
                trace.Exception(fname, e);
            }
            #endregion

			// X8 prints each ID as eight hex digits, so 0x409 logs as 00000409.
			trace.Info( fname, string.Format("LCID (LocalSystem) for SVR is {0} / (ServerSystem) for SVR is {1} / LCID from Setting  for Mail {2}", 
				AgentCultureID.ToString("X8"), SvrCultureID.ToString("X8"), LCIDforMail.ToString("X8")) );
            trace.Info(fname, "end.");
        }
    }
}
