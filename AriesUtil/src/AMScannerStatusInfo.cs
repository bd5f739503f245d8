/*
 * Converts a scanner status record between an array of "name=value" strings and typed fields, and
 * keeps a list of linked scanner entries. The string-array constructor matches each element
 * against the key constants and parses numbers, enum values and dates. It gathers the indexed
 * externalScannerStatusList elements into AMExternalScannerStatusInfo objects, derives uniqueID
 * from the MAC address for Network scanners, and ends with Validate. Export runs Validate and then
 * ToStringArray, which writes the same key format back and leaves out fields still at their unset
 * markers. Every parse failure surfaces as an AMException of type Warning.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;


namespace jp.co.teldanex.AriesManager.AriesUtil
{
	/// <summary>
	/// An instance built with the parameterless constructor is neither parsed nor validated until
	/// Export is called; ToString never validates.
	/// </summary>
	public class AMScannerStatusInfo
	{
		//------------------------------------------------------------
		// キー文字列の定義
		//------------------------------------------------------------
		//DMの項目
		private const string KEY_UNIQUEID = "uniqueId=";					// スキャナ筐体に記録されるユニークID
		private const string KEY_MACADDRESS = "mac=";						// MAC address
		private const string KEY_SCANNER_ACTION = "scannerAction=";				// スキャナ状態
		private const string KEY_ERR_STATUS = "errStatus=";				// エラー状態
		private const string KEY_LOGFILE = "logFile=";						// エラーログに保存されていたのはシステムログ？ユーザログ？
		private const string KEY_DATETIME = "dateTime=";					// 記録日時
		private const string KEY_TYPE = "type=";							// Log種別
		private const string KEY_DETAILCODE = "code=";						// エラー詳細コード
		private const string KEY_MESSAGE = "message=";						// エラー文字列
		private const string KEY_USER_NAME = "userName=";					// ユーザーログオンした場合ユーザー名
		private const string KEY_USER_OPERATION = "userLogOperation=";		// ログオンした状態から何の操作をスキャナ上で行ったか過去のHistoryを保存する
		private const string KEY_USER_RESULT = "userLogResult=";			// 操作ログの結果

		//DisPatcherの項目
		private const string KEY_SDK_OPERAITON = "sdkOperation=";			// CaptureProで何の処理中にイベントが起こったか
		private const string KEY_JOB_NAME = "jobName=";						// イベント発生時に実行されていたジョブ
		private const string KEY_JOB_BUTTON = "jobButtonPosition=";			// マルチスキャンからボタンスキャンになる際に押下されていたボタン情報
		private const string KEY_JOB_INDEX = "jobIndex=";					// 実行中のジョブ回数
		private const string KEY_PAGES_COUNT = "pages=";					// 給紙枚数
		private const string KEY_SCANNER_TYPE = "scannerType=";			// スキャナ種別
		private const string KEY_SCANNER_TYPE_NAME = "scannerTypeName=";	// スキャナ種別名
		private const string KEY_ERG_CODE = "ERGCode=";						// 型番
		private const string KEY_ERG_MODEL_NAME = "ERGModelName=";			// 型番名称
		private const string KEY_SERIAL_NO = "serialNo=";					// シリアル番号
		private const string KEY_IPADDRESS = "ipAddress=";					// IPアドレス
		private const string KEY_LASTSCANDATETIME = "lastScanDateTime=";	// 最終スキャン日時
		private const string KEY_EVENT_KIND = "eventkind=";				// イベント区別
		private const string KEY_OCCURED_TOTAL_THROUGHPUT = "occuredTotalThroughput=";	// 発生時の通算スループット
		private const string KEY_EVENT_SUB_ID = "eventSubID=";				// 発動したタイミング
		/// <summary>
		/// An element with this key carries an index, then '=', then one of
		/// AMExternalScannerStatusInfo's own keys.
		/// </summary>
		private const string KEY_EXTERNAL_SCANNER_STATUS = "externalScannerStatusList=";	// 連携スキャナ状態郡

		/// <summary>
		/// T is copied literally, FFFFFFF drops trailing zeros of the fraction, and K writes Z
		/// because values are converted to UTC before formatting.
		/// </summary>
		private const string DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ss.FFFFFFFK";	// 日時のデフォルトフォーマット

		// DMの項目
		private string uniqueID;
		private string macAddress;
		private AMScannerAction scannerAction;
		private AMErrorStatus errStatus;
		private AMLogFileNames logFile;
		/// <summary>
		/// DateTime.MinValue marks an unset date; ToStringArray omits either date field while it
		/// holds this value.
		/// </summary>
		private DateTime logDateTime = DateTime.MinValue;
		private string logType;
		/// <summary>
		/// -1 marks an unset value here and in the int fields below, so an input of code=-1 reads
		/// back as unset and is left out of the export.
		/// </summary>
		private long detailCode = -1;
		private string logMessage;
		private string userName;
		private string userLogOperation;
		private string userLogResult;

		//DisPatcherの項目
		private string sdkOperation;
		private string jobName;
		private int jobButtonPosition = -1;
		private int jobIndex = -1;
		private int pages = -1;
		private AMScannerType scannerType;
		private string scannerTypeName;
		private string ergCode;
		private string ergModelName;
		private string serialNo;
		private string ipAddress;
		private DateTime lastScanDateTime = DateTime.MinValue;
		/// <summary>
		/// eventKind has no unset marker: it defaults to 0 and is always written.
		/// </summary>
		private int eventKind;
		private int occuredTotalThroughput = -1;
		private int eventSubID = -1;
		/// <summary>
		/// Stays null until SetExternalScannerStatusList first runs; while null, no external
		/// elements are written and the lookup methods return null or Unknown.
		/// </summary>
		private ArrayList externalScannerStatusList;

		/// <summary>
		/// Leaves every field at its default, so Validate fails on the missing uniqueID until
		/// UniqueID is set, and Export throws until then.
		/// </summary>
		public AMScannerStatusInfo()
		{
		}

		/// <summary>
		/// コンストラクタ（string配列から作成する）
		/// </summary>
		public AMScannerStatusInfo(String[] scannerStatusInfo)
		{
			if (scannerStatusInfo == null)
			{
				throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "scannerStatusInfo is null.");
			}

			// Maps each external-scanner index (a boxed int) to the object being built for it, so
			// several elements with the same index merge into one entry.
			Hashtable nextList = new Hashtable();

			// Every key ends in '=', so an element matches a key only when its name before the
			// first '=' is exactly that key, and the branch order does not matter. Names matching
			// no key are skipped, and a repeated name overwrites the earlier value.
			for (int i = 0; i < scannerStatusInfo.Length; i++)
			{
				String kvset = scannerStatusInfo[i];

				if (0 == kvset.IndexOf(KEY_UNIQUEID))
				{
					// Goes through the UniqueID setter, which turns any failure of the conversion
					// into InvalidValue.
					UniqueID = kvset.Substring(KEY_UNIQUEID.Length);
				}
				else if (0 == kvset.IndexOf(KEY_MACADDRESS))
				{
					MacAddress = kvset.Substring(KEY_MACADDRESS.Length);
				}
				else if (0 == kvset.IndexOf(KEY_SCANNER_ACTION))
				{
					// Stays -1 until parsing succeeds, so "scannerAction=abc" gives "Invalid
					// ScannerAction -1.", while an integer matching no case appears in the message
					// as itself.
					int scannerActionInt = -1;
					try
					{
						scannerActionInt = Int32.Parse(kvset.Substring(KEY_SCANNER_ACTION.Length));
						// Only the listed values are accepted, so an arbitrary integer is never
						// cast into the enum.
						switch (scannerActionInt)
						{
							case ((int)AMScannerAction.Unknown):
							{
								ScannerAction = AMScannerAction.Unknown;
								break;
							}
							case ((int)AMScannerAction.PowerOff):
							{
								ScannerAction = AMScannerAction.PowerOff;
								break;
							}
							case ((int)AMScannerAction.PowerOn):
							{
								ScannerAction = AMScannerAction.PowerOn;
								break;
							}
							case ((int)AMScannerAction.Suspend):
							{
								ScannerAction = AMScannerAction.Suspend;
								break;
							}
							case ((int)AMScannerAction.Resume):
							{
								ScannerAction = AMScannerAction.Resume;
								break;
							}
							case ((int)AMScannerAction.Login):
							{
								ScannerAction = AMScannerAction.Login;
								break;
							}
							case ((int)AMScannerAction.Logout):
							{
								ScannerAction = AMScannerAction.Logout;
								break;
							}
							default:
							{
								throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
								   String.Format("Invalid ScannerAction {0}.", scannerActionInt));
							}
						}
					}
					catch
					{
						// The bare catch also catches the AMException from the default case and
						// rethrows an equivalent one, so both failures reach the caller in the
						// same form.
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   String.Format("Invalid ScannerAction {0}.", scannerActionInt));
					}
				}
				else if (0 == kvset.IndexOf(KEY_ERR_STATUS))
				{
					// Same scheme as the scannerAction branch: -1 in the message means the text
					// did not parse as an integer.
					int errStatusInt = -1;
					try
					{
						errStatusInt = Int32.Parse(kvset.Substring(KEY_ERR_STATUS.Length));
						switch (errStatusInt)
						{
							case ((int)AMErrorStatus.Normal):
							{
								ErrStatus = AMErrorStatus.Normal;
								break;
							}
							case ((int)AMErrorStatus.ErrorOccurred):
							{
								ErrStatus = AMErrorStatus.ErrorOccurred;
								break;
							}
							case ((int)AMErrorStatus.ReadEnd):
							{
								ErrStatus = AMErrorStatus.ReadEnd;
								break;
							}
							case ((int)AMErrorStatus.EventOccurred):
							{
								ErrStatus = AMErrorStatus.EventOccurred;
								break;
							}
							default:
							{
								throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
								   String.Format("Invalid ErrStatus {0}.", errStatusInt));
							}
						}
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   String.Format("Invalid ErrStatus {0}.", errStatusInt));
					}
				}
				else if (0 == kvset.IndexOf(KEY_LOGFILE))
				{
					int logFileInt = -1;
					try
					{
						logFileInt = Int32.Parse(kvset.Substring(KEY_LOGFILE.Length));
						switch (logFileInt)
						{
							case ((int)AMLogFileNames.SystemLog):
							{
								LogFile = AMLogFileNames.SystemLog;
								break;
							}
							case ((int)AMLogFileNames.UserLog):
							{
								LogFile = AMLogFileNames.UserLog;
								break;
							}
							default:
							{
								throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
								   String.Format("Invalid LogFile {0}.", logFileInt));
							}
						}
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   String.Format("Invalid LogFile {0}.", logFileInt));
					}
				}
				else if (0 == kvset.IndexOf(KEY_DATETIME))
				{
					String dtString = kvset.Substring(KEY_DATETIME.Length);
					try
					{
						// DateTime.Parse uses the current culture. ToLocalTime treats a value
						// parsed without an offset as UTC, while one with an offset or Z is
						// already local and stays as is, so the field holds local time.
						DateTime dt = DateTime.Parse(dtString);
						LogDateTime = dt.ToLocalTime();
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   "Invalid Error DateTime " + dtString + ".");
					}
				}
				else if (0 == kvset.IndexOf(KEY_TYPE))
				{
					LogType = kvset.Substring(KEY_TYPE.Length);
				}
				else if (0 == kvset.IndexOf(KEY_DETAILCODE))
				{
					String detailCodeString = kvset.Substring(KEY_DETAILCODE.Length);
					try
					{
						// long.Parse also fails on numbers outside the long range, and that
						// failure is reported the same way.
						DetailCode = long.Parse(detailCodeString);
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   "Invalid DetailCode " + detailCodeString + ".");
					}
				}
				else if (0 == kvset.IndexOf(KEY_MESSAGE))
				{
					LogMessage = kvset.Substring(KEY_MESSAGE.Length);
				}
				else if (0 == kvset.IndexOf(KEY_USER_NAME))
				{
					UserName = kvset.Substring(KEY_USER_NAME.Length);
				}
				else if (0 == kvset.IndexOf(KEY_USER_OPERATION))
				{
					UserLogOperation = kvset.Substring(KEY_USER_OPERATION.Length);
				}
				else if (0 == kvset.IndexOf(KEY_USER_RESULT))
				{
					UserLogResult = kvset.Substring(KEY_USER_RESULT.Length);
				}
				else if (0 == kvset.IndexOf(KEY_SDK_OPERAITON))
				{
					SdkOperation = kvset.Substring(KEY_SDK_OPERAITON.Length);
				}
				else if (0 == kvset.IndexOf(KEY_JOB_NAME))
				{
					jobName = kvset.Substring(KEY_JOB_NAME.Length);
				}
				else if (0 == kvset.IndexOf(KEY_JOB_BUTTON))
				{
					String buttonString = kvset.Substring(KEY_JOB_BUTTON.Length);
					try
					{
						// The message calls this value JobButtonPlace rather than the key name,
						// which matters when searching logs for it.
						JobButtonPosition = Int32.Parse(buttonString);
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   "Invalid Error JobButtonPlace " + buttonString + ".");
					}
				}
				else if (0 == kvset.IndexOf(KEY_JOB_INDEX))
				{
					String indexString = kvset.Substring(KEY_JOB_INDEX.Length);
					try
					{
						JobIndex = Int32.Parse(indexString);
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   "Invalid Error JobRunCount " + indexString + ".");
					}
				}
				else if (0 == kvset.IndexOf(KEY_PAGES_COUNT))
				{
					String pagesString = kvset.Substring(KEY_PAGES_COUNT.Length);
					try
					{
						Pages = Int32.Parse(pagesString);
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   "Invalid Error PageCount " + pagesString + ".");
					}
				}
				else if (0 == kvset.IndexOf(KEY_SCANNER_TYPE))
				{
					// Only Network and Image are accepted; the value later decides whether
					// uniqueID may be derived from the MAC address.
					int temp = -1;

					try
					{
						temp = Int32.Parse(kvset.Substring(KEY_SCANNER_TYPE.Length));

						switch(temp)
						{
							case (int)AMScannerType.Network:
							{
								ScannerType = AMScannerType.Network;
								break;
							}
							case (int)AMScannerType.Image:
							{
								ScannerType = AMScannerType.Image;
								break;
							}
							default:
							{
								throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
								   String.Format("Invalid ScannerType {0}.", temp));
							}
						}
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   String.Format("Invalid ScannerType {0}.", temp));
					}
				}
				else if (0 == kvset.IndexOf(KEY_SCANNER_TYPE_NAME))
				{
					String temp = kvset.Substring(KEY_SCANNER_TYPE_NAME.Length);
					ScannerTypeName = temp;
				}
				else if (0 == kvset.IndexOf(KEY_ERG_CODE))
				{
					String temp = kvset.Substring(KEY_ERG_CODE.Length);
					ERGCode = temp;
				}
				else if (0 == kvset.IndexOf(KEY_ERG_MODEL_NAME))
				{
					String temp = kvset.Substring(KEY_ERG_MODEL_NAME.Length);
					ERGModelName = temp;
				}
				else if (0 == kvset.IndexOf(KEY_SERIAL_NO))
				{
					String temp = kvset.Substring(KEY_SERIAL_NO.Length);
					// The SerialNo setter maps empty text to null and throws for more than 16
					// characters; that throw is not wrapped here and reaches the caller as thrown.
					SerialNo = temp;
				}
				else if (0 == kvset.IndexOf(KEY_IPADDRESS))
				{
					String temp = kvset.Substring(KEY_IPADDRESS.Length);
					IPAddress = temp;
				}
				else if (0 == kvset.IndexOf(KEY_LASTSCANDATETIME))
				{
					String dtString = kvset.Substring(KEY_LASTSCANDATETIME.Length);
					try
					{
						DateTime dt = DateTime.Parse(dtString);
						// Converted the same way as dateTime, so the field holds local time.
						LastScanDateTime = dt.ToLocalTime();
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   "Invalid Error LastScanDateTime " + dtString + ".");
					}
				}
				else if (0 == kvset.IndexOf(KEY_EVENT_KIND))
				{
					String eventKindString = kvset.Substring(KEY_EVENT_KIND.Length);
					try
					{
						EventKind = Int32.Parse(eventKindString);
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   "Invalid Error EventKind " + eventKindString + ".");
					}
				}
				else if (0 == kvset.IndexOf(KEY_OCCURED_TOTAL_THROUGHPUT))
				{
					String occuredTotalThroughputString = kvset.Substring(KEY_OCCURED_TOTAL_THROUGHPUT.Length);
					try
					{
						OccuredTotalThroughput = Int32.Parse(occuredTotalThroughputString);
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   "Invalid Error OccuredTotalThroughput " + occuredTotalThroughputString + ".");
					}
				}
				else if (0 == kvset.IndexOf(KEY_EVENT_SUB_ID))
				{
					String eventSubIDString = kvset.Substring(KEY_EVENT_SUB_ID.Length);
					try
					{
						EventSubID = Int32.Parse(eventSubIDString);
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   "Invalid Error EventSubID " + eventSubIDString + ".");
					}
				}
				else if (0 == kvset.IndexOf(KEY_EXTERNAL_SCANNER_STATUS))
				{
					// The remainder has the form index=name=value, for example "0=serialNo=ABC"
					// from the element "externalScannerStatusList=0=serialNo=ABC".
					String externalScannerStatusString = kvset.Substring(KEY_EXTERNAL_SCANNER_STATUS.Length);
					try
					{
						// The index is the text before the first '='. With no '=' at all, IndexOf
						// returns -1, Substring throws, and the catch reports InvalidValue.
						int index = Int32.Parse(externalScannerStatusString.Substring(0, externalScannerStatusString.IndexOf('=')));

						// The first element for an index creates the entry; later ones for the
						// same index call SetData on it, so each element sets one field of that
						// entry.
						if (nextList.ContainsKey(index) == false)
						{
							AMExternalScannerStatusInfo status = new AMExternalScannerStatusInfo();
							// SetData receives only name=value, here "serialNo=ABC".
							status.SetData(externalScannerStatusString.Substring(externalScannerStatusString.IndexOf('=') + 1));
							nextList.Add(index, status);
						}
						else
						{
							((AMExternalScannerStatusInfo)nextList[index]).SetData(externalScannerStatusString.Substring(externalScannerStatusString.IndexOf('=') + 1));
						}
					}
					catch
					{
						throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
						   "Invalid Error ExternalScannerStatus " + externalScannerStatusString + ".");
					}
				}
			}

			// Indexes are read in order from 0 without gaps, as ToStringArray writes them. Only 0
			// through count-1 are looked up, so with indexes 0 and 2 the entry for 2 is not added.
			int count = nextList.Count;
			for (int no = 0; no < count; no++)
			{
				if (nextList.ContainsKey(no))
				{
					// Entries with the same type name and serial number collapse into one here,
					// the later index replacing the earlier one.
					SetExternalScannerStatusList((AMExternalScannerStatusInfo)nextList[no]);
				}
			}

			// macのみの場合はmacをuniqueに
			if ((AMScannerType.Network == scannerType) && (String.IsNullOrEmpty(uniqueID)))
			{
				// Written to the field directly, bypassing the UniqueID setter, and only for
				// Network scanners whose input had no uniqueId element.
				uniqueID = AMUtil.MacAddressToUniqueID(macAddress);
			}

			// Runs after every field is set because its rules combine errStatus and scannerAction.
			Validate();
		}

		/// <summary>
		/// Requires a uniqueID, and requires scannerAction and errStatus to agree: a Normal record
		/// must carry an action other than Unknown, while ErrorOccurred, ReadEnd and EventOccurred
		/// records must leave the action Unknown. For example, ErrorOccurred with Login throws
		/// InvalidData.
		/// </summary>
		public void Validate()
		{
			// uniqueIDは必須項目
			if (String.IsNullOrEmpty(uniqueID))
			{
				throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "UniqueID is empty.");
			}
			//DMの場合
			if ((AMErrorStatus.Normal == errStatus) && (AMScannerAction.Unknown == scannerAction))
			{
				throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "Err Status is empty.");
			}
			if ((AMErrorStatus.ErrorOccurred == errStatus) && (AMScannerAction.Unknown != scannerAction))
			{
				throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "Scanner Status is empty.");
			}
			if ((AMErrorStatus.ReadEnd == errStatus) && (AMScannerAction.Unknown != scannerAction))
			{
				throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "Scanner Status is empty.");
			}
			//DispatcherのEventIDを保存する場合
			if ((AMErrorStatus.EventOccurred == errStatus) && (AMScannerAction.Unknown != scannerAction))
			{
				throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "Scanner Status is empty.");
			}
		}

		public String UniqueID
		{
			get
			{
				return uniqueID;
			}
			set
			{
				// 極力入力しやすくするために、値のチェックを緩くしておく
				//     FFFFFFFF-FFFF-FFFF-FFFF-FFF（- なし31digit）
				// で入力された場合もそのまま使う。
				try
				{
					// Any exception from AMUtil.UniqueID is replaced by InvalidValue carrying the
					// input text; on failure uniqueID keeps its previous value.
					uniqueID = AMUtil.UniqueID(value);
				}
				catch
				{
					throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
					   "Invalid UniqueID " + value + ".");
				}
			}
		}

		public String MacAddress
		{
			get
			{
				return macAddress;
			}
			set
			{
				// 極力入力しやすくするために、値のチェックを緩くしておく
				//     FF-FF-FF-FF-FF-FF（- あり16digit）  
				//     FFFFFFFFFFFF（- なし12digit）  
				// で入力された場合もそのまま使うが、ToStringArrayで"-"ありに統一する
				//----------------------------
				try
				{
					// AMUtil.MacAddress writes its result through the out parameter straight into
					// macAddress.
					AMUtil.MacAddress(value, out macAddress);
				}
				catch
				{
					throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
					   "Invalid MAC Address " + value + ".");
				}
			}
		}

		/// <summary>
		/// Accepts any value, including integers outside the enum; the constructor's switch is the
		/// only range check.
		/// </summary>
		public AMScannerAction ScannerAction
		{
			get
			{
				return scannerAction;
			}
			set
			{
				scannerAction = value;
			}
		}

		public AMErrorStatus ErrStatus
		{
			get
			{
				return errStatus;
			}
			set
			{
				errStatus = value;
			}
		}

		public AMLogFileNames LogFile
		{
			get
			{
				return logFile;
			}
			set
			{
				logFile = value;
			}
		}

		public DateTime LogDateTime
		{
			get
			{
				return logDateTime;
			}
			set
			{
				logDateTime = value;
			}
		}

		public String LogType
		{
			get
			{
				return logType;
			}
			set
			{
				logType = value;
			}
		}

		public long DetailCode
		{
			get
			{
				return detailCode;
			}
			set
			{
				detailCode = value;
			}
		}

		public String LogMessage
		{
			get
			{
				return logMessage;
			}
			set
			{
				logMessage = value;
			}
		}

		public String UserName
		{
			get
			{
				return userName;
			}
			set
			{
				userName = value;
			}
		}

		public String UserLogOperation
		{
			get
			{
				return userLogOperation;
			}
			set
			{
				userLogOperation = value;
			}
		}
		public String UserLogResult
		{
			get
			{
				return userLogResult;
			}
			set
			{
				userLogResult = value;
			}
		}

		public String SdkOperation
		{
			get
			{
				return sdkOperation;
			}
			set
			{
				sdkOperation = value;
			}
		}

		public String JobName
		{
			get
			{
				return jobName;
			}
			set
			{
				jobName = value;
			}
		}

		public int JobButtonPosition
		{
			get
			{
				return jobButtonPosition;
			}
			set
			{
				jobButtonPosition = value;
			}
		}

		public int JobIndex
		{
			get
			{
				return jobIndex;
			}
			set
			{
				jobIndex = value;
			}
		}

		public int Pages
		{
			get
			{
				return pages;
			}
			set
			{
				pages = value;
			}
		}

		//スキャナ種別
		public AMScannerType ScannerType
		{
			get
			{
				return scannerType;
			}
			set
			{
				scannerType = value;
			}
		}

		//スキャナ種別名
		public String ScannerTypeName
		{
			get
			{
				return scannerTypeName;
			}
			set
			{
				scannerTypeName = value;
			}
		}

		//型番
		public String ERGCode
		{
			get
			{
				return ergCode;
			}
			set
			{
				ergCode = value;
			}
		}

		//型番名称
		public String ERGModelName
		{
			get
			{
				return ergModelName;
			}
			set
			{
				ergModelName = value;
			}
		}

		public String SerialNo
		{
			get
			{
				return serialNo;
			}
			set
			{
				// Empty input is stored as null, so ToStringArray omits serialNo rather than
				// writing an empty value. A 16-character value is kept, while a 17-character one
				// throws.
				if (String.IsNullOrEmpty(value))
				{
					serialNo = null;
					return;
				}
				if (16 < value.Length)
				{
					throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
					  "SerialNo " + value + " has invalid length.");
				}

				serialNo = value;
			}
		}

		public String IPAddress
		{
			get
			{
				return ipAddress;
			}
			set
			{
				ipAddress = value;
			}
		}

		public DateTime LastScanDateTime
		{
			get
			{
				return lastScanDateTime;
			}
			set
			{
				lastScanDateTime = value;
			}
		}

		public int EventKind
		{
			get
			{
				return eventKind;
			}
			set
			{
				eventKind = value;
			}
		}

		public int OccuredTotalThroughput
		{
			get
			{
				return occuredTotalThroughput;
			}
			set
			{
				occuredTotalThroughput = value;
			}
		}

		public int EventSubID
		{
			get
			{
				return eventSubID;
			}
			set
			{
				eventSubID = value;
			}
		}

		/// <summary>
		/// 外部スキャナ状態
		/// ※各アクセサは、クローンを作成しているので注意
		/// </summary>
		public ArrayList ExternalScannerStatusList
		{
			get
			{
				if (externalScannerStatusList == null)
				{
					return null;
				}
				// ArrayList.Clone is shallow. Adding or removing on the returned list leaves this
				// object untouched, but its elements are the stored AMExternalScannerStatusInfo
				// instances, so changing one changes the stored entry.
				return (ArrayList)externalScannerStatusList.Clone();
			}
		}

		/// <summary>
		/// 外部接続スキャナー状態登録追加
		/// </summary>
		/// <param name="status">外部スキャナー状態</param>
		public void SetExternalScannerStatusList(AMExternalScannerStatusInfo status)
		{
			if (externalScannerStatusList == null)
			{
				externalScannerStatusList = new ArrayList();
			}

			int count = externalScannerStatusList.Count;
			for (int no = 0; no < count; no++)
			{
				AMExternalScannerStatusInfo tmpStatus = (AMExternalScannerStatusInfo)externalScannerStatusList[no];
				// Entries are identified by the pair ScannerTypeName and SerialNo. The static
				// string.Equals also treats two nulls as equal, which matters because SerialNo
				// turns empty text into null.
				if ((string.Equals(tmpStatus.ScannerTypeName, status.ScannerTypeName) == true) && 
					(string.Equals(tmpStatus.SerialNo, status.SerialNo) == true))
				{
					// A match is replaced in place by a Clone, so its list position, and therefore
					// its export index, stays the same.
					externalScannerStatusList[no] = status.Clone();
					return;
				}
			}

			// A new entry is stored as the given instance, not a copy, so later changes the caller
			// makes to that object show up in this list.
			externalScannerStatusList.Add(status);
		}

		/// <summary>
		/// 外部接続スキャナー状態削除
		/// </summary>
		/// <param name="status">外部スキャナー状態</param>
		public void DeleteExternalScannerStatusList(AMExternalScannerStatusInfo status)
		{
			AMExternalScannerStatusInfo tmpStatus = null;

			if (externalScannerStatusList == null)
			{
				return;
			}

			int count = externalScannerStatusList.Count;
			for (int no = 0; no < count; no++)
			{
				tmpStatus = (AMExternalScannerStatusInfo)externalScannerStatusList[no];
				// Removes only the first entry with the same type name and serial number. Entries
				// after it shift down one position, which renumbers them in the next export.
				if ((status.ScannerTypeName.Equals(tmpStatus.ScannerTypeName) == true) && 
					(status.SerialNo.Equals(tmpStatus.SerialNo) == true))
				{
					externalScannerStatusList.RemoveAt(no);
					return;
				}
			}
		}

		/// <summary>
		/// 外部接続スキャナー状態をすべて削除
		/// </summary>
		/// <param name="status">外部スキャナー状態</param>
		public void ClearExternalScannerStatusList(AMExternalScannerStatusInfo status)
		{
			if (externalScannerStatusList == null)
			{
				return;
			}

			// Leaves an empty list rather than null. ExternalScannerStatusList then returns an
			// empty list, and the lookups fall through their loops to null or Unknown.
			externalScannerStatusList.Clear();
		}

		/// <summary>
		/// 外部接続スキャナー状態取得
		/// </summary>
		/// <param name="scannerTypeName">スキャナ種別名</param>
		/// <param name="serialNo">シリアル番号</param>
		public AMExternalScannerStatusInfo GetExternalScannerStatusList(string scannerTypeName, string serialNo)
		{
			if (externalScannerStatusList == null)
			{
				return null;
			}

			int count = externalScannerStatusList.Count;
			for (int no = 0; no < count; no++)
			{
				if ((scannerTypeName.Equals(((AMExternalScannerStatusInfo)externalScannerStatusList[no]).ScannerTypeName) == true) && 
					(serialNo.Equals(((AMExternalScannerStatusInfo)externalScannerStatusList[no]).SerialNo) == true))
				{
					// Returns a copy, so changes to it do not reach the stored entry; pass it to
					// SetExternalScannerStatusList to write them back.
					return ((AMExternalScannerStatusInfo)externalScannerStatusList[no]).Clone();
				}
			}

			return null;
		}

		public String[] Export()
		{
			// Validating first means an inconsistent object never produces output; ToString skips
			// this check.
			Validate();
			return ToStringArray();
		}

		private String[] ToStringArray()
		{
			ArrayList arrayList = new ArrayList();

			// Fields still null or at their -1 or MinValue markers are left out. The four enum
			// fields and eventKind are always written, as integers.
			if (uniqueID != null)
			{
				arrayList.Add(KEY_UNIQUEID + uniqueID);
			}

			if (macAddress != null)
			{
				arrayList.Add(KEY_MACADDRESS + macAddress);
			}

			arrayList.Add(KEY_SCANNER_ACTION + ((int)scannerAction).ToString());
			arrayList.Add(KEY_ERR_STATUS + ((int)errStatus).ToString());
			arrayList.Add(KEY_LOGFILE + ((int)logFile).ToString());

			if (logDateTime != DateTime.MinValue)
			{
				// Dates are written as UTC with the invariant culture, and the constructor turns
				// them back into local time.
				arrayList.Add(KEY_DATETIME + logDateTime.ToUniversalTime().ToString(DATETIME_FORMAT, CultureInfo.InvariantCulture));
			}

			if (logType != null)
			{
				arrayList.Add(KEY_TYPE + logType);
			}

			if (detailCode != -1)
			{
				arrayList.Add(KEY_DETAILCODE + detailCode.ToString());
			}

			if (logMessage != null)
			{
				arrayList.Add(KEY_MESSAGE + logMessage);
			}

			if (userName != null)
			{
				arrayList.Add(KEY_USER_NAME + userName);
			}

			if (userLogOperation != null)
			{
				arrayList.Add(KEY_USER_OPERATION + userLogOperation);
			}

			if (userLogResult != null)
			{
				arrayList.Add(KEY_USER_RESULT + userLogResult);
			}

			if (sdkOperation != null)
			{
				arrayList.Add(KEY_SDK_OPERAITON + sdkOperation);
			}

			if (jobName != null)
			{
				arrayList.Add(KEY_JOB_NAME + jobName);
			}

			if (jobButtonPosition != -1)
			{
				arrayList.Add(KEY_JOB_BUTTON + jobButtonPosition.ToString());
			}

			if (jobIndex != -1)
			{
				arrayList.Add(KEY_JOB_INDEX + jobIndex.ToString());
			}

			if (pages != -1)
			{
				arrayList.Add(KEY_PAGES_COUNT + pages.ToString());
			}

			arrayList.Add(KEY_SCANNER_TYPE + ((int)scannerType).ToString());

			if (scannerTypeName != null)
			{
				arrayList.Add(KEY_SCANNER_TYPE_NAME + scannerTypeName);
			}

			if (ergCode != null)
			{
				arrayList.Add(KEY_ERG_CODE + ergCode);
			}

			if (ergModelName != null)
			{
				arrayList.Add(KEY_ERG_MODEL_NAME + ergModelName);
			}

			if (serialNo != null)
			{
				arrayList.Add(KEY_SERIAL_NO + serialNo);
			}

			if (ipAddress != null)
			{
				arrayList.Add(KEY_IPADDRESS + ipAddress);
			}

			if (lastScanDateTime != DateTime.MinValue)
			{
				arrayList.Add(KEY_LASTSCANDATETIME + lastScanDateTime.ToUniversalTime().ToString(DATETIME_FORMAT, CultureInfo.InvariantCulture));
			}

			arrayList.Add(KEY_EVENT_KIND + eventKind.ToString());

			if (occuredTotalThroughput != -1)
			{
				arrayList.Add(KEY_OCCURED_TOTAL_THROUGHPUT + occuredTotalThroughput.ToString());
			}

			if (eventSubID != -1)
			{
				arrayList.Add(KEY_EVENT_SUB_ID + eventSubID.ToString());
			}

			if (externalScannerStatusList != null)
			{
				// Each entry's elements get the header externalScannerStatusList=n=, with n
				// counting from 0 in list order, which is the numbering the constructor reads
				// back.
				int externalScannerStatusIndex = 0;
				foreach (AMExternalScannerStatusInfo externalScannerStatus in externalScannerStatusList)
				{
					String header = KEY_EXTERNAL_SCANNER_STATUS + String.Format("{0}=", externalScannerStatusIndex);
					arrayList.AddRange(externalScannerStatus.Export(header));
					externalScannerStatusIndex++;
				}
			}

			return (String[])arrayList.ToArray(typeof(string));
		}

		/// <summary>
		/// 全項目を文字列化
		/// </summary>
		/// <returns>全項目の文字列</returns>
		public override String ToString()
		{
			// ToStringArray always returns at least the five always-written entries, so the
			// trailing comma removed below always exists. Values are joined as they are, so a
			// comma inside a value looks the same as a separator.
			String[] array = ToStringArray();

			StringBuilder str = new StringBuilder();
			for (int i = 0; i < array.Length; i++)
			{
				str.Append(array[i]);
				str.Append(",");
			}
			str.Remove(str.Length - 1, 1);

			return str.ToString();
		}


		/// <summary>
		/// 外部接続スキャナ状態取得処理
		/// </summary>
		/// <param name="scanenrTypeName">スキャナ種別名</param>
		/// <param name="serialNo">シリアル番号</param>
		/// <returns>スキャナ状態</returns>
		public AMScannerAction GetExternalScannerStatus(string scanenrTypeName, string serialNo)
		{
			// The property returns a new shallow copy on each read, so the null check and the loop
			// each work on their own copy of the list.
			if (this.ExternalScannerStatusList == null)
			{
				return AMScannerAction.Unknown;
			}

			foreach (AMExternalScannerStatusInfo externalScannerStatus in this.ExternalScannerStatusList)
			{
				// The == operator compares string values, so null matches only null. The first
				// matching entry wins, and no match yields Unknown.
				if ((externalScannerStatus.ScannerTypeName == scanenrTypeName)
					&& (externalScannerStatus.SerialNo == serialNo))
				{
					return externalScannerStatus.ScannerAction;
				}
			}

			return AMScannerAction.Unknown;
		}
	}

	/// <summary>
	/// Holds the type name, serial number and action of one linked scanner. SetData fills it one
	/// name=value element at a time, and Export writes it back with a prefix supplied by the
	/// caller.
	/// </summary>
	public class AMExternalScannerStatusInfo
	{
		//------------------------------------------------------------
		// キー文字列の定義
		//------------------------------------------------------------
		//DMの項目
		private const string KEY_SCANNER_ACTION = "scannerAction=";				// スキャナ状態
		private const string KEY_SCANNER_TYPE_NAME = "scannerTypeName=";	// スキャナ種別名
		private const string KEY_SERIAL_NO = "serialNo=";					// シリアル番号

		/// <summary>
		/// These start as empty strings, but the SerialNo setter turns empty text into null. A
		/// Clone of a fresh object therefore has a null serialNo, and only the original writes an
		/// empty serialNo element.
		/// </summary>
		private string scannerTypeName = string.Empty;
		private string serialNo = string.Empty;
		private AMScannerAction scannerAction;

		/// <summary>
		/// スキャナ種別名
		/// </summary>
		public String ScannerTypeName
		{
			get
			{
				return scannerTypeName;
			}
			set
			{
				scannerTypeName = value;
			}
		}

		/// <summary>
		/// シリアル番号
		/// </summary>
		public String SerialNo
		{
			get
			{
				return serialNo;
			}
			set
			{
				if (String.IsNullOrEmpty(value))
				{
					serialNo = null;
					return;
				}
				if (16 < value.Length)
				{
					throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
					  "SerialNo " + value + " has invalid length.");
				}

				serialNo = value;
			}
		}

		/// <summary>
		///スキャナ状態
		/// </summary>
		public AMScannerAction ScannerAction
		{
			get
			{
				return scannerAction;
			}
			set
			{
				scannerAction = value;
			}
		}

		/// <summary>
		/// 外部スキャナ状態設定
		/// </summary>
		/// <param name="value"></param>
		public void SetData(String value)
		{
			// Each call handles one name=value element; empty input and unknown names change
			// nothing.
			if (String.IsNullOrEmpty(value))
			{
				return;
			}

			if (0 == value.IndexOf(KEY_SCANNER_TYPE_NAME))
			{
				String temp = value.Substring(KEY_SCANNER_TYPE_NAME.Length);
				ScannerTypeName = temp;
			}
			else if (0 == value.IndexOf(KEY_SERIAL_NO))
			{
				String temp = value.Substring(KEY_SERIAL_NO.Length);
				SerialNo = temp;
			}
			else if (0 == value.IndexOf(KEY_SCANNER_ACTION))
			{
				// Same checks and message scheme as the scannerAction branch of
				// AMScannerStatusInfo's constructor.
				int scannerActionInt = -1;
				try
				{
					scannerActionInt = Int32.Parse(value.Substring(KEY_SCANNER_ACTION.Length));
					switch (scannerActionInt)
					{
						case ((int)AMScannerAction.Unknown):
						{
							ScannerAction = AMScannerAction.Unknown;
							break;
						}
						case ((int)AMScannerAction.PowerOff):
						{
							ScannerAction = AMScannerAction.PowerOff;
							break;
						}
						case ((int)AMScannerAction.PowerOn):
						{
							ScannerAction = AMScannerAction.PowerOn;
							break;
						}
						case ((int)AMScannerAction.Suspend):
						{
							ScannerAction = AMScannerAction.Suspend;
							break;
						}
						case ((int)AMScannerAction.Resume):
						{
							ScannerAction = AMScannerAction.Resume;
							break;
						}
						case ((int)AMScannerAction.Login):
						{
							ScannerAction = AMScannerAction.Login;
							break;
						}
						case ((int)AMScannerAction.Logout):
						{
							ScannerAction = AMScannerAction.Logout;
							break;
						}
						default:
						{
							throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
							   String.Format("Invalid ScannerAction {0}.", scannerActionInt));
						}
					}
				}
				catch
				{
					throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
					   String.Format("Invalid ScannerAction {0}.", scannerActionInt));
				}
			}
		}

		public void Validate()
		{
		}

		/// <summary>
		/// Prefixes each element with header. For example, header externalScannerStatusList=0=
		/// yields externalScannerStatusList=0=serialNo=ABC, which the parent's constructor splits
		/// back into index 0 and serialNo=ABC.
		/// </summary>
		public String[] Export(string header)
		{
			Validate();
			return ToStringArray(header);
		}

		private String[] ToStringArray(string header)
		{
			ArrayList arrayList = new ArrayList();
			if (scannerTypeName != null)
			{
				arrayList.Add(header + KEY_SCANNER_TYPE_NAME + scannerTypeName);
			}

			if (serialNo != null)
			{
				arrayList.Add(header + KEY_SERIAL_NO + serialNo);
			}

			// scannerAction is always written, so every entry contributes at least one element and
			// its index appears in the output even when both names are null.
			arrayList.Add(header + KEY_SCANNER_ACTION + ((int)scannerAction).ToString());
			return (String[])arrayList.ToArray(typeof(string));
		}

		/// <summary>
		/// 外部接続スキャナー状態
		/// </summary>
		public AMExternalScannerStatusInfo Clone()
		{
			// Copies through the setters, so the SerialNo length check runs again and an empty
			// serial number becomes null.
			AMExternalScannerStatusInfo status = new AMExternalScannerStatusInfo();
			status.ScannerTypeName = this.ScannerTypeName;
			status.SerialNo = this.SerialNo;
			status.ScannerAction = this.ScannerAction;
			return status;
		}
	}
}
