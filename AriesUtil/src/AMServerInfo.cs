using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// Class for treating version information of server.
    /// </summary>
    /// <example>
    /// This example shows how to use AMServerInfo class. 
    /// <code> 
    /// string[] serverInfo;
    /// using (jp.co.teldanex.AriesManager.AriesServer.RemoteServer rs =
    ///    new jp.co.teldanex.AriesManager.AriesServer.RemoteServer()) {
    ///     serverInfo = rs.GetServerInfo();
    /// }               
    /// AMServerInfo info = new AMServerInfo(serverInfo);
    /// trace.Info("RemoteServerTest.GetServerInfo", 
    ///    "MajorVersion:" + info.MajorVersion + 
    ///    " MinorVersion:" + info.MinorVersion);
    /// </code>
    /// </example>
    public class AMServerInfo
    {
        /// <summary>
        /// Constant that indicates the prefix of an key of MajorVersion
        /// to determine MajorVersion.
        /// </summary>
        private const string KEY_MAJORVERSION = "MajorVersion=";
        /// <summary>
        /// Constant that indicates the prefix of an key of MinorVersion
        /// to determine MinorVersion.
        /// </summary>
        private const string KEY_MINORVERSION = "MinorVersion=";
        /// <summary>
        /// Constant that indicates the prefix of an key of AuditLogUse
        /// to determine whether OPLogService is enable or not.
        /// </summary>
        private const string KEY_AUDITLOGUSE = "AuditLogUse=";
        /// <summary>
        /// Constant that indicates the prefix of an key of StatusMonitorUse
        /// to determine whether StatusMonitorService is enable or not.
        /// </summary>
        private const string KEY_STATUSMONITORUSE = "StatusMonitorUse=";
        /// <summary>
        /// Constant that indicates the prefix of an key of SendErrorStatusUse
        /// to determine whether SendErrorStatus is enable or not.
        /// </summary>
        private const string KEY_SENDERRORSTATUSUSE = "SendErrorStatusUse=";
        /// <summary>
        /// Constant that indicates the prefix of an key of OSLanguage
        /// to determine OS language(Japanese, English and so on.)
        /// </summary>
        private const string KEY_OSLANGUAGE = "OSLanguage=";
        /// <summary>
        /// Constant that indicates the prefix of an key of MultiAddinSupported
        /// to determine Addin function which is trace and update.
        /// If the value is true, mutiple Addin function is enabled.
        /// Setting value by server.
        /// If the server does not support this value, this value is false.
        /// </summary>
        private const string KEY_MULTIADDINSUPPORTED = "MultiAddinSupported=";
        /// <summary>
        /// Constant that indicates the prefix of an key of IsErrorClearSupported
        /// to determine whether the error is cleared or not by UpdateModulesError and UpdateError.
        /// </summary>
        private const string KEY_ISERRORCLEARSUPPORTED = "IsErrorClearSupported=";
        /// <summary>
        /// Constant that indicates the prefix of an key of IsEventOccurredSupported
        /// to determine whether the function of sending an event or not.
        /// </summary>
        private const string KEY_ISEVENTOCCURREDSUPPORTED = "IsEventOccurredSupported=";

        /// <summary>
        /// Service version x
        /// </summary>
        private int majorVersion = -1;
        /// <summary>
        /// Service version y
        /// </summary>
        private int minorVersion = -1;
        /// <summary>
        /// Flag that indicates Audit Log.
        /// </summary>
        private Boolean auditLogUse = false;
        /// <summary>
        /// Flag that indicates Status Monitor.
        /// </summary>
        private Boolean statusMonitorUse = false;
        /// <summary>
        /// Flag that indicates SendErrorStatus.
        /// </summary>
        private Boolean sendErrorStatusUse = false;
        /// <summary>
        /// OS Language.
        /// </summary>
        private string osLanguage = null;
        /// <summary>
        /// Whether Multi Addin is enabled or not.
        /// </summary>
        private Boolean multiAddinSupported = false;
        /// <summary>
        /// Whether the error is cleared or not by UpdateModulesError and UpdateError.
        /// </summary>
        private bool isErrorClearSupported = false;
        /// <summary>
        /// Whether the function of sending an event is enabled or not.
        /// </summary>
        private bool isEventOccurredSupported = false;


        /// <summary>
        /// Constructor.
        /// </summary>
        public AMServerInfo()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// If failing to create, it throws AMException.
        /// Warning is specified on its type
        /// </remarks>
        /// <param name="serverInfo">Server information.</param>
        /// <exception cref="AMException">The acquired Server information is validated.</exception>
        public AMServerInfo(string[] serverInfo)
        {
            if (serverInfo == null)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                   "serverInfo is null.");
            }
            // Each entry is matched on a "Key=" prefix at position 0; unknown entries are ignored,
            // and a later duplicate key overwrites an earlier one.
            for (int i = 0; i < serverInfo.Length; i++)
            {
                // A null element in the array throws NullReferenceException, not AMException.
                string svinfo = serverInfo[i];
                if (svinfo.IndexOf(KEY_MAJORVERSION) == 0)
                {
                    string major = svinfo.Substring(KEY_MAJORVERSION.Length);
                    try
                    {
                        // int.Parse follows the current culture and throws on an empty,
                        // non-numeric or out-of-range value; this is turned into an AMException of
                        // type Warning.
                        majorVersion = int.Parse(major);
                    }
                    catch
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                           "Invalid MajorVersion " + major + ".");
                    }
                }
                else if (svinfo.IndexOf(KEY_MINORVERSION) == 0)
                {
                    string minor = svinfo.Substring(KEY_MINORVERSION.Length);
                    try
                    {
                        minorVersion = int.Parse(minor);
                    }
                    catch
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                           "Invalid MinorVersion " + minor + ".");
                    }
                }
                else if (svinfo.IndexOf(KEY_AUDITLOGUSE) == 0)
                {
                    string auditLogUse = svinfo.Substring(KEY_AUDITLOGUSE.Length);
                    // Only the exact lower-case strings "true" and "false" are accepted; "True" or
                    // an empty value throws.
                    if (auditLogUse.Equals("true"))
                    {
                        this.auditLogUse = true;
                    }
                    else if (auditLogUse.Equals("false"))
                    {
                        this.auditLogUse = false;
                    }
                    else
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                           "Invalid AuditLogUse " + auditLogUse + ".");
                    }
                }
                else if (svinfo.IndexOf(KEY_STATUSMONITORUSE) == 0)
                {
                    string statsuMonitorUse = svinfo.Substring(KEY_STATUSMONITORUSE.Length);
                    if (statsuMonitorUse.Equals("true"))
                    {
                        this.statusMonitorUse = true;
                    }
                    else if (statsuMonitorUse.Equals("false"))
                    {
                        this.statusMonitorUse = false;
                    }
                    else
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                           "Invalid StatusMonitorUse " + statsuMonitorUse + ".");
                    }
                }
                else if (svinfo.IndexOf(KEY_SENDERRORSTATUSUSE) == 0)
                {
                    string sendErrorStatusUse = svinfo.Substring(KEY_SENDERRORSTATUSUSE.Length);
                    if (sendErrorStatusUse.Equals("true"))
                    {
                        this.sendErrorStatusUse = true;
                    }
                    else if (sendErrorStatusUse.Equals("false"))
                    {
                        this.sendErrorStatusUse = false;
                    }
                    else
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                           "Invalid SendErrorStatusUse " + sendErrorStatusUse + ".");
                    }
                }
                else if (svinfo.IndexOf(KEY_OSLANGUAGE) == 0)
                {
                    // OSLanguage is taken as given, with no check, and may be empty.
                    string OSLanguage = svinfo.Substring(KEY_OSLANGUAGE.Length);
                    this.OSLanguage = OSLanguage;
                }
                else if (svinfo.IndexOf(KEY_MULTIADDINSUPPORTED) == 0)
                {
                    string multiaddinsupp = svinfo.Substring(KEY_MULTIADDINSUPPORTED.Length);
                    if (multiaddinsupp.Equals("true"))
                    {
                        this.multiAddinSupported = true;
                    }
                    else if (multiaddinsupp.Equals("false"))
                    {
                        this.multiAddinSupported = false;
                    }
                    else
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                           "Invalid MultiAddinSupported " + multiaddinsupp + ".");
                    }
                }
                else if (svinfo.IndexOf(KEY_ISERRORCLEARSUPPORTED) == 0)
                {
                    string isErrorClearSupported = svinfo.Substring(KEY_ISERRORCLEARSUPPORTED.Length);
                    if (isErrorClearSupported.Equals("true"))
                    {
                        this.isErrorClearSupported = true;
                    }
                    else if (isErrorClearSupported.Equals("false"))
                    {
                        this.isErrorClearSupported = false;
                    }
                    else
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                           "Invalid IsErrorClearSupported " + isErrorClearSupported + ".");
                    }
                }
                else if (svinfo.IndexOf(KEY_ISEVENTOCCURREDSUPPORTED) == 0)
                {
                    string isEventOccurredSupported = svinfo.Substring(KEY_ISEVENTOCCURREDSUPPORTED.Length);
                    if (isEventOccurredSupported.Equals("true"))
                    {
                        this.isEventOccurredSupported = true;
                    }
                    else if (isEventOccurredSupported.Equals("false"))
                    {
                        this.isEventOccurredSupported = false;
                    }
                    else
                    {
                        throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                           "Invalid IsEventOccurredSupported " + isEventOccurredSupported + ".");
                    }
                }
            }
            // The flags are optional and default to false, but both version numbers must be
            // present, or Validate throws.
            Validate();
        }

        /// <summary>
        /// Validate server information.
        /// If failing to validate, it throws AMException.
        /// Warning is specified on its type
        /// </summary>
        /// <exception cref="AMException">The acquired Server information is validated.</exception>
        public void Validate()
        {
            // The value -1 marks a version that was not set, so a version of -1 given explicitly
            // is also reported as omitted.
            if (this.majorVersion == -1)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                   "MajorVersion is omitted.");
            }
            else if (this.minorVersion == -1)
            {
                throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidData,
                   "MinorVersion is omitted.");
            }
        }

        /// <summary>
        /// Gets or sets a majorVersion that is major version.
        /// </summary>
        public int MajorVersion
        {
            get { return this.majorVersion; }
            set { this.majorVersion = value; }
        }

        /// <summary>
        /// Gets or sets a minorVersion that is minor version.
        /// </summary>
        public int MinorVersion
        {
            get { return this.minorVersion; }
            set { this.minorVersion = value; }
        }

        /// <summary>
        /// Gets or sets auditLogUse
        /// </summary>
        public Boolean AuditLogUse
        {
            get { return this.auditLogUse; }
            set { this.auditLogUse = value; }
        }

        /// <summary>
        /// Gets or sets statusMonitorUse
        /// </summary>
        public Boolean StatusMonitorUse
        {
            get { return this.statusMonitorUse; }
            set { this.statusMonitorUse = value; }
        }

        /// <summary>
        /// Gets or sets sendErrorStatus
        /// </summary>
        public Boolean SendErrorStatusUse
        {
            get { return this.sendErrorStatusUse; }
            set { this.sendErrorStatusUse = value; }
        }


        /// <summary>
        /// Gets or sets osLanguage
        /// </summary>
        public string OSLanguage
        {
            get { return this.osLanguage; }
            set { this.osLanguage = value; }
        }

        /// <summary>
        /// Gets or sets multiAddinSupported
        /// </summary>
        public Boolean MultiAddinSupported
        {
            get { return this.multiAddinSupported; }
            set { this.multiAddinSupported = value; }
        }

        /// <summary>
        /// Gets or sets the value whether the error is cleared or not by UpdateModulesError and UpdateError.
        /// </summary>
        public bool IsErrorClearSupported
        {
            get { return this.isErrorClearSupported; }
            set { this.isErrorClearSupported = value; }
        }

        /// <summary>
        /// Gets or sets the value whether the function of sending the event is enabled or not.
        /// </summary>
        public bool IsEventOccurredSupported
        {
            get { return this.isEventOccurredSupported; }
            set { this.isEventOccurredSupported = value; }
        }

        /// <summary>
        /// Exports Server informaiton.
        /// </summary>
        /// <exception cref="AMException">Invalid parameter is specified.</exception>
        /// <returns>Returns converting the information into string array.</returns>
        public string[] Export()
        {
            // Export validates first, so an instance built with the empty constructor cannot be
            // exported until both versions are set.
            Validate();
            return ToStringArray();
        }

        /// <summary>
        /// Converts the class into string array. 
        /// </summary>
        /// <returns>Converted string.</returns>
        private String[] ToStringArray()
        {
            ArrayList buf = new System.Collections.ArrayList();

            // Versions still at -1 are left out, so ToString on an unvalidated instance can lack
            // them.
            if (this.majorVersion != -1)
            {
                buf.Add(KEY_MAJORVERSION + MajorVersion);
            }
            if (this.minorVersion != -1)
            {
                buf.Add(KEY_MINORVERSION + MinorVersion);
            }
            if (this.auditLogUse == true)
            {
                buf.Add("AuditLogUse=true");
            }
            else
            {
                buf.Add("AuditLogUse=false");
            }

            if (this.statusMonitorUse == true)
            {
                buf.Add("StatusMonitorUse=true");
            }
            else
            {
                buf.Add("StatusMonitorUse=false");
            }
            if (this.sendErrorStatusUse == true)
            {
                buf.Add("SendErrorStatusUse=true");
            }
            else
            {
                buf.Add("SendErrorStatusUse=false");
            }

            // OSLanguage is always written, with a null value giving "OSLanguage=", which reads
            // back as an empty string.
            buf.Add(KEY_OSLANGUAGE + OSLanguage);

            if (this.multiAddinSupported == true)
            {
                buf.Add("MultiAddinSupported=true");
            }
            else
            {
                buf.Add("MultiAddinSupported=false");
            }

            if (this.isErrorClearSupported == true)
            {
                buf.Add("IsErrorClearSupported=true");
            }
            else
            {
                buf.Add("IsErrorClearSupported=false");
            }

            if (this.isEventOccurredSupported == true)
            {
                buf.Add("IsEventOccurredSupported=true");
            }
            else
            {
                buf.Add("IsEventOccurredSupported=false");
            }

            // The order is fixed: versions, the three Use flags, OSLanguage, and then the three
            // Supported flags, and the constructor reads this format back.
            return (String[])buf.ToArray(typeof(String));
        }

        /// <summary>
        /// Exports results as a comma separated list.
        /// </summary>
        public override String ToString()
        {
            String[] s = ToStringArray();
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                b.Append(s[i]);
                b.Append(",");
            }
            // The trailing comma is removed; the array always has at least seven entries, so it is
            // never empty here.
            b.Remove(b.Length - 1, 1);
            return b.ToString();
        }
    }
}
