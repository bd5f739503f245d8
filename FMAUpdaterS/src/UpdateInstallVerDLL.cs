/*
 * Copies a version DLL, whose name must be in a fixed list, together with its matching .ini from
 * an update's expanded folder into the ExtDll folder under the agent install location.
 * CopyInstallVerDLL drives the steps: CheckUpdateDLL filters the product, GetExpandPath picks the
 * source folder, and CheckExistsAndGetUpdateVerDLL finds the DLL. If a DLL is already installed,
 * IsCopyUpdateDLL decides by file version whether to replace it. OverRideCopy replaces an existing
 * file through a renamed backup that it restores if the copy fails. The only state is the setup
 * path given to the constructor.
 */
namespace jp.co.teldanex.fiscannerManager.Agent {
    using System;
    using System.IO;
    using Microsoft.VisualBasic;
    using System.Diagnostics;
    internal class UpdateInstallVerDLL {
        /// <summary>
        /// These are exact file names. A DLL counts as a version DLL only if its name equals one
        /// entry, including case.
        /// </summary>
        private string[] INSTALLVERDLL_CHECKLIST = new string[] { 
            "InstallVer_AGENT.dll", "InstallVer_IMPRINTER.dll", "InstallVer_FIRMWARE.dll", "InstallVer_CGA.dll", "InstallVer_SOP.dll", "InstallVer_TWAIN.dll", "InstallVer_TWAIN_ENV.dll", "InstallVer_ISIS.dll", "InstallVer_HVRS.dll", "InstallVer_SVRS.dll", 
            "InstallVer_SDKRUNTIME.dll", "InstallVer_SCANDALL.dll", "InstallVer_SCANDALL_ENV.dll", "InstallVer_SCANTOSPS.dll", "InstallVer_ERG.dll", "InstallVer_MANUAL.dll", "InstallVer_USER.dll", "InstallVer_PAPER_STREAM_IP_TWAIN.dll", "InstallVer_PAPER_STREAM_IP_ISIS.dll", "InstallVer_PAPER_STREAM_CAPTURE.dll", 
            "InstallVer_SCAN_SNAP_MANAGER_FI.dll", "InstallVer_BARCODE_2D.dll", "InstallVer_NW_TOOL.dll"
         };
        /// <summary>
        /// This is the subfolder under the alternative install folder that GetExpandPath uses for
        /// AGENT.
        /// </summary>
        private const string DOWNLOAD_SUB_DIR_NAME = "CentralAdmin_download";
        private const string INSTALLVERDLL_EXTDLL_DIRNAME = "ExtDll";
        private const string INSTALLVERDLL_RENAME_PREFIX = ".old";
        /// <summary>
        /// The backup stamp has ten digits: year, month, day and seconds.
        /// </summary>
        private const string INSTALLVERDLL_RENAMEDATEFORMAT = "yyyyMMddss";
        private const int MAXCOPY_COUNT = 3;
        /// <summary>
        /// This is the source folder searched for the DLL, unless GetExpandPath replaces it.
        /// </summary>
        private string setUpPath = string.Empty;

        internal UpdateInstallVerDLL(string setUpPath) {
            this.setUpPath = setUpPath;
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "UpdateInstallVerDLL().Initialize. SetUpPath = " + setUpPath);
        }

        /// <summary>
        /// The method returns without copying anything when the product is excluded or no listed
        /// DLL is found. When an installed DLL is not older than the new one, it returns before the
        /// .ini step, so the .ini is left alone too. Copy failures are only logged, never thrown,
        /// and the .ini step still runs after a failed DLL copy.
        /// </summary>
        internal void CopyInstallVerDLL(FMAUpdateProductId updateProductID) {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL(S)");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() CopyInstallType = " + updateProductID.ToString());
            if (!this.CheckUpdateDLL(updateProductID)) {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL(E) Ignore Update Type.");
            } else {
                string expandDir = this.GetExpandPath(updateProductID);
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() ExpandDir = " + expandDir);
                string foundFilePath = string.Empty;
                if (!this.CheckExistsAndGetUpdateVerDLL(expandDir, out foundFilePath)) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL(E) FileNotFound.");
                } else {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() File Found. Found Path = " + foundFilePath);
                    // The destination keeps the found file's own name, so only the folder changes.
                    FileInfo info = new FileInfo(foundFilePath);
                    string name = info.Name;
                    string installPath = Path.Combine(FMACommonLib.GetAgentInstallLocation(), INSTALLVERDLL_EXTDLL_DIRNAME);
                    string installVerDLLPath = Path.Combine(installPath, name);
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() Current Install DLL Path = " + installVerDLLPath);
                    // Replacing an existing file needs the version check and the backup rename. A
                    // missing file is copied directly.
                    if (File.Exists(installVerDLLPath)) {
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() Current Install DLL Exists.");
                        if (!this.IsCopyUpdateDLL(installVerDLLPath, foundFilePath)) {
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL(E) Current DLL and New DLL is Not Diff.");
                            return;
                        }
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() Override Copy...");
                        this.OverRideCopy(foundFilePath, installVerDLLPath);
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() Override Copy Finished.");
                    } else {
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() Normal File Copy...");
                        bool flag = FMACommonLib.CopyFile(foundFilePath, installVerDLLPath, 3);
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() Copy Result = " + flag.ToString());
                    }
                    // The .ini name swaps the extension, so "InstallVer_TWAIN.dll" becomes
                    // "InstallVer_TWAIN.ini". For the listed names, ".dll" occurs only at the end,
                    // so Replace touches just the extension.
                    string iniFileName = name.Replace(Path.GetExtension(name), ".ini");
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() Ini File Name = " + iniFileName);
                    // The .ini is looked for in the same top-level folder that was searched for
                    // the DLL.
                    string iniPath = Path.Combine(expandDir, iniFileName);
                    string installIniPath = Path.Combine(installPath, iniFileName);
                    // A missing .ini is only logged, and the DLL copy done above stays in place.
                    if (!File.Exists(iniPath)) {
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL(E) Ini File is NotFound.");
                    } else {
                        // The .ini is not version-checked. An existing one is always replaced
                        // through OverRideCopy.
                        if (File.Exists(installIniPath)) {
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() Override Copy...");
                            this.OverRideCopy(iniPath, installIniPath);
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() Override Copy Finished.");
                        } else {
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() Normal File Copy...");
                            bool flag2 = FMACommonLib.CopyFile(iniPath, installIniPath, 3);
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL() Copy Result = " + flag2.ToString());
                        }
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CopyInstallVerDLL(E)");
                    }
                }
            }
        }

        /// <summary>
        /// Only the top level of expandDir is searched for *.dll files, and the first file whose
        /// name is in the list wins. GetFiles does not promise an order, so when several listed
        /// DLLs are present, which one is handled can vary. foundFilePath is empty whenever false
        /// is returned.
        /// </summary>
        private bool CheckExistsAndGetUpdateVerDLL(string expandDir, out string foundFilePath) {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CheckExistsAndGetUpdateVerDLL(S) Search DLL Path = " + expandDir);
            foundFilePath = string.Empty;
            if (!Directory.Exists(expandDir)) {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CheckExistsAndGetUpdateVerDLL(E) Directory Not Found.");
                return false;
            }
            DirectoryInfo info = new DirectoryInfo(expandDir);
            foreach (FileInfo info2 in info.GetFiles("*.dll", SearchOption.TopDirectoryOnly)) {
                string fileName = info2.Name;
                if (this.CheckListUpdateVerDLL(fileName)) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CheckExistsAndGetUpdateVerDLL(E) Found DLL = " + fileName);
                    foundFilePath = info2.FullName;
                    return true;
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CheckExistsAndGetUpdateVerDLL(E) Not Found.");
            return false;
        }

        /// <summary>
        /// The comparison is ordinal and case-sensitive, so "installver_agent.dll" does not match
        /// "InstallVer_AGENT.dll".
        /// </summary>
        private bool CheckListUpdateVerDLL(string fileName) {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CheckListUpdateVerDLL(S) Check File Name = " + fileName);
            foreach (string checkFileName in this.INSTALLVERDLL_CHECKLIST) {
                if (checkFileName == fileName) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CheckListUpdateVerDLL(E) Found.");
                    return true;
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CheckListUpdateVerDLL(E) Not Found.");
            return false;
        }

        /// <summary>
        /// Only UNKNOWN and AGENT return false, and every other product id returns true.
        /// </summary>
        private bool CheckUpdateDLL(FMAUpdateProductId updateProductID) {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CheckUpdateDLL(S)\u3000Check Product ID = " + updateProductID.ToString());
            switch (updateProductID) {
                // FMA_UPDATE_INIT and FMA_LAST_UPDATE_PRODUCT name no product, FMA_UPDATE_CENTRAL is the
                // agent; the FMA_UPDATE_TABLULAR_* products have no FMAUpdateProductId here.
                case FMAUpdateProductId.UNKNOWN:
                case FMAUpdateProductId.AGENT:
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CheckUpdateDLL(E) Check False.");
                    return false;
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CheckUpdateDLL(E) Check True.");
            return true;
        }

        /// <summary>
        /// Moves the existing file aside, copies the new one into place, and then deletes the
        /// backup or, on failure, puts it back. If the rename fails, the copy is still tried over
        /// the existing file.
        /// </summary>
        private void OverRideCopy(string sourcePath, string updatePath) {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "OverRideCopy(S) SourcePath = " + sourcePath + " UpdatePath =  " + updatePath);
            FileInfo info = new FileInfo(updatePath);
            string dateStr = DateTime.Now.ToString(INSTALLVERDLL_RENAMEDATEFORMAT);
            // For example, "C:\Agent\ExtDll\InstallVer_TWAIN.dll" becomes
            // "C:\Agent\ExtDll\InstallVer_TWAIN.dll.old." followed by the ten-digit stamp.
            string renamePath = info.FullName + ".old." + dateStr;
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "OverRideCopy() RenameFilePath = " + renamePath);
            int retRename = this.RenameFile(updatePath, renamePath);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "OverRideCopy() RenamResult = " + retRename.ToString());
            if (FMACommonLib.CopyFile(sourcePath, updatePath, 3)) {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "OverRideCopy(E) Copy Success. Delete RenameFile.");
                FMACommonLib.DeleteFile(renamePath);
            } else {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "OverRideCopy() Copy Failed.");
                // The backup is renamed back only when the first rename returned 0, because only
                // then is the backup known to exist.
                if (retRename == 0) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "OverRideCopy() Copy Failed. RollBack File.");
                    this.RenameFile(renamePath, updatePath);
                }
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "OverRideCopy(E)");
            }
        }

        /// <summary>
        /// Returns setUpPath unless the product is AGENT and the user settings enable a changed
        /// install folder. In that case it returns that folder plus CentralAdmin_download plus the
        /// enum name.
        /// </summary>
        private string GetExpandPath(FMAUpdateProductId updateProductID) {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "GetExpandPath(S).");
            string expandPath = this.setUpPath;
            if (updateProductID == FMAUpdateProductId.AGENT) {
                FMAUserSettingXml instFolderXml = new FMAUserSettingXml(FMAUserSettingXml.ReadMode.Normal);
                if (instFolderXml.Central_ChangeInstallFolder) {
                    expandPath = instFolderXml.Central_ChangeInstallFolderPath;
                    expandPath = Path.Combine(expandPath, DOWNLOAD_SUB_DIR_NAME);
                    // The enum's ToString gives the member name, so a folder "D:\Inst" yields
                    // "D:\Inst\CentralAdmin_download\AGENT".
                    expandPath = Path.Combine(expandPath, updateProductID.ToString());
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "GetExpandPath(E) Combine ExpandDir = " + expandPath);
            return expandPath;
        }

        private bool IsCopyUpdateDLL(string currentUpdateDllPath, string newerUpdateDllPath) {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "IsCopyUpdateDLL(S)");
            try {
                FileVersionInfo currentDLLInfo = FileVersionInfo.GetVersionInfo(currentUpdateDllPath);
                FileVersionInfo newerDllInfo = FileVersionInfo.GetVersionInfo(newerUpdateDllPath);
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "IsCopyUpdateDLL() CurrentDLL Ver : " + currentDLLInfo.FileVersion + " New DLL Ver : " + newerDllInfo.FileVersion);
                if (currentDLLInfo.FileMajorPart < newerDllInfo.FileMajorPart) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, string.Format("Current Major Ver : {0} < Newer Major Ver : {1}", currentDLLInfo.FileMajorPart, newerDllInfo.FileMajorPart));
                    return true;
                }
                if (currentDLLInfo.FileMajorPart > newerDllInfo.FileMajorPart) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, string.Format("Current Major Ver : {0} > Newer Major Ver : {1}", currentDLLInfo.FileMajorPart, newerDllInfo.FileMajorPart));
                    return false;
                }
                if (currentDLLInfo.FileMinorPart < newerDllInfo.FileMinorPart) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, string.Format("Current Minor Ver : {0} < Newer Minor Ver : {1}", currentDLLInfo.FileMinorPart, newerDllInfo.FileMinorPart));
                    return true;
                }
                if (currentDLLInfo.FileMinorPart > newerDllInfo.FileMinorPart) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, string.Format("Current Minor Ver : {0} > Newer Minor Ver : {1}", currentDLLInfo.FileMinorPart, newerDllInfo.FileMinorPart));
                    return false;
                }
                if (currentDLLInfo.FileBuildPart < newerDllInfo.FileBuildPart) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, string.Format("Current Build Ver : {0} < Newer Build Ver : {1}", currentDLLInfo.FileBuildPart, newerDllInfo.FileBuildPart));
                    return true;
                }
                if (currentDLLInfo.FileBuildPart > newerDllInfo.FileBuildPart) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, string.Format("Current Build Ver : {0} > Newer Build Ver : {1}", currentDLLInfo.FileBuildPart, newerDllInfo.FileBuildPart));
                    return false;
                }
                if (currentDLLInfo.FilePrivatePart < newerDllInfo.FilePrivatePart) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, string.Format("Current Private Ver : {0} < Newer Private Ver : {1}", currentDLLInfo.FilePrivatePart, newerDllInfo.FilePrivatePart));
                    return true;
                }
                if (currentDLLInfo.FilePrivatePart > newerDllInfo.FilePrivatePart) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, string.Format("Current Private Ver : {0} > Newer Private Ver : {1}", currentDLLInfo.FilePrivatePart, newerDllInfo.FilePrivatePart));
                    return false;
                }
                // This is reached only when all four parts are equal, and equal versions are not
                // copied.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "Current > Newer Version. Not CopyDLL.");
                return false;
            }
            catch (Exception ex) {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "IsCopyUpdateDLL() Exception : " + ex.ToString());
                // An exception, such as an unreadable file, returns false, so the installed DLL is
                // kept.
                return false;
            }
        }

        /// <summary>
        /// Returns 0 after a rename whose target exists afterwards. It returns -1 if the rename
        /// throws or the target is missing.
        /// </summary>
        private int RenameFile(string sourcePath, string renamedPath) {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "RenameFile(S) Rename SourcePath = " + sourcePath + " Renamed File Path = " + renamedPath);
            try {
                FileSystem.Rename(sourcePath, renamedPath);
                // Checking the target after the rename confirms the move really happened before 0
                // is reported.
                if (!File.Exists(renamedPath)) {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "RenameFile() Error. renamed File is Not Found.");
                    return -1;
                }
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "RenameFile() Success.");
            }
            catch (Exception ex) {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "RenameFile() Exception : " + ex.ToString());
                return -1;
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "RenameFile(E)");
            return 0;
        }
    }
}
