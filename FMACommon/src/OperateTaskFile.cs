using System;
using System.Text;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml.Serialization;
using System.Xml;
using jp.co.teldanex.AriesManager.AriesUtil;
using jp.co.teldanex.fiscannerManager.Agent;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Reads and writes the task file
    /// </summary>
    public class OperateTaskFile
    {
        #region CONST
        private const String WRITE_TASK_XML_NAME = "FMTaskFile.xml"; // name of taskXML to write
        private const String READ_TASK_XML_NAME = "FMTaskFile.xml.tmp"; // name of taskXML to read
        private const String XML_DECLARATION_VER = "1.0"; // XML information used in engraving the document 
        private const String XML_DECLARATION_ENC = "UTF-8"; // XML information used in engraving the document
        private const String TASK_XML_VERSION = "100"; // XML version

        // constants for operating the task xml
        private const String ELEM_TASKS = "Tasks";
        private const String ELEM_XMLINFO = "XMLInfo";
        private const String ELEM_VERSION = "Version";
        private const String ELEM_EVENT = "Event";
        private const String ELEM_SENDMETHOD = "SendMethod";
        private const String ELEM_LOGDATETIME = "LogDatetime";
        private const String ELEM_DATA = "data";

        // Node path for specifying data
        private const String NODEPATH_EVENT = "Tasks/Event";

        //　Name string of Mutex lock controlling task XML
        private const String TASKFILE_MUTEX_NAME = @"Global\jp.co.teldanex.fiscannerManager.taskfilemutex";
        private const int TASKFILE_MUTEX_TIMEOUT = 5000; // mutex obtainment wait time
        #endregion

        #region CONSTANT ENUM
        public enum SendMethod
        {
            Unknown = 0,
            NotifyScannerStatus = 1,
            InformInventory = 2,
            CheckServerInfo = 3
        }
        #endregion

        #region PRIVATE VARIABLE
        private static System.Threading.Mutex taskFileMutex;   // task file locking mutex

        private String writeTaskXml = String.Empty; // filename of taskXML to write
        private String readTaskXml = String.Empty;  // filename of taskXML to read

        private AMTrace trace;  // for log output

        private bool needSendServer;  // information regarding server cooperation is valid.
        #endregion

        #region Constructor
        /// <summary>
        /// OperateTaskFile Constructor
        /// </summary>
        /// <param name="trace">trace</param>
        public OperateTaskFile(AMTrace trace)
        {
            String method = "OperateTaskFile.OperateTaskFile";

            if(trace == null)
            {
                throw new FMAException(FMAExceptionType.Error, FMAExceptionCause.Internal, "Trace not found.");
            }

            try
            {
                this.trace = trace;
                trace.Info(method, "start.");

                // obtain the file path for task xml
                GetTaskFilePath();
                trace.Info(method, "end. (success)");

                // set the mutex for task file lock
                SetMutexAccessRight(trace);

                FMAUserSettingXml setting = new FMAUserSettingXml(trace);

                needSendServer = setting.Central_Registration;
                trace.Info(method, String.Format("needSendServer={0}", needSendServer));
            }
            catch (Exception e)
            {
                // fatal error since we could not obtain the install location
                trace.Error(method, "end. (GetTaskFileName failed)");
                trace.Exception(method, e);
                throw;
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// read read task xml
        /// </summary>
        /// <returns>current task (null if read task xml does not exist or user has read-only access to the read task xml)</returns>
        public TaskInfo ReadTask()
        {
            String method = "OperateTaskFile.ReadTask";
            Boolean result = false;

            TaskInfo taskInfo = null;

            try
            {
                // The read file is refilled only when it is missing or holds no Event, so queued
                // tasks are handed out from the read file first. The rename moves the whole write
                // file across, so every task written since the last swap becomes readable in one
                // step, and later writes start a fresh write file.
                if (!File.Exists(readTaskXml) || !IsTaskExist(readTaskXml) )
                {
                    // delete readtaskfile
                    FMACommonLib.DeleteFile(readTaskXml);

                    // obtain the lock for file operation
                    result = LockTaskFile();
                    if (!result)
                    {
                        trace.Error(method, "end. return=null  (LockTaskFile failed)");
                        return null;
                    }

                    // write XML does not exist; no task yet
                    // rename writeTaskXml -> readTaskXml
                    result = RenameFile(writeTaskXml, readTaskXml);
                    // The lock is released before the result is checked, so both outcomes of the
                    // rename leave the mutex free.
                    UnLockTaskFile();

                    if (!result)
                    {
                        return null;
                    }
                }

                // do nothing if the readTaskXml file exists but is readonly
                if ((File.GetAttributes(readTaskXml) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    trace.Info(method, "end. return=null  (Read XML is ReadOnly)");
                    return null;
                }

                XmlDocument xmlDoc = new XmlDocument();
                // A null resolver stops the loaded document from fetching any external resource it
                // references.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(readTaskXml);

                // Only the first Event is returned. It stays in the file until DeleteCurrentTask
                // removes it, so calling this twice without a delete returns the same task.
                taskInfo = ReadDataFromNode(xmlDoc);
                if (taskInfo == null)
                {
                    // An Event that cannot be turned back into a task is removed so that the
                    // queue can move on to the next one.
                    DeleteCurrentTask();
                    return null;
                }
            }
            catch (XmlException e)
            {
                // An unreadable read file is discarded, together with any tasks still in it, so
                // that the next call can fall back to the write file.
                FMACommonLib.DeleteFile(readTaskXml);
                trace.Error(method, "end. return=null  (Xml Load or Operate failed)");
                trace.Exception(method, e);
                return null;
            }
            catch (IOException e)
            {
                trace.Error(method, "end. return=null  (File access(W/R) failed)");
                trace.Exception(method, e);
                return null;
            }
            catch (UnauthorizedAccessException e)
            {
                trace.Error(method, "end. return=null  (File access denyed)");
                trace.Exception(method, e);
                return null;
            }

            return taskInfo;
        }

        /// <summary>
        /// Check whether a task exists in the file
        /// </summary>
        private bool IsTaskExist(String taskfile)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // A load error here is thrown out to ReadTask, which catches XmlException and deletes
            // the file.
            xmlDoc.Load(taskfile);

            XmlNode eventNode = xmlDoc.SelectSingleNode(NODEPATH_EVENT);
            if (eventNode == null)
            {
                return false;
            }

            return true;

        }
        /// <summary>
        /// Rename File
        /// </summary>
        /// <param name="srcFile">Source file name</param>
        /// <param name="dstFile">Rename file name</param>
        /// <returns>true if the file was renamed</returns>
        private Boolean RenameFile(String srcFile, String dstFile)
        {
            String method = "OperateTaskFile.RenameFile";

            try
            {
                if (!File.Exists(srcFile)) { return false; }

                trace.Info(method, String.Format("start. srcFile={0} dstFile={1}", srcFile, dstFile));

                // File.Move throws when the destination already exists. ReadTask deletes the read
                // file before calling this, so the destination is always free on that path.
                File.Move(srcFile, dstFile);

                trace.Info(method, "end. return=true");
                return true;
            }
            catch (Exception e)
            {
                trace.Error(method, "end. return=false  (rename failed)");
                trace.Exception(method, e);
                return false;
            }
        }
        /// <summary>
        /// Get task information from the node
        /// </summary>
        /// <param name="xmlDoc">Acquired xmldocument</param>
        /// <returns>task infomation(null if no task existt）</returns>
        private TaskInfo ReadDataFromNode(XmlDocument xmlDoc)
        {
            TaskInfo taskInfo = null;

            XmlNode eventNode = xmlDoc.SelectSingleNode(NODEPATH_EVENT);
            if(eventNode == null)
            {
                return null;
            }

            // The task is stored as serialized XML text inside the Event element, so InnerText
            // gives back the serializer's output. A deserialization failure yields null.
            taskInfo = DeserializeTaskInfo(eventNode.InnerText);

            return taskInfo;
        }

        /// <summary>
        /// Write task information on task information xml
        /// </summary>
        /// <param name="taskInfo">Task to be transmitted</param>
        /// <returns>result</returns>
        public bool WriteTask(TaskInfo taskInfo)
        {
            String method = "OperateTaskFile.WriteTask";
            bool result = false;

            // do nothing if no cooperation with the server
            if (!needSendServer)
            {
                return true;
            }

            // do nothing if task is null
            if (taskInfo == null)
            {
                trace.Info(method, "end. return=false  (input taskInfo is null)");
                return false;
            }

            trace.Info(method, String.Format("start. taskInfo={0}", taskInfo.ToString()));

            if (!LockTaskFile())
            {
                trace.Error(method, String.Format("end. return=false  (WriteTask can't lock {0})", writeTaskXml));
                return false;
            }

            try
            {
                // create the task file if it doesn't exist
                CreateTaskFile(writeTaskXml);

                // Read SendTaskFile
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(writeTaskXml);

                result = WriteDataToNode(xmlDoc, taskInfo);
            }
            catch (XmlException e)
            {
                // A corrupt write file is deleted, along with every task still queued in it; the
                // next write starts a new file.
                FMACommonLib.DeleteFile(writeTaskXml);
                trace.Error(method, String.Format("end. return=false  (Xml Load or Operate failed. delete XML {0})", writeTaskXml));
                trace.Exception(method, e);
            }
            catch (System.Threading.ThreadInterruptedException)
            {
                trace.Info(method, "catch ThreadInterruptedException. exit this thread.");
                // This is rethrown so that a thread being interrupted still exits. The finally
                // block releases the lock first.
                throw;
            }
            catch (Exception e)
            {
                trace.Error(method, "end. return=false  (exception)");
                trace.Exception(method, e);
            }
            finally
            {
                UnLockTaskFile();
            }

            trace.Info(method, String.Format("end. return={0}", result.ToString()));
            return result;
        }

        /// <summary>
        /// Create task information XML
        /// </summary>
        /// <param name="taskFilename">Full path name of the task information XML to be newly created</param>
        private void CreateTaskFile(String taskFilename)
        {
            String method = "OperateTaskFile.CreateTaskFile";

            trace.Info(method, String.Format("start. taskFilename={0}", taskFilename));

            // if the file does not exist 
            if (!File.Exists(taskFilename))
            {
                // Create XML document
                XmlDocument xmlDom = new XmlDocument();
                XmlDeclaration declaration = xmlDom.CreateXmlDeclaration(XML_DECLARATION_VER, XML_DECLARATION_ENC, null);
                XmlElement elemTasks = xmlDom.CreateElement(ELEM_TASKS);
                XmlElement elemXmlinfo = xmlDom.CreateElement(ELEM_XMLINFO);
                XmlElement elemVersion = xmlDom.CreateElement(ELEM_VERSION);
                // The version is written only when a new file is created; an existing file keeps
                // whatever version it already has.
                elemVersion.InnerText = TASK_XML_VERSION;

                xmlDom.AppendChild(declaration);
                xmlDom.AppendChild(elemTasks);
                elemTasks.AppendChild(elemXmlinfo);
                elemXmlinfo.AppendChild(elemVersion);

                SaveXMLFile(xmlDom, taskFilename);

                trace.Info(method, "end. (Create New taskXml Success)");
            }
        }

        /// <summary>
        /// Write task information on node
        /// </summary>
        /// <param name="taskInfo">Task information to be written on node</param>
        /// <param name="xmlDoc">XmlDocument read from task information XML</param>
        /// <returns>Writing results</returns>
        private bool WriteDataToNode(XmlDocument xmlDoc, TaskInfo taskInfo)
        {
            String method = "OperateTaskFile.WriteDataToNode";

            trace.Info(method, String.Format("start. taskInfo={0}", taskInfo.ToString()));

            // serialize taskinfo
            String taskInfo_serialized = SerializeTaskInfo(taskInfo);
            // An empty serialization result counts as a failure, and nothing is appended to the
            // file.
            if (String.IsNullOrEmpty(taskInfo_serialized))
            {
                trace.Info(method, "end. return=false. data serializing failed. New task is not appended.");
                return false;
            }

            // writing root element（Tasks）
            XmlNode xmlElem_Tasks = xmlDoc.DocumentElement;

            // writing "Event" element
            XmlElement xmlElem_newTask = xmlDoc.CreateElement(ELEM_EVENT); // XMLElemEvent
            // New tasks go to the end of Tasks, after XMLInfo. The reader takes the first Event,
            // so tasks are read back in the order they were written.
            xmlElem_Tasks.AppendChild(xmlElem_newTask);

            // write serialized task information in innertext
            xmlElem_newTask.InnerText = taskInfo_serialized;

            // Save XML document
            SaveXMLFile(xmlDoc, writeTaskXml);

            trace.Info(method, "end. return=true");
            return true;
        }
        /// <summary>
        ///  Save XML document
        /// </summary>
        /// <param name="xmlDoc">XmlDocument to be saved</param>
        /// <param name="taskFile">Full path name for task information XML</param>
        private void SaveXMLFile(XmlDocument xmlDoc, String taskFile)
        {
            String method = "OperateTaskFile.SaveXMLFile";
            trace.Info(method, "start. taskFilename=" + taskFile);

            int retry = 0;
            // Save is tried up to 20 times, 300 ms apart. That is about 5.7 seconds of sleep in
            // total before the last exception is rethrown to the caller.
            while (true) // normally exit the loop
            {
                try
                {
                    xmlDoc.Save(taskFile);
                    break;
                }
                catch
                {
                    trace.Info(method, "SaveXMLFile retry.");
                    retry++;
                    // Counting to 20 gives at most 20 save attempts: the 20th failure rethrows
                    // without sleeping.
                    if (retry >= 20)
                    {
                        trace.Info(method, "SaveXMLFile failed.");
                        throw;
                    }
                }

                System.Threading.Thread.Sleep(300);
            }
            
            trace.Info(method, "end.");
        }

        /// <summary>
        /// Delete current task information
        /// </summary>
        public void DeleteCurrentTask()
        {
            String method = "OperateTaskFile.DeleteCurrentTask";

            trace.Info(method, "start.");

            try
            {
                // This runs without the mutex, because the read file is not touched by writers.
                if (!File.Exists(readTaskXml))
                {
                    trace.Info(method, "read taskfile doesn't exist");
                    return;
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;

                // Read Current TaskFile
                xmlDoc.Load(readTaskXml);

                // Delete "Event" node
                XmlNode eventNode = xmlDoc.SelectSingleNode(NODEPATH_EVENT);
                if (eventNode != null)
                {
                    XmlNode parentNode = eventNode.ParentNode;
                    // Only the first Event is removed, which matches the task ReadTask returned.
                    parentNode.RemoveChild(eventNode);

                    // Save deletion at xmldocument
                    SaveXMLFile(xmlDoc, readTaskXml);

                    trace.Info(method, "delete task success.");
                }
            }
            catch (XmlException e)
            {
                // A corrupt read file is discarded, together with every task left in it.
                FMACommonLib.DeleteFile(readTaskXml);
                trace.Info(method, String.Format("Xml Load or Operate failed. delete XML {0}", readTaskXml));
                trace.Exception(method, e);
                return;
            }
            catch (IOException e)
            {
                trace.Error(method, "end. return=null  (File access(W/R) failed)");
                trace.Exception(method, e);
                return;
            }
        }

        /// <summary>
        /// Delete task file
        /// </summary>
        public void DeleteTaskFile()
        {
            String method = "OperateTaskFile.DeleteTaskFile";

            try
            {
                if (!LockTaskFile())
                {
                    trace.Error(method, "return=false. lock taskfile failed.");
                    return;
                }

                // Both files are deleted under the lock, so no writer can append in between the
                // two deletions.
                FMACommonLib.DeleteFile(readTaskXml);
                FMACommonLib.DeleteFile(writeTaskXml);

                trace.Info(method, "delete taskfiles success.");
                return;
            }
            catch (Exception e)
            {
                trace.Error(method, "delete old taskfile failed.");
                trace.Exception(method, e);
                return;
            }
            finally
            {
                // This also runs when the lock was not obtained. The release call then throws, and
                // UnLockTaskFile swallows that exception.
                UnLockTaskFile();
            }
        }
        #endregion

        #region Private Method
        /// <summary>
        /// GettaskFilePath for reading and writing
        /// </summary>
        private void GetTaskFilePath()
        {
            String method = "OperateTaskFile.GetTaskFilePath";

            trace.Info(method, "start.");

            // get the static path of FMA common app.

            writeTaskXml = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), WRITE_TASK_XML_NAME);
            // Both files sit in the same folder, so File.Move is a rename inside one directory.
            readTaskXml = Path.Combine(FMACommonLib.GetAgentCommonAppLocation(), READ_TASK_XML_NAME);

            trace.Info(method, String.Format("end. writeTaskXml={0}, readTaskXml={1}", writeTaskXml, readTaskXml));
        }

        /// <summary>
        /// Set the mutex authority access 
        /// </summary>
        private static void SetMutexAccessRight(AMTrace trace)
        {
            String method = "OperateTaskFile.SetMutexAccessRight";

            trace.Info(method, "start.");

            MutexSecurity mutexSecurity = new MutexSecurity();
            MutexAccessRule mutexRule = new MutexAccessRule(
                new SecurityIdentifier("S-1-1-0"), // SID of Everyone.
                MutexRights.FullControl,
                AccessControlType.Allow);

            mutexSecurity.AddAccessRule(mutexRule);

            bool createdNew = false;
            // The mutex is stored in a static field, so every instance created in this process
            // shares the last mutex opened. If it already exists, the existing mutex is opened and
            // the security passed here is not applied.
            taskFileMutex = new System.Threading.Mutex(false, TASKFILE_MUTEX_NAME, out createdNew, mutexSecurity);

            trace.Info(method, "end.");
        }

        /// <summary>
        /// get the Mutex lock for task file operation
        /// </summary>
        /// <returns>true: successfully locked, otherwise false</returns>
        private static bool LockTaskFile()
        {
            int TASKFILE_WAITTIME = TASKFILE_MUTEX_TIMEOUT;
            try
            {
                // WaitOne can throw AbandonedMutexException when another holder exits without
                // releasing. That case is caught here, and the lock is reported as not taken.
                return GetMutexLock(taskFileMutex, TASKFILE_WAITTIME);
            }
            catch (Exception)
            {
                UnLockTaskFile();
                return false;
            }
        }

        /// <summary>
        /// Unlock mutex of task file.
        /// </summary>
        private static void UnLockTaskFile()
        {
            try
            {
                // Release throws when this thread does not own the mutex. The exception is
                // swallowed, so this method can be called on any path.
                taskFileMutex.ReleaseMutex();
            }
            catch (Exception)
            {
            }
        }
        private static bool GetMutexLock(System.Threading.Mutex mutex, int waitTime)
        {
            // The wait is bounded at 5000 ms; on timeout the caller gets false and skips the file
            // operation.
            if (!mutex.WaitOne(waitTime, false))
            {
                return false;
            }

            return true;
        }


        private String SerializeTaskInfo(TaskInfo taskInfo)
        {
            String method = "OperateTaskFile.SerializeTaskInfo";

            trace.Info(method, String.Format("start. taskInfo={0}", taskInfo.ToString()));

            String result = null;

            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(TaskInfo));

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    xmlSerializer.Serialize(memoryStream, taskInfo);
                    // The serializer writes UTF-8, so the bytes are decoded with the same
                    // encoding. Any byte order mark in the output ends up in the stored text.
                    result = Encoding.UTF8.GetString(memoryStream.ToArray());
                    trace.Info(method, String.Format("serialize success. return={0}", result));
                }

                return result;
            }
            catch (Exception e)
            {
                trace.Error(method, "end. return=null  (error in serialization)");
                trace.Exception(method, e);
                return null;
            }
        }

        private TaskInfo DeserializeTaskInfo(String info_serialized)
        {
            String method = "OperateTaskFile.DeserializeTaskInfo";
            trace.Info(method, String.Format("start. info_serialized={0}", info_serialized));
            TaskInfo result = null;

            try
            {
                // The stored text is encoded back to UTF-8 so that it matches what
                // SerializeTaskInfo produced.
                Byte[] bytes = Encoding.UTF8.GetBytes(info_serialized);

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(TaskInfo));
                using (MemoryStream memoryStream = new MemoryStream(bytes))
                {
                    result = (TaskInfo)xmlSerializer.Deserialize(memoryStream);
                    trace.Info(method, String.Format("end. return={0}  (deserialize success)", result.ToString()));
                }
                return result;
            }
            catch (Exception e)
            {
                trace.Error(method, "end. return=null  (error in deserialization)");
                trace.Exception(method, e);
                return null;
            }
        }
        #endregion
    }
}
