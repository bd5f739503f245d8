/*
 * Holds the state of one externally reported scanner and converts it to and from a flat text form
 * made of "key=value" lines. SetData takes one line per call, matches its key at the very start of
 * the string and stores the parsed value in a field of this object, in the four-slot print
 * cartridge array, in the update module table, or in the InventoryConsumable instance the
 * constructor creates. AddExternalScannerInfoString does the reverse: it appends one line per
 * field to a caller's list, after a caller-chosen prefix, and leaves out values still at their
 * unknown sentinel. Clone builds a separate copy field by field, and the update module helpers
 * keep that table keyed by release type and hand out clones of its entries. A value that cannot be
 * parsed ends in an AMException of type Warning, not in a silent skip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;


namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// Copy of ScannerInfo in ScanCore because ScanCore is connected by socket.
    /// </summary>
    public class AMExternalScannerInfo
    {
        //External common response
        private const string KEY_EXTERNAL_SCANNER_TYPE_NAME = "exscannertypename=";
        /// <summary>
        /// These key constants are used both by SetData to recognise an incoming line and by
        /// AddExternalScannerInfoString to write one, so a change here changes the text format in
        /// both directions at once. Each key ends in "=", which keeps one key from matching as a
        /// prefix of another: "exthroughput=" cannot match "exfbthroughput=5" because the match
        /// must start at position 0.
        /// </summary>
        private const string KEY_EXTERNAL_SCANNER_PORT = "exscannerport=";
        private const string KEY_EXTERNAL_SERIAL_NO = "exserialno=";
        private const string KEY_EXTERNAL_CONNECTION_INTERFACE = "exinterface=";
        private const string KEY_EXTERNAL_STATUS = "exstatus=";
        private const string KEY_EXTERNAL_TOTAL_THROUGHPUT = "exthroughput=";
        private const string KEY_EXTERNAL_FB_TOTAL_THROUGHPUT = "exfbthroughput=";
        private const string KEY_EXTERNAL_RT_TOTAL_THROUGHPUT = "exrtthroughput=";
        private const string KEY_EXTERNAL_UPDATE_MODULE_LIST = "exupdatemodulelist=";
        private const string KEY_EXTERNAL_DATE_OF_REGISTRATION = "exdor=";
        private const string KEY_EXTERNAL_POWER_SAVING_SETTING = "expowersavingsetting=";
        private const string KEY_EXTERNAL_SCANNER_REAL_NAME = "exscannerrealname=";
        private const string KEY_EXTERNAL_ERG_MODEL_NAME = "exergmodelname=";

        /// <summary>
        /// These four keys feed slots 0 to 3 of the printCartridge array in the order Post, Pre,
        /// Front, Back. The capital C makes them case-sensitive matches, so a line spelled
        /// "exprintcartridgepost=" would not be recognised.
        /// </summary>
        private const string KEY_EXTERNAL_PRINT_CARTRIDGE_POST = "exprintCartridgepost=";
        private const string KEY_EXTERNAL_PRINT_CARTRIDGE_PRE = "exprintCartridgepre=";
        private const string KEY_EXTERNAL_PRINT_CARTRIDGE_FRONT = "exprintCartridgefront=";
        private const string KEY_EXTERNAL_PRINT_CARTRIDGE_BACK = "exprintCartridgeback=";

        /// <summary>
        /// The writer always emits this key, because the backing field gets a value at construction
        /// and is never cleared.
        /// </summary>
        private const string KEY_EXTERNAL_SEND_INVENTORY = "exsendinventorydatetime=";

        //External common response
        private string scannerTypeName = string.Empty;       //Scanner name (Real)
        private string scannerPort = string.Empty;           //Available port
        private string serialNo = string.Empty;              //serial No
        private string connectionInterface = string.Empty;   //Interface
        private AMScannerAction status;                         //ReadyToScan etc: #13
        /// <summary>
        /// The throughput fields start at -1, and the writer only emits them when they are zero or
        /// more, so -1 (or any negative number) means no value has been received.
        /// </summary>
        private int totalThroughput = -1;                   //Total number of units scanned per day(log) : #4
        private int fbThroughput = -1;                      //FrontBack total #5
        private int rtThroughput = -1;                      //RearTop total #6
        /// <summary>
        /// Keyed by each module's ReleaseType; the writer casts every key back to int when it looks
        /// entries up, so keys stored here must be boxed ints for that cast to succeed.
        /// </summary>
        private Hashtable updateModuleList;                 //List of AMUpdateModuleInfo #12
        private DateTime dateOfRegitration;                 //Marking on the device #7
        /// <summary>
        /// Tracks whether dateOfRegitration holds a received value, because a DateTime has no empty
        /// state; Clone and the writer only pass the date on when this is true.
        /// </summary>
        private bool isSetDateOfRegistration = false;
        /// <summary>
        /// -1 is the unknown sentinel here as well; the writer emits the setting only when it is
        /// zero or more.
        /// </summary>
        private int powerSavingSetting = -1;                //Power saving value (-1:Unknown  0:60 1:300)  #8
        private string scannerRealName = string.Empty;       //Real name of Scanner depending on Comp Area #9
        private string ergModelName = string.Empty;          //Inventory attachment and name (FD-1500, FI6130 etc)  #9
        /// <summary>
        /// Created in the constructor and never replaced by SetData, so every consumable key
        /// updates this same instance.
        /// </summary>
        private InventoryConsumable invConsumable;          //Consumable value of Scanner #11

        //For power extinction information
        public int[] printCartridge = new int[]{ -1, -1, -1, -1 };         //#15 -1:Unknown 0：Normal 1：Error
        //Transmission date and time
        private DateTime sendInventoryDatetime = DateTime.Now;  //Transmission date and time for synchronization with scanner time

        /// <summary>
        //Scanner name (Real)
        /// </summary>
        public string ScannerTypeName
        {
            get { return scannerTypeName; }
            set { scannerTypeName = value; }
        }

        /// <summary>
        //Available port
        /// </summary>
        public string ScannerPort
        {
            get { return scannerPort; }
            set { scannerPort = value; }
        }
 
        /// <summary>
        //serial No
        /// </summary>
        public string SerialNo
        {
            get { return serialNo; }
            set { serialNo = value; }
        }

        /// <summary>
        //Interface 
        /// </summary>
        public string ConnectionInterface
        {
            get { return connectionInterface; }
            set { connectionInterface = value; }
        }


        /// <summary>
        //ReadyToScan etc:
        /// </summary>
        public AMScannerAction Status
        {
            // Holds whatever integer SetData cast to AMScannerAction; the cast does not check that
            // the number names a defined member.
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        //Total throughput:
        /// </summary>
        public int TotalThroughput
        {
            // A negative value left here keeps the total out of the serialized output.
            get { return totalThroughput; }
            set { totalThroughput = value; }
        }

        /// <summary>
        //FBtotal
        /// </summary>
        public int FbThroughput
        {
            get { return fbThroughput; }
            set { fbThroughput = value; }
        }

        /// <summary>
        //RTtotal
        /// </summary>
        public int RtThroughput
        {
            get { return rtThroughput; }
            set { rtThroughput = value; }
        }

        /// <summary>
        //UpdateModuleList
        /// </summary>
        public Hashtable UpdateModuleList
        {

            // Returns a shallow copy, so adding or removing entries on the result does not affect
            // this object, but the AMUpdateModuleInfo objects inside are the same instances. If
            // the field were null this would throw, which the constructor prevents by creating an
            // empty table.
            get { return (Hashtable)updateModuleList.Clone(); }
            // Stores a shallow copy of the caller's table, so the caller can keep changing its own
            // table afterwards; a null value throws here.
            set { updateModuleList = (Hashtable)value.Clone(); }
        }

        /// <summary>
        //Marking pen
        /// </summary>
        public DateTime DateOfRegistration
        {

            get { return dateOfRegitration; }
            set 
            { 
                // Setting the date, even to a default DateTime, also marks it as received, which
                // makes Clone and the writer include it.
                dateOfRegitration = value;
                // SetData reaches this setter only after a successful parse, so a failed date line
                // leaves both the date and this flag untouched.
                isSetDateOfRegistration = true;
            }
        }

        /// <summary>
        //isSetDateOfRegistration
        /// </summary>
        public bool IsSetDateOfRegistration
        {

            get { return isSetDateOfRegistration; }
            // Clearing this flag hides the stored date from Clone and from the writer without
            // changing the date value itself.
            set { isSetDateOfRegistration = value; }
        }

        /// <summary>
        //Power saving value (-1:Unknown  0:60 1:300)
        /// </summary>
        public int PowerSavingSetting
        {

            // The property passes any integer through; only the writer looks at the sign.
            get { return powerSavingSetting; }
            set { powerSavingSetting = value; }
        }


        /// <summary>
        //Real name of Scanner depending on Comp Area 
        /// </summary>
        public string ScannerRealName
        {
            get { return scannerRealName; }
            set { scannerRealName = value; }
        }

        /// <summary>
        //Inventory attachment and name (FD-1500, FI6130 etc)
        /// </summary>
        public string ErgModelName
        {
            get { return ergModelName; }
            set { ergModelName = value; }
        }

        /// <summary>
        //Consumable value of Scanner
        /// </summary>
        public InventoryConsumable InvConsumable
        {
            // Returns the live instance, so a caller that changes the result changes this object's
            // consumable data; Clone copies it member by member for the same reason.
            get { return invConsumable; }
            set { invConsumable = value; }
        }

        /// <summary>
        //Print cartridge "Post","Pre","Front","Back"
        /// </summary>
        public int[] PrintCartridge
        {
            // Returns the array itself rather than a copy, so writes through the result land in
            // this object. SetData and the writer index slots 0 to 3 directly, so an array
            // assigned here needs at least four elements.
            get { return printCartridge; }
            set { printCartridge = value; }
        }

        /// <summary>
        //Transmit date and time
        /// </summary>
        public DateTime SendInventoryDatetime
        {
            // Its starting value is the local time at construction, so a new object already has a
            // send time before any line sets one.
            get { return sendInventoryDatetime; }
            set { sendInventoryDatetime = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public AMExternalScannerInfo()
        {
            // Both objects must exist before SetData runs, because its consumable branches write
            // into invConsumable and the update module branch adds to the table without creating
            // one first when called from here.
            this.invConsumable = new InventoryConsumable();
            // Starts empty rather than null so the UpdateModuleList getter and Clone can call
            // Clone on it straight away.
            this.updateModuleList = new Hashtable();
        }

        /// <summary>
        //Set value
        /// </summary>
        /// <param name="value">Setting value</param>
        public void SetData(string value)
        {
            // A null or empty line is ignored with no exception; any other line whose start
            // matches none of the keys below is also ignored, because no branch matches and the
            // method simply ends.
            if(string.IsNullOrEmpty(value))
            {
                return;
            }

            //External common response

            //Scanner name (Real)
            if(value.IndexOf(KEY_EXTERNAL_SCANNER_TYPE_NAME) == 0)
            {
                // Everything after the key is taken as is, including spaces, so
                // "exscannertypename=" with nothing after it stores an empty string rather than
                // leaving the old name.
                this.ScannerTypeName = value.Substring(KEY_EXTERNAL_SCANNER_TYPE_NAME.Length);
            }
            //Available port
            else if (value.IndexOf(KEY_EXTERNAL_SCANNER_PORT) == 0)
            {
                // No check is made on the port text; it is kept as a plain string.
                this.ScannerPort = value.Substring(KEY_EXTERNAL_SCANNER_PORT.Length);
            }
            //serial No
            else if (value.IndexOf(KEY_EXTERNAL_SERIAL_NO) == 0)
            {
                this.SerialNo = value.Substring(KEY_EXTERNAL_SERIAL_NO.Length);
            }
            //Interface
            else if (value.IndexOf(KEY_EXTERNAL_CONNECTION_INTERFACE) == 0)
            {
                this.ConnectionInterface = value.Substring(KEY_EXTERNAL_CONNECTION_INTERFACE.Length);
            }
            //Status
            else if (value.IndexOf(KEY_EXTERNAL_STATUS) == 0)
            {
                // The branches are tried in order and the first key found at position 0 wins.
                // Because a key must start the string, any prefix the writer added has to be
                // removed by the caller before the line reaches this method.
                string strStatus = value.Substring(KEY_EXTERNAL_STATUS.Length);
                try
                {
                    // int.Parse rejects empty, non-numeric or out-of-range text; any such failure
                    // lands in the catch block below and becomes an AMException. A number that
                    // parses is cast straight to the enum, so "exstatus=999" is stored even if no
                    // member has that value.
                    this.Status = (AMScannerAction)int.Parse(strStatus);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid Status " + strStatus  + ".");
                }
            }
            //total number of units scanned per day
            else if (value.IndexOf(KEY_EXTERNAL_TOTAL_THROUGHPUT) == 0)
            {
                // Example: for "exthroughput=120", the key is 13 characters long, so Substring(13)
                // yields "120" and int.Parse stores 120.
                string strTotalThroughput = value.Substring(KEY_EXTERNAL_TOTAL_THROUGHPUT.Length);
                try
                {
                    // On failure the old total stays in place, because the assignment never
                    // happens, and the caller gets an AMException whose message ends with the
                    // rejected text, such as "External:Invalid TotalThroughput abc.".
                    this.TotalThroughput = int.Parse(strTotalThroughput);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid TotalThroughput " + strTotalThroughput + ".");
                }
            }
            //FBtotal
            else if (value.IndexOf(KEY_EXTERNAL_FB_TOTAL_THROUGHPUT) == 0)
            {
                string strFbThroughput = value.Substring(KEY_EXTERNAL_FB_TOTAL_THROUGHPUT.Length);
                try
                {
                    this.FbThroughput = int.Parse(strFbThroughput);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid FbThroughput " + strFbThroughput + ".");
                }
            }
            //RTtotal
            else if (value.IndexOf(KEY_EXTERNAL_RT_TOTAL_THROUGHPUT) == 0)
            {
                string strRtThroughput = value.Substring(KEY_EXTERNAL_RT_TOTAL_THROUGHPUT.Length);
                try
                {
                    this.RtThroughput = int.Parse(strRtThroughput);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid RtThroughput " + strRtThroughput + ".");
                }
            }
            //UpdateModuleList
            else if (value.IndexOf(KEY_EXTERNAL_UPDATE_MODULE_LIST) == 0)
            {
                // The rest of the line is handed whole to the AMUpdateModuleInfo constructor,
                // which reads it; any exception from that constructor is not wrapped here and
                // reaches the caller as thrown.
                AMUpdateModuleInfo moduleInfo = new AMUpdateModuleInfo(value.Substring(KEY_EXTERNAL_UPDATE_MODULE_LIST.Length));
                // SetUpdateModuleInfo replaces any entry with the same release type, so repeated
                // lines for one release type keep only the last one received.
                SetUpdateModuleInfo(moduleInfo);
            }
            //Enroll date
            else if (value.IndexOf(KEY_EXTERNAL_DATE_OF_REGISTRATION) == 0)
            {
                // This key is short and generic, so it must stay distinct from every other key at
                // position 0; "exdor=" cannot collide with the others because none of them start
                // with those characters.
                string strValue = value.Substring(KEY_EXTERNAL_DATE_OF_REGISTRATION.Length);
                try
                {
                    // DateTime.Parse reads the text with the current culture, which accepts the
                    // sortable form with a trailing "Z" that the writer produces.
                    DateTime tmpTime = DateTime.Parse(strValue);
                    // ToLocalTime turns the parsed value into local time: a value that came with
                    // "Z" or an offset is already local after parsing, and a value with no zone is
                    // treated as UTC and converted.
                    DateOfRegistration = tmpTime.ToLocalTime();
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid DateOfRegistration " + strValue + ".");
                }
            }
            //Power saving value setting
            else if (value.IndexOf(KEY_EXTERNAL_POWER_SAVING_SETTING) == 0)
            {
                // Parsed as a plain integer with no range check; only the writer's sign test later
                // decides whether it is sent on.
                string strValue = value.Substring(KEY_EXTERNAL_POWER_SAVING_SETTING.Length);
                try
                {
                    this.PowerSavingSetting = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid PowerSavingSetting " + strValue + ".");
                }
            }
            //Real name of the Scanner
            else if (value.IndexOf(KEY_EXTERNAL_SCANNER_REAL_NAME) == 0)
            {
                this.ScannerRealName = value.Substring(KEY_EXTERNAL_SCANNER_REAL_NAME.Length);
            }
            //Inventory attached ,display name
            else if (value.IndexOf(KEY_EXTERNAL_ERG_MODEL_NAME) == 0)
            {
                this.ErgModelName = value.Substring(KEY_EXTERNAL_ERG_MODEL_NAME.Length);
            }
            //Pad assembly
            else if (value.IndexOf("pad=") == 0)
            {
                // The consumable keys from here on are inline literals rather than constants, and
                // the writer repeats the same literals, so a change to one spelling must be made
                // in both places to keep round trips working.
                string strValue = value.Substring("pad=".Length);
                try
                {
                    // A successful parse overwrites the counter in the shared invConsumable
                    // instance; the writer later leaves it out only when it is exactly -1.
                    invConsumable.PadAssembly = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid PadAssembly " + strValue + ".");
                }
            }
            //Pick roller
            else if (value.IndexOf("pick=") == 0)
            {
                string strValue = value.Substring("pick=".Length);
                try
                {
                    invConsumable.PickRoller = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value,skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid PickRoller " + strValue + ".");
                }
            }
            //Retard roller
            else if (value.IndexOf("brakeroller=") == 0)
            {
                string strValue = value.Substring("brakeroller=".Length);
                try
                {
                    invConsumable.BrakeRoller = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid BrakeRoller " + strValue + ".");
                }
            }
            //Separator roll
            else if (value.IndexOf("separatorroller=") == 0)
            {
                string strValue = value.Substring("separatorroller=".Length);
                try
                {
                    invConsumable.SeparatorRoller = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid SeparatorRoller " + strValue + ".");
                }
            }
            //Feed roller
            else if (value.IndexOf("feedroller=") == 0)
            {
                string strValue = value.Substring("feedroller=".Length);
                try
                {
                    invConsumable.FeedRoller = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid FeedRoller " + strValue + ".");
                }
            }
            //Assist roller
            else if (value.IndexOf("assistroller=") == 0)
            {
                string strValue = value.Substring("assistroller=".Length);
                try
                {
                    invConsumable.AssistRoller = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid AssistRoller " + strValue + ".");
                }
            }
            //Print cartridge throughput
            else if (value.IndexOf("printcartridge=") == 0)
            {
                string strValue = value.Substring("printcartridge=".Length);
                try
                {
                    invConsumable.PrintCartridge = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid PrintCartridge " + strValue + ".");
                }
            }
            //padassemblystatus
            else if (value.IndexOf("padassemblystatus=") == 0)
            {
                // The start value -1 is only a placeholder; it is overwritten by the parse or
                // never used if the parse fails.
                int status = -1;
                try
                {
                    // "padassemblystatus=" is checked after "pad=" but cannot be caught by it,
                    // since the character after "pad" here is "a", not "=".
                    status = int.Parse((value.Substring("padassemblystatus=".Length)));
                    // Only the three listed status values are stored; any other number reaches the
                    // default branch.
                    switch ((AMConsumableStatus)status)
                    {
                        case AMConsumableStatus.Normal:
                            invConsumable.PadAssemblyStatus = AMConsumableStatus.Normal;
                            break;
                        case AMConsumableStatus.Warning:
                            invConsumable.PadAssemblyStatus = AMConsumableStatus.Warning;
                            break;
                        case AMConsumableStatus.Danger:
                            invConsumable.PadAssemblyStatus = AMConsumableStatus.Danger;
                            break;
                        default:
                            // This throw happens inside the try, so the catch below takes it and
                            // throws an AMException with the same type, cause and message; either
                            // way the caller sees InvalidData and the stored status is unchanged.
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                                "External:Invalid PadAssemblyStatus " + value.Substring("padassemblystatus=".Length) + ".");
                    }
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                        "External:Invalid PadAssemblyStatus " + value.Substring("padassemblystatus=".Length) + ".");
                }
            }
            //pickrollerstatus
            else if (value.IndexOf("pickrollerstatus=") == 0)
            {
                int status = -1;
                try
                {
                    status = int.Parse((value.Substring("pickrollerstatus=".Length)));
                    switch ((AMConsumableStatus)status)
                    {
                        case AMConsumableStatus.Normal:
                            invConsumable.PickRollerStatus = AMConsumableStatus.Normal;
                            break;
                        case AMConsumableStatus.Warning:
                            invConsumable.PickRollerStatus = AMConsumableStatus.Warning;
                            break;
                        case AMConsumableStatus.Danger:
                            invConsumable.PickRollerStatus = AMConsumableStatus.Danger;
                            break;
                        default:
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                                "External:Invalid PickRollerStatus " + value.Substring("pickrollerstatus=".Length) + ".");
                    }
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                        "External:Invalid PickRollerStatus " + value.Substring("pickrollerstatus=".Length) + ".");
                }
            }
            //brakerollerstatus
            else if (value.IndexOf("brakerollerstatus=") == 0)
            {
                int status = -1;
                try
                {
                    status = int.Parse((value.Substring("brakerollerstatus=".Length)));
                    switch ((AMConsumableStatus)status)
                    {
                        case AMConsumableStatus.Normal:
                            invConsumable.BrakeRollerStatus = AMConsumableStatus.Normal;
                            break;
                        case AMConsumableStatus.Warning:
                            invConsumable.BrakeRollerStatus = AMConsumableStatus.Warning;
                            break;
                        case AMConsumableStatus.Danger:
                            invConsumable.BrakeRollerStatus = AMConsumableStatus.Danger;
                            break;
                        default:
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                                "External:Invalid BrakeRollerStatus " + value.Substring("brakerollerstatus=".Length) + ".");
                    }
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                        "External:Invalid BrakeRollerStatus " + value.Substring("brakerollerstatus=".Length) + ".");
                }
            }
            //separatorrollerstatus
            else if (value.IndexOf("separatorrollerstatus=") == 0)
            {
                int status = -1;
                try
                {
                    status = int.Parse((value.Substring("separatorrollerstatus=".Length)));
                    switch ((AMConsumableStatus)status)
                    {
                        case AMConsumableStatus.Normal:
                            invConsumable.SeparatorRollerStatus = AMConsumableStatus.Normal;
                            break;
                        case AMConsumableStatus.Warning:
                            invConsumable.SeparatorRollerStatus = AMConsumableStatus.Warning;
                            break;
                        case AMConsumableStatus.Danger:
                            invConsumable.SeparatorRollerStatus = AMConsumableStatus.Danger;
                            break;
                        default:
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                                "External:Invalid SeparatorRollerStatus " + value.Substring("separatorrollerstatus=".Length) + ".");
                    }
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                        "External:Invalid SeparatorRollerStatus " + value.Substring("separatorrollerstatus=".Length) + ".");
                }
            }
            //feedrollerstatus
            else if (value.IndexOf("feedrollerstatus=") == 0)
            {
                int status = -1;
                try
                {
                    status = int.Parse((value.Substring("feedrollerstatus=".Length)));
                    switch ((AMConsumableStatus)status)
                    {
                        case AMConsumableStatus.Normal:
                            invConsumable.FeedRollerStatus = AMConsumableStatus.Normal;
                            break;
                        case AMConsumableStatus.Warning:
                            invConsumable.FeedRollerStatus = AMConsumableStatus.Warning;
                            break;
                        case AMConsumableStatus.Danger:
                            invConsumable.FeedRollerStatus = AMConsumableStatus.Danger;
                            break;
                        default:
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                                "External:Invalid FeedRollerStatus " + value.Substring("feedrollerstatus=".Length) + ".");
                    }
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                        "External:Invalid FeedRollerStatus " + value.Substring("feedrollerstatus=".Length) + ".");
                }
            }
            //assistrollerstatus
            else if (value.IndexOf("assistrollerstatus=") == 0)
            {
                int status = -1;
                try
                {
                    status = int.Parse((value.Substring("assistrollerstatus=".Length)));
                    switch ((AMConsumableStatus)status)
                    {
                        case AMConsumableStatus.Normal:
                            invConsumable.AssistRollerStatus = AMConsumableStatus.Normal;
                            break;
                        case AMConsumableStatus.Warning:
                            invConsumable.AssistRollerStatus = AMConsumableStatus.Warning;
                            break;
                        case AMConsumableStatus.Danger:
                            invConsumable.AssistRollerStatus = AMConsumableStatus.Danger;
                            break;
                        default:
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                                "External:Invalid AssistRollerStatus " + value.Substring("assistrollerstatus=".Length) + ".");
                    }
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                        "External:Invalid AssistRollerStatus " + value.Substring("assistrollerstatus=".Length) + ".");
                }
            }
            //printcartridgestatus
            else if (value.IndexOf("printcartridgestatus=") == 0)
            {
                int status = -1;
                try
                {
                    status = int.Parse((value.Substring("printcartridgestatus=".Length)));
                    switch ((AMConsumableStatus)status)
                    {
                        case AMConsumableStatus.Normal:
                            invConsumable.PrintCartridgeStatus = AMConsumableStatus.Normal;
                            break;
                        case AMConsumableStatus.Warning:
                            invConsumable.PrintCartridgeStatus = AMConsumableStatus.Warning;
                            break;
                        case AMConsumableStatus.Danger:
                            invConsumable.PrintCartridgeStatus = AMConsumableStatus.Danger;
                            break;
                        default:
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                                "External:Invalid PrintCartridgeStatus " + value.Substring("printcartridgestatus=".Length) + ".");
                    }
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                        "External:Invalid PrintCartridgeStatus " + value.Substring("printcartridgestatus=".Length) + ".");
                }
            }
            //glasscleaningstatus
            else if (value.IndexOf("glasscleaningstatus=") == 0)
            {
                // The cleaning statuses use a different set of values from the consumable
                // statuses: NotSupport, Normal and Warning are stored, and anything else ends in
                // the InvalidData exception.
                int status = -1;
                try
                {
                    status = int.Parse((value.Substring("glasscleaningstatus=".Length)));
                    switch ((AMCleaningStatus)status)
                    {
                        case AMCleaningStatus.NotSupport:
                            invConsumable.GlassCleaningStatus = AMCleaningStatus.NotSupport;
                            break;
                        case AMCleaningStatus.Normal:
                            invConsumable.GlassCleaningStatus = AMCleaningStatus.Normal;
                            break;
                        case AMCleaningStatus.Warning:
                            invConsumable.GlassCleaningStatus = AMCleaningStatus.Warning;
                            break;
                        default:
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                                "External:Invalid GlassCleaningStatus " + value.Substring("glasscleaningstatus=".Length) + ".");
                    }
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                        "External:Invalid GlassCleaningStatus " + value.Substring("glasscleaningstatus=".Length) + ".");
                }
            }
            //cleaningcyclestatus
            else if (value.IndexOf("cleaningcyclestatus=") == 0)
            {
                int status = -1;
                try
                {
                    status = int.Parse((value.Substring("cleaningcyclestatus=".Length)));
                    switch ((AMCleaningStatus)status)
                    {
                        case AMCleaningStatus.NotSupport:
                            invConsumable.CleaningCycleStatus = AMCleaningStatus.NotSupport;
                            break;
                        case AMCleaningStatus.Normal:
                            invConsumable.CleaningCycleStatus = AMCleaningStatus.Normal;
                            break;
                        case AMCleaningStatus.Warning:
                            invConsumable.CleaningCycleStatus = AMCleaningStatus.Warning;
                            break;
                        default:
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                                "External:Invalid CleaningCycleStatus " + value.Substring("cleaningcyclestatus=".Length) + ".");
                    }
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                        "External:Invalid CleaningCycleStatus " + value.Substring("cleaningcyclestatus=".Length) + ".");
                }
            }
            //aftercleanthroughput
            else if (value.IndexOf("aftercleanthroughput=") == 0)
            {
                // Like the other counters, this is stored without a range check, and -1 keeps it
                // out of the serialized output.
                string strValue = value.Substring("aftercleanthroughput=".Length);
                try
                {
                    invConsumable.AfterCleanThroughput = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid AfterCleanThroughput " + strValue + ".");
                }
            }
            //cleaningthreshold
            else if (value.IndexOf("cleaningthreshold=") == 0)
            {
                string strValue = value.Substring("cleaningthreshold=".Length);
                try
                {
                    invConsumable.CleaningCycleThreshold = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid CleaningCycleThreshold " + strValue + ".");
                }
            }
            //padthreshold
            else if (value.IndexOf("padthreshold=") == 0)
            {
                string strValue = value.Substring("padthreshold=".Length);
                try
                {
                    invConsumable.PadAssemblyThreshold = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid PadAssemblyThreshold " + strValue + ".");
                }
            }
            //pickthreshold
            else if (value.IndexOf("picthresholdk=") == 0)
            {
                // The key "picthresholdk=" is matched exactly as written, and the writer emits the
                // same literal, so both must stay identical for this threshold to survive a round
                // trip.
                string strValue = value.Substring("picthresholdk=".Length);
                try
                {
                    invConsumable.PickRollerThreshold = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid PickRollerThreshold " + strValue + ".");
                }
            }
            //brakerollerthreshold
            else if (value.IndexOf("brakerollerthreshold=") == 0)
            {
                string strValue = value.Substring("brakerollerthreshold=".Length);
                try
                {
                    invConsumable.BrakeRollerThreshold = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid BrakeRollerThreshold " + strValue + ".");
                }
            }
            //separatorrollerthreshold
            else if (value.IndexOf("separatorrollerthreshold=") == 0)
            {
                string strValue = value.Substring("separatorrollerthreshold=".Length);
                try
                {
                    invConsumable.SeparatorRollerThreshold = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid SeparatorRollerThreshold " + strValue + ".");
                }
            }
            //feedrollerthreshold
            else if (value.IndexOf("feedrollerthreshold=") == 0)
            {
                string strValue = value.Substring("feedrollerthreshold=".Length);
                try
                {
                    invConsumable.FeedRollerThreshold = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid FeedRollerThreshold " + strValue + ".");
                }
            }
            //assistrollerthreshold
            else if (value.IndexOf("assistrollerthreshold=") == 0)
            {
                string strValue = value.Substring("assistrollerthreshold=".Length);
                try
                {
                    invConsumable.AssistRollerThreshold = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid AssistRollerThreshold " + strValue + ".");
                }
            }
            //printcartridgetype
            else if (value.IndexOf("printcartridgetype=") == 0)
            {
                // Print cartridge type accepts five values, Nothing, Post, Pre, Front and Back; a
                // number outside them, or text that is not a number, ends in the InvalidData
                // exception.
                int type = -1;
                try
                {
                    type = int.Parse((value.Substring("printcartridgetype=".Length)));
                    switch ((AMPrintCartridgeType)type)
                    {
                        case AMPrintCartridgeType.Nothing:
                            invConsumable.PrintCartridgeType = AMPrintCartridgeType.Nothing;
                            break;
                        case AMPrintCartridgeType.Post:
                            invConsumable.PrintCartridgeType = AMPrintCartridgeType.Post;
                            break;
                        case AMPrintCartridgeType.Pre:
                            invConsumable.PrintCartridgeType = AMPrintCartridgeType.Pre;
                            break;
                        case AMPrintCartridgeType.Front:
                            invConsumable.PrintCartridgeType = AMPrintCartridgeType.Front;
                            break;
                        case AMPrintCartridgeType.Back:
                            invConsumable.PrintCartridgeType = AMPrintCartridgeType.Back;
                            break;
                        default:
                            throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                                "External:Invalid PrintCartridgeType " + value.Substring("printcartridgetype=".Length) + ".");
                    }
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                        "External:Invalid PrintCartridgeType " + value.Substring("printcartridgetype=".Length) + ".");
                }
            }
            //consumablecleardatetimelist
            else if (value.IndexOf("consumablecleardatetimelist=") == 0)
            {
                // Here the Substring call sits inside the try as well, so any failure from reading
                // the list entry, including one thrown by the consumable object, becomes the
                // InvalidData exception.
                try
                {
                    string strValue = value.Substring("consumablecleardatetimelist=".Length);
                    // The writer emits one line per stored entry, so this is called once per line
                    // and each call hands over the text of one entry.
                    this.invConsumable.SetStringToConsumableClearDatetime(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                        "External:Invalid ConsumableClearDatetimeList " + value.Substring("consumablecleardatetimelist=".Length) + ".");
                }
            }
            //Print Cartridge(Post) throughput
            else if (value.IndexOf(KEY_EXTERNAL_PRINT_CARTRIDGE_POST) == 0)
            {
                // These four branches write into the printCartridge array, not into invConsumable,
                // so they are separate from the "printcartridge=" counter handled earlier.
                string strValue = value.Substring(KEY_EXTERNAL_PRINT_CARTRIDGE_POST.Length);
                try
                {
                    // Slot 0 is Post; the array is indexed directly, so an array shorter than four
                    // elements set through the PrintCartridge property would make this throw, and
                    // that failure is also reported as an AMException.
                    this.PrintCartridge[0] = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid PrintCartridge(Post) " + strValue + ".");
                }
            }
            //Print  Cartridge(Pre) throughput
            else if (value.IndexOf(KEY_EXTERNAL_PRINT_CARTRIDGE_PRE) == 0)
            {
                string strValue = value.Substring(KEY_EXTERNAL_PRINT_CARTRIDGE_PRE.Length);
                try
                {
                    // Slot 1 holds the Pre value.
                    this.PrintCartridge[1] = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid PrintCartridge(Pre) " + strValue + ".");
                }
            }
            //Print Cartridge(Front) throughput
            else if (value.IndexOf(KEY_EXTERNAL_PRINT_CARTRIDGE_FRONT) == 0)
            {
                string strValue = value.Substring(KEY_EXTERNAL_PRINT_CARTRIDGE_FRONT.Length);
                try
                {
                    // Slot 2 holds the Front value.
                    this.PrintCartridge[2] = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid PrintCartridge(Front) " + strValue + ".");
                }
            }
            //Print  Cartridge(Back) throughput
            else if (value.IndexOf(KEY_EXTERNAL_PRINT_CARTRIDGE_BACK) == 0)
            {
                string strValue = value.Substring(KEY_EXTERNAL_PRINT_CARTRIDGE_BACK.Length);
                try
                {
                    // Slot 3 holds the Back value, the last slot the writer reads.
                    this.PrintCartridge[3] = int.Parse(strValue);
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid PrintCartridge(Back) " + strValue + ".");
                }
            }
            //SendInventoryDatetime
            else if (value.IndexOf(KEY_EXTERNAL_SEND_INVENTORY) == 0)
            {
                // The writer always produces this line in UTC with a trailing "Z", so a round trip
                // returns the same moment in local time.
                string strValue = value.Substring(KEY_EXTERNAL_SEND_INVENTORY.Length);
                try
                {
                    DateTime tmpTime = DateTime.Parse(strValue);
                    // On success the send time is replaced; on failure the time set at
                    // construction or by an earlier line stays in place.
                    this.SendInventoryDatetime = tmpTime.ToLocalTime();
                }
                catch
                {
                    //Warning:if illegal value, skip
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                        "External:Invalid SendInventoryDatetime " + strValue + ".");
                }
            }
        }

        /// <summary>
        /// Copy
        /// </summary>
        /// <returns>AMExternalScannerInfo instance</returns>
        public AMExternalScannerInfo Clone()
        {
            // The new object starts with its own empty table and its own InventoryConsumable from
            // the constructor, and each value below is copied into those rather than sharing this
            // object's instances.
            AMExternalScannerInfo cloneInfo = new AMExternalScannerInfo();
            // Strings are immutable, so copying the references is enough to keep the two objects
            // independent for these fields.
            cloneInfo.ScannerTypeName = this.ScannerTypeName;
            cloneInfo.ScannerPort = this.ScannerPort;
            cloneInfo.SerialNo = this.SerialNo;
            cloneInfo.ConnectionInterface = this.ConnectionInterface;
            cloneInfo.Status = this.Status;
            cloneInfo.TotalThroughput = this.TotalThroughput;
            cloneInfo.FbThroughput = this.FbThroughput;
            cloneInfo.RtThroughput = this.RtThroughput;
            cloneInfo.PowerSavingSetting = this.PowerSavingSetting;
            cloneInfo.ScannerRealName = this.ScannerRealName;
            cloneInfo.ErgModelName = this.ErgModelName;
            // The table is cloned three times on the way, by the getter, the explicit Clone and
            // the setter, and each step is shallow, so both objects end up with separate tables
            // that hold the same AMUpdateModuleInfo instances.
            cloneInfo.UpdateModuleList = (Hashtable)this.UpdateModuleList.Clone();
            // Every InventoryConsumable member is copied one by one through properties; a member
            // added to that class later would not be carried over unless a line is added here.
            cloneInfo.InvConsumable.AfterCleanThroughput = this.InvConsumable.AfterCleanThroughput;
            cloneInfo.InvConsumable.AssistRoller = this.InvConsumable.AssistRoller;
            cloneInfo.InvConsumable.AssistRollerStatus = this.InvConsumable.AssistRollerStatus;
            cloneInfo.InvConsumable.AssistRollerThreshold = this.InvConsumable.AssistRollerThreshold;
            cloneInfo.InvConsumable.BrakeRoller = this.InvConsumable.BrakeRoller;
            cloneInfo.InvConsumable.BrakeRollerStatus = this.InvConsumable.BrakeRollerStatus;
            cloneInfo.InvConsumable.BrakeRollerThreshold = this.InvConsumable.BrakeRollerThreshold;
            cloneInfo.InvConsumable.CleaningCycleStatus = this.InvConsumable.CleaningCycleStatus;
            cloneInfo.InvConsumable.CleaningCycleThreshold = this.InvConsumable.CleaningCycleThreshold;
            cloneInfo.InvConsumable.FeedRoller = this.InvConsumable.FeedRoller;
            cloneInfo.InvConsumable.FeedRollerStatus = this.InvConsumable.FeedRollerStatus;
            cloneInfo.InvConsumable.FeedRollerThreshold = this.InvConsumable.FeedRollerThreshold;
            cloneInfo.InvConsumable.GlassCleaningStatus = this.InvConsumable.GlassCleaningStatus;
            cloneInfo.InvConsumable.PadAssembly = this.InvConsumable.PadAssembly;
            cloneInfo.InvConsumable.PadAssemblyStatus = this.InvConsumable.PadAssemblyStatus;
            cloneInfo.InvConsumable.PadAssemblyThreshold = this.InvConsumable.PadAssemblyThreshold;
            cloneInfo.InvConsumable.PickRoller = this.InvConsumable.PickRoller;
            cloneInfo.InvConsumable.PickRollerStatus = this.InvConsumable.PickRollerStatus;
            cloneInfo.InvConsumable.PickRollerThreshold = this.InvConsumable.PickRollerThreshold;
            // This is the single print cartridge counter inside invConsumable, separate from the
            // four-slot array copied further down.
            cloneInfo.InvConsumable.PrintCartridge = this.InvConsumable.PrintCartridge;
            cloneInfo.InvConsumable.PrintCartridgeStatus = this.InvConsumable.PrintCartridgeStatus;
            cloneInfo.InvConsumable.PrintCartridgeType = this.InvConsumable.PrintCartridgeType;
            cloneInfo.InvConsumable.SeparatorRoller = this.InvConsumable.SeparatorRoller;
            cloneInfo.InvConsumable.SeparatorRollerStatus = this.InvConsumable.SeparatorRollerStatus;
            cloneInfo.InvConsumable.SeparatorRollerThreshold = this.InvConsumable.SeparatorRollerThreshold;
            // Clear times are copied entry by entry so the clone gets its own list, built through
            // SetConsumableClearDatetime rather than by sharing the table.
            if(this.InvConsumable.ConsumableClearDatetimeList != null)
            {
                // Each key is unboxed to int and then cast to AMConsumableType, and each value is
                // unboxed to DateTime, so the list must hold exactly those boxed types for the
                // copy to succeed.
                foreach (int key in this.InvConsumable.ConsumableClearDatetimeList.Keys)
                {
                    cloneInfo.InvConsumable.SetConsumableClearDatetime((AMConsumableType)key,
                                                (DateTime)this.InvConsumable.ConsumableClearDatetimeList[key]);
                }
            }

            // Cloning an int array copies every element, so later writes to either array do not
            // show in the other.
            cloneInfo.PrintCartridge = (int[])this.PrintCartridge.Clone();
            // Going through the DateOfRegistration setter also sets the clone's flag, so the clone
            // reports a date only when the source had one.
            if (this.IsSetDateOfRegistration)
            {
                cloneInfo.DateOfRegistration = this.DateOfRegistration;
            }
            // Copied unconditionally, since the send time always has a value.
            cloneInfo.SendInventoryDatetime = this.SendInventoryDatetime;

            // The clone's Status is copied from this object's property, so both report the same
            // scanner action.
            return cloneInfo;
        }

        /// <summary>
        /// Scanner information
        /// </summary>
        /// <param name="arr">String list to set data</param>
        /// <param name="header">Key header</param>
        public void AddExternalScannerInfoString(string header, ref ArrayList arr)
        {
            // Lines are written in a fixed order, each formed as header, then key, then value.
            // Fields at a sentinel are left out, while names, status and the consumable statuses
            // are always written. The list must not be null, since every step calls Add on it.
            string addValue = string.Empty;

            //Scanner name (Real)
            addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_SCANNER_TYPE_NAME, this.ScannerTypeName);
            // Example: with header "abc." and type name "X", the line added is
            // "abc.exscannertypename=X"; once the header is removed, SetData reads it back into
            // ScannerTypeName.
            arr.Add(addValue);

            //Available port
            addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_SCANNER_PORT, this.ScannerPort);
            arr.Add(addValue);

            //serial no
            addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_SERIAL_NO, this.SerialNo);
            arr.Add(addValue);

            //Interface
            addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_CONNECTION_INTERFACE, this.ConnectionInterface);
            arr.Add(addValue);

            //Status
            addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_STATUS, (int)this.status);
            // The status is written as its integer value, which SetData casts back to the same
            // enum value when it reads the line.
            arr.Add(addValue);

            //Total Throughput
            if (this.TotalThroughput >= 0)
            {
                // Written only when the total is zero or more, so an unset -1 produces no line at
                // all rather than "exthroughput=-1".
                addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_TOTAL_THROUGHPUT, this.TotalThroughput);
                arr.Add(addValue);
            }

            //FBtotal
            if (this.FbThroughput >= 0)
            {
                addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_FB_TOTAL_THROUGHPUT, this.FbThroughput);
                arr.Add(addValue);
            }

            //RTtotal
            if (this.RtThroughput >= 0)
            {
                addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_RT_TOTAL_THROUGHPUT, this.RtThroughput);
                arr.Add(addValue);
            }

            //Enroll date 
            if (this.isSetDateOfRegistration)
            {
                // The date is converted to UTC and written in a culture-independent sortable form;
                // "K" adds the "Z" marker for a UTC value, and "FFFFFFF" writes the fraction of a
                // second with trailing zeros dropped.
                addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_DATE_OF_REGISTRATION,
                            this.DateOfRegistration.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK",CultureInfo.InvariantCulture));
                arr.Add(addValue);
            }
            // Reads the field directly; the 0 setting is written because the test is zero or more,
            // not above zero.
            if (this.powerSavingSetting >= 0)
            {
                addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_POWER_SAVING_SETTING, this.PowerSavingSetting);
                arr.Add(addValue);
            }

            //Real name of the Scanner
            addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_SCANNER_REAL_NAME, this.ScannerRealName);
            // The real name and the model name are written even when empty, so the reader gets the
            // key with nothing after it and stores an empty string.
            arr.Add(addValue);

            //Inventory attachment , display name 
            addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_ERG_MODEL_NAME, this.ErgModelName);
            arr.Add(addValue);

            // Hashtable enumeration order is not defined, so the update module lines may come out
            // in any order; SetData keys each one by release type, so order does not matter when
            // reading back.
            if (this.updateModuleList != null && this.updateModuleList.Count > 0)
            {
                AMUpdateModuleInfo info;
                foreach (DictionaryEntry de in this.updateModuleList)
                {
                     // Each entry is looked up again through GetUpdateModuleInfo, which returns a
                     // clone, so ToString runs on a copy and the stored entry is not touched.
                     info = this.GetUpdateModuleInfo((int)de.Key);
                    if (info != null)
                    {
                        // The lookup can only miss if a key maps to a null value, and the null
                        // check keeps that case from adding a line.
                        this.AddUpdateModuleInfoString(info, ref arr, header);
                    }
                }
            }

            //Pad assembly throughput
            if (this.InvConsumable.PadAssembly != -1)
            {
                // Consumable counters are left out only when exactly -1, unlike the throughput
                // totals, which are left out for any negative value.
                arr.Add(string.Format("{0}{1}{2}", header, "pad=", this.InvConsumable.PadAssembly));
            }
            //Pick roller throughput
            if (this.InvConsumable.PickRoller != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, "pick=", this.InvConsumable.PickRoller));
            }
            //Retard  roller throughput
            if (this.InvConsumable.BrakeRoller != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, "brakeroller=", this.InvConsumable.BrakeRoller));
            }
            //Separator  roller throughput
            if (this.InvConsumable.SeparatorRoller != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, "separatorroller=", this.InvConsumable.SeparatorRoller));
            }
            //Feed roller throughput
            if (this.InvConsumable.FeedRoller != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, "feedroller=", this.InvConsumable.FeedRoller));
            }
            //Assist roller throughput
            if (this.InvConsumable.AssistRoller != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, "assistroller=", this.InvConsumable.AssistRoller));
            }
            //Print cartridge throughut
            if (this.InvConsumable.PrintCartridge != -1)
            {
                // The counter inside invConsumable is written under "printcartridge=", a key
                // separate from the four "exprintCartridge...=" keys used for the array slots.
                arr.Add(string.Format("{0}{1}{2}", header, "printcartridge=", this.InvConsumable.PrintCartridge));
            }
            //Pad assembly status
            arr.Add(string.Format("{0}{1}{2}", header, "padassemblystatus=", (int)this.InvConsumable.PadAssemblyStatus));
            //Pick roller status
            arr.Add(string.Format("{0}{1}{2}", header, "pickrollerstatus=", (int)this.InvConsumable.PickRollerStatus));
            //Retard roller status
            arr.Add(string.Format("{0}{1}{2}", header, "brakerollerstatus=", (int)this.InvConsumable.BrakeRollerStatus));
            //Separator roller status
            arr.Add(string.Format("{0}{1}{2}", header, "separatorrollerstatus=", (int)this.InvConsumable.SeparatorRollerStatus));
            //Feed roller status
            arr.Add(string.Format("{0}{1}{2}", header, "feedrollerstatus=", (int)this.InvConsumable.FeedRollerStatus));
            //Assist roller status
            arr.Add(string.Format("{0}{1}{2}", header, "assistrollerstatus=", (int)this.InvConsumable.AssistRollerStatus));
            //Print cartridge status
            arr.Add(string.Format("{0}{1}{2}", header, "printcartridgestatus=", (int)this.InvConsumable.PrintCartridgeStatus));
            //Glass cleaning status
            arr.Add(string.Format("{0}{1}{2}", header, "glasscleaningstatus=", (int)this.InvConsumable.GlassCleaningStatus));
            //Cleaning cycle status
            arr.Add(string.Format("{0}{1}{2}", header, "cleaningcyclestatus=", (int)this.InvConsumable.CleaningCycleStatus));
            //After cleaning throughput
            if (this.InvConsumable.AfterCleanThroughput != -1)
            {
                // The statuses just above go out without a condition, while this counter and the
                // thresholds below are skipped at -1.
                arr.Add(string.Format("{0}{1}{2}", header, "aftercleanthroughput=", this.InvConsumable.AfterCleanThroughput));
            }
            //Cleaning cycle threshold
            if (this.InvConsumable.CleaningCycleThreshold != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, "cleaningthreshold=", this.InvConsumable.CleaningCycleThreshold));
            }
            //Pad assembly threshold
            if (this.InvConsumable.PadAssemblyThreshold != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, "padthreshold=", this.InvConsumable.PadAssemblyThreshold));
            }
            //Pick roller threshold
            if (this.InvConsumable.PickRollerThreshold != -1)
            {
                // Uses the same "picthresholdk=" literal that SetData matches, which is what lets
                // this threshold be read back.
                arr.Add(string.Format("{0}{1}{2}", header, "picthresholdk=", this.InvConsumable.PickRollerThreshold));
            }
            //Retard roller threshold
            if (this.InvConsumable.BrakeRollerThreshold != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, "brakerollerthreshold=", this.InvConsumable.BrakeRollerThreshold));
            }
            //Separator roller threshold
            if (this.InvConsumable.SeparatorRollerThreshold != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, "separatorrollerthreshold=", this.InvConsumable.SeparatorRollerThreshold));
            }
            //Feed roller threshold
            if (this.InvConsumable.FeedRollerThreshold != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, "feedrollerthreshold=", this.InvConsumable.FeedRollerThreshold));
            }
            //Assist roll threshold
            if (this.InvConsumable.AssistRollerThreshold != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, "assistrollerthreshold=", this.InvConsumable.AssistRollerThreshold));
            }
            //Print catqrtridge type
            arr.Add(string.Format("{0}{1}{2}", header, "printcartridgetype=", (int)this.InvConsumable.PrintCartridgeType));
            //Print cartridge(Post) throughput
            if (this.printCartridge[0] != -1)
            {
                // Each array slot is written under its own key only when it is not -1, in slot
                // order Post, Pre, Front, Back.
                arr.Add(string.Format("{0}{1}{2}", header, KEY_EXTERNAL_PRINT_CARTRIDGE_POST, this.printCartridge[0]));
            }
            //Print cartridge(Pre) throughput
            if (this.printCartridge[1] != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, KEY_EXTERNAL_PRINT_CARTRIDGE_PRE, this.printCartridge[1]));
            }
            //Print cartridge(Front) throughput
            if (this.printCartridge[2] != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, KEY_EXTERNAL_PRINT_CARTRIDGE_FRONT, this.printCartridge[2]));
            }   //Print cartridge(Back) throughput
            // The slots are read by fixed index, so the array must still have at least four
            // elements here.
            if (this.printCartridge[3] != -1)
            {
                arr.Add(string.Format("{0}{1}{2}", header, KEY_EXTERNAL_PRINT_CARTRIDGE_BACK, this.printCartridge[3]));
            }

            // Clear-time lines are appended after the cartridge slots and before the send time;
            // their count matches the number of stored entries that yield non-empty text.
            this.ConsumableClearDatetimeToString(ref arr, header);

            // Always written, in the same UTC sortable form as the registration date, so it is the
            // last line the list receives from this method.
            addValue = string.Format("{0}{1}{2}", header, KEY_EXTERNAL_SEND_INVENTORY, 
                this.SendInventoryDatetime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK",
                                                                        CultureInfo.InvariantCulture));
            arr.Add(addValue);
        }

        /// <summary>
        /// Add external update module information
        /// </summary>
        /// <param name="value">External update information</param>
        public void SetUpdateModuleInfo(AMUpdateModuleInfo value)
        {
            // A null table is replaced by a new one, which covers the case where UpdateModuleList
            // was never read and the field was set to null by other means.
            if (this.updateModuleList == null)
            {
                this.updateModuleList = new Hashtable();
            }

            //If exist already, update with new data.
            if (this.updateModuleList.ContainsKey(value.ReleaseType))
            {
                // Removing first lets Add below succeed, since Hashtable.Add throws when the key
                // is already present.
                this.updateModuleList.Remove(value.ReleaseType);
            }
            
            // The table keeps its own clone, so later changes to the caller's object do not reach
            // the stored entry; a null argument makes the ReleaseType access above throw.
            AMUpdateModuleInfo moduleInfo = value.Clone();
            // The clone's ReleaseType is used as the key, so the entry is found again by the
            // release type it reports.
            this.updateModuleList.Add(moduleInfo.ReleaseType, moduleInfo);
        }

        /// <summary>
        /// Acquire external update module information
        /// </summary>
        /// <param name="key">Acquire key</param>
        /// <returns>External update module information</returns>
        public AMUpdateModuleInfo GetUpdateModuleInfo(int key)
        {
            // Returns null both when there is no table and when the key is absent, so callers must
            // check for null either way.
            if (this.updateModuleList == null)
            {
                return null;
            }

            // The Hashtable indexer returns null for a missing key instead of throwing, which is
            // what the check below relies on.
            AMUpdateModuleInfo moduleInfo = (AMUpdateModuleInfo)this.updateModuleList[key];
            if (moduleInfo != null)
            {
                // A clone is handed out so the caller cannot change the stored entry through the
                // returned object.
                return moduleInfo.Clone();
            }

            return null;

        }

        /// <summary>
        /// Set list of update module
        /// </summary>
        /// <param name="moduleInfo">External update module</param>
        /// <param name="arr">String list</param>
        /// <param name="header">Header</param>
        private void AddUpdateModuleInfoString(AMUpdateModuleInfo moduleInfo, ref ArrayList arr, string header)
        {
            // A null entry adds nothing, so the list only receives lines for modules that exist.
            if (moduleInfo != null)
            {
                // The module's own ToString produces the text after the key, and SetData passes
                // that same text to the AMUpdateModuleInfo constructor when it reads the line
                // back.
                arr.Add(string.Format("{0}{1}{2}", header, KEY_EXTERNAL_UPDATE_MODULE_LIST,
                    moduleInfo.ToString()));
            }
        }
        /// <summary>
        /// Set list of consumeable parts exchange log
        /// </summary>
        /// <param name="arr">String list</param>
        /// <param name="header">Header</param>
        private void ConsumableClearDatetimeToString(ref ArrayList arr, string header)
        {
            // The list belongs to the shared invConsumable instance; a null or empty list adds no
            // lines.
            Hashtable log = this.invConsumable.ConsumableClearDatetimeList;
            if (log == null || log.Count == 0)
            {
                return;
            }

            string logStr;
            // Enumeration order of a Hashtable is not defined, so the clear-time lines may come
            // out in any order.
            foreach (DictionaryEntry de in log)
            {
                // The key is unboxed to int, so the list must hold boxed int keys; the consumable
                // object formats each entry itself.
                logStr = this.invConsumable.GetConsumableClearDatetimeToString((int)de.Key);
                // Entries whose text comes back null or empty are skipped, so such an entry
                // disappears from the serialized form.
                if (!string.IsNullOrEmpty(logStr))
                {
                    arr.Add(string.Format("{0}{1}{2}", header, "consumablecleardatetimelist=", logStr));
                }
            }
        }
    }
}
