/*
 * Keeps a queue of requested agent tasks in two XML files that several processes share, guarded by
 * a global named mutex. RequestTask adds to the write file. GetAllTask collects pending work in
 * one of two ways: it renames the write file to the read file when no read file exists, or else
 * merges the write file's requests into the read file and deletes the write file. RemoveTask and
 * SetTaskData then edit entries in the read file only. Update and AutoUpdate requests share one
 * slot, so a newer one replaces the older, while other requests pile up in a list. A file that
 * fails to load or save is deleted, and its contents are treated as empty.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Threading;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Collections;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Request task file operations
    /// </summary>
    public class FMOperateReqFile
    {
        #region Declarations

        #region XML file names
        private const string WRITE_REQUEST_TASK_XML_NAME = "FMRequestTaskFile.xml";
        /// <summary>
        /// The read file name is the write file name with ".tmp" added. The constructor puts both
        /// files in the agent's common application location.
        /// </summary>
        private const string READ_REQUEST_TASK_XML_NAME = "FMRequestTaskFile.xml.tmp";
        #endregion

        #region Request task file lock
        /// <summary>Mutex name</summary>
        private const string REQTASKFILE_MUTEX_NAME = "Global\\jp.co.teldanex.fiscannerManager.reqtaskfilemutex";
        /// <summary>Mutex timeout (msec)</summary>
        private const int REQTASKFILE_MUTEX_TIMEOUT = 5000;
        #endregion

        #region Members
        /// <summary>Request task file mutex</summary>
        private Mutex reqTaskFileMutex;
        /// <summary>Trace</summary>
        private AMTrace trace = null;
        #endregion

        #region Internal variables
        /// <summary>
        /// These full paths are built once in the constructor and used by every file operation
        /// afterwards.
        /// </summary>
        string writeReqTaskXml = string.Empty;
        string readReqTaskXml = string.Empty;

        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        public FMOperateReqFile(AMTrace trace)
        {
            const string MethodName = "FMOperateReqFile.FMOperateReqFile";
            // A null trace is rejected first because every method logs through this.trace.
            if (null == trace)
            {
                throw new FMAException(FMAExceptionType.Error,
                                       FMAExceptionCause.Internal,
                                       "Trace not found.");
            }
            try
            {
                this.trace = trace;
                trace.Info(MethodName, "start.");

                writeReqTaskXml = System.IO.Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), WRITE_REQUEST_TASK_XML_NAME);
                readReqTaskXml = System.IO.Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), READ_REQUEST_TASK_XML_NAME);
                trace.Info(MethodName, String.Format("writeReqTaskXml={0}, readReqTaskXml={1}", writeReqTaskXml, readReqTaskXml));
                // The mutex is created here, so locking works only on an instance whose
                // constructor succeeded. Any failure in this block is logged and rethrown.
                SetMutexAccessRight(trace);

                trace.Info(MethodName, "end. (success)");
            }
            catch (Exception e)
            {
                trace.Error(MethodName, "end. (GetReqFilePath failed)");
                trace.Exception(MethodName, e);
                throw;
            }
        }

        /// <summary>
        /// Requests a task
        /// </summary>
        /// <param name="funcType"></param>
        /// <param name="delay"></param>
        public void RequestTask(FuncType funcType, int delay)
        {
            // This overload passes no task info, so the stored item carries null.
            RequestTask(funcType, delay, null);
        }

        /// <summary>
        /// Failures are only logged, whether the lock times out or saving throws. The request is
        /// then dropped, and the caller gets no exception or result that shows it.
        /// </summary>
        public void RequestTask(FuncType funcType, int delay, TaskInfo taskInfo)
        {
            const string MethodName = "FMOperateReqFile.RequestTask";
            trace.Info(MethodName, String.Format("start. funcType={0}, delay={1}, taskInfo={2}",
                funcType.ToString(), delay.ToString(), taskInfo == null ? "null" : taskInfo.ToString()));
            RequestTasks reqTasks = null;
            RequestTaskItem reqTaskItem = new RequestTaskItem(funcType, delay, taskInfo);
            try
            {
                // If the mutex is not obtained within 5000 ms the request is abandoned. The
                // finally block still calls UnLockTaskFile, which catches and ignores the
                // exception from releasing a mutex this thread does not own.
                if (false == LockTaskFile())
                {
                    trace.Error(MethodName, "end. return=ERROR_MUTEX  (LockTaskFile failed)");
                    return;
                }

                // When LoadAllTasks cannot read the write file but can delete it, it returns null.
                // The request then starts a fresh RequestTasks that holds only this item.
                reqTasks = LoadAllTasks(writeReqTaskXml);
                if (null == reqTasks)
                {
                    reqTasks = new RequestTasks();
                }
                // Update requests are kept as a single entry
                if (funcType == FuncType.Update || funcType == FuncType.AutoUpdate)
                {
                    reqTasks.Update = reqTaskItem;
                }
                else
                {
                    reqTasks.requestTasks.Add(reqTaskItem);
                }
                SetAllTasks(writeReqTaskXml, reqTasks);
                trace.Info(MethodName, "end. RequestTask() success.");
            }
            catch (Exception e)
            {
                trace.Error(MethodName, "end. RequestTask() failed.");
                trace.Exception(MethodName, e);
            }
            finally
            {
                UnLockTaskFile();
            }
        }

        /// <summary>
        /// Gets all requested tasks
        /// </summary>
        /// <param name="reqTaskList">Receives the requested tasks</param>
        public void GetAllTask(ref ArrayList reqTaskList)
        {
            const string MethodName = "FMOperateReqFile.GetAllTask";
            trace.Detail(MethodName, "start.");

            RequestTasks reqTasks = null;
            bool ret = false;

            // With no read file, the whole write file is promoted by renaming. If the write file
            // is also missing, the rename fails and the caller's list is left as it was passed in.
            if (!System.IO.File.Exists(readReqTaskXml))
            {
                trace.Detail(MethodName, "ReadFile is not Exist.Rename File");
                ret = RenameFile();
                if (ret == false)
                {
                    trace.Detail(MethodName, "end. return=null  (Read/Write XML not exist)");
                    return;
                }

                // The renamed file is read after RenameFile has already released the mutex.
                reqTasks = LoadAllTasks(readReqTaskXml);

            }
            else
            {
                trace.Detail(MethodName, "ReadFile is Exist.");
                // An existing read file still holds earlier tasks; ReadAllRequestTasks folds any
                // newer write-file requests into it.
                reqTasks = ReadAllRequestTasks();
            }

            // Append the update request to the list
            if (reqTasks != null)
            {
                // The caller's reference is replaced by the loaded list itself rather than filled,
                // and the Update item is added to that same list object, after all other requests.
                // When reqTasks is null, the caller's list is untouched.
                reqTaskList = reqTasks.requestTasks;
                if (reqTasks.Update != null)
                {
                    reqTaskList.Add(reqTasks.Update);
                }
            }

            trace.Detail(MethodName, "end.");

        }

        /// <summary>
        /// Removes a task
        /// </summary>
        /// <param name="taskID"></param>
        public void RemoveTask(string taskID)
        {
            // The trace name is "DeleteTask", so log searches for this method must use that name.
            const string MethodName = "FMOperateReqFile.DeleteTask";
            trace.Info(MethodName, String.Format("start. taskID={0}", taskID));

            RequestTasks reqTasks = null;
            // This try has no catch, so an exception from saving reaches the caller after the
            // finally block releases the mutex.
            try
            {
                if (false == LockTaskFile())
                {
                    trace.Error(MethodName, "end. return=ERROR_MUTEX  (LockTaskFile failed)");
                    return;
                }

                // Only the read file is searched, so a task still waiting in the write file cannot
                // be removed until GetAllTask has moved it across.
                reqTasks = LoadAllTasks(readReqTaskXml);
                if (null != reqTasks)
                {
                    // When the ID matches the Update slot, only that slot is cleared and the list
                    // is not searched. Otherwise the list is scanned from the end, and only the
                    // last matching item is removed. The file is rewritten even when nothing
                    // matched.
                    if ((null != reqTasks.Update) && (reqTasks.Update.TaskID == taskID))
                    {
                        reqTasks.Update = null;
                    }
                    else
                    {
                        for (int i = reqTasks.requestTasks.Count - 1; 0 <= i; i--)
                        {
                            RequestTaskItem reqTaskItem = (RequestTaskItem)reqTasks.requestTasks[i];
                            if (reqTaskItem.TaskID == taskID)
                            {
                                reqTasks.requestTasks.RemoveAt(i);
                                trace.Info(MethodName, "delete reqTaskItem success.");
                                break;
                            }
                        }
                    }

                    SetAllTasks(readReqTaskXml, reqTasks);
                }
                trace.Info(MethodName, "end.");
            }
            finally
            {
            UnLockTaskFile();
            }
        }

        /// <summary>
        /// Sets the data of a task
        /// </summary>
        /// <param name="taskID"></param>
        /// <param name="taskData"></param>
        public void SetTaskData(string taskID, string[] taskData)
        {
            const string MethodName = "FMOperateReqFile.SetTaskData";
            // String.Join throws on a null taskData here, before any lock is taken.
            trace.Info(MethodName, String.Format("start. taskID={0}, taskData={1}", taskID, String.Join(",", taskData)));

            RequestTasks reqTasks = null;
            try
            {
                if (false == LockTaskFile())
                {
                    trace.Error(MethodName, "end. return=ERROR_MUTEX  (LockTaskFile failed)");
                    return;
                }

                reqTasks = LoadAllTasks(readReqTaskXml);
                if (null != reqTasks)
                {
                    // Only list items are searched, so the item in the Update slot cannot receive
                    // data. The file is saved only when a matching item is found, and only the
                    // first match from the front is changed.
                    foreach (RequestTaskItem reqTaskItem in reqTasks.requestTasks)
                    {
                        if (reqTaskItem.TaskID == taskID)
                        {
                            reqTaskItem.Data = taskData;
                            SetAllTasks(readReqTaskXml, reqTasks);
                            trace.Info(MethodName, "fill data to reqTaskItem success.");
                            break;
                        }
                    }
                }
                trace.Info(MethodName, "end.");
            }
            finally
            {
                UnLockTaskFile();
            }
        }

        #endregion

        #region XML file operations
        /// <summary>
        /// Writes all tasks to the XML file
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="reqTasks"></param>
        private void SetAllTasks(string filename, RequestTasks reqTasks)
        {
            const string MethodName = "FMOperateReqFile.SetAllTasks";
            trace.Info(MethodName, "start.");
            // The loop allows two attempts: after a failed write the file is deleted and the write
            // is tried once more. If the deletion fails, the original exception is rethrown. If
            // both attempts fail but both deletions succeed, the method returns without error and
            // the file no longer exists.
            for (int i = 2; i > 0; i--)
            {
                try
                {
                    System.Xml.Serialization.XmlSerializer xs = new XmlSerializer(typeof(RequestTasks));
                    using (FileStream fs = AMUtil.OpenFileToWrite(filename))
                    {
                        xs.Serialize(fs, reqTasks);

                        trace.Info(MethodName, "end. SetAllTasks success.");
                        break;
                    }
                }
                catch (Exception e)
                {
                    trace.Error(MethodName, "Serialize failed. try to delete requestfile");
                    trace.Exception(MethodName, e);
                    // Delete the broken XML file
                    if (DeleteReqFile(filename) == false)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Reads all tasks from the XML file
        /// </summary>
        /// <param name="filename">XML file</param>
        /// <returns></returns>
        private RequestTasks LoadAllTasks(string filename)
        {
            const string MethodName = "FMOperateReqFile.LoadAllTasks";
            trace.Detail(MethodName, "start.");

            RequestTasks reqTasks = null;
            try
            {
                reqTasks = null;
                System.Xml.Serialization.XmlSerializer xs = new XmlSerializer(typeof(RequestTasks));
                using (FileStream fs = AMUtil.OpenFileToRead(filename))
                {
                    reqTasks = (RequestTasks)xs.Deserialize(fs);
                }
                trace.Detail(MethodName, "end. LoadAllTasks success.");
                return reqTasks;
            }
            catch (Exception e)
            {
                trace.Error(MethodName, "Deserialize failed. try to delete requestfile");
                trace.Exception(MethodName, e);
                // Delete the broken XML file
                if (DeleteReqFile(filename) == false)
                {
                    throw;
                }
                return null;
            }

        }

        private RequestTasks ReadAllRequestTasks()
        {
            const string MethodName = "FMOperateReqFile.ReadAllRequestTasks";
            trace.Detail(MethodName, "start.");

            RequestTasks writeReqTasks = null;
            RequestTasks readReqTasks = null;

            // The write file is loaded and deleted while the mutex is held, so no RequestTask can
            // add to it between the load and the delete.
            if (File.Exists(writeReqTaskXml))
            {
                try
                {
                    if (false == LockTaskFile())
                    {
                        trace.Error(MethodName, "end. return=ERROR_MUTEX  (LockTaskFile failed)");
                        // On lock failure this returns null without reading the read file, so
                        // GetAllTask hands back nothing even when the read file holds tasks.
                        return null;
                    }
                    writeReqTasks = LoadAllTasks(writeReqTaskXml);


                    trace.Detail(MethodName, "Load WriteTasks success.");
                    FMACommonLib.DeleteFile(writeReqTaskXml);
                    trace.Detail(MethodName, "Del success.");
                }
                finally
                {
                    UnLockTaskFile();
                }
            }

            // The read file is loaded after the mutex has been released.
            readReqTasks = LoadAllTasks(readReqTaskXml);

            if (writeReqTasks == null)
            {
                trace.Detail(MethodName, "end. (WriteReq is NULL.)");
                return readReqTasks;
            }

            // Write-file requests are added after the existing read-file ones, a write-file Update
            // replaces the read file's Update, and the merged set is saved back to the read file.
            AddReadRequestTask(writeReqTasks, ref readReqTasks);

            if (readReqTasks != null)
            {
                trace.Detail(MethodName, "Merged Data Read XML Write.");
                SetAllTasks(readReqTaskXml, readReqTasks);
            }

            trace.Detail(MethodName, "end.(Write Req is Exists.)");
            return readReqTasks;
        }

        /// <summary>
        /// Adds the written tasks to the read tasks
        /// </summary>
        /// <param name="writeTasks">Tasks of the write file</param>
        /// <param name="readTasks">Tasks of the read file</param>
        private void AddReadRequestTask(RequestTasks writeTasks, ref RequestTasks readTasks)
        {
            String MethodName = "FMOperateReqFile.AddRequestTask";
            trace.Info(MethodName, "start.");

            // A null read set, from a missing or unreadable read file, becomes an empty set so
            // that the write-file requests are still kept.
            if (readTasks == null)
            {
                readTasks = new RequestTasks();
            }

            // Update request
            if (writeTasks.Update != null)
            {
                // An Update from the read file survives only when the write file carries none.
                readTasks.Update = writeTasks.Update;
            }

            // Other requests
            if (writeTasks.requestTasks != null)
            {
                foreach (RequestTaskItem item in writeTasks.requestTasks)
                {
                    readTasks.requestTasks.Add(item);
                }
            }

            trace.Info(MethodName, "End.");
        }

        /// <summary>
        /// Deletes the XML file
        /// </summary>
        private bool DeleteReqFile(string filename)
        {
            const string MethodName = "FMOperateReqFile.DeleteReqFile";
            bool ret = false;
            // Success is judged afterwards by the file being absent, not by this call, so a file
            // that was already missing counts as deleted. Exceptions from this call are not caught
            // here.
            FMACommonLib.DeleteFile(filename);
            try
            {
                if (!System.IO.File.Exists(filename))
                {
                    ret = true;
                }
            }
            catch (Exception e)
            {
                trace.Error(MethodName, "DeleteReqFile() failed.");
                trace.Exception(MethodName, e);
            }
            return ret;

        }

        /// <summary>
        /// Renames the write file to the read file
        /// </summary>
        private bool RenameFile()
        {
            const string MethodName = "FMOperateReqFile.RenameFile";
            trace.Detail(MethodName, "start.");
            bool ret = false;
            try
            {
                ret = LockTaskFile();
                if (ret == false)
                {
                    trace.Error(MethodName, "end. return=null  (LockTaskFile failed)");
                    return ret;
                }
                try
                {
                    // File.Move fails when the write file is missing or the read file already
                    // exists. Either failure is caught below and reported as false.
                    System.IO.File.Move(writeReqTaskXml, readReqTaskXml);
                    trace.Info(MethodName, "end. result=true.");
                    return true;
                }
                finally
                {
                    // The mutex is released before the outer catch logs any failure.
                    UnLockTaskFile();
                }
            }
            catch (Exception e)
            {
                trace.Error(MethodName, "end. return=false  (rename failed)");
                trace.Exception(MethodName, e);
                return false;
            }
        }

        /// <summary>
        /// Locks the task file
        /// </summary>
        /// <returns></returns>
        private bool LockTaskFile()
        {
            const string MethodName = "FMOperateReqFile.LockTaskFile";

            int waitTime = REQTASKFILE_MUTEX_TIMEOUT;

            try
            {
                // The wait lasts up to REQTASKFILE_MUTEX_TIMEOUT (5000 ms), and false is returned
                // on timeout.
                bool isLocked = this.GetMutexLock(reqTaskFileMutex, waitTime);
                return isLocked;
            }
            catch (Exception)
            {
                // An exception during the wait is answered by releasing the mutex and reporting
                // false. With an abandoned mutex, .NET grants ownership before it throws, so this
                // release frees it for others.
                UnLockTaskFile();
                return false;
            }
        }

        /// <summary>
        /// Unlocks the task file
        /// </summary>
        private void UnLockTaskFile()
        {
            try
            {
                // A Mutex is owned by a thread, so the release must run on the thread that locked
                // it. ReleaseMutex throws when this thread does not own the mutex, and that
                // exception is ignored, so calling this after a failed lock has no effect.
                reqTaskFileMutex.ReleaseMutex();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Waits for the mutex
        /// </summary>
        /// <param name="mutex"></param>
        /// <param name="waitTime"></param>
        /// <returns></returns>
        private bool GetMutexLock(Mutex mutex, int waitTime)
        {
            // The wait succeeds only when ownership is granted within waitTime; the false argument
            // means the wait does not leave the synchronization context.
            if (!mutex.WaitOne(waitTime, false))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Creates the mutex with its access rights
        /// </summary>
        /// <param name="trace"></param>
        private void SetMutexAccessRight(AMTrace trace)
        {
            const string MethodName = "FMOperateReqFile.SetMutexAccessRight";
            trace.Info(MethodName, "start.");

            // The access rule lets processes running under other accounts open and wait on the
            // mutex. The Global\ prefix places the name in the namespace that all sessions share.
            MutexSecurity mutexSecurity = new MutexSecurity();
            MutexAccessRule mutexAccessRule =
               new MutexAccessRule(new SecurityIdentifier("S-1-1-0") // Everyone
               , MutexRights.FullControl, AccessControlType.Allow);
            mutexSecurity.AddAccessRule(mutexAccessRule);

            bool isCreate;
            // If a mutex with this name already exists, that mutex is opened and the security
            // passed here does not apply to it.
            this.reqTaskFileMutex = new Mutex(false, REQTASKFILE_MUTEX_NAME, out isCreate, mutexSecurity);

            trace.Info(MethodName, "end.");
        }
        #endregion


        #region Definitions
        /// <summary>Request type</summary>
        public enum FuncType
        {
            /// <summary>
            /// The values count up from 0 to NotifySupportStatus at 9, and the last three are fixed
            /// at 10, 11 and 12.
            /// </summary>
            Inventory,
            GetStatistics,
            /// <summary>
            /// Update and AutoUpdate are the only types that RequestTask stores in the single
            /// Update slot instead of the list.
            /// </summary>
            Update,
            AutoUpdate,
            SendStatus,
            CheckServerInfo,
            SendSOPEvent,
            SendConsumablesAndReplacingInfo,
            SendMailScannerInfo,
            NotifySupportStatus,
            AgentMaintenance = 10,
            Error = 11,
            MasterUpdate = 12,
        }
        #endregion      
    }

}
