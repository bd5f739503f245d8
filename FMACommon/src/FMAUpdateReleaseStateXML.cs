/*
 * Keeps a record of update and network failure counts for each product in an XML file in the
 * agent's common location, and answers whether another update or network retry is allowed. The
 * constructor loads that file into updateErrorStatusList when it exists. Each Set and Clear method
 * edits the list in memory and then rewrites the whole file through SaveXML. Reading and writing
 * the file are both guarded by one static named Mutex, which every instance in the process shares
 * and which other processes can reach by the same name. The Can methods only read the list,
 * checking counts against MAX_UPDATEERRORCOUNT_LIMIT or the configured network limit, so they
 * reflect the file as of the last load or the last edit made by this instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.XPath;
using System.Xml;
using System.Threading;

namespace jp.co.teldanex.fiscannerManager.Agent {

    /// <summary>
    /// アップデートリリースステート XML ファイルクラス.
    /// </summary>
    public class FMAUpdateReleaseStateXML {

        #region 定数
        /// <summary>
        /// File name only; the constructor appends it to the agent common location to build
        /// xmlFilePath.
        /// </summary>
        private const string FMAUPDATEERRORSTATE_FILENAME				= "FMAUpdateErrorState.xml";
        /// <summary>
        /// アップデートの最大エラー回数.
        /// </summary>
        private const int    MAX_UPDATEERRORCOUNT_LIMIT                 = 3;

        /// <summary>
        /// Element names of the saved document: a FMAUpdateErrorState root holding one ModuleData
        /// element per list entry, each with ModuleType, NetworkErrorType, NetworkErrorCount,
        /// UpdateErrorType and UpdateErrorCount children. SaveXML writes these names and
        /// GetReleaseStatus matches on them, so renaming one stops files already on disk from being
        /// read back.
        /// </summary>
        private const string FMAUPDATEERRORSTATE_XMLPATH				= "FMAUpdateErrorState";
        private const string FMAUPDATEERRORSTATE_NETWORKERRORTYPE       = "NetworkErrorType";
        private const string FMAUPDATEERRORSTATE_UPDATEERRORTYPE		= "UpdateErrorType";
        /// <summary>
        /// ModuleType holds the FMAUpdateProductId enum name as produced by ToString; the other
        /// four children hold plain integers.
        /// </summary>
        private const string FMAUPDATEERRORSTATE_MODULETYPE             = "ModuleType";
        private const string FMAUPDATEERRORSTATE_NETWORKERRORCOUNT		= "NetworkErrorCount";
        private const string FMAUPDATEERRORSTATE_UPDATEERRORCOUNT		= "UpdateErrorCount";
        /// <summary>
        /// Element written once per entry; LoadXML skips any root child with another name.
        /// </summary>
        private const string FMAUPDATEERRORSTATE_PARENTXMLPATH			= "ModuleData";
        /// <summary>
        /// Mutex 取得待ちタイムアウト(ミリ秒).
        /// </summary>
        private const int    MUTEX_TIMEOUT                              = 5000;
        /// <summary>
        /// Mutex 名.
        /// </summary>
        private const string WRITE_MUTEX_NAME                           = "Global\\jp.co.teldanex.fiscannerManager.Agent.ErrorState";
        #endregion

        #region プライベート変数
		/// <summary>
		/// 更新情報リスト.
		/// </summary>
		private List<FMAUpdateReleaseStatus> updateErrorStatusList = null;
		/// <summary>
		/// xml ファイルパス.
		/// </summary>
		private string				 xmlFilePath			  = string.Empty;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public FMAUpdateReleaseStateXML()
        {
            // An empty common location raises FMAException because no file path can be built; a
            // missing file, by contrast, is not an error.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "FMAUpdateReleaseStateXML().Initialize");
            string canCommonPath = FMACommonLib.GetAgentCommonAppLocation();
            if (string.IsNullOrEmpty(canCommonPath))
			{
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "Failed To FilePath Registry.");
                throw new FMAException(FMAExceptionType.Error,
                                       FMAExceptionCause.Internal,
                                       "Failed getting registry value");
            }

			// The location is used as a prefix exactly as returned, with no separator inserted
			// between it and the file name.
			xmlFilePath = canCommonPath + FMAUPDATEERRORSTATE_FILENAME;
            // With no file present, updateErrorStatusList stays null. The Can and Clear methods
            // treat null like an empty list, and the Save methods create the list on first use.
            if (!File.Exists(xmlFilePath))
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "File Path is Nothing : File Path = " + xmlFilePath);
                return;
            }
			// Loading here means the Can methods answer from the file as it stood at construction;
			// changes written later by other instances are seen only after GetUpdateReleaseStatus
			// is called again.
			GetUpdateReleaseStatus();
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "FMAUpdateReleaseStateXML().Initialize End.");
        }

        /// <summary>
        /// エラー情報リスト.
        /// </summary>
        private List<FMAUpdateReleaseStatus> UpdateErrorStatusList
		{
            get { return updateErrorStatusList; }
            set { updateErrorStatusList = value; }
        }
        #endregion

        #region パブリック メソッド

        /// <summary>
        /// アップデートリリース情報を取得.
        /// </summary>
        public void GetUpdateReleaseStatus()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "GetUpdateRelaseStatus().Start.");
            // The list is replaced before loading, so a second call discards in-memory edits and
            // rereads the file rather than merging with it.
            updateErrorStatusList = new List<FMAUpdateReleaseStatus>();
            try
            {
                LoadXML();
			}
			catch (Exception ex)
			{
				// Any load failure ends up here, such as unparsable XML, a missing root element,
				// an unknown ModuleType name or non-numeric or overflowing counts. The file is
				// then deleted so the next load starts with no state, while any entries already
				// added before the failure stay in the list.
				FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "XML Load Error. Error Result = " + ex.ToString());
				if (File.Exists(xmlFilePath))
				{
					File.Delete(xmlFilePath);
				}
			}
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "GetUpdateRelaseStatus().End.");
        }

        /// <summary>
        /// アップデートリリースエラー保存.
        /// </summary>
        /// <param name="productID">プロダクトID</param>
        /// <param name="updateErrorType">アップデートエラータイプ</param>
        public void SetUpdateReleaseStatus(FMAUpdateProductId productID,UpdateErrorType updateErrorType)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "SetUpdateReleaseStatus().Start.");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Product ID = " + productID + "Type = " + updateErrorType);
            // Single mode: only the entry for productID is renewed, or a new entry is appended
            // when the list has none for it.
            SaveUpdateReleaseStatus(productID, updateErrorType, false);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "SetUpdateReleaseStatus().End.");
        }

        /// <summary>
        /// 全てのアップデートリリースエラー保存.
        /// </summary>
        /// <param name="updateErrorType">アップデートエラー種別</param>
        public void SetAllUpdateReleaseStatus(UpdateErrorType updateErrorType)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "SetAllUpdateReleaseStatus().Start.");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail,"Type = " + updateErrorType);
            // UNKNOWN matters only when the list is null or empty, where it becomes the product of
            // the one entry created; otherwise every existing entry is renewed with the same type.
            SaveUpdateReleaseStatus(FMAUpdateProductId.UNKNOWN, updateErrorType, true);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "SetAllUpdateReleaseStatus().End.");
        }

        /// <summary>
        /// ネットワークリリースエラー保存.
        /// </summary>
        /// <param name="productID">プロダクトID</param>
        /// <param name="errorType">ネットワークエラー種別</param>
        public void SetNetworkReleaseStatus(FMAUpdateProductId productID, NetworkErrorType errorType)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, " SetNetworkReleaseStatus().Start.");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Product ID = " + productID + "Type = " + errorType);
            // Single mode for network state: renews the matching entry or appends a new one, as
            // SetUpdateReleaseStatus does for update state.
            SaveNetworkReleaseStatus(productID, errorType, false);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, " SetNetworkReleaseStatus().End.");
        }

        /// <summary>
        /// 全てのネットワークリリースエラー保存.
        /// </summary>
        /// <param name="netErrorType">ネットワークエラー種別</param>
        public void SetAllNetworkReleaseStatus(NetworkErrorType netErrorType)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, " SetAllNetworkReleaseStatus().Start.");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail,"SetAllNetworkReleaseStatus(). Type = " + netErrorType);
            // Renews the network fields of every entry; with a null or empty list a single UNKNOWN
            // entry is created instead.
            SaveNetworkReleaseStatus(FMAUpdateProductId.UNKNOWN, netErrorType, true);
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, " SetAllNetworkReleaseStatus().End.");
        }

        /// <summary>
        /// XMLファイルの保存.
        /// </summary>
        private void SaveXML()
        {
            // Writes the whole list in place of the old file, with the shared mutex held.
            try
            {
                // XML Write Lock.
                if (!LockReleaseStatusFile())
                {
                    // If the mutex is not obtained within MUTEX_TIMEOUT, nothing is written and
                    // the in-memory list stays ahead of the file. The finally block still runs
                    // UnLockReleaseStatusFile, whose catch logs the failed release.
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveXML(). File Lock Failed.");
                    return;
                }
                // 既存の XML ファイルを削除.
                if (File.Exists(xmlFilePath))
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveXML(). File Delete.");
                    // After this delete, a failure before the writer finishes leaves no file or a
                    // partial one; the constructor treats a missing file as no state, and
                    // GetUpdateReleaseStatus deletes a file it cannot parse.
                    File.Delete(xmlFilePath);
                }
                using (FileStream fileStreamW = FMACommonLib.OpenFileToWrite(xmlFilePath))
                using (XmlTextWriter writer = new XmlTextWriter(fileStreamW, System.Text.Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    // true writes standalone="yes" into the XML declaration.
                    writer.WriteStartDocument(true);
                    writer.WriteStartElement(FMAUPDATEERRORSTATE_XMLPATH);
                    
                    // One ModuleData element per entry in list order, so entry order survives a
                    // save and reload.
                    foreach (FMAUpdateReleaseStatus status in updateErrorStatusList)
                    {
                        writer.WriteStartElement(FMAUPDATEERRORSTATE_PARENTXMLPATH);
                        // The product is written as its enum name, which Enum.Parse in
                        // GetReleaseStatus reads back; the error types are already stored as ints
                        // and are written as numbers.
                        writer.WriteElementString(FMAUPDATEERRORSTATE_MODULETYPE, status.productID.ToString());
                        writer.WriteElementString(FMAUPDATEERRORSTATE_NETWORKERRORTYPE, status.networkErrorType.ToString());
                        writer.WriteElementString(FMAUPDATEERRORSTATE_NETWORKERRORCOUNT, status.networkErrorCount.ToString());
                        writer.WriteElementString(FMAUPDATEERRORSTATE_UPDATEERRORTYPE, status.updateErrorType.ToString());
                        writer.WriteElementString(FMAUPDATEERRORSTATE_UPDATEERRORCOUNT, status.updateErrorCount.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            finally
            {
                // XML Write Unlock.
                UnLockReleaseStatusFile();
            }
        }

        /// <summary>
        /// Network エラー情報リセット
        /// </summary>
        public void ClearNetworkReleaseStatus(FMAUpdateProductId parentProductID)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearNetworkReleaseStatus().Start.");

            // A null or empty list means there is nothing to reset, and no file write happens.
            if (updateErrorStatusList == null || updateErrorStatusList.Count == 0)
                return;
            for (int i = 0; i <= updateErrorStatusList.Count - 1; i++)
            {
                // Only the first entry with this product is reset, then the file is saved and the
                // method returns; when no entry matches there is no save.
                if (updateErrorStatusList[i].productID == parentProductID)
                {
                    FMAUpdateReleaseStatus renewStatus = new FMAUpdateReleaseStatus();
                    // renewStatus ends up referring to the list entry itself, since
                    // FMAUpdateReleaseStatus is a reference type (LoadXML assigns it null). The
                    // assignments below therefore change that entry directly, and the RemoveAt and
                    // Insert pair puts the same object back at index i.
                    renewStatus = updateErrorStatusList[i];
                    renewStatus.networkErrorCount = 0;
                    // Network count and type both go back to 0, while the update fields are left
                    // untouched.
                    renewStatus.networkErrorType = 0;
                    updateErrorStatusList.RemoveAt(i);
                    updateErrorStatusList.Insert(i, renewStatus);
                    SaveXML();
                    return;
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearNetworkReleaseStatus().End.");
        }

        /// <summary>
        /// 全件の内、Network エラー情報のリセット
        /// </summary>
        public void ClearAllNetworkReleaseStatus()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearAllNetworkReleaseStatus().Start.");
            if (updateErrorStatusList == null || updateErrorStatusList.Count == 0)
                return;
            try
            {
                int i = 0;
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearAllNetworkReleaseStatus().Count = " + i);
                for (; i <= updateErrorStatusList.Count - 1; i++)
                {
                    FMAUpdateReleaseStatus renewStatus = new FMAUpdateReleaseStatus();
                    // Only entries with a nonzero network count are rewritten; an entry whose
                    // count is already 0 keeps its stored network type.
                    if (updateErrorStatusList[i].networkErrorCount != 0)
                    {
                        renewStatus = updateErrorStatusList[i];
                        renewStatus.networkErrorCount = 0;
                        renewStatus.networkErrorType = 0;
                        updateErrorStatusList.RemoveAt(i);
                        updateErrorStatusList.Insert(i, renewStatus);
                    }
                }
                // Saved once after the loop, even when no entry changed.
                SaveXML();
            }
            catch (Exception ex)
            {
                // Failures, including those from SaveXML, are logged and not rethrown, so the file
                // may lag behind the in-memory list.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearAllNetworkReleaseStatus() = " + ex.ToString());
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearAllNetworkReleaseStatus().End.");
        }

        /// <summary>
        /// アップデートリトライが可能であるか?
        /// </summary>
        /// <returns></returns>
        public bool CanUpdateRetry(FMAUpdateProductId parentProductID)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CanUpdateRetry().Start.");
            // No record means no failure has been counted, so an update retry is allowed.
            if (updateErrorStatusList == null || updateErrorStatusList.Count == 0)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CanUpdateRetry().UpdateList Nothing.");
                return true;
            }

            foreach (FMAUpdateReleaseStatus status in updateErrorStatusList)
            {
                // Entries for other products are skipped. A matching entry whose type is None or
                // not listed in the switch falls out of it, and the search continues with later
                // entries.
                if (status.productID == parentProductID)
                {
                    switch ((UpdateErrorType)status.updateErrorType)
                    {
                        case UpdateErrorType.None:
                            break;
                        case UpdateErrorType.UpdateError:
                            // The check uses >, so counts 1 to 3 allow a retry and only a fourth
                            // counted failure blocks it. For example, a status at 3 renewed with
                            // UpdateError becomes 4, and 4 > 3 gives false.
                            if (status.updateErrorCount > MAX_UPDATEERRORCOUNT_LIMIT)
                            {
                                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Can Retry False.");
                                return false;
                            }
                            else
                            {
                                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Can Retry.");
                                return true;
                            }
                        // UpdateRetryMust allows a retry whatever the count is.
                        case UpdateErrorType.UpdateRetryMust:
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Must RetryError.");
                            return true;
                    }
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CanUpdateRetry().End.");
            // A product with no deciding entry also gets true.
            return true;
        }

        /// <summary>
        /// 一つでもアップデートリトライが可能であるか?
        /// </summary>
        /// <returns></returns>
        public bool CanUpdateAllRetry()
        {
            if (updateErrorStatusList == null || updateErrorStatusList.Count == 0)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CanUpdateAllRetry().UpdateList Nothing.");
                return true;
            }

            // Set when an UpdateError entry is over the limit; it counts only if no later entry
            // returns true first.
            bool exceeded = false;
            foreach (FMAUpdateReleaseStatus status in updateErrorStatusList)
            {
                // The list is read in order. The first retryable UpdateError or MustUpdateError
                // entry answers true; entries over the limit are passed over, as are None
                // entries and any unlisted types.
                switch ((UpdateErrorType)status.updateErrorType)
                {
                    case UpdateErrorType.UpdateError:
                        if (status.updateErrorCount > MAX_UPDATEERRORCOUNT_LIMIT)
                        {
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Can Retry False.");
                            exceeded = true;
                            // This break leaves only the switch, so the loop goes on to the next
                            // entry.
                            break;
                        }
                        else
                        {
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Can Retry.");
                            return true;
                        }
                    case UpdateErrorType.UpdateRetryMust:
                        FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Must RetryError.");
                        return true;
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CanUpdateAllRetry().End.");
            // Gives true when no UpdateError entry was over the limit, for example when all
            // entries are None. Gives false when at least one was over the limit and none could
            // retry. For example, counts 5 and 2 return true at the second entry, while counts 5
            // and 4 return false here.
            return !exceeded;
        }

        /// <summary>
        /// ネットワークリトライが可能であるか?
        /// </summary>
        /// <returns></returns>
        public bool CanNetworkRetry(FMAUpdateProductId parentProductID)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CanNetworkRetry().Start.");
            
            // Unlike CanUpdateRetry, a null or empty list means no network retry is allowed.
            if (updateErrorStatusList == null || updateErrorStatusList.Count == 0)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CanNetworkRetry().UpdateList Nothing.");
                return false;
            }

            // A new FMAgentSettingXml is created on every call to read the maximum, so the limit
            // is whatever that settings object reports at call time.
            FMAgentSettingXml setting = new FMAgentSettingXml();
            int maxCount = setting.FMANetworkErrorCtrl_MaxCount;
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "MAX ErrorCount = " + maxCount);
            foreach (FMAUpdateReleaseStatus status in updateErrorStatusList)
            {
                // The first entry for this product with a listed type other than None decides;
                // None entries and unlisted types fall through and the search continues.
                if (status.productID == parentProductID)
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Error Type = " + status.networkErrorType);
                    switch ((NetworkErrorType)status.networkErrorType)
                    {
                        case NetworkErrorType.None:
                            break;
                        // RetryMust allows a retry regardless of the count.
                        case NetworkErrorType.RetryMust:
                            return true;
                        case NetworkErrorType.OtherRetry:
                        case NetworkErrorType.NetworkError:
                            // Uses the same > rule as the update limit: with maxCount 3, counts up
                            // to 3 allow a retry and a count of 4 refuses.
                            if (status.networkErrorCount > maxCount)
                            {
                                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Now Count:" + status.networkErrorCount);
                                return false;
                            }
                            else
                            {
                                return true;
                            }
                    }
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CanNetworkRetry().End.");
            // No entry for this product, or only None or unlisted types, means no retry.
            return false;
        }

        /// <summary>
        /// 一つでもネットワークリトライが可能であるか?
        /// </summary>
        /// <returns></returns>
        public bool CanNetworkAllRetry()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CanNetworkAllRetry().Start.");
            if (updateErrorStatusList == null || updateErrorStatusList.Count == 0)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "CanNetworkAllRetry().UpdateList Nothing.");
                return false;
            }

            FMAgentSettingXml setting = new FMAgentSettingXml();
            int maxCount = setting.FMANetworkErrorCtrl_MaxCount;
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "MAX ErrorCount = " + maxCount);
            // Scans all products in list order, and the first entry with a listed type other than
            // None decides. So an over-limit entry early in the list returns false even when a
            // later entry could still retry, whereas CanUpdateAllRetry passes over over-limit
            // entries.
            foreach (FMAUpdateReleaseStatus status in updateErrorStatusList)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Error Type = " + status.networkErrorType);
                switch ((NetworkErrorType)status.networkErrorType)
                {
                    case NetworkErrorType.None:
                        break;
                    case NetworkErrorType.RetryMust:
                        return true;
                    case NetworkErrorType.OtherRetry:
                    case NetworkErrorType.NetworkError:
                        if (status.networkErrorCount > maxCount)
                        {
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "Now Count:" + status.networkErrorCount);
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                }
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "CanNetworkAllRetry().End.");
            // Only None or unlisted types in the list: false.
            return false;
        }

        /// <summary>
        /// アップデートリリースステートの破棄.
        /// </summary>
        public void ClearUpdateReleaseStatus(FMAUpdateProductId parentProductID)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearUpdateReleaseStatus().Start.");

            if (updateErrorStatusList == null || updateErrorStatusList.Count == 0)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearUpdateReleaseStatus().Nothing.");
                return;
            }

            try
            {
                for (int i = 0; i <= updateErrorStatusList.Count - 1; i++)
                {
                    FMAUpdateReleaseStatus renewStatus = new FMAUpdateReleaseStatus();
                    // An entry for this product whose count is 0 is passed over and the search
                    // goes on, so a later entry for the same product can be the one reset. Only
                    // the first match with a nonzero count is reset and saved.
                    if(updateErrorStatusList[i].productID == parentProductID && updateErrorStatusList[i].updateErrorCount != 0)
                    {
                        renewStatus = updateErrorStatusList[i];
                        renewStatus.updateErrorCount = 0;
                        // Update count and type both return to 0; the network fields stay as they
                        // were.
                        renewStatus.updateErrorType = 0;
                        updateErrorStatusList.RemoveAt(i);
                        updateErrorStatusList.Insert(i, renewStatus);
                        SaveXML();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in SaveXML is logged here and not rethrown.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info,"ClearUpdateReleaseStatus(). Failed =" + ex.ToString());
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearUpdateReleaseStatus().End.");
        }

        /// <summary>
        /// 全件の内、ステートの破棄
        /// </summary>
        public void ClearAllUpdateErrorStatus()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearAllUpdateReleaseStatus()).Start.");
            if (updateErrorStatusList == null || updateErrorStatusList.Count == 0)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearAllUpdateReleaseStatus().Nothing.");
                return;
            }
            try
            {
                int i = 0;
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearAllUpdateReleaseStatus().Count = " + i);
                for (; i <= updateErrorStatusList.Count - 1; i++)
                {
                    FMAUpdateReleaseStatus renewStatus = new FMAUpdateReleaseStatus();
                    // Entries whose count is already 0 keep their stored update type.
                    if (updateErrorStatusList[i].updateErrorCount != 0)
                    {
                        renewStatus = updateErrorStatusList[i];
                        renewStatus.updateErrorCount = 0;
                        renewStatus.updateErrorType = 0;
                        updateErrorStatusList.RemoveAt(i);
                        updateErrorStatusList.Insert(i, renewStatus);
                    }
                }
                // One save after the loop, made even when no entry changed.
                SaveXML();
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Warning, "ClearAllUpdateReleaseStatus() Failed = " + ex.ToString());
            }
            
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "ClearAllUpdateReleaseStatus().End.");
        }
        #endregion

        #region プライベート メソッド

        /// <summary>
        /// xmlファイルの読込.
        /// </summary>
		private void LoadXML()
		{
			FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "LoadXML().Start.");
			// Declared outside the using so the finally can dispose it as well; disposing a
			// FileStream a second time has no further effect.
			FileStream fileStream = null;
			try
			{
				// XML Read Lock.
				if (!LockReleaseStatusFile())
				{
					FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "LoadXML().Lock Failed.");
					return;
				}

				FileInfo fileInfo = new FileInfo(xmlFilePath);
				XmlDocument document = new XmlDocument();

				// XML File Read.
				using (fileStream = FMACommonLib.OpenFileToRead(xmlFilePath))
				{
					document.Load(fileStream);
				}
				// Looks up the FMAUpdateErrorState element as the document root. A file with
				// another root yields null, and the next line then throws NullReferenceException,
				// which GetUpdateReleaseStatus handles by deleting the file.
				XmlNode    rootNode      = document.SelectSingleNode(FMAUPDATEERRORSTATE_XMLPATH);
				// A root with no children is an empty record set, not an error.
				if (!rootNode.HasChildNodes) 
				{
					FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "LoadXML().ChildNode Nothing.");
					return;
				}
				foreach (XmlNode childNodes in rootNode.ChildNodes)
				{
					FMAUpdateReleaseStatus status = null;
					// Root children with other element names, or comment nodes, are skipped.
					if (childNodes.Name == FMAUPDATEERRORSTATE_PARENTXMLPATH)
					{
						// Get Error Status.
						status = GetReleaseStatus(childNodes);
						// A ModuleData element with no children yields null and stops the whole
						// loop, so it and every entry after it are not loaded, while entries
						// before it are kept.
						if (status == null)
						{
							break;
						}
						// Set List.
						updateErrorStatusList.Add(status);
					}
				}
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Dispose();
				}
				// XML Read UnLock.
				UnLockReleaseStatusFile();
			}
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "LoadXML().End.");
        }

        /// <summary>
        /// リリースステート文字列をlistに格納
        /// </summary>
        /// <param name="parentProductID">モジュール指定</param>
        /// <param name="updateErrorType">エラータイプ</param>
        /// <param name="isSaveAll">全件保存</param>
        private void SaveUpdateReleaseStatus(FMAUpdateProductId parentProductID, UpdateErrorType updateErrorType, bool isSaveAll)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveUpdateReleaseStatus().Start.");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveUpdateReleaseStatus(). Save Mode = " + isSaveAll);
            try
            {
                // With a non-empty list an existing entry is renewed in place. Otherwise, that is
                // with a null or empty list or with no entry for the product, a new entry is
                // appended further down.
                if (updateErrorStatusList != null && updateErrorStatusList.Count != 0)
                {
                    bool existsValue = false;
                    if (!isSaveAll)
                    {
                        existsValue = ExistsValue(parentProductID, updateErrorStatusList);
                    }
                    else
                    {
                        // Save-all mode treats every entry as a target, so no lookup by product is
                        // done.
                        existsValue = true;
                    }
                    
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveUpdateReleaseStatus().Exist Value = " + existsValue);
                    int count = 0;
                    if (existsValue)
                    {
                        while (true)
                        {
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveUpdateReleaseStatus().Now Count = " + count);
                            // This exit is reached only in save-all mode, after every entry is
                            // renewed, and writes the file once.
                            if (count > updateErrorStatusList.Count - 1)
                            {
                                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveUpdateReleaseStatus().Count Over = " + count);
                                SaveXML();
                                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveUpdateReleaseStatus().End.");
                                return;
                            }

                            FMAUpdateReleaseStatus renewStatus = null;
                            // In single mode the ExistsValue check guarantees a match, so the
                            // first entry with this product is renewed, saved and returned before
                            // the loop ends; later entries with the same product are left alone.
                            if (isSaveAll || parentProductID == updateErrorStatusList[count].productID)
                            {
                                
                                renewStatus = updateErrorStatusList[count];
                                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveUpdateReleaseStatus().DeleteList = " + renewStatus.productID);
                                // RemoveAt followed by Insert at the same index keeps the entry at
                                // its position, so list order and file order stay stable.
                                updateErrorStatusList.RemoveAt(count);
                                // A type other than None adds 1 to the update count, None resets
                                // it to 0, and the type is stored as its int value.
                                renewStatus = RenewUpdateReleaseStatus(renewStatus, updateErrorType);
                                updateErrorStatusList.Insert(count, renewStatus);
                                if (!isSaveAll)
                                {
                                    SaveXML();
                                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveUpdateReleaseStatus().End.");
                                    return;
                                }
                                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveUpdateReleaseStatus().RenewStatus  = " + renewStatus.updateErrorType);
                            }
                            count++;
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveUpdateReleaseStatus().Next = " + count);
                        }
                    }
                }

                // Reached when the list was null or empty, or when the product had no entry; null
                // comes from a constructor that found no file.
                if (updateErrorStatusList == null)
                {
                    updateErrorStatusList = new List<FMAUpdateReleaseStatus>();
                }

                // For example, a first UpdateError for a product appends an entry with that type
                // and its update count raised by 1 from the new object's starting value; a first
                // call with None stores count 0.
                FMAUpdateReleaseStatus createStatus = CreateUpdateReleaseStatus(parentProductID, updateErrorType);
                updateErrorStatusList.Add(createStatus);
                SaveXML();
            }
            catch (Exception ex)
            {
                // Exceptions from the list edits or SaveXML are logged as warnings and not
                // rethrown, so callers get no signal that the record was not stored.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Warning, "SaveUpdateErrorStatus().Failed = " + ex.ToString());
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveUpdateErrorStatus().End.");
        }

        /// <summary>
        /// リリースステート文字列をlistに格納
        /// </summary>
        /// <param name="parentProductID">モジュール指定</param>
        /// <param name="networkErrorType">エラータイプ</param>
        /// <param name="isSaveAll">全件保存</param>
        private void SaveNetworkReleaseStatus(FMAUpdateProductId parentProductID, NetworkErrorType networkErrorType, bool isSaveAll)
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveNetworkReleaseStatus().Start.");
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveNetworkReleaseStatus().SaveMode = " + isSaveAll);
            try
            {
                // Same renew-or-append flow as SaveUpdateReleaseStatus, applied to the network
                // fields.
                if (updateErrorStatusList != null && updateErrorStatusList.Count != 0)
                {
                    int count = 0;
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveNetworkReleaseStatus().UpdateCount = " + updateErrorStatusList.Count);
                    bool exists = false;
                    if (!isSaveAll)
                    {
                        exists = ExistsValue(parentProductID, updateErrorStatusList);
                    }
                    else
                    {
                        exists = true;
                    }
                    
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveNetworkReleaseStatus().Exist = " + exists);
                    if(exists)
                    {
                        while (true)
                        {
                            if (count > updateErrorStatusList.Count - 1)
                            {
                                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveNetworkReleaseStatus().Count Over = " + count);
                                SaveXML();
                                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveNetworkReleaseStatus().End.");
                                return;
                            }
                            FMAUpdateReleaseStatus renewStatus = null;
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveNetworkReleaseStatus().Count " + count);
                            if (isSaveAll || parentProductID == updateErrorStatusList[count].productID)
                            {
                                renewStatus = updateErrorStatusList[count];
                                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveNetworkReleaseStatus().DeleteList = " + renewStatus.productID);
                                updateErrorStatusList.RemoveAt(count);
                                // A type other than None adds 1 to the network count, and None
                                // resets it to 0.
                                renewStatus = RenewNetworkReleaseStatus(renewStatus, networkErrorType);
                                updateErrorStatusList.Insert(count, renewStatus);
                                if (!isSaveAll)
                                {
                                    SaveXML();
                                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveNetworkReleaseStatus().End.");
                                    return;
                                }
                                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveNetworkReleaseStatus().RenewStatus  = " + renewStatus.networkErrorType);
                            }
                            count++;
                            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveNetworkReleaseStatus().Next Count = " + count);
                        }
                    }
                }

                // Reached with a null or empty list, or when the product had no entry; the new
                // entry is appended at the end.
                if (updateErrorStatusList == null)
                {
                    updateErrorStatusList = new List<FMAUpdateReleaseStatus>();
                }
                // The new entry's update fields keep the starting values of a new
                // FMAUpdateReleaseStatus.
                FMAUpdateReleaseStatus createStatus = CreateNetworkReleaseStatus(parentProductID, networkErrorType);
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "SaveNetworkReleaseStatus().Nothing. Create OK  = " + createStatus.productID);
                updateErrorStatusList.Add(createStatus);
                SaveXML();
            }
            catch (Exception ex)
            {
                // Logged and not rethrown, so a failed network save is silent to the caller.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Warning, "SaveNetworkReleaseStatus().Failed. " + ex.ToString());
            }
        }

        /// <summary>
        /// エラー文字列取込.
        /// </summary>
        /// <param name="childNodes"></param>
        /// <returns></returns>
        private FMAUpdateReleaseStatus GetReleaseStatus(XmlNode childNodes)
        {
            // An element with no children returns null, which LoadXML treats as the end of the
            // usable entries.
            if (childNodes == null || childNodes.ChildNodes.Count == 0)
            {
                return null;
            }
            // Children may appear in any order. Unknown names are ignored, and an empty or absent
            // child leaves that field at the new object's starting value.
            FMAUpdateReleaseStatus status = new FMAUpdateReleaseStatus();
            foreach (XmlNode node in childNodes.ChildNodes)
            {
                if (node.Name == FMAUPDATEERRORSTATE_MODULETYPE)
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        // Enum.Parse accepts the name SaveXML wrote; an unknown name throws
                        // ArgumentException, which rises through LoadXML to GetUpdateReleaseStatus
                        // and causes the file to be deleted.
                        status.productID = (FMAUpdateProductId)Enum.Parse(typeof(FMAUpdateProductId), node.InnerText);
                    }
                }
                else if (node.Name == FMAUPDATEERRORSTATE_NETWORKERRORTYPE)
                {
                    if(!string.IsNullOrEmpty(node.InnerText))
                    {
                        // int.Parse throws FormatException or OverflowException on bad text, with
                        // the same outcome as a bad ModuleType. The value is kept as a raw int, so
                        // a number outside NetworkErrorType loads fine and later falls through the
                        // switches in the Can methods.
                        status.networkErrorType = int.Parse(node.InnerText);
                    }
                }
                else if (node.Name == FMAUPDATEERRORSTATE_NETWORKERRORCOUNT)
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        status.networkErrorCount = int.Parse(node.InnerText);
                    }
                }
                else if (node.Name == FMAUPDATEERRORSTATE_UPDATEERRORTYPE)
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        status.updateErrorType = int.Parse(node.InnerText);
                    }
                }
                else if (node.Name == FMAUPDATEERRORSTATE_UPDATEERRORCOUNT)
                {
                    if (!string.IsNullOrEmpty(node.InnerText))
                    {
                        status.updateErrorCount = int.Parse(node.InnerText);
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// エラー情報リストに指定したエラー情報があるか監視
        /// </summary>
        /// <param name="parentProductID">探すエラー情報</param>
        /// <param name="errorList">エラーリスト</param>
        /// <returns></returns>
        private bool ExistsValue(FMAUpdateProductId parentProductID, List<FMAUpdateReleaseStatus> errorList)
		{
			// A linear search by product only. The Save methods use it to choose between renewing
			// an existing entry and appending a new one.
			if (errorList == null || errorList.Count == 0)
			{
				return false;
			}
			foreach (FMAUpdateReleaseStatus status in errorList)
			{
				if (status.productID == parentProductID)
				{
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// アップデートエラー情報の更新.
        /// </summary>
        /// <param name="errorStatus"></param>
        /// <param name="errorType"></param>
        /// <returns></returns>
        private FMAUpdateReleaseStatus RenewUpdateReleaseStatus(FMAUpdateReleaseStatus errorStatus, UpdateErrorType errorType)
        {
            // For example, count 2 with UpdateError becomes 3, and any count with None becomes 0;
            // the passed object is changed and also returned.
            if (errorType != UpdateErrorType.None)
            {
                errorStatus.updateErrorCount += 1;
            }
            else
            {
                errorStatus.updateErrorCount = 0;
            }
            errorStatus.updateErrorType = ((int)errorType);
            return errorStatus;
        }

        /// <summary>
        /// 通信エラー情報の更新.
        /// </summary>
        /// <param name="errorStatus"></param>
        /// <param name="errorType"></param>
        /// <returns></returns>
        private FMAUpdateReleaseStatus RenewNetworkReleaseStatus(FMAUpdateReleaseStatus errorStatus, NetworkErrorType errorType)
        {
            // None marks success, so the network count resets to 0; any other type adds 1. For
            // example, count 1 with NetworkError becomes 2.
            if (errorType != NetworkErrorType.None)
            {
                errorStatus.networkErrorCount += 1;
            }
            else
            {
                errorStatus.networkErrorCount = 0;
            }
            errorStatus.networkErrorType = (int)errorType;
            return errorStatus;
        }


        /// <summary>
        /// アップデートエラー作成
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="errorType"></param>
        /// <returns></returns>
        private FMAUpdateReleaseStatus CreateUpdateReleaseStatus(FMAUpdateProductId productID, UpdateErrorType errorType)
        {
            // New entries also pass through RenewUpdateReleaseStatus, so a failure type adds 1 to
            // the new object's starting count and None sets it to 0.
            FMAUpdateReleaseStatus status = new FMAUpdateReleaseStatus();
            status.productID = productID;
            return RenewUpdateReleaseStatus(status, errorType);
        }

        /// <summary>
        /// 通信エラー作成
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="errorType"></param>
        /// <returns></returns>
        private FMAUpdateReleaseStatus CreateNetworkReleaseStatus(FMAUpdateProductId productID, NetworkErrorType errorType)
        {
            // Same as CreateUpdateReleaseStatus, for the network count and type.
            FMAUpdateReleaseStatus status = new FMAUpdateReleaseStatus();
            status.productID = productID;
            return RenewNetworkReleaseStatus(status, errorType);
        }

        /// <summary>
        /// ファイル書込、読込のlock.
        /// </summary>
        /// <returns></returns>
		private static bool LockReleaseStatusFile()
        {
            // Static because writeMutex is static: all instances in this process share one lock,
            // and the Global\ name lets processes in other sessions share it too.
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "LockReleaseStatus().Start.");
            
            try
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "LockReleaseStatus().Mutex Get Waitting...");
                // Waits up to MUTEX_TIMEOUT, 5000 ms, and false means the time passed without
                // gaining ownership. Ownership belongs to the calling thread, so the matching
                // UnLockReleaseStatusFile must run on the same thread, which the try/finally in
                // LoadXML and SaveXML provides.
                if (!writeMutex.WaitOne(MUTEX_TIMEOUT, false))
                {
                    FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "LockReleaseStatus().Mutex Get Failed.");
                    return false;
                }
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "LockReleaseStatus().Mutex Get OK.");
                return true;
            }
            catch (Exception ex)
            {
                // When a previous owner ended without releasing, WaitOne throws
                // AbandonedMutexException even though this thread now owns the mutex. The catch
                // releases it and reports failure, so that read or write is skipped.
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Error, "LockReleaseStatus().Exception." + ex.ToString());
                UnLockReleaseStatusFile();
                return false;
            }
        }

        /// <summary>
        /// ファイル書込、読込のlock解除.
        /// </summary>
        private static void UnLockReleaseStatusFile()
        {
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "UnLockReleaseStatusFile().Start.");
            try
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "UnLockReleaseStatusFile().Release Mutex.");
                // ReleaseMutex throws ApplicationException when this thread does not own the
                // mutex, as after a failed lock; the catch logs that so the caller's finally
                // completes.
                writeMutex.ReleaseMutex();
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Detail, "UnLockReleaseStatusFile().Release Mutex OK.");
            }
            catch (Exception ex)
            {
                FMATrace.TraceLogWrite(FMATrace.TraceLogType.Warning, "UnLockReleaseStatusFile().Release Mutex Failed. Error =" + ex.ToString());
            }
            FMATrace.TraceLogWrite(FMATrace.TraceLogType.Info, "UnLockReleaseStatusFile().End.");
        }

        // Mutex.
        private static Mutex writeMutex = new Mutex(false, "Global\\jp.co.teldanex.fiscannerManager.Agent.ErrorState");
        #endregion
    }
}
