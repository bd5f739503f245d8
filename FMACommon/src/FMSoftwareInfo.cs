/*
 * Gathers version information for a fixed set of installed software and keeps it in a Hashtable
 * keyed by the integer value of each AMReleaseType. GetSoftInfo first queries one version DLL per
 * release type from an Extdll folder beside the running assembly. It then takes the setting types'
 * versions from FMAUpdateStateXml, asking a CheckVL DLL for each one's environment version. After
 * that it patches the Agent and FiApp entries from the registry or the XML when their DLL lookup
 * failed, and builds the Agent, ScandAll and SOP setting entries. Later steps read entries that
 * earlier steps stored, so the order inside GetSoftInfo matters, and VersionList stays empty and
 * SOPVersion null until it has run. Entries are replaced through SetVersionInfo, which removes any
 * old entry under the key and stamps the type on the stored object.
 */
using System;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
	/// <summary>
	/// ソフトウエア情報クラス
	/// </summary>
	internal class FMSoftwareInfo
	{
		/// <summary>
		/// ソフトウェア検出判定キーワード：インストールなし
		/// </summary>
		public const string KEYWORD_NODLL = "NODLL";

		/// <summary>
		/// 各ソフトウェアのパスリスト
		/// </summary>
		private FMReleaseTypeDLL[] releaseTypeDlls = new FMReleaseTypeDLL[] {
			new FMReleaseTypeDLL(AMReleaseType.Agent, "InstallVer_AGENT.dll"),
			new FMReleaseTypeDLL(AMReleaseType.ImprinterFirm, "InstallVer_IMPRINTER.dll"),
			new FMReleaseTypeDLL(AMReleaseType.Firm, "InstallVer_FIRMWARE.dll"),
			new FMReleaseTypeDLL(AMReleaseType.CGAFirm, "InstallVer_CGA.dll"),
			new FMReleaseTypeDLL(AMReleaseType.TwainDriver, "InstallVer_TWAIN.dll"),
			new FMReleaseTypeDLL(AMReleaseType.TwainDriverSetting, "InstallVer_TWAIN_ENV.dll"),
			new FMReleaseTypeDLL(AMReleaseType.IsisDriver, "InstallVer_ISIS.dll"),
			new FMReleaseTypeDLL(AMReleaseType.Hvrs, "InstallVer_HVRS.dll"),
			new FMReleaseTypeDLL(AMReleaseType.Svrs, "InstallVer_SVRS.dll"),
			new FMReleaseTypeDLL(AMReleaseType.ScannerControlRuntime, "InstallVer_SDKRUNTIME.dll"),
			new FMReleaseTypeDLL(AMReleaseType.ScandAllPRO, "InstallVer_SCANDALL.dll"),
			new FMReleaseTypeDLL(AMReleaseType.ScandAllPROLite, "InstallVer_SCANDALLLITE.dll"),
			new FMReleaseTypeDLL(AMReleaseType.ScanToSPS, "InstallVer_SCANTOSPS.dll"),
			new FMReleaseTypeDLL(AMReleaseType.ERG, "InstallVer_ERG.dll"),
			new FMReleaseTypeDLL(AMReleaseType.Manual, "InstallVer_MANUAL.dll"),
			new FMReleaseTypeDLL(AMReleaseType.FiApp, "InstallVer_USER.dll"),
			new FMReleaseTypeDLL(AMReleaseType.PaperStreamIP_TWAIN, "InstallVer_PAPER_STREAM_IP_TWAIN.dll"),
			new FMReleaseTypeDLL(AMReleaseType.PaperStreamIP_ISIS, "InstallVer_PAPER_STREAM_IP_ISIS.dll"),
			new FMReleaseTypeDLL(AMReleaseType.PaperStreamCapture, "InstallVer_PAPER_STREAM_CAPTURE.dll"),
			new FMReleaseTypeDLL(AMReleaseType.ScanSnapManagerForFiSeries, "InstallVer_SCAN_SNAP_MANAGER_FI.dll"),
			new FMReleaseTypeDLL(AMReleaseType.Barcode2DForPaperStream, "InstallVer_BARCODE_2D.dll"),
			new FMReleaseTypeDLL(AMReleaseType.NetworkSetupTool, "InstallVer_NW_TOOL.dll")
		};

		/// <summary>
		/// 各設定ソフトウェアのパスリスト（DLLよりバージョン確認）
		/// </summary>
		private FMReleaseTypeDLL[] settingDlls = new FMReleaseTypeDLL[] {
			new FMReleaseTypeDLL(AMReleaseType.PaperStreamIP_TWAIN_Setting, "FMACheckPSTwainEnv.dll"),
			new FMReleaseTypeDLL(AMReleaseType.PaperStreamIP_ISIS_Setting, "FMACheckPSIsisEnv.dll"),
			new FMReleaseTypeDLL(AMReleaseType.PaperStreamCapture_Setting, "FMACheckPSCaptureEnv.dll")
		};

		/// <summary>
		/// 各設定ソフトウェアのパスリスト（DLLよりバージョン確認）を取得します
		/// </summary>
		public FMReleaseTypeDLL[] SettingDlls
		{
			// Returns the live array, not a copy, so replacing an element changes which type and
			// CheckVL DLL the next GetSoftInfo call queries.
			get { return settingDlls; }
		}

		/// <summary>
		/// SCANDALL環境設定のパス
		/// </summary>
		private const string SCANDALL_ENV_PATH = "InstallVer_SCANDALL_ENV.dll";

		/// <summary>
		/// Scansnap Organizerのパス
		/// </summary>
		private const string SOP_PATH = "InstallVer_SOP.dll";

		/// <summary>
		/// SOPバージョン情報
		/// </summary>
		private FMSoftwareVersionInfo sopVersion;

		/// <summary>
		/// デバック情報出力用空間
		/// </summary>
		private AMTrace trace;

		/// <summary>
		/// バージョン情報ハッシュテーブル
		/// </summary>
		private System.Collections.Hashtable versionList = new System.Collections.Hashtable();

		/// <summary>
		/// バージョン情報ハッシュテーブル
		/// </summary>
		public System.Collections.Hashtable VersionList
		{
			// Returns the live table; keys are (int)AMReleaseType and values
			// FMSoftwareVersionInfo. Entries persist across GetSoftInfo calls and are only
			// replaced, never cleared.
			get { return versionList; }
		}

		/// <summary>
		/// SOPバージョン情報を取得します
		/// </summary>
		public FMSoftwareVersionInfo SOPVersion
		{
			// Kept outside versionList, so GetVersionInfo never returns it.
			get { return sopVersion; }
		}

		/// <summary>
		/// ソフトウェア情報取得クラス
		/// </summary>
		/// <param name="trace">デバック情報出力用空間</param>
		public FMSoftwareInfo(AMTrace trace)
		{
			// オブジェクト作成チェック
			if (trace == null)
			{
				// Every method here logs through trace without a null check, so a null trace is
				// rejected up front.
				throw new FMAException(FMAExceptionType.Error,
					FMAExceptionCause.Internal,
					"Trace not found.");
			}

			this.trace = trace;
		}

		/// <summary>
		/// ソフトウェア情報を取得します
		/// </summary>
		public void GetSoftInfo()
		{
			// Tag passed to every trace call in this method.
			string funcName = "FMASoftwareInfo.GetSoftInfo";
			
			// メソッド開始出力
			trace.Info(funcName, "Start.");

			// バージョン参照用DLLよりバージョン情報を取得
			foreach(var item in releaseTypeDlls)
			{
				// バージョン取得
				FMSoftwareVersionInfo tmp = GetSoftwareVersionInfoFromDLL(item.dllPath);

				//オブジェクトを追加する
				SetVersionInfo(item.type, tmp);

				// 結果出力
				trace.Info(funcName, string.Format("{0}(from DLL) VL={1}, DispVL={2}", item.type, tmp.version,tmp.dspVersion));
			}

			// AriesUpdate更新確認後チェックDLLよりバージョン情報を取得
			foreach (var item in settingDlls)
			{
				// バージョン取得
				FMSoftwareVersionInfo tmp = GetVersionInfoFromCheckDLL(item);

				//オブジェクトを追加する
				SetVersionInfo(item.type, tmp);

				// 結果出力
				trace.Info(funcName, string.Format("{0}(from CheckVLDLL) VL={1}, DispVL={2}, env={3}", item.type, tmp.version,tmp.dspVersion, tmp.env));
			}

			// ScanandAll環経設定情報（参照用DLL）を取得
			FMSoftwareVersionInfo tmpSdb = GetSoftwareVersionInfoFromDLL(FMSoftwareInfo.SCANDALL_ENV_PATH);

			// SOPバージョン情報は、SOP_SETTINGのキー用に保持して置く
			this.sopVersion = GetSoftwareVersionInfoFromDLL(FMSoftwareInfo.SOP_PATH);

			// Agentバージョン情報をレジストリから取得
			try{
				// Agentソフトウェア情報取得
				FMSoftwareVersionInfo agentInfo = GetVersionInfo(AMReleaseType.Agent);

				// Agentソフトウェア情報に内容が無い場合
				if (agentInfo!=null && agentInfo.version == FMSoftwareInfo.KEYWORD_NODLL)
				{
					// レジストリ情報を取得
					agentInfo.version     =  FMACommonLib.GetAgentInstallVer();
					// agentInfo is the very object stored in versionList, so these assignments
					// already change the stored entry. This runs only when the DLL lookup left
					// KEYWORD_NODLL, which GetSoftwareVersionInfoFromDLL sets when its call
					// throws. If the display read throws after the version read succeeded, the
					// stored entry keeps the new version with the old display value.
					agentInfo.dspVersion =  FMACommonLib.GetAgentInstallDspVer();

					// Agent情報設定
					SetVersionInfo(AMReleaseType.Agent, agentInfo);
					// 結果出力
					trace.Info(funcName, string.Format("Agent(from registry) VL={0}, DispVL={1}", agentInfo.version,agentInfo.dspVersion));
				}
			}
			catch(Exception ex)
			{
				// The Agent entry from the DLL loop stays in the table, so later steps still find
				// it.
				trace.Warning(funcName, "Failed to get agent information.");
				trace.Exception(funcName, ex);
			}

			// AriesUpdate更新確認後チェックバージョン情報（参照用XML）を取得
			FMAUpdateStateXml fmaUpdateStateXml = new FMAUpdateStateXml(trace);

			// 各AriesUpdateアップデートを組み込むとき、
			// FMAUpdateState.xmlに追記すれば、自動的にソフトウエアクライアント側で
			// 対応してくれる。
			try{
				// Agent設定バージョン情報を格納する
				FMSoftwareVersionInfo tmpSetting = new FMSoftwareVersionInfo();
				// A fresh object is stored here, so env and externalInfo stay null and supportLV
				// stays 0, not the -1 the DLL helpers set.
				tmpSetting.version =  fmaUpdateStateXml.CentralAdminAgent_SettingVersion;
				tmpSetting.dspVersion =  fmaUpdateStateXml.CentralAdminAgent_SettingDisplayVersion;

				//オブジェクトを追加する
				SetVersionInfo(AMReleaseType.AgentSetting,tmpSetting);

				// 結果出力
				trace.Info(funcName, string.Format("Agent_Setting(from XML) VL={0}, DispVL={1}",tmpSetting.version, tmpSetting.dspVersion));
			}
			catch(Exception ex)
			{
				// No AgentSetting entry is added on this run if reading the XML properties throws.
				trace.Warning(funcName, "Failed to get information of agent environment.");
				trace.Exception(funcName, ex);
			}

			// 業務アプリケーション情報を取得
			try{
				// 業務アプリケーション情報取得
				FMSoftwareVersionInfo userInfo = GetVersionInfo(AMReleaseType.FiApp);
				// 業務アプリケーション情報に内容が無い場合
				if (userInfo!=null && userInfo.version == FMSoftwareInfo.KEYWORD_NODLL)
				{
					// XML情報を取得
					userInfo.version     =  fmaUpdateStateXml.UserAppVersion;
					// Both fields take the same UserAppVersion value; the XML gives no separate
					// display version here.
					userInfo.dspVersion =  fmaUpdateStateXml.UserAppVersion;

					// User情報設定
					SetVersionInfo(AMReleaseType.FiApp, userInfo);
					// 結果出力
					trace.Info(funcName, string.Format("UserApp(from XML) VL={0}, DispVL={1}", userInfo.version,userInfo.dspVersion));
				}
			}
			catch(Exception ex)
			{
				// The FiApp entry from the DLL loop is left as stored.
				trace.Warning(funcName, "Failed to get information of user application.");
				trace.Exception(funcName, ex);
			}

			// ScandAllPro情報を格納する
			FMSoftwareVersionInfo scandAllUpdateInfo =GetVersionInfo(AMReleaseType.ScandAllPRO);

			// ScandAll設定バージョン情報を格納する
			try{
				// KEYWORD_NODLL counts as a non-empty version, so a ScandAllPRO lookup that threw
				// still takes this branch; only an empty version or a missing entry leads to the
				// else branch.
				if (scandAllUpdateInfo != null && !string.IsNullOrEmpty(scandAllUpdateInfo.version))
				{
					//ScandAll設定情報を格納する
					FMSoftwareVersionInfo pSdaPro = new FMSoftwareVersionInfo();
					pSdaPro.version =  fmaUpdateStateXml.ScandAll_SettingVersion;
					pSdaPro.dspVersion =  fmaUpdateStateXml.ScandAll_SettingDisplayVersion;
					// env carries the version read from the ScandAll environment DLL earlier, not
					// a value from the XML.
					pSdaPro.env = tmpSdb.version;
				
					//オブジェクトを追加する
					SetVersionInfo(AMReleaseType.ScandAllProSetting, pSdaPro);

					// 結果出力
					trace.Info(funcName, string.Format("ScandAllPRO_Setting(from XML) VL={0}, DispVL={1}",pSdaPro.version, pSdaPro.dspVersion));
				}
				else
				{
					// 更新情報情報を削除する
					UpdateProductInfo dummyProductInfo = new UpdateProductInfo();
					// No ScandAllProSetting entry is added on this path; instead the SCANDALL_ENV
					// product state is written back to the XML as DownloadNothing.
					dummyProductInfo.state = FMAUpdateState.DownloadNothing;
					fmaUpdateStateXml.WriteUpdateProductInfo(FMAUpdateProductId.SCANDALL_ENV, dummyProductInfo);

					// 結果出力
					trace.Info(funcName, "ScandAllPRO_Setting(from XML) is nothing.");
				}
			}
			catch(Exception ex)
			{
				// A failure here leaves ScandAllProSetting as it was, possibly from an earlier
				// GetSoftInfo call.
				trace.Warning(funcName, "Failed to get information of ScandAll Setting.");
				trace.Exception(funcName, ex);
			}

			// ScandAll環境情報を格納する
			try{
				// 未インストールの場合
				if (tmpSdb != null && tmpSdb.version == FMSoftwareInfo.KEYWORD_NODLL)
				{
					// ScandAllPRO情報を格納する
					FMSoftwareVersionInfo scandAllInfo = GetVersionInfo(AMReleaseType.ScandAllProSetting);
					// ScandAll更新情報を作成
					if (scandAllUpdateInfo != null && scandAllUpdateInfo.version.Length > 0)
					{
						// Runs only when the environment DLL lookup threw. It rebuilds env from
						// the ScandAllPRO version and the entry stored by the branch above.
						string[] versionTmp = scandAllUpdateInfo.version.Split('_');										
						// Keeps the text before the first '_' and appends the parent culture's
						// LCID in decimal. Under en-US the parent is en with LCID 9, so "5.1_x"
						// becomes "5.1_9". A version with no '_' is kept whole before the suffix.
						scandAllInfo.env =  versionTmp[0] + "_" + System.Threading.Thread.CurrentThread.CurrentCulture.Parent.LCID.ToString("D");
					}
					else
					{
						// With no usable ScandAllPRO version, env is cleared to an empty string.
						scandAllInfo.env =  "";
					}

					// ScandAll情報設定
					SetVersionInfo(AMReleaseType.ScandAllProSetting, scandAllInfo);

					// 結果出力
					trace.Info(funcName, string.Format("ScandAllPRO_Setting(from XML) Env VL={0}", scandAllInfo.env));
				}
			}
			catch(Exception ex)
			{
				// The ScandAllProSetting entry keeps whatever the previous steps stored.
				trace.Warning(funcName, "Failed to get information of ScandAll Env.");
				trace.Exception(funcName, ex);
			}

			// ScansnapOragnizerバージョン情報を格納する
			try{
				// Nothing earlier in this method stores SOPSetting, so the entry exists only from
				// a previous GetSoftInfo call and is reused when present.
				FMSoftwareVersionInfo sopSettingInfo = GetVersionInfo(AMReleaseType.SOPSetting);
				if (sopSettingInfo == null)
				{
					sopSettingInfo = new FMSoftwareVersionInfo();
				}

				// SOP情報を格納する
				sopSettingInfo.version	=  fmaUpdateStateXml.SOP_SettingVersion;
				// The version and display version are always taken from the XML, whether or not
				// the object was just created.
				sopSettingInfo.dspVersion	=  fmaUpdateStateXml.SOP_SettingDisplayVersion;

				//SOP情報に格納する
				SetVersionInfo(AMReleaseType.SOPSetting, sopSettingInfo);

				// 結果出力
				trace.Info(funcName, string.Format("SOP_Setting(from XML) VL={0}, DispVL={1}", sopSettingInfo.version,sopSettingInfo.dspVersion));

			}
			catch(Exception ex)
			{
				// The SOP setting entry is left as it was before this step.
				trace.Warning(funcName, "Failed to get information of SOP Setting.");
				trace.Exception(funcName, ex);
			}
		}

		/// <summary>
		/// 設定ソフトウェアの情報をチェック用DLLより取得
		/// </summary>
		/// <param name="settingDll">DLLの情報</param>
		/// <returns>バージョン値（取得できない場合、空文字）</returns>
		private FMSoftwareVersionInfo GetVersionInfoFromCheckDLL(FMReleaseTypeDLL settingDll)
		{
			// Tag used for this method's trace output.
			string funcName = "FMASoftwareInfo.GetVersionInfoFromCheckDLL";

			// 内部エラーを心配して初期化しておく。
			FMSoftwareVersionInfo fmSoftwareVersionInfo = new FMSoftwareVersionInfo();
			// Starts from empty strings and supportLV -1, so fields that nothing below assigns
			// still have defined values. Reading the XML below is not inside a try, so an
			// exception there reaches GetSoftInfo.
			fmSoftwareVersionInfo.version = string.Empty;
			fmSoftwareVersionInfo.dspVersion = string.Empty;
			fmSoftwareVersionInfo.env = string.Empty;
			fmSoftwareVersionInfo.supportLV = -1;
			// externalInfo is never filled from a CheckVL DLL; it stays empty.
			fmSoftwareVersionInfo.externalInfo = string.Empty;

			// XML取得
			FMAUpdateStateXml fmaUpdateStateXml = new FMAUpdateStateXml(trace);
			
			// 各AriesUpdateアップデートを組み込むとき、
			// FMAUpdateState.xmlに追記すれば、自動的にソフトウエアクライアント側で
			// 対応してくれる。

			switch(settingDll.type) 
			{
				// The version and display version come from the XML, not from the DLL; the DLL
				// only supplies env.
				case AMReleaseType.PaperStreamIP_TWAIN_Setting:
					fmSoftwareVersionInfo.version = fmaUpdateStateXml.PaperStreamIP_TWAIN_SettingVersion;
					fmSoftwareVersionInfo.dspVersion = fmaUpdateStateXml.PaperStreamIP_TWAIN_SettingDisplayVersion;
					break;
				case AMReleaseType.PaperStreamIP_ISIS_Setting:
					fmSoftwareVersionInfo.version = fmaUpdateStateXml.PaperStreamIP_ISIS_SettingVersion;
					fmSoftwareVersionInfo.dspVersion = fmaUpdateStateXml.PaperStreamIP_ISIS_SettingDisplayVersion;
					break;
				case AMReleaseType.PaperStreamCapture_Setting:
					fmSoftwareVersionInfo.version = fmaUpdateStateXml.PaperStreamCapture_SettingVersion;
					fmSoftwareVersionInfo.dspVersion = fmaUpdateStateXml.PaperStreamCapture_SettingDisplayVersion;
					break;
				default:
					// Only the three setting types in settingDlls are handled. Any other type
					// throws FMAException, which GetSoftInfo does not catch, so the whole
					// collection stops.
					throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
			}

			// 参照するDLLファイルのフルパスを作る
			string dllFilePath = string.Format("{0}{1}\\{2}", FMACommonLib.GetAgentInstallLocation(),"CheckVL", settingDll.dllPath);

			// The path above joins the install location and "CheckVL" with no separator, so a
			// location "C:\X\" gives "C:\X\CheckVL\FMACheckPSTwainEnv.dll".
			int pSoftCount = -1;
			// 環境設定バージョンの取得を行う
			try
			{
				// Fills env through the out parameter; the return value is kept only to detect
				// failure.
				pSoftCount = CallExtVLDll.callGetImportEnvVersion(dllFilePath, out fmSoftwareVersionInfo.env);
				// A negative result is only logged; the XML versions are still returned with
				// whatever env the call produced.
				if (pSoftCount<0)
				{
					trace.Info(funcName, string.Format("Failed to Version Information of {0}", settingDll.dllPath));
				}
			}
			catch(Exception)
			{
				// A throwing call replaces the XML versions with KEYWORD_NODLL, marking the
				// setting software as undetectable.
				fmSoftwareVersionInfo.version = FMSoftwareInfo.KEYWORD_NODLL;
				fmSoftwareVersionInfo.dspVersion = FMSoftwareInfo.KEYWORD_NODLL;
				fmSoftwareVersionInfo.supportLV = -1;
				trace.Info(funcName, string.Format("Failed to Version Information of {0}", settingDll.dllPath));
			}

			// Always returns an object; failures are reported through the field values, not by
			// null.
			return fmSoftwareVersionInfo;
		}

		/// <summary>
		/// 対象ソフトウェアバージョン情報をDLLより取得
		/// </summary>
		/// <param name="dllFileName">対象DLLのファイル名</param>
		/// <returns>バージョン値（取得できない場合、空文字）</returns>
		private FMSoftwareVersionInfo GetSoftwareVersionInfoFromDLL(string dllFileName)
		{
			// Tag used for this method's trace output.
			string funcName = "FMASoftwareInfo.GetSoftwareVersionInfoFromDLL";

			int result = 0;
			string dllPath = "";
			// Version DLLs are looked up in an "Extdll" subfolder of the directory that holds the
			// executing assembly.
			string dllFolder = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Extdll");

			//返却用情報クラス
			FMSoftwareVersionInfo info = new FMSoftwareVersionInfo();
			info.version = "";
			info.dspVersion = "";
			// env starts as null here, unlike the empty string in GetVersionInfoFromCheckDLL.
			// GetSoftInfo's environment check compares only the version field.
			info.env = null;
			info.supportLV =  -1;
			info.externalInfo = string.Empty;

			try
			{
				// An empty name returns the blank object without any call. A null name throws on
				// Length, and the catch below turns it into KEYWORD_NODLL.
				if(dllFileName.Length <= 0) return info;

				//DLLのパスを作る
				dllPath = System.IO.Path.Combine(dllFolder, dllFileName);
				//DLLよりバージョン情報を取得
				result = CallExtVLDll.callgetInstallVersion(dllPath, out info.version, out info.dspVersion);

				//OK？
				if(result == 2) 
				{
					// Only result 2 leads to the SCA level and external product lookups. With 1 or
					// any other code, supportLV stays -1 and externalInfo stays empty, while the
					// versions keep whatever the out parameters received.
					info.supportLV = GetSCASupportLV(dllPath);
					// GetSoftwareExternalInfo resolves the culture outside its own try. An
					// exception there lands in this method's catch and overwrites the versions
					// just read with KEYWORD_NODLL.
					info.externalInfo = GetSoftwareExternalInfo(dllPath);
				}
				//Not Install?
				else if(result == 1)
				{
					trace.Info(funcName, String.Format("End. Not installed. result={0}, dllFileName={1}", result, dllFileName));
				}
				else
				{
					trace.Error(funcName, String.Format("End. Failed. result={0}, dllFileName={1}", result, dllFileName));
				}
			}
			catch(Exception)
			{
				// KEYWORD_NODLL is the marker GetSoftInfo checks for the Agent, FiApp and ScandAll
				// environment fallbacks.
				info.version = FMSoftwareInfo.KEYWORD_NODLL;
				info.dspVersion = FMSoftwareInfo.KEYWORD_NODLL;
				info.supportLV = -1;
				trace.Info(funcName, string.Format("Failed to Version Information of {0}", dllFileName));
			}

			// Always returns an object; failures are reported through the field values, not by
			// null.
			return info;
		}

		/// <summary>
		/// ソフトウェア情報を取得する
		/// </summary>
		/// <param name="releaseType">リリース種類の識別情報</param>
		/// <returns>対象ソフトウェアのバージョン情報クラス</returns>
		public FMSoftwareVersionInfo GetVersionInfo(AMReleaseType releaseType)
		{
			// 指定のリリース情報が登録されていない場合
			if(this.versionList.Contains((int)releaseType) == false)
			{
				// Lets callers tell a type that was never stored from one stored with empty
				// versions.
				return null;
			}

			// 指定リリースのバージョン情報を返却
			return (FMSoftwareVersionInfo)this.versionList[(int)releaseType];
		}

		/// <summary>
		/// ソフトウェア情報をセットする
		/// </summary>
		/// <param name="releaseType">リリース種類の識別情報</param>
		/// <param name="versionInfo">対象ソフトウェアのバージョン情報</param>
		private void SetVersionInfo(AMReleaseType releaseType, FMSoftwareVersionInfo versionInfo)
		{
			//既に登録ずみのリリース情報クラスが存在するかチェック
			if(this.versionList.Contains((int)releaseType) == true)
			{
				//一度既存のリリース情報を削除
				this.versionList.Remove((int)releaseType);
			}

			//リリース種類情報の設定
			versionInfo.type = releaseType;

			//新しいリリース情報を追加
			this.versionList.Add((int)releaseType, versionInfo);
		}

		/// <summary>
		/// SCAができるかどうかのレベルを取得する
		/// </summary>
		/// <param name="dllPath">パス</param>
		/// <returns>-1 検知できない  0 SCA機能提供不可  1 SCAファイル変更デバイス確認  2 SCA機能提供可能</returns>
		private int GetSCASupportLV(string dllPath)
		{
			// Tag used for this method's trace output.
			string funcName = "FMASoftwareInfo.GetSCASupportLV";

			// 開始ログ出力
			trace.Info(funcName, string.Format( "Start. dllPath={0}", dllPath));

			try
			{
				//SCAサポートレベルを取得
				int result = CallExtVLDll.callgetSCASupportLevel(dllPath);
				// 終了ログ出力
				trace.Info(funcName, string.Format( "End : result={0}", result));
				// Returns the DLL's value unchecked, so values outside -1 to 2 pass through.
				return result;
			}
			catch(Exception ex)
			{
				trace.Error(funcName, string.Format( "Error : result = -1"));
				trace.Exception(funcName, ex);
				// Any exception maps to -1, the same value as "cannot detect".
				return -1;
			}
		}

		/// <summary>
		/// ソフトウェア外部製品情報を取得する
		/// </summary>
		/// <param name="dllPath">パス</param>
		/// <returns>外部製品情報</returns>
		private string GetSoftwareExternalInfo(string dllPath)
		{
			// Tag used for this method's trace output.
			string funcName = "FMASoftwareInfo.GetSoftwareExternalInfo";

			// 開始ログ出力
			trace.Info(funcName, string.Format( "Start. dllPath={0}", dllPath));

			// The culture is the parent culture of the server send culture, passed to the DLL as
			// an integer.
			int culture = AMUtil.GetParentCulture(FMACommonLib.GetSendServerCulture());

			try
			{
				string externalInfo = string.Empty;
				int nRet = CallExtVLDll.callgetSoftwareExternalInfo(dllPath, culture, out externalInfo);
				// 終了ログ出力
				trace.Info(funcName, string.Format("End : result={0},externalInfo={1}", nRet, externalInfo));
				// Only a return of 1 counts as success. Any other code, or an exception, gives an
				// empty string rather than a partial value.
				if (nRet == 1)
				{
					//正常同士は問題なし
					return externalInfo;
				}
				return string.Empty;
			}
			catch
			{
				// Exceptions from the DLL call are swallowed without logging.
				return string.Empty;
			}

		}
		
		/// <summary>
		/// ソフトウェアバージョン情報を内包する構造体
		/// </summary>
		internal class FMSoftwareVersionInfo
		{
			/// <summary>
			/// リリース種類
			/// </summary>
			public AMReleaseType type;

			/// <summary>
			/// バージョン情報
			/// </summary>
			public string version;

			/// <summary>
			/// 表示用バージョン情報
			/// </summary>
			public string dspVersion;

			/// <summary>
			/// 環経情報
			/// </summary>
			public string env;
		
			/// <summary>
			/// SCA検出レベル
			/// -1 検知できない  0 SCA機能提供不可  1 SCAファイル変更デバイス確認  2 SCA機能提供可能
			/// </summary>
			public int supportLV;			
		
			/// <summary>
			/// 外部製品情報
			/// </summary>
			public string externalInfo;
		}

		/// <summary>
		/// リリースタイプとDLLのパスを格納する構造体
		/// </summary>
		internal struct FMReleaseTypeDLL
		{
			/// <summary>
			/// Release type that the DLL's version result is stored under.
			/// </summary>
			internal AMReleaseType type;
			/// <summary>
			/// Holds only a file name. GetSoftwareVersionInfoFromDLL combines it with the Extdll
			/// folder, and GetVersionInfoFromCheckDLL joins it under the CheckVL folder.
			/// </summary>
			internal string dllPath;

			internal FMReleaseTypeDLL(AMReleaseType type, string path)
			{
				this.type    = type;
				this.dllPath = path;
			}
		}
	}
}
