/*
 * Holds the data shapes the agent exchanges for deferred tasks and scanner notifications.
 * RequestTasks, with its ReqTaskXMLInfo version header, optional Update item and ArrayList of
 * RequestTaskItem entries, is shaped for XmlSerializer, so these types keep public parameterless
 * constructors and settable members. SOPEventInfo, ScannerEventLogInfo and SendMailScannerInfo
 * instead travel as string arrays of "key=value" lines: each string-array constructor scans the
 * lines by prefix, and Export writes them back in a fixed order that the constructor can read
 * again. The two scanner classes hand the same array to AMInventory first, so inventory lines and
 * their own keys share one array.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// A class for task request file.
    /// Only for task request file related import/export.
    /// </summary>
    public class ReqTaskXMLInfo
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ReqTaskXMLInfo()
        {
            // XmlSerializer runs this constructor before it applies the element values, so a file
            // without a Version element still comes back with the constant below, while a file
            // that has one overwrites it.
            this.Version = TASK_XML_VERSION;
        }

        /// <summary>
        /// Version defined for task request file.
        /// </summary>
        public string Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        }

        #region private parameters
        /// <summary>
        /// The version written into every newly built request file; readers compare against
        /// whatever string arrives in Version, not against this constant.
        /// </summary>
        private const string TASK_XML_VERSION = "100";
        private string version;

        #endregion // private parameters
    }

    /// <summary>
    /// Request task item composed of a function ID, a task ID, a task time, and optional task data.
    /// </summary>
    public class RequestTaskItem
    {
        /// <summary>
        /// Default constructor for deserialization.
        /// </summary>
        public RequestTaskItem()
        {
        }

        /// <summary>
        ///  Constructor to create a task that may have some task data.
        /// </summary>
        /// <param name="fType">function type</param>
        /// <param name="delay">execution delay in ms</param>
        /// <param name="taskInfo">task info, may be null</param>
        public RequestTaskItem(FMOperateReqFile.FuncType fType, int delay, TaskInfo taskInfo)
        {
            // The delay is counted from the moment of construction, so items built in a loop each
            // get a slightly later base time. Example: a delay of 1500 gives a TaskTime 1.5
            // seconds after this call; a negative delay gives a time already in the past.
            DateTime cTime = DateTime.Now;
            DateTime taskTime = cTime.AddMilliseconds(Convert.ToDouble(delay));
            this.funcType = fType;
            // A fresh GUID string per item, so two items with the same function type and time can
            // still be told apart by TaskID.
            this.taskID = Guid.NewGuid().ToString();
            this.taskTime = taskTime;
            // With no task info, Data stays null, and XmlSerializer then writes no Data element
            // for the item.
            if (taskInfo != null)
            {
                this.data = taskInfo.TaskData;
            }
        }
 
        /// <summary>
        /// Function type of task
        /// </summary>
        public FMOperateReqFile.FuncType FuncType
        {
            get
            {
                return this.funcType;
            }
            set
            {
                this.funcType = value;
            }
        }

        /// <summary>
        /// Unique ID of task
        /// </summary>
        public string TaskID
        {
            get
            {
                return this.taskID;
            }
            set
            {
                this.taskID = value;
            }
        }

        /// <summary>
        /// When to execute the task.
        /// </summary>
        public DateTime TaskTime
        {
            get
            {
                return this.taskTime;
            }
            set
            {
                this.taskTime = value;
            }
        }

        /// <summary>
        /// Optional task data for task item
        /// </summary>
        public string[] Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }

        #region private parameter
        private FMOperateReqFile.FuncType funcType;
        private string taskID;
        private System.DateTime taskTime;
        private string[] data;
        #endregion // private parameter
    }

    /// <summary>
    /// Task request file content
    /// </summary>
    public class RequestTasks
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public RequestTasks()
        {
            // All three members are public fields so XmlSerializer writes them; a fresh instance
            // already carries the version header and an empty, non-null task list.
            this.XMLInfo = new ReqTaskXMLInfo();
            // Null means no Update item, and XmlSerializer then omits that element from the file.
            this.Update = null;
            this.requestTasks = new ArrayList();
        }

        /// <summary>
        /// Defines the version for task request file.
        /// </summary>
        public ReqTaskXMLInfo XMLInfo;

        /// <summary>
        /// Defines exe update task in Task.
        /// </summary>
        public RequestTaskItem Update;

        /// <summary>
        /// Defines a group of tasks that are to be executed later.
        /// </summary>
        [XmlArrayItem(typeof(RequestTaskItem))]
        public ArrayList requestTasks;
    }

    /// <summary>
    /// Carries one SOP event as a data string plus a timestamp, converted to and from "key=value"
    /// lines; unlike the scanner classes it has no Validate step and no inventory.
    /// </summary>
    public class SOPEventInfo
    {
        /// <summary>
        /// Key for exporting/importing.
        /// </summary>
        private const string KEY_SOPEVENTDATA = "sopEventData=";
        private const string KEY_EVENTDATETIME = "eventDateTime=";

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SOPEventInfo()
        {
            this.sopEventData = null;
        }

        /// <summary>
        /// Create new one when the API FMEventNotifyClass::sopEvent() is invoked.
        /// </summary>
        /// <param name="sopData">sop event data</param>
        /// <exception cref="AMException">if invalid arguments are provided</exception>
        public SOPEventInfo(string[] sopData)
        {
            // A null array is rejected, but an empty array is accepted and leaves sopEventData
            // null and eventDateTime at construction time.
            if (sopData == null)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "hardErrorInfo is null.");
            }

            // Lines that start with neither key are skipped, and if a key appears twice the later
            // line wins.
            for (int i = 0; i < sopData.Length; i++)
            {
                string s = sopData[i];
                // IndexOf(...) == 0 means the line starts with the key; the value is everything
                // after the '=' and may be empty.
                if (s.IndexOf(KEY_SOPEVENTDATA) == 0)
                {
                    this.sopEventData = s.Substring(KEY_SOPEVENTDATA.Length);
                    continue;
                }
                if (s.IndexOf(KEY_EVENTDATETIME) == 0)
                {
                    string dt = s.Substring(KEY_EVENTDATETIME.Length);
                    try
                    {
                        // A timestamp ending in "Z", as Export writes it, is parsed by
                        // DateTime.Parse and converted to local time with Kind Local, so the
                        // following ToLocalTime leaves it unchanged; a string with no zone has
                        // Kind Unspecified and ToLocalTime then treats it as UTC.
                        DateTime eventTime = System.DateTime.Parse(dt);
                        this.eventDateTime = eventTime.ToLocalTime();
                    }
                    catch (Exception )
                    {
                        // Any parse failure, whatever its type, is reported as a single
                        // AMException that carries the rejected text.
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, string.Format("Invalid　Error EventDateTime = {0}", dt)); 
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// Settable after construction, unlike EventDateTime, which only the string-array
        /// constructor can change.
        /// </summary>
        public string SopEventData
        {
            get
            {
                return this.sopEventData;
            }
            set
            {
                this.sopEventData = value;
            }

        }

        public DateTime EventDateTime
        {
            get
            {
                return this.eventDateTime;
            }
        }

        #region Export
        /// <summary>
        /// Export the instance contents to a string array.
        /// </summary>
        /// <returns>string array of sop event data</returns>
        public string[] Export()
        {
            // No validation precedes the conversion, so an instance from the default constructor
            // exports with only a timestamp line.
            return this.ToStringArray();
        }
        
        /// <summary>
        /// Convert the instance to a string array
        /// </summary>
        /// <returns>a string array defining the instance contents</returns>
        private string[] ToStringArray()
        {
            ArrayList arrayList = new ArrayList();

            // A null data string produces no line at all, so re-import leaves the property null
            // again; an empty string still produces "sopEventData=".
            if (this.sopEventData != null)
            {
                arrayList.Add(KEY_SOPEVENTDATA + this.sopEventData);
            }

            // The time is written in UTC with the K specifier, which appends "Z" for a UTC value.
            // The F digits drop trailing zeros, so half a second past the minute is written as
            // ":00.5", and a zero fraction drops the decimal point too.
            arrayList.Add(KEY_EVENTDATETIME + this.eventDateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK", System.Globalization.CultureInfo.InvariantCulture));

            // The typed ToArray overload is needed so the cast to string[] succeeds; the untyped
            // one returns object[].
            return (string[])arrayList.ToArray(typeof(string));
        }
        #endregion // Export

        #region member variables

        private string sopEventData;
        /// <summary>
        /// Defaults to the creation time, so an import without an eventDateTime line reports when
        /// the object was built, not when the event happened.
        /// </summary>
        private DateTime eventDateTime = DateTime.Now; 
        #endregion // member variables
    }

    /// <summary>
    /// This class defines the event log of scanner.
    /// </summary>
    public class ScannerEventLogInfo
    {
        /// <summary>
        /// Key for exporting/importing.
        /// </summary>
        private const string KEY_EVENT_TYPE = "eventType=";
        private const string KEY_KIND = "partsKind=";
        private const string KEY_COUNT = "count=";
        private const string KEY_LEVEL = "level=";
        private const string KEY_OLDSCANNERINFO = "oldScannerInfo=";
        private const string KEY_NEWSCANNERINFO = "newScannerInfo=";
        private const string KEY_EVENTDATETIME = "eventDateTime=";
        private const string KEY_SCANNER_TYPE_NAME = "scannerTypeName=";
        private const string KEY_SERIALNO = "SerialNo=";

        /// <summary>
        /// Filled by the string-array constructor from the same lines; Export puts its lines first,
        /// and only when it is not null.
        /// </summary>
        private jp.co.teldanex.AriesManager.AriesUtil.AMInventory inv;
        private EVENT_TYPE eventType;
        private CONSUM_KIND partsKind;
        /// <summary>
        /// -1 marks count and level as unset: Validate treats -1 as missing, and ToStringArray
        /// leaves the line out, so an import without the key keeps -1.
        /// </summary>
        private int count = -1;
        private int level = -1;
        private string oldScannerInfo;
        private string newScannerInfo;
        /// <summary>
        /// Same default-to-now rule as in SOPEventInfo; only the string-array constructor can
        /// replace it, since the property has no setter.
        /// </summary>
        private DateTime eventDateTime = DateTime.Now;
        private string scannerTypeName;
        private string serialNo;

        public AMInventory Inventory
        {
            get
            {
                return this.inv;
            }
            set
            {
                this.inv = value;
            }

        }

        public EVENT_TYPE EventType
        {
            get
            {
                return this.eventType;
            }
            set
            {
                this.eventType = value;
            }

        }
        public CONSUM_KIND PartsKind
        {
            get
            {
                return this.partsKind;
            }
            set
            {
                this.partsKind = value;
            }

        }

        public int Count
        {
            get
            {
                return this.count;
            }
            set
            {
                this.count = value;
            }
        }
        public int Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
            }
        }
        public string OldScannerInfo
        {
            get
            {
                return this.oldScannerInfo;
            }
            set
            {
                this.oldScannerInfo = value;
            }

        }
        public string NewScannerInfo
        {
            get
            {
                return this.newScannerInfo;
            }
            set
            {
                this.newScannerInfo = value;
            }

        }
        public DateTime EventDateTime
        {
            get
            {
                return this.eventDateTime;
            }
        }

        public string ScannerTypeName
        {
            get
            {
                return this.scannerTypeName;
            }
            set
            {
                this.scannerTypeName = value;
            }

        }
        public string SerialNo
        {
            get
            {
                return this.serialNo;
            }
            set
            {
                this.serialNo = value;
            }
        }

        #region constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ScannerEventLogInfo()
        {
        }

        /// <summary>
        /// Create new one when the API FMEventNotifyClass::scannerEvent() is invoked.
        /// </summary>
        /// <param name="scannerEventLogInfo">scanner event data</param>
        /// <exception cref="AMException">if invalid arguments are provided</exception>
        public ScannerEventLogInfo(string[] scannerEventLogInfo)
        {
            // The inventory is built before the key loop, so a malformed inventory fails before
            // any event key is looked at, and its original exception is replaced by this
            // AMException.
            if (scannerEventLogInfo == null)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "scannerEventLogInfo is null.");
            }
            try
            {
                inv = new AMInventory(scannerEventLogInfo);
            }
            catch
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "inventory in ScannerEventLogInfo is invalid");
            }

            // Lines are matched by prefix in the order below and each match ends with continue, so
            // each line sets at most one field; unmatched lines, including the inventory's, are
            // ignored.
            for (int i = 0; i < scannerEventLogInfo.Length; i++)
            {
                string s = scannerEventLogInfo[i];
                if (s.IndexOf(KEY_EVENT_TYPE) == 0)
                {
                    // The int.Parse calls for eventType and partsKind are not inside a try, so a
                    // non-numeric value surfaces as the framework's parse exception rather than an
                    // AMException.
                    int temp = int.Parse(s.Substring(KEY_EVENT_TYPE.Length));
                    // The cast accepts any integer, so the switch is what limits EventType to the
                    // five listed members; any other number, including an EVENT_IGNORE value, ends
                    // in the default branch.
                    switch ((EVENT_TYPE)temp)
                    {
                        case EVENT_TYPE.EVENT_CONSMINFO:
                            EventType = EVENT_TYPE.EVENT_CONSMINFO;
                            break;
                        case EVENT_TYPE.EVENT_CONSMSWAP:
                            EventType = EVENT_TYPE.EVENT_CONSMSWAP;
                            break;
                        case EVENT_TYPE.EVENT_SCNSWAP:
                            EventType = EVENT_TYPE.EVENT_SCNSWAP;
                            break;
                        case EVENT_TYPE.EVENT_NEW_SCANNER:
                            EventType = EVENT_TYPE.EVENT_NEW_SCANNER;
                          break;
                        case EVENT_TYPE.EVENT_NOTSUPPORT:
                            EventType = EVENT_TYPE.EVENT_NOTSUPPORT;
                            break;
                        default:
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, string.Format("Invalid EventType {0}.", temp));
                    }
                    continue;
                }
                if (s.IndexOf(KEY_KIND) == 0)
                {
                    int temp = int.Parse(s.Substring(KEY_KIND.Length));
                    // Same scheme as the event type: only the listed consumable kinds are
                    // accepted, and CONSM_UNKNOWN is among them, which Validate then rejects for
                    // the two consumable event types.
                    switch ((CONSUM_KIND)temp)
                    {
                        case CONSUM_KIND.CONSM_INK_BACK:
                            PartsKind = CONSUM_KIND.CONSM_INK_BACK;
                            break;
                        case CONSUM_KIND.CONSM_INK_FRNT:
                            PartsKind = CONSUM_KIND.CONSM_INK_FRNT;
                            break;
                        case CONSUM_KIND.CONSM_INK_POST:
                            PartsKind = CONSUM_KIND.CONSM_INK_POST;
                            break;
                        case CONSUM_KIND.CONSM_INK_PRE:
                            PartsKind = CONSUM_KIND.CONSM_INK_PRE;
                            break;
                        case CONSUM_KIND.CONSM_ROLLER_ASS:
                            PartsKind = CONSUM_KIND.CONSM_ROLLER_ASS;
                            break;
                        case CONSUM_KIND.CONSM_ROLLER_BRK:
                            PartsKind = CONSUM_KIND.CONSM_ROLLER_BRK;
                            break;
                        case CONSUM_KIND.CONSM_ROLLER_FED:
                            PartsKind = CONSUM_KIND.CONSM_ROLLER_FED;
                            break;
                        case CONSUM_KIND.CONSM_ROLLER_PAD:
                            PartsKind = CONSUM_KIND.CONSM_ROLLER_PAD;
                            break;
                        case CONSUM_KIND.CONSM_ROLLER_PCK:
                            PartsKind = CONSUM_KIND.CONSM_ROLLER_PCK;
                            break;
                        case CONSUM_KIND.CONSM_ROLLER_SEP:
                            PartsKind = CONSUM_KIND.CONSM_ROLLER_SEP;
                            break;
                        case CONSUM_KIND.CONSM_UNKNOWN:
                            PartsKind = CONSUM_KIND.CONSM_UNKNOWN;
                            break;
                        default:
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, string.Format("Invalid PartsKind {0}.", temp));
                    }
                    continue;
                }
                if (s.IndexOf(KEY_COUNT) == 0)
                {
                    string c = s.Substring(KEY_COUNT.Length);
                    try
                    {
                        // Count and Level take any integer that parses; an explicit "count=-1" is
                        // indistinguishable from a missing line afterwards.
                        this.Count = int.Parse(c);
                    }
                    catch 
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "Invalid Error JobRunCount " + count + ".");
                    }
                    continue;
                }
                if (s.IndexOf(KEY_LEVEL) == 0)
                {
                    string c = s.Substring(KEY_LEVEL.Length);
                    try
                    {
                        this.Level = int.Parse(c);
                    }
                    catch 
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "Invalid Error JobRunCount " + count + ".");
                    }
                    continue;
                }
                // Old and new scanner info are stored as raw text after the key; Validate only
                // checks that both are non-empty for a swap event.
                if (s.IndexOf(KEY_OLDSCANNERINFO) == 0)
                {
                    this.OldScannerInfo = s.Substring(KEY_OLDSCANNERINFO.Length);
                    continue;
                }
                if (s.IndexOf(KEY_NEWSCANNERINFO) == 0)
                {
                    this.NewScannerInfo = s.Substring(KEY_NEWSCANNERINFO.Length);
                    continue;
                }
                if (s.IndexOf(KEY_EVENTDATETIME) == 0)
                {
                    string dt = s.Substring(KEY_EVENTDATETIME.Length);
                    try
                    {
                        // Parsing follows the SOPEventInfo rule: a "Z"-suffixed export value comes
                        // back as the same instant in local time.
                        DateTime eventTime = System.DateTime.Parse(dt);
                        this.eventDateTime = eventTime.ToLocalTime();
                    }
                    catch (Exception )
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, string.Format("Invalid　Error EventDateTime = {0}", dt)); 
                    }
                    continue;
                }
                if (s.IndexOf(KEY_SCANNER_TYPE_NAME) == 0)
                {
                    this.ScannerTypeName = s.Substring(KEY_SCANNER_TYPE_NAME.Length);
                    continue;
                }
                if (s.IndexOf(KEY_SERIALNO) == 0)
                {
                    this.SerialNo = s.Substring(KEY_SERIALNO.Length);
                    continue;
                }
            }
            // Validation runs after all lines are read, so the order of the lines never matters
            // for these checks.
            this.Validate();
        }
        #endregion // constructors
        #region Validation

        /// <summary>
        /// Validate the contents
        /// </summary>
        /// <exception cref="AMException">if invalid content found</exception>
        public void Validate()
        {
            // Checks apply to the final field values; EVENT_NEW_SCANNER and EVENT_NOTSUPPORT pass
            // with no further requirement.
            if (eventType == EVENT_TYPE.EVENT_IGNORE)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "Err Status is empty.");
            }
            // A consumable-info event needs a level and a known parts kind. Example: "eventType"
            // of that value with "partsKind" set but no "level=" line leaves level at -1 and
            // throws here.
            if (eventType == EVENT_TYPE.EVENT_CONSMINFO)
            {
                if (level == -1 || partsKind == CONSUM_KIND.CONSM_UNKNOWN)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "Err Status is empty.");
                }
            }
            // A consumable-swap event needs a count instead of a level, again with a known parts
            // kind.
            if (eventType == EVENT_TYPE.EVENT_CONSMSWAP)
            {
                if (count == -1 || partsKind == CONSUM_KIND.CONSM_UNKNOWN)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "Err Status is empty.");
                }
            }
            // A scanner-swap event needs both old and new scanner info; null and empty both fail.
            if (eventType == EVENT_TYPE.EVENT_SCNSWAP)
            {
                if ((string.IsNullOrEmpty(oldScannerInfo)) || (string.IsNullOrEmpty(newScannerInfo)))
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "Err Status is empty.");
                }
            }
        }
        #endregion // Validation
        #region Export
        /// <summary>
        /// Export the instance contents to a string array.
        /// </summary>
        /// <returns>string array of scanner log</returns>
        public string[] Export()
        {
            // Export refuses the same states the constructor refuses, so every exported array can
            // be read back by the string-array constructor.
            this.Validate();
            return this.ToStringArray();
        }
        
        /// <summary>
        /// Convert the instance to a string array
        /// </summary>
        /// <returns>a string array defining the instance contents</returns>
        private string[] ToStringArray()
        {
            ArrayList arrayList = new ArrayList();

            if (this.inv != null)
            {
                foreach (string s in this.inv.Export())
                {
                    arrayList.Add(s);
                }
            }
            // Both enums are written as their integer values, matching the int.Parse-and-cast on
            // import; partsKind is always written, even for event types that ignore it.
            arrayList.Add(KEY_EVENT_TYPE + ((int)this.EventType).ToString());
            arrayList.Add(KEY_KIND + ((int)this.partsKind).ToString());
            // The -1 sentinel keeps unset numbers out of the output, so re-import leaves them at
            // -1.
            if (count != -1)
            {
                arrayList.Add(KEY_COUNT + count.ToString());
            }
            if (this.level != -1)
            {
                arrayList.Add(KEY_LEVEL + this.level.ToString());
            }
            // Null strings are skipped, but an empty string is written as a bare key and comes
            // back as an empty string.
            if (this.oldScannerInfo != null)
            {
                arrayList.Add(KEY_OLDSCANNERINFO + this.oldScannerInfo.ToString());
            }
            if (this.newScannerInfo != null)
            {
                arrayList.Add(KEY_NEWSCANNERINFO + this.newScannerInfo.ToString());
            }

            // The timestamp line is always present, written in UTC with a "Z" so import can
            // restore the same instant in local time.
            arrayList.Add(KEY_EVENTDATETIME + this.eventDateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK", System.Globalization.CultureInfo.InvariantCulture));
            if (this.scannerTypeName != null)
            {
                arrayList.Add(KEY_SCANNER_TYPE_NAME + this.scannerTypeName.ToString());
            }
            if (this.serialNo != null)
            {
                arrayList.Add(KEY_SERIALNO + this.serialNo.ToString());
            }

            return (string[])arrayList.ToArray(typeof(string));
        }
        #endregion // Export
    }

    /// <summary>
    /// This class defines scanner info and mail address of SMTP.
    /// </summary>
    public class SendMailScannerInfo
    {
        /// <summary>
        /// Key for exporting/importing.
        /// </summary>
        private const string KEY_MAIL_ADDRESS = "mailAddress=";
        private const string KEY_SCANNER_ACTION = "scannerAction=";
        private const string KEY_ERROR_OCCURRED = "errorOccurred=";

        /// <summary>
        /// Variable for holding data.
        /// </summary>
        private string mailAddress;
        /// <summary>
        /// Required by Validate; the string-array constructor always sets it or throws, so it can
        /// only be null after the default constructor or a null assignment.
        /// </summary>
        private AMInventory inv;
        /// <summary>
        /// Exported as its integer value and read back through the switch below; with no
        /// scannerAction line it keeps the enum's default value.
        /// </summary>
        private AMScannerAction action;
        private bool errorOccurred;

        /// <summary>
        /// Property to the mailAddress instance variable
        /// </summary>
        public string MailAddress
        {
            get
            {
                return this.mailAddress;
            }
            set
            {
                this.mailAddress = value;
            }

        }

        /// <summary>
        /// Property to the inv instance variable.
        /// </summary>
        public jp.co.teldanex.AriesManager.AriesUtil.AMInventory Inventory
        {
            get
            {
                return this.inv;
            }
            set
            {
                this.inv = value;
            }

        }
        public AMScannerAction ScannerAction
        {
            get
            {
                return this.action;
            }
            set
            {
                this.action = value;
            }

        }
        public bool ErrorOccurred
        {
            get
            {
                return this.errorOccurred;
            }
            set
            {
                this.errorOccurred = value;
            }

        }  

        #region constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SendMailScannerInfo()
        {
        }

        /// <summary>
        /// Constructor to create new instance.
        /// </summary>
        /// <param name="sendMailScannerInfo">sending mail scanner information data.</param>
        public SendMailScannerInfo(string[] sendMailScannerInfo)
        {
            // A null array is rejected outright; an array without a mailAddress line gets through
            // parsing and then fails in Validate.
            if (sendMailScannerInfo == null)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "sendMailScannerInfo is null.");
            }
            try
            {
                // Like ScannerEventLogInfo, the whole array is offered to AMInventory first, and
                // any failure there becomes one AMException with a fixed message.
                inv = new AMInventory(sendMailScannerInfo);
            }
            catch
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "inventory in sendMailScannerInfo is invalid");
            }

            for (int i = 0; i < sendMailScannerInfo.Length; i++)
            {
                string s = sendMailScannerInfo[i];
                if (s.IndexOf(KEY_MAIL_ADDRESS) == 0)
                {
                    this.MailAddress = s.Substring(KEY_MAIL_ADDRESS.Length);
                    continue;
                }
                if (s.IndexOf(KEY_SCANNER_ACTION) == 0)
                {
                    // Starts at -1 so that when int.Parse itself fails the message still has a
                    // number to show. Example: "scannerAction=abc" leaves t at -1 and reports
                    // "Invalid ScannerAction -1.".
                    int t = -1;
                    // The catch below also catches the default branch's AMException and throws a
                    // new one with the same text, so callers see one exception form for both
                    // non-numeric and out-of-range values.
                    try
                    {
                        t = int.Parse(s.Substring(KEY_SCANNER_ACTION.Length));
                        // The cast accepts any integer; only the seven listed actions are stored,
                        // every other value ends in the default branch.
                        switch ((AMScannerAction)t)
                        {
                            case (AMScannerAction)AMScannerAction.PowerOn:
                                this.ScannerAction = AMScannerAction.PowerOn;
                                break;
                            case (AMScannerAction)AMScannerAction.PowerOff:
                                this.ScannerAction = AMScannerAction.PowerOff;
                                break;
                            case (AMScannerAction)AMScannerAction.Login:
                                this.ScannerAction = AMScannerAction.Login;
                                break;
                            case (AMScannerAction)AMScannerAction.ClearFatalError:
                                this.ScannerAction = AMScannerAction.ClearFatalError;
                                break;
                            case (AMScannerAction)AMScannerAction.EventNotify:
                                this.ScannerAction = AMScannerAction.EventNotify;
                                break;
                            case (AMScannerAction)AMScannerAction.SendMail:
                                this.ScannerAction = AMScannerAction.SendMail;
                                break;
                            case (AMScannerAction)AMScannerAction.ClearErrorLog:
                                this.ScannerAction = AMScannerAction.ClearErrorLog ;
                                break;
                            default:
                                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, string.Format("Invalid ScannerAction {0}.", t));
                        }
                    }
                    catch 
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, string.Format("Invalid ScannerAction {0}.", t));
                    }
                    continue;
                }
                if (s.IndexOf(KEY_ERROR_OCCURRED) == 0)
                {
                    string err = s.Substring(KEY_ERROR_OCCURRED.Length);
                    try
                    {
                        // bool.Parse accepts "True" and "False" in any letter case, which covers
                        // the "True"/"False" text Export writes; a missing line leaves the flag
                        // false.
                        this.ErrorOccurred = bool.Parse(err);
                    }
                    catch 
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, string.Format("Invalid ErrorOccurred {0}.", err));
                    }
                    continue;
                }
            }
            // Unlike ScannerEventLogInfo, this Validate is private, so outside code can check an
            // instance only through Export.
            this.Validate();
        }
        #endregion // constructors
        #region Validation

        /// <summary>
        /// Validate the contents
        /// </summary>
        /// <exception cref="AMException">if invalid content found</exception>
        private void Validate()
        {
            // Null and empty addresses both fail; the text is not otherwise checked for address
            // format.
            if (string.IsNullOrEmpty(this.mailAddress))
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "MailAddress is empty.");
            }
            if (this.inv == null)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData, "Inventory is empty.");
            }
        }
        #endregion // Validation
        #region Export
        /// <summary>
        /// Export the instance contents to a string array.
        /// </summary>
        /// <returns>string array of scanner info data</returns>
        public string[] Export()
        {
            // Validation first means Export never emits an array without a mail address or
            // inventory lines.
            this.Validate();
            return this.ToStringArray();
        }
        
        /// <summary>
        /// Convert the instance to a string array
        /// </summary>
        /// <returns>a string array defining the instance contents</returns>
        private string[] ToStringArray()
        {
            ArrayList arrayList = new ArrayList();

            if (this.inv != null)
            {
                // Inventory lines come first, then this class's own keys, which the constructor
                // can read back because it matches keys by prefix, not by position.
                foreach (string s in this.inv.Export())
                {
                    arrayList.Add(s);
                }
            }
            // Always true after Validate, since Validate has already rejected a null or empty
            // address.
            if (this.MailAddress != null)
            {
                arrayList.Add(KEY_MAIL_ADDRESS + this.MailAddress);
            }
            // Written as the enum's integer value, which is the form the constructor's int.Parse
            // and switch expect.
            arrayList.Add(KEY_SCANNER_ACTION + ((int)this.ScannerAction).ToString());
            // bool.ToString gives "True" or "False", which bool.Parse reads back on import.
            arrayList.Add(KEY_ERROR_OCCURRED + this.ErrorOccurred.ToString());

            return (string[])arrayList.ToArray(typeof(string));
        }
        #endregion // Export
    }
}
