/*
 * Reports a scanner event as an SNMP trap by running an external snmptrap executable and passing
 * it a command line. Callers fill the payload properties, set the destination, the community and
 * NotifyControl, and then call SendTrap. SendTrap checks that a network is available and hands off
 * to SendTrapex. SendTrapex finds the executable under the agent install location, builds a quoted
 * argument string from the stored values, waits for the process to end and turns its exit code
 * into success or an FMAException. The payload setters store "-" for null or empty input, so each
 * of the eight trap values is non-empty.
 */
using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.IO;

namespace jp.co.teldanex.fiscannerManager.Agent {
    
    /// <summary>
    /// Sends SNMP traps
    /// </summary>
    public class FMATrap {

        #region Data

        /// <summary>snmptrap executable</summary>
        const String Snmptrap_exe = @"snmptrap\snmptrap.exe";

        /// <summary>Enterprise OID</summary>
        const String Enterprise = @"1.3.6.1.4.1.18886.1.2";

        /// <summary>SNMP trap destination address</summary>
        String snmp_address = string.Empty;

        /// <summary>SNMP community</summary>
        String snmp_community = string.Empty;

        /// <summary>Whether traps are sent</summary>
        bool notifyControl;

        /// <summary>Event date and time</summary>
        String eventdateTime = "-";

        /// <summary>Computer name</summary>
        String computerName = "-";

        /// <summary>Computer IP address</summary>
        String computerIPAddress = "-";

        /// <summary>Scanner type (ScanSnap/RicohScanner/BizCapture)</summary>
        String scannerType = "-";

        /// <summary>Scanner product name</summary>
        String scannerProductName = "-";

        /// <summary>Scanner serial number</summary>
        String scannerSerialNumber = "-";

        /// <summary>Error message level</summary>
        String errorMessageLevel = "-";

        /// <summary>Error message code</summary>
        String errorMessageCode = "-";

        /// <summary>Error message body</summary>
        String errorMessageBody = "-";

        #endregion

        #region Public functions

        /// <summary>
        /// Constructor
        /// </summary>
        public FMATrap() {
            // The constructor sets no state, so every field keeps its initializer until a property
            // is assigned. A trap sent without setting the payload carries "-" in all eight values
            // and an empty address and community.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
        }

        /// <summary>
        /// Sends the trap if notification is enabled
        /// </summary>
        public void SendTrap() {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            // When NotifyControl is false the method returns at once. It does not check the
            // network, starts no process and raises no exception.
            if (this.NotifyControl == true) {

                try {
                    // A missing network raises an FMAException with the NIC-setting cause before
                    // any process is started. Callers can tell this apart from an snmptrap
                    // failure, which carries the Internal cause.
                    if (!NetworkInterface.GetIsNetworkAvailable()) {
                        throw new FMAException(FMAExceptionType.Error,
                                               FMAExceptionCause.ErrorNICSetting,
                                               "NotConnectedNetwork");
                    }
                    SendTrapex();
                } catch (Exception e) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, e.ToString());
                    // Every failure, including the FMAException from SendTrapex, is logged and
                    // rethrown unchanged, so the caller sees the original type and cause.
                    throw;
                } finally {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
                }
            }

        }
        #endregion

        #region Private functions

        /// <summary>
        /// Runs snmptrap
        /// </summary>
        private void SendTrapex() {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            try {
                String Command = Getpath_snmptrap();

                String Argument = GetArguments_snmptrap();

                Process p = new Process();
                p.StartInfo.FileName = Command;
                p.StartInfo.Arguments = Argument;
                // The process runs with a hidden window, and its file name is the full path
                // returned by Getpath_snmptrap.
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();

                // WaitForExit with no argument blocks the calling thread until snmptrap ends, with
                // no time limit, so SendTrap returns only after the trap attempt has finished.
                p.WaitForExit();

                // Only exit code 0 counts as success. Code 6 raises an FMAException of type
                // Critical. Every other code, listed or not, falls to default and raises type
                // Error. In both cases the code goes into the message, for example "ExitCode= 4".
                switch (p.ExitCode) {
                    case 6:
                        throw new FMAException(FMAExceptionType.Critical,
                                               FMAExceptionCause.Internal,
                                               "ExitCode= " + p.ExitCode);
                    case 1:
                    case 3:
                    case 4:
                    case 5:
                    case 7:
                    case 9:
                    default:
                        throw new FMAException(FMAExceptionType.Error,
                                               FMAExceptionCause.Internal,
                                               "ExitCode= " + p.ExitCode);
                    case 0:
                        break;
                }
            } catch (FMAException e) {
                // An FMAException from the path lookup or the exit-code switch is logged and
                // passed on unchanged.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, e.ToString());
                throw;
            } catch (Exception e) {
                // Any other exception is logged and replaced by a generic Internal FMAException.
                // This covers a failure to start the process and a null community during argument
                // building. Callers therefore only receive FMAException from this method.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, e.ToString());
                throw new FMAException(FMAExceptionType.Error,
                                       FMAExceptionCause.Internal);
            } finally {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
            }
        }

        /// <summary>
        /// Gets the path of snmptrap
        /// </summary>
        private String Getpath_snmptrap() {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            try {
                // The relative path is joined by plain concatenation, so the result is a valid
                // path only when the install location ends in a directory separator. The location
                // is fetched once for the check and again for the return value.
                if (File.Exists(FMACommonLib.GetAgentInstallLocation() + Snmptrap_exe)) {
                    return FMACommonLib.GetAgentInstallLocation() + Snmptrap_exe;
                } else {
                    // The logged message names only the relative path, not the full location that
                    // was searched.
                    String message = "Not found exe." + "'" + Snmptrap_exe + "'";
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, message);
                    throw new FMAException(FMAExceptionType.Error,
                                           FMAExceptionCause.Internal);
                }

            } catch {
                throw;
            } finally {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");
            }
        }

        /// <summary>
        /// Builds the arguments of snmptrap
        /// </summary>
        private String GetArguments_snmptrap() {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Start");

            String sScannerType;
            // The product name is added only when it differs from the type and is set. With type
            // "TypeA" and product "ModelB" the field becomes "TypeA(ModelB)". With product "TypeA"
            // or the placeholder "-", the field is just "TypeA".
            if (this.ScannerType == this.ScannerProductName || this.ScannerProductName == "-") {
                sScannerType = this.ScannerType;
            } else {
                sScannerType = this.ScannerType + "(" + this.ScannerProductName + ")";
            }

            string Arguments;

            // -a: destination address
            Arguments = "-a \"" + EscapeQuote(this.SNMPAddress) + "\"";
            // -g: generic trap type
            Arguments += " -g 6";
            // -A: agent address
            Arguments += " -A \"" + EscapeQuote(this.ComputerIPAddress) + "\"";

            // -c: community, double quotes are escaped
            String buf = this.SNMPCommunity.Replace("\"", "\"\"");
            // The community is escaped inline by the same quote doubling that EscapeQuote uses,
            // but without its null check. A null SNMPCommunity therefore throws here, and
            // SendTrapex turns that into an Internal FMAException.
            Arguments += " -c \"" + buf + "\"";

            // -E: enterprise
            Arguments += " -E " + Enterprise;
            // -s: specific trap type
            Arguments += " -s 0";

            // -m: OID, -o: comma separated values
            Arguments += " -m " + Enterprise + ".1" + " -o \"," + EscapeQuote(this.eventdateTime) +
                                                      "," + EscapeQuote(this.computerName) +
                                                      "," + EscapeQuote(this.computerIPAddress) +
                                                      "," + EscapeQuote(sScannerType) +
                                                      "," + EscapeQuote(this.ScannerSerialNumber) +
                                                      "," + EscapeQuote(this.ErrorMessageLevel) +
                                                      "," + EscapeQuote(this.ErrorMessageCode) +
                                                      "," + EscapeQuote(this.ErrorMessageBody) + "\"";

            // The -o value starts with a comma and then holds eight comma-separated values in a
            // fixed order: event time, computer name, IP address, combined scanner type, serial
            // number, error level, error code and error body. Only double quotes are escaped;
            // commas inside a value are passed through as they are.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "End");

            return Arguments;
        }

        /// <summary>
        /// Escapes double quotes in a quoted argument value
        /// </summary>
        private static String EscapeQuote(String value) {
            // Null is returned as null, and string concatenation in the caller renders it as
            // nothing. A null SNMPAddress therefore yields the argument -a "".
            if (value == null) {
                return value;
            }
            // Each double quote is doubled so the value stays inside its surrounding quotes: the
            // value say "hi" becomes say ""hi"".
            return value.Replace("\"", "\"\"");
        }
        #endregion

        #region properties

        /// <summary>
        /// SNMP-TRAP destination address
        /// </summary>
        public String SNMPAddress {
            get {
                return this.snmp_address;
            }
            // The destination and community setters store the value as given, null included,
            // unlike the payload setters, which substitute "-".
            set {
                this.snmp_address = value;
            }
        }

        /// <summary>
        /// SNMP-TRAP community
        /// </summary>
        public String SNMPCommunity {
            get {
                return this.snmp_community;
            }
            set {
                this.snmp_community = value;
            }
        }

        /// <summary>
        /// Whether SNMP traps are sent
        /// </summary>
        public bool NotifyControl {
            get {
                return this.notifyControl;
            }
            // NotifyControl starts as false, so traps stay off until it is set to true.
            set {
                this.notifyControl = value;
            }
        }

        /// <summary>
        /// Event date and time of the trap
        /// </summary>
        public String EventDateTime {
            get {
                return this.eventdateTime;
            }
            // Null or empty input is stored as "-", so the trap never carries an empty value.
            // Every payload setter below applies the same substitution.
            set {
                if (String.IsNullOrEmpty(value)) {
                    this.eventdateTime = "-";
                } else {
                    this.eventdateTime = value;
                }
            }
        }

        /// <summary>
        /// Computer name of the trap
        /// </summary>
        public String ComputerName {
            get {
                return this.computerName;
            }
            set {
                if (String.IsNullOrEmpty(value)) {
                    this.computerName = "-";
                } else {
                    this.computerName = value;
                }
            }
        }

        /// <summary>
        /// Computer IP address of the trap
        /// </summary>
        public String ComputerIPAddress {
            get {
                return this.computerIPAddress;
            }
            set {
                if (String.IsNullOrEmpty(value)) {
                    this.computerIPAddress = "-";
                } else {
                    this.computerIPAddress = value;
                }
            }
        }

        /// <summary>
        /// Scanner type of the trap
        /// </summary>
        public String ScannerType {
            get {
                return this.scannerType;
            }
            set {
                if (String.IsNullOrEmpty(value)) {
                    this.scannerType = "-";
                } else {
                    this.scannerType = value;
                }
            }
        }

        /// <summary>
        /// Scanner product name of the trap
        /// </summary>
        public String ScannerProductName {
            get {
                return this.scannerProductName;
            }
            set {
                // For the product name, "-" also marks the value as absent. GetArguments_snmptrap
                // then leaves it out of the combined scanner type.
                if (String.IsNullOrEmpty(value)) {
                    this.scannerProductName = "-";
                } else {
                    this.scannerProductName = value;
                }
            }
        }

        /// <summary>
        /// Scanner serial number of the trap
        /// </summary>
        public String ScannerSerialNumber {
            get {
                return this.scannerSerialNumber;
            }
            set {
                if (String.IsNullOrEmpty(value)) {
                    this.scannerSerialNumber = "-";
                } else {
                    this.scannerSerialNumber = value;
                }
            }
        }

        /// <summary>
        /// Error message level of the trap
        /// </summary>
        public String ErrorMessageLevel {
            get {
                return this.errorMessageLevel;
            }
            set {
                if (String.IsNullOrEmpty(value)) {
                    this.errorMessageLevel = "-";
                } else {
                    this.errorMessageLevel = value;
                }
            }
        }

        /// <summary>
        /// Error message code of the trap
        /// </summary>
        public String ErrorMessageCode {
            get {
                return this.errorMessageCode;
            }
            set {
                if (String.IsNullOrEmpty(value)) {
                    this.errorMessageCode = "-";
                } else {
                    this.errorMessageCode = value;
                }
            }
        }

        /// <summary>
        /// Error message body of the trap
        /// </summary>
        public String ErrorMessageBody {
            get {
                return this.errorMessageBody;
            }
            set {
                if (String.IsNullOrEmpty(value)) {
                    this.errorMessageBody = "-";
                } else {
                    this.errorMessageBody = value;
                }
            }
        }
        #endregion
    }
}
