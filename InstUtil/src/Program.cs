/*
 * Imports agent settings (the user settings, agent settings and send error list XML files, plus a
 * mail template folder) into the agent's common application data folder, and controls the agent
 * service around that import. Main reads the first argument to pick a mode: setting check or quit,
 * service stop or start, an import with "-e", or "-afterinstall", which merges Tmp_ copies left by
 * an earlier import. An import stops the service, backs up the current files into old_setting,
 * optionally expands a cab into a Disc folder, merges the imported XML, resets server registration
 * state and restarts the service. On an FMAException the backup is restored and the cause becomes
 * a negative exit code. Static fields hold the console flags, the trace and TmpCopyMode, which
 * Main sets before the import helpers read them.
 */
using System;
using System.Resources;
using System.IO;
using System.Runtime.InteropServices;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent.Main.RemoteObject;


namespace jp.co.teldanex.fiscannerManager.Agent
{
	class Program
	{
        /// <summary>
        /// Subfolder of the common app location that holds the latest backup. BackUpSettings
        /// deletes and recreates it, so only one backup generation is kept.
        /// </summary>
        private const string backupDirName = "old_setting";
        /// <summary>
        /// Folder that the cab is expanded into. ImportSetting's finally deletes it after every
        /// import attempt, successful or not.
        /// </summary>
        private const string expandCabDirName = "Disc";
        /// <summary>
        /// Path, relative to the common app location, where the expanded cab is expected to hold
        /// the setting files that CopySettings reads.
        /// </summary>
        private const string expandCabSettingDirName = "Disc\\AgentSetting";

        /// <summary>
        /// Folder that copySettingFiles replaces as a whole, copying only its top-level files.
        /// </summary>
        private const string mailTemplateDirName = "template";

        /// <summary>
        /// Set by "-copytmp". When true, the service is not stopped, the live XML files are first
        /// copied to Tmp_ names, and the merges target objects built with the argument 1 rather
        /// than the default ones.
        /// </summary>
        private static bool TmpCopyMode = false;

        /// <summary>
        /// True on Windows version 5.0, where no parent console is attached. A console is created
        /// only by AllocCmd_win2000, just before a message is printed.
        /// </summary>
        private static bool win2000 = false;
        /// <summary>
        /// True after the parent process's console was attached. Main's finally detaches it.
        /// </summary>
        private static bool cmd = false;
        /// <summary>
        /// Set by AllocCmd_win2000. Main's finally then waits for a key before releasing the
        /// console, so the message stays readable.
        /// </summary>
        private static bool cmd_win2000 = false;
        /// <summary>
        /// Passed to the XML settings constructors. Main creates it once at least one argument is
        /// present, before any mode runs.
        /// </summary>
        private static AMTrace trace = null;

		/// <summary>
		/// Exit codes are 0 for success, -3 for bad syntax, -4 when the path does not exist, -5
		/// when an update process exists, and -1 for any exception that escapes. An import returns
		/// ImportSetting's code instead. For example, "-e pkg.cab" expands the cab and restarts the
		/// service, while "-e dir -norestart -settingcopy -copytmp" does neither and works on the
		/// Tmp_ copies.
		/// </summary>
		static int Main(string[] args)
		{
            // Only major 5, minor 0 takes the Win2000 path. Every other version tries to attach to
            // the parent's console.
            OperatingSystem osInfo = Environment.OSVersion; 
            if ( osInfo.Version.Major == 5 && osInfo.Version.Minor == 0) 
            { 
                //Win2000
                win2000 = true;
            }
            else
            {
                //CommandPrompt
                if (Win32.AttachConsole(uint.MaxValue))
                {
                    // uint.MaxValue is the parent-process value for AttachConsole. Console output
                    // is rebound to an autoflushing writer over standard output so that each Write
                    // reaches the attached console immediately.
                    StreamWriter sw = new StreamWriter(Console.OpenStandardOutput());
                    sw.AutoFlush = true;
                    Console.SetOut(sw); 
                    cmd = true;
                }
            }

            try
            {
                // With no arguments there is no mode to dispatch, so the usage error is printed
                // before any settings or trace are loaded.
                if (args.Length < 1)
                {
                    AllocCmd_win2000();
                    Console.Write("ERROR: The syntax of the command is incorrect.\n");

                    return (-3);
                }

                // Trace options come from the agent settings file. Trace type 2 selects the
                // day-based constructor, and any other value selects the size and generation one.
                FMAgentSettingXml fmaSetting = new FMAgentSettingXml();
                AMTrace.Priotity tracePriority = AMTrace.StringToProiority(fmaSetting.InstUtilTracePriority);
                // The common app location is prepended directly, with no separator added, before
                // "logs\InstUtil.log".
                string traceFilePath = string.Format("{0}logs\\InstUtil.log", FMACommonLib.GetAgentCommonAppLocation());
                if (fmaSetting.InstUtilTraceType == 2)
                {
                    trace = new AMTrace(traceFilePath, tracePriority, fmaSetting.InstUtilTraceDays);
                }
                else
                {
                    trace = new AMTrace(traceFilePath, tracePriority, fmaSetting.InstUtilTraceSize, fmaSetting.InstUtilTraceGeneration);
                }

                // These defaults apply to the plain "-e path" form: the cab is expanded and the
                // service is restarted.
                bool ExpandCabFlag = true;
                bool ServiceRestartFlag = true;

                switch (args[0])
                {
                    case "-settingcheck":
                        // The value returned by SettingCheck is passed through unchanged as the
                        // exit code.
                        return FMACommonLib.SettingCheck();
                    case "-settingquit":
                        FMACommonLib.SettingQuit();
                        return (0);
                    case "-servicestop":
                        // If an update process exists, the service is left running and -5 is
                        // returned.
                        if (FMACommonLib.ExistUpdateProc())
                        {
                            return (-5);
                        }
                        ServiceStop();
                        return (0);
                    case "-servicestart":
                        ServiceStart();
                        return (0);
                    case "-e":
                        try
                        {
                            // Argument count must be 2 to 5. Each option has a fixed position, so
                            // a later option requires every earlier one. For example, "-e pkg
                            // -settingcopy" fails because args[2] is not "-norestart". The bare
                            // throw jumps to the local catch, which returns -3.
                            if (((args.Length <= 1)) || (args.Length >= 6))
                            {
                                throw new Exception();
                            }
                            // The path may be a file (a cab) or a directory (used with
                            // -settingcopy).
                            if (!File.Exists(args[1]) && !Directory.Exists(args[1]))
                            {
                                AllocCmd_win2000();
                                Console.Write("ERROR: File not found.\n");

                                return (-4);
                            }

                            if (args.Length > 2)
                            {
                                if (!args[2].Equals("-norestart"))
                                {
                                    throw new Exception();
                                }
                                ServiceRestartFlag = false;
                            }

                            if (args.Length > 3)
                            {
                                if (!args[3].Equals("-settingcopy"))
                                {
                                    throw new Exception();
                                }
                                // The path is then treated as a folder of setting files, and cab
                                // expansion is skipped.
                                ExpandCabFlag = false;
                            }

                            if (args.Length > 4)
                            {
                                if (!args[4].Equals("-copytmp"))
                                {
                                    throw new Exception();
                                }
                                // Sets the static TmpCopyMode that ImportSetting, CopySettings and
                                // ModifySettings read later.
                                TmpCopyMode = true;
                            }
                        }
                        catch
                        {
                            AllocCmd_win2000();
                            Console.Write("ERROR: The syntax of the command is incorrect.\n");

                            return (-3);
                        }
                        break;
                    case "-afterinstall":
                        // Each Upgrade method returns early when its Tmp_ file is absent. A
                        // failure throws FMAException, which Main's outer catch turns into -1, and
                        // the later merges are skipped.
                        UpgradeFMAgentSettings();
                        UpgradeFMAUserSettings();
                        UpgradeFMASendErrorList();
                        return (0);
                    default:
                        AllocCmd_win2000();
                        Console.Write("ERROR: The syntax of the command is incorrect.\n");

                        return (-3);
                }

                // On Win2000 a console is allocated before the import only for the two-argument
                // form, so its result message has somewhere to appear.
                if (args.Length == 2)
                {
                    AllocCmd_win2000();
                }
                // Only the "-e" case breaks out of the switch, so args[1] is always present here.
                return ImportSetting(args[1], ExpandCabFlag, ServiceRestartFlag);
            }
            catch
            {
                // Catches anything not handled deeper, such as failures in the service,
                // setting-check and upgrade calls.
                return (-1);
            }
            finally
            {
                // Runs after every return above, including the early error returns.
                if (cmd) { Win32.FreeConsole(); }
                if (cmd_win2000) { 
                    Console.ReadKey(); 
                    Win32.FreeConsole(); 
                }
            }
		}

        /// <summary>
        /// On other systems this does nothing, because output already goes to the attached parent
        /// console, if there is one.
        /// </summary>
        private static void AllocCmd_win2000()
        {
            if (win2000)
            {
                Win32.AllocConsole();

                cmd_win2000 = true;
            }
        }



        /// <summary>
        /// Returns 0 on success, -1 when the service could not be stopped, -2 for a bad cab or
        /// missing user settings file, and -99 for other FMAException causes. Other exception types
        /// propagate to Main, which returns -1. Steps run in a fixed order: stop, back up, read
        /// registration, copy and merge, modify, start.
        /// </summary>
        private static int ImportSetting(string settings, bool expandCab, bool serviceRestart)
        {
            LinKServerInfo linkServerInfo;
            string convertFilePath;
            string importSettingDir;
            // Records whether the backup finished, so the catch restores only a backup made by
            // this run.
            bool backedUp = false;
            try
            {
                // In Tmp copy mode the running service is left alone, because the merges target
                // the Tmp_ copies rather than the files it uses.
                if (!TmpCopyMode)
                {
                    try
                    {
                        ServiceStop();
                    }
                    catch
                    {
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "ServiceStop Error.");
                        // Every stop failure is reported as the "already running a process" cause,
                        // giving exit code -1.
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Updater_AlreadyExec);
                    }
                }

                // Must come before anything writes the live files, since it is the only copy the
                // catch can restore.
                BackUpSettings();
                backedUp = true;

                // Registration data is read from the current settings before they are replaced, so
                // ModifySettings can reapply the agent's unique ID afterwards.
                linkServerInfo = new LinKServerInfo();
                GetLinkServerInfo(linkServerInfo);

                if (expandCab == true)
                {
                    convertFilePath = FMACommonLib.GetAgentCommonAppLocation();

                    try
                    {
                        // Expands the cab from the install location into the common app location.
                        // Any failure becomes IncorrectFormat, which returns -2 and restarts the
                        // service when restart is enabled.
                        AMUtil.ExpandCab2(FMACommonLib.GetAgentInstallLocation(), settings, convertFilePath);
                    }
                    catch
                    {
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "ExpandCab Error.");
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat);
                    }
                    importSettingDir = Path.Combine(convertFilePath, expandCabSettingDirName);
                    
                    CopySettings(importSettingDir);
                }
                else
                {
                    // With -settingcopy the given directory itself must contain
                    // FMAUser_Setting.xml.
                    CopySettings(settings);
                }

                // Runs after the merge, so the unique ID and registration flag apply to the merged
                // settings.
                ModifySettings(linkServerInfo);

                if (serviceRestart)
                {
                    try
                    {
                        // ServiceStart starts the service only if the user settings file exists. A
                        // failure here is an Internal cause, and the files are restored from the
                        // backup.
                        ServiceStart();
                    }
                    catch
                    {
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "ServiceStart Error.");
                        throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
                    }
                }
                Console.Write("SUCCESS: Scanner Central Admin Agent settings export has completed.\n");

                return (0);
            }
            catch (FMAException ex)
            {
                // Removes the Tmp_ copies that CopySettings may have made, so a later
                // "-afterinstall" finds nothing to merge.
                if (TmpCopyMode)
                {
                    File.Delete(Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "Tmp_FMAgent_Setting.xml"));
                    File.Delete(Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "Tmp_FMAUser_Setting.xml"));
                    File.Delete(Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "Tmp_FMASendErrorList.xml"));
                }

                string backupDir = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), backupDirName);
                // Only the backup this run made is copied back. Before BackUpSettings has run,
                // old_setting holds an earlier import's backup, and the live files stay as they are.
                if (backedUp)
                {
                    // Restores both the three XML files and the mail template folder.
                    copySettingFiles(backupDir, FMACommonLib.GetAgentCommonAppLocation());
                }

                if (ex.Cause == FMAExceptionCause.Updater_AlreadyExec)
                {
                    Console.Write("ERROR: Scanner Central Admin Agent is performing a process. After the process has completed, try again.\n");

                    return (-1);
                }
                else if (ex.Cause == FMAExceptionCause.IncorrectFormat)
                {
                    Console.Write("ERROR: File format is incorrect.\n");
                    // Only this cause restarts the service on failure. The Internal path leaves it
                    // stopped, and the AlreadyExec path never stopped it.
                    if (serviceRestart)
                    {
                        ServiceStart();
                    }

                    return (-2);
                }
                else
                {
                    Console.Write("ERROR: An internal error occurred.\n");

                    return (-99);
                }
            }
            finally
            {
                // Runs after the catch returns too, so the expanded cab is always removed, even
                // when -settingcopy left no such folder.
                string expandCabDir = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), expandCabDirName);
                if (Directory.Exists(expandCabDir))
                {
                    DeleteDirectory(expandCabDir);
                }
            }
        }

        /// <summary>
        /// Loads the imported agent settings from the given folder and merges them, with false as
        /// the second argument, into the live object, or into the argument-1 object when copytmp is
        /// set. Any exception is logged with its text and rethrown as an Internal cause, which
        /// gives exit code -99.
        /// </summary>
        private static void ModifyFMAgentSettings(string convertFilePath, bool copytmp)
        {

            try
            {
                FMAgentSettingXml conf = new FMAgentSettingXml(convertFilePath, trace);
                FMAgentSettingXml outConf;

                if (copytmp)
                {
                    outConf = new FMAgentSettingXml(1, trace);
                }
                else
                {
                    outConf = new FMAgentSettingXml(trace);
                }

                outConf.MergeFMAgentSettigs(conf,false);

            }
            catch (Exception e)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("MergeFMAgentSettings Error. Exception={0}", e.ToString()));
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }		
        }

        /// <summary>
        /// Same pattern as ModifyFMAgentSettings, applied to the user settings file.
        /// </summary>
        private static void ModifyFMAUserSettings(string convertFilePath, bool copytmp)
        {

            try
            {
                FMAUserSettingXml conf = new FMAUserSettingXml(convertFilePath, trace);
                FMAUserSettingXml outConf;

                if (copytmp)
                {
                    outConf = new FMAUserSettingXml(1, trace);
                }
                else
                {
                    outConf = new FMAUserSettingXml(trace);
                }

                outConf.MergeFMAUserSettigs(conf, false);

            }
            catch (Exception e)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("MergeFMAUserSettings Error. Exception={0}", e.ToString()));
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }
        }

        /// <summary>
        /// Same pattern as ModifyFMAgentSettings, applied to the send error list file.
        /// </summary>
        private static void ModifyFMASendErrorList(string convertFilePath, bool copytmp)
        {
            try
            {
                FMASendErrorListXml conf = new FMASendErrorListXml(convertFilePath, trace);
                FMASendErrorListXml outConf;

                if (copytmp)
                {
                    outConf = new FMASendErrorListXml(1, trace);
                }
                else
                {
                    outConf = new FMASendErrorListXml(trace);
                }

                outConf.MergeFMASendErrorList(conf, false);

            }
            catch (Exception e)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("MergeFMASendErrorList Error. Exception={0}", e.ToString()));
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }
        }

        /// <summary>
        /// Picks the live or argument-1 user settings object according to TmpCopyMode. It then
        /// restores the unique ID captured before the import and clears the server-side registered
        /// flag. Any failure becomes an Internal cause.
        /// </summary>
        private static void ModifySettings(LinKServerInfo linkServerInfo)
        {
            try
            {
                FMAUserSettingXml fmaUserSetting = new FMAUserSettingXml(trace);
                new FMAgentSettingXml(trace);
                if (TmpCopyMode)
                {
                    fmaUserSetting = new FMAUserSettingXml(1, trace);
                    new FMAgentSettingXml(1, trace);
                }

               // registedName is set only when registration was on. Otherwise it keeps the default
               // from LinKServerInfo.
               FMACommonLib.SetUniqueID(linkServerInfo.registedName);
               fmaUserSetting.Central_ServerSideRegistered = false;
            }
            catch
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "ModifySettings Error.");
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }
        }

        /// <summary>
        /// Returns false when the agent is not registered. Otherwise port and protocol must match,
        /// then the address is compared case-insensitively; for example, "Server01" and "server01"
        /// match without a DNS lookup. If the names differ, both are resolved and compared.
        /// </summary>
        private static bool chkSameLinkServer(LinKServerInfo linkServerInfo)
        {
            if (linkServerInfo.registration)
            {
                 try
                {
                    FMAUserSettingXml fmaUserSetting = new FMAUserSettingXml(trace);
                    new FMAgentSettingXml(trace);
                    if (TmpCopyMode)
                    {
                        fmaUserSetting = new FMAUserSettingXml(1, trace);
                        new FMAgentSettingXml(1, trace);
                    }

                    if (fmaUserSetting.Central_PortNumber.Equals(linkServerInfo.portNumber) && 
                        fmaUserSetting.Central_Protocol.Equals(linkServerInfo.protocol))
                    {
						if (fmaUserSetting.Central_Address.Equals(linkServerInfo.address, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                        else
                        {
                            try
                            {
                                System.Net.IPAddress[] convertTargetAddr = System.Net.Dns.GetHostAddresses(fmaUserSetting.Central_Address);
                                System.Net.IPAddress[] serverAddr = System.Net.Dns.GetHostAddresses(linkServerInfo.address);
                                // Only the first resolved address of each name is compared. A
                                // lookup failure or an empty result is caught and treated as a
                                // mismatch.
                                if (convertTargetAddr[0].Equals(serverAddr[0]))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "chkSameLinkServer Error.");
                    throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
                }
            }
            return false;
        }


        /// <summary>
        /// Read-only entries would make the recursive Delete fail, so the attributes are cleared
        /// through the whole tree first.
        /// </summary>
        private static void DeleteDirectory(string dir)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(dir);
            RemoveReadonlyAttribute(dirInfo);
            dirInfo.Delete(true);
        }

        /// <summary>
        /// Sets Attributes to Normal rather than removing only the ReadOnly bit, so Hidden and
        /// other attributes are cleared too on any entry that was read-only.
        /// </summary>
        private static void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
        {
            //ReadOnly属性がついている場合は、属性を削除
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                dirInfo.Attributes = FileAttributes.Normal;
            }
            //フォルダ内の全ファイル、全フォルダに対して有効
            {
                foreach (FileInfo fileInfo in dirInfo.GetFiles())
                {
                    if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        fileInfo.Attributes = FileAttributes.Normal;
                    }
                }
                foreach (DirectoryInfo subDirInfo in dirInfo.GetDirectories())
                {
                    RemoveReadonlyAttribute(subDirInfo);
                }
            }
        }

        /// <summary>
        /// Fills the object only when the current user settings say the agent is registered.
        /// Otherwise every field keeps its default. Uses the trace-less constructors.
        /// </summary>
        private static void GetLinkServerInfo(LinKServerInfo linkServerInfo)
        {
            try
            {
                FMAUserSettingXml fmaUserSetting = new FMAUserSettingXml();
                new FMAgentSettingXml();


                if (fmaUserSetting.Central_Registration == true)
                {
                    linkServerInfo.registration = true;
                    linkServerInfo.address = fmaUserSetting.Central_Address;
                    linkServerInfo.registedName = FMACommonLib.GetUniqueID();
                    linkServerInfo.portNumber = fmaUserSetting.Central_PortNumber;
                    linkServerInfo.protocol = fmaUserSetting.Central_Protocol;
                }
            }
            catch
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "GetLinkServerInfo Error.");
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }
        }

        /// <summary>
        /// A missing FMAUser_Setting.xml is checked outside the try, so it stays IncorrectFormat
        /// (-2). Every later failure, including a missing live file during the Tmp_ copy, becomes
        /// Internal.
        /// </summary>
        private static void CopySettings(string importDataDir)
        {
            if (!File.Exists(Path.Combine(importDataDir, "FMAUser_Setting.xml")))
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Not Exist FMAUser_Setting.xml in Import Data.");
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.IncorrectFormat);
            }
            try
            {
                // Overwrites any Tmp_ files left from earlier, so the merges start from the
                // current live settings.
                if (TmpCopyMode)
                {
                    string sour = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "FMAgent_Setting.xml");
                    string dest = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "Tmp_FMAgent_Setting.xml");
                    File.Copy(sour, dest ,true);

                    sour = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "FMAUser_Setting.xml");
                    dest = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "Tmp_FMAUser_Setting.xml");
                    File.Copy(sour, dest, true);

                    sour = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "FMASendErrorList.xml");
                    dest = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "Tmp_FMASendErrorList.xml");
                    File.Copy(sour, dest, true);
                }

                String convertFilePath = importDataDir;
                ModifyFMAgentSettings(convertFilePath, TmpCopyMode);
                ModifyFMAUserSettings(convertFilePath, TmpCopyMode);
                ModifyFMASendErrorList(convertFilePath, TmpCopyMode);
                // Passes false because the XML files were already merged above, so only the mail
                // template folder is copied.
                copySettingFiles(importDataDir, FMACommonLib.GetAgentCommonAppLocation(), false);
             }
            catch
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "CopySettings Error.");
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }
        }

        /// <summary>
        /// Copies the three XML files and the template folder from the common app location into a
        /// freshly recreated old_setting. Any failure becomes an Internal cause, before anything
        /// live has changed.
        /// </summary>
        private static void BackUpSettings()
        {
            try
            {
                string agentLocation = FMACommonLib.GetAgentCommonAppLocation();
                string backupDir = Path.Combine(agentLocation, backupDirName);

                if (Directory.Exists(backupDir))
                {
                    DeleteDirectory(backupDir);
                }

                Directory.CreateDirectory(backupDir);

                copySettingFiles(agentLocation, backupDir);
            }
            catch
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "BackUpSettings Error.");
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }
        }

        /// <summary>
        /// Copies both the XML files and the template folder.
        /// </summary>
        private static void copySettingFiles(string srcDir, string dstDir)
        {
            copySettingFiles(srcDir, dstDir, true);
        }

        /// <summary>
        /// XML files missing from the source are skipped, leaving the destination copies as they
        /// are. The destination template folder is replaced only when the source has one, and only
        /// top-level files are copied. For example, a source with a.txt and b.txt over a
        /// destination with c.txt leaves just a.txt and b.txt.
        /// </summary>
        private static void copySettingFiles(string srcDir, string dstDir, bool copyXml)
        {
            if (copyXml)
            {
                string srcFile = Path.Combine(srcDir, "FMAUser_Setting.xml");
                string dstFile = Path.Combine(dstDir, "FMAUser_Setting.xml");
                if (File.Exists(srcFile))
                {
                    File.Copy(srcFile, dstFile, true);
                }
                srcFile = Path.Combine(srcDir, "FMAgent_Setting.xml");
                dstFile = Path.Combine(dstDir, "FMAgent_Setting.xml");
                if (File.Exists(srcFile))
                {
                    File.Copy(srcFile, dstFile, true);
                }
                srcFile = Path.Combine(srcDir, "FMASendErrorList.xml");
                dstFile = Path.Combine(dstDir, "FMASendErrorList.xml");
                if (File.Exists(srcFile))
                {
                    File.Copy(srcFile, dstFile, true);
                }
            }

            //Set mail template folder
            string srcMailTmplDir = Path.Combine(srcDir, mailTemplateDirName);
            string dstMailTmplDir = Path.Combine(dstDir, mailTemplateDirName);
            if (Directory.Exists(srcMailTmplDir))
            {
                if (Directory.Exists(dstMailTmplDir))
                {
                    DeleteDirectory(dstMailTmplDir);
                }
                Directory.CreateDirectory(dstMailTmplDir);

                string[] files = Directory.GetFiles(srcMailTmplDir, "*");
                foreach (string strFile in files)
                {
                    string dstFile = Path.Combine(dstMailTmplDir, Path.GetFileName(strFile));
                    File.Copy(strFile, dstFile, true);
                }
            }
        }

        /// <summary>
        /// Used by "-afterinstall". The argument-1 object is built while its Tmp_ file exists, then
        /// the live file is removed and a fresh default object receives the merge with true. The
        /// Tmp_ file is deleted only after the merge succeeds, so a failure leaves it in place for
        /// another run.
        /// </summary>
        private static void UpgradeFMAgentSettings()
        {
            try 
            {
                string tmpfile = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "Tmp_FMAgent_Setting.xml");
                if (!File.Exists(tmpfile))
                {
                    return;
                }

                FMAgentSettingXml conf = new FMAgentSettingXml(1, trace);

                string oldfile = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "FMAgent_Setting.xml");
                AMUtil.RemoveFile(oldfile);

                FMAgentSettingXml outConf = new FMAgentSettingXml(trace);
                outConf.MergeFMAgentSettigs(conf,true);

                File.Delete(tmpfile);
            }
            catch (Exception e)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("UpgradeFMAgentSettings Error. Exception={0}", e.ToString()));
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }
		}

        /// <summary>
        /// Same sequence as UpgradeFMAgentSettings, applied to the user settings.
        /// </summary>
        private static void UpgradeFMAUserSettings()
        {
            try
            {

                string tmpfile = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "Tmp_FMAUser_Setting.xml");
                if (!File.Exists(tmpfile))
                {
                    return;
                }


                FMAUserSettingXml conf = new FMAUserSettingXml(1, trace);

                string oldfile = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "FMAUser_Setting.xml");
                AMUtil.RemoveFile(oldfile);

                FMAUserSettingXml outConf = new FMAUserSettingXml(trace);
                outConf.MergeFMAUserSettigs(conf, true);

                File.Delete(tmpfile);

            }
            catch (Exception e)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("UpgradeFMAUserSettings Error. Exception={0}", e.ToString()));
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }
        }

        /// <summary>
        /// Same sequence as UpgradeFMAgentSettings, applied to the send error list.
        /// </summary>
        private static void UpgradeFMASendErrorList()
        {
            try
            {
                string tmpfile = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "Tmp_FMASendErrorList.xml");
                if (!File.Exists(tmpfile))
                {
                    return;
                }


                FMASendErrorListXml conf = new FMASendErrorListXml(1, trace);

                string oldfile = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), "FMASendErrorList.xml");
                AMUtil.RemoveFile(oldfile);

                FMASendErrorListXml outConf = new FMASendErrorListXml(trace);
                outConf.MergeFMASendErrorList(conf, true);
                File.Delete(tmpfile);
            }
            catch (Exception e)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, string.Format("UpgradeFMASendErrorList Error. Exception={0}", e.ToString()));
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal);
            }
        }

        /// <summary>
        /// サービス停止
        /// </summary>
        private static void ServiceStop()
        {
          // Exceptions are not caught here. ImportSetting maps them to AlreadyExec, while the
          // "-servicestop" mode lets Main return -1.
          FMAServiceControl control = new FMAServiceControl();

          control.Stop();
        }
        
        /// <summary>
        /// サービス開始
        /// </summary>
        private static void ServiceStart()
        {
          // Returns without starting when the user settings file is absent. The path is built by
          // direct concatenation, not Path.Combine.
          FMAServiceControl control = new FMAServiceControl();
       if (File.Exists(FMACommonLib.GetAgentCommonAppLocation() + "FMAUser_Setting.xml"))
        {
          control.Start();
        }
        }

        /// <summary>
        /// Holds the registration data that GetLinkServerInfo reads before an import. When the
        /// agent is not registered, the defaults stay.
        /// </summary>
        private class LinKServerInfo
        {
            internal bool registration = false;
            internal string address = "";
            internal string registedName = "";
            internal int portNumber = 0;
            internal FMAProtcolType protocol = 0;
        }

        /// <summary>
        /// Builds a .NET Remoting IPC client proxy to the object named by the IpcID in the agent
        /// settings. Dispose drops the proxy and unregisters the client channel that the
        /// constructor registered.
        /// </summary>
        internal class RemoteCLMainS : IDisposable
        {
            /// <summary>
            /// {0} is replaced with the IpcID from the agent settings.
            /// </summary>
            private const string RemoteObjectUrl = "ipc://jp.co.teldanex.fiscannerManager.Agent.MainS_{0}/FMAMainSRemote";
            private System.Runtime.Remoting.Channels.Ipc.IpcClientChannel clChannel = null;

            internal FMAMainSRemote RemoteObj = null;

            internal RemoteCLMainS()
            {

                FMAgentSettingXml fmaSetting = new FMAgentSettingXml();

                string ipcId = fmaSetting.IPCConnection_IpcID;
                string objuri = String.Format(RemoteObjectUrl, ipcId);

                clChannel = new System.Runtime.Remoting.Channels.Ipc.IpcClientChannel();
                System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(clChannel, true);
                // Activator.GetObject only creates a proxy. No call reaches the server until a
                // member of RemoteObj is used, even though the log line says "connected".
                RemoteObj = (FMAMainSRemote)Activator.GetObject(typeof(FMAMainSRemote), objuri);

                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Remote-CL connected:" + objuri);
            }
            public void Dispose()
            {
                RemoteObj = null;
                if (clChannel != null)
                {
                    System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(clChannel);
                    clChannel = null;
                }
            }
        }

        /// <summary>
        /// Kernel32 console functions that Main and AllocCmd_win2000 use to attach, create and
        /// release a console.
        /// </summary>
        internal class Win32
        {
            [DllImport("Kernel32.dll")]
            public extern static bool AttachConsole(uint dwProcessId);

            [DllImport("Kernel32.dll")]
            public extern static bool FreeConsole();

            [DllImport("kernel32.dll")]
            public extern static bool AllocConsole();
        }

	}
}
