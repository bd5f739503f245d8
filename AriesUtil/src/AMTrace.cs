using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// Contains trace implementation.
    /// Following example describes how to write trace.
    /// </summary>
    /// <example>
    /// This example shows how to write trace using AMTrace class.
    /// <code>
    /// AMTrace trace = new AMTrace("C:/traces/TEST.log", AMTrace.Priotity.Info, 1024, 5);
    /// trace.Detail("This is a method name.", "This is a detail message");
    /// trace.Info("This is a method name.", "This is an info message");
    /// trace.Warning("This is a method name.", "This is a warning message");
    /// trace.Error("This is a method name.", "This is an error message.");
    /// trace.Dispose();
    /// </code>
    /// </example>
    public class AMTrace : IDisposable
    {
        /// <summary>
        /// Constant that indicates a trace should be rorated by size.
        /// </summary>
        public const string SWITCH_SIZE = "size";
        /// <summary>
        /// Constant that indicates a trace should be rorated by days.
        /// </summary>
        public const string SWITCH_DAYS = "days";
        /// <summary>
        /// Constant that indicates detail.
        /// </summary>
        public const string PRIORITY_DETAIL = "detail";
        /// <summary>
        /// Constant that indicates info.
        /// </summary>
        public const string PRIORITY_INFO = "info";
        /// <summary>
        /// Constant that indicates warning.
        /// </summary>
        public const string PRIORITY_WARNING = "warning";
        /// <summary>
        /// Constant that indicates error.
        /// </summary>
        public const string PRIORITY_ERROR = "error";
        /// <summary>
        /// Minimum size to keep a trace.
        /// </summary>
        public const int MIN_TRACE_SIZE = 1;
        /// <summary>
        /// Maximum size to keep a trace.
        /// </summary>
        public const int MAX_TRACE_SIZE = 102400;
        /// <summary>
        /// Mininum value to create a gnerations of a trace.
        /// </summary>
        public const int MIN_TRACE_GENERATION = 1;
        /// <summary>
        /// Maximum value to create a gnerations of a trace.
        /// </summary>
        public const int MAX_TRACE_GENERATION = 5;
        /// <summary>
        /// Mininum days to keep a trace on the file system.
        /// </summary>
        public const int MIN_TRACE_DAYS = 1;
        /// <summary>
        /// Maximum days to keep a trace on the file system.
        /// </summary>
        public const int MAX_TRACE_DAYS = 31;
        /// <summary>
        /// String that indicates detail.
        /// </summary>
        private const string DETAIL_STRING = "DETAIL";
        /// <summary>
        /// String that indicates info.
        /// </summary>
        private const string INFO_STRING = "INFO";
        /// <summary>
        /// String that indicates warning.
        /// </summary>
        private const string WARNING_STRING = "WARNING";
        /// <summary>
        /// String that indicates error.
        /// </summary>
        private const string ERROR_STRING = "ERROR";
        /// <summary>
        /// Pattern of suffix of a trace rotated by days.
        /// </summary>
        private const string DAYS_SUFFIX_PATTERN = "yyyyMMdd";
        /// <summary>
        /// Class that indicates a switch to determine whether a trace should be created by size or days.
        /// </summary>
        internal enum Switch
        {
            Size = 1,       // A trace should be rotated by size.
            Days = 2,       // A trace should be rotated by days.
        }
        /// <summary>
        /// Enum that supports priority of a trace.
        /// </summary>
        public enum Priotity
        {
            Detail = 0,     // Detail
            Info = 1,       // Infomation
            Warning = 2,    // Warning
            Error = 3,      // Error
            Unknown = 9,    // Unknown
        }

        /// <summary>
        /// StreamWriter to write a trace.
        /// </summary>
        private StreamWriter writer;
        /// <summary>
        /// Priority.
        /// </summary>
        private Priotity priority = Priotity.Info;
        /// <summary>
        /// Rotation switch.
        /// </summary>
        private Switch traceSwitch;
        /// <summary>
        /// Name of a trace file.
        /// </summary>
        private string traceFile;
        /// <summary>
        /// Trace size.
        /// </summary>
        private int traceSize;
        /// <summary>
        /// Number of generation to rotate a trace.
        /// </summary>
        private int traceGeneration;
        /// <summary>
        /// Number of days to save a trace.
        /// </summary>
        private int traceSaveDays;
        /// <summary>
        /// Current size.
        /// </summary>
        private long currentSize = 0;
        /// <summary>
        /// Last date.
        /// </summary>
        private DateTime lastDate = DateTime.Now;
        /// <summary>
        /// String builder to build a trace.
        /// </summary>
        private StringBuilder sbuilder = new StringBuilder();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// Opens a trace file to write, that is rotated by size automatically.
        /// </remarks>
        /// <param name="traceFile">File name of a trace.</param>
        /// <param name="priority">Priority of a trace.</param>
        /// <param name="size">Size of one trace file.</param>
        /// <param name="generation">Generation.</param>
        /// <exception cref="AMException">Thrown when Constructor is failed.</exception>
        public AMTrace(String traceFile, Priotity priority, int size, int generation)
        {
            traceSwitch = Switch.Size;

            if (String.IsNullOrEmpty(traceFile))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal,
                    "traceFile is empty.");
            }

            this.traceFile = traceFile;
            this.priority = priority;

            if (size < MIN_TRACE_SIZE)
            {
                // A size below MIN_TRACE_SIZE falls back to 1024 bytes, that is 1 KB, the same as
                // a size of 1.
                this.traceSize = 1024;
            }
            else if (MAX_TRACE_SIZE < size)
            {
                // Values above MAX_TRACE_SIZE are capped at that many kilobytes, so the largest
                // limit is 102400 * 1024 = 104857600 bytes.
                this.traceSize = (MAX_TRACE_SIZE * 1024);
            }
            else
            {
                // The size is given in kilobytes and kept in bytes, for example 1024 becomes
                // 1048576.
                this.traceSize = (size * 1024);
            }

            if (generation < MIN_TRACE_GENERATION)
            {
                this.traceGeneration = MIN_TRACE_GENERATION;
            }
            else if (MAX_TRACE_GENERATION < generation)
            {
                this.traceGeneration = MAX_TRACE_GENERATION;
            }
            else
            {
                this.traceGeneration = generation;
            }

            try
            {
                FileInfo fi = new FileInfo(this.traceFile);
                if (fi.Exists)
                {
                    // The byte count of an existing file is carried over, so appending to a file
                    // that is already past the limit rotates it on the first write.
                    this.currentSize = fi.Length;
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess,
                    "Failed to access a trace file " + this.traceFile + ".", e);
            }

            // If the file cannot be opened, the constructor throws an AMException and no instance
            // is created.
            OpenWriter();

            // Output the first log.
            output(INFO_STRING, null, String.Format(
                "AMTrace({0}, {1}, {2:d}, {3:d}) .NET VL={4}",
                traceFile, PriorityToString(priority), (this.traceSize / 1024), this.traceGeneration,
                System.Runtime.InteropServices.RuntimeEnvironment.GetSystemVersion()));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// Opens a trace file to write, that is rotated by days automatically.
        /// </remarks>
        /// <param name="traceFile">File name of a trace.</param>
        /// <param name="priority">Priority of a trace.</param>
        /// <param name="days">Days to save a trace.</param>
        /// <exception cref="AMException">Thrown when Constructor is failed.</exception>
        public AMTrace(String traceFile, Priotity priority, int days)
        {
            traceSwitch = Switch.Days;

            if (String.IsNullOrEmpty(traceFile))
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal,
                    "traceFile is empty.");
            }

            this.traceFile = traceFile;
            this.priority = priority;

            if (days < MIN_TRACE_DAYS)
            {
                this.traceSaveDays = MIN_TRACE_DAYS;
            }
            else if (MAX_TRACE_DAYS < days)
            {
                this.traceSaveDays = MAX_TRACE_DAYS;
            }
            else
            {
                this.traceSaveDays = days;
            }

            try
            {
                FileInfo fi = new FileInfo(this.traceFile);
                if (fi.Exists)
                {
                    // The last write time of an existing file is kept so that a file left over
                    // from an earlier day is rotated on the first write.
                    this.lastDate = fi.LastWriteTime;
                }
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess,
                    "Failed to access a trace file " + this.traceFile + ".", e);
            }

            OpenWriter();

            // Output the first log.
            output(INFO_STRING, null, String.Format(
                "AMTrace({0}, {1}, {2:d}) .NET VL={3}",
                traceFile, PriorityToString(priority), this.traceSaveDays,
                System.Runtime.InteropServices.RuntimeEnvironment.GetSystemVersion()));
        }

        /// <summary>
        /// Converts trace priority string into a enum.
        /// </summary>
        /// <remarks>
        /// If prString is not available, returns Priority.Unknown.
        /// </remarks>
        /// <param name="prString">Priority string to convert.</param>
        /// <returns>Converted priority.</returns>
        public static Priotity StringToProiority(String prString)
        {
            if (String.IsNullOrEmpty(prString))
            {
                return Priotity.Unknown;
            }

            switch (prString)
            {
                case PRIORITY_DETAIL:
                    return Priotity.Detail;
                case PRIORITY_INFO:
                    return Priotity.Info;
                case PRIORITY_WARNING:
                    return Priotity.Warning;
                case PRIORITY_ERROR:
                    return Priotity.Error;
                default:
                    return Priotity.Unknown;
            }
        }

        /// <summary>
        /// Converts priority enum into a string.
        /// </summary>
        /// <param name="priority">Priority to convert.</param>
        /// <returns>Converted string.</returns>
        public static string PriorityToString(Priotity priority)
        {
            switch (priority)
            {
                case Priotity.Detail:
                    return PRIORITY_DETAIL;
                case Priotity.Info:
                    return PRIORITY_INFO;
                case Priotity.Warning:
                    return PRIORITY_WARNING;
                case Priotity.Error:
                    return PRIORITY_ERROR;
                case Priotity.Unknown:
                default:
                    return "unknown";
            }
        }

        /// <summary>
        /// Outputs a detail trace.
        /// </summary>
        /// <param name="message">Message.</param>
        public void Detail(String message)
        {
            Detail(null, message);
        }

        /// <summary>
        /// Outputs a detail trace.
        /// </summary>
        /// <param name="source">Source like method name.</param>
        /// <param name="message">Message.</param>
        public void Detail(String source, String message)
        {
            // A message is written only when its level is at or above the configured priority, so
            // Detail is written only when the priority is Detail.
            if (priority > Priotity.Detail)
            {
                return;
            }
            output(DETAIL_STRING, source, message);
        }

        /// <summary>
        /// Outputs an info trace.
        /// </summary>
        /// <param name="message">Message.</param>
        public void Info(String message)
        {
            Info(null, message);
        }

        /// <summary>
        /// Outputs an info trace.
        /// </summary>
        /// <param name="source">Source like method name.</param>
        /// <param name="message">Message.</param>
        public void Info(String source, String message)
        {
            if (priority > Priotity.Info)
            {
                return;
            }
            output(INFO_STRING, source, message);
        }

        /// <summary>
        /// Outputs a warning trace.
        /// </summary>
        /// <param name="message">Message.</param>
        public void Warning(String message)
        {
            Warning(null, message);
        }

        /// <summary>
        /// Outputs a warning trace.
        /// </summary>
        /// <param name="source">Source like method name.</param>
        /// <param name="message">Message.</param>
        public void Warning(String source, String message)
        {
            if (priority > Priotity.Warning)
            {
                return;
            }
            output(WARNING_STRING, source, message);
        }

        /// <summary>
        /// Outputs an error trace.
        /// </summary>
        /// <param name="message">Message.</param>
        public void Error(String message)
        {
            Error(null, message);
        }

        /// <summary>
        /// Outputs an error trace.
        /// </summary>
        /// <param name="source">Source like method name.</param>
        /// <param name="message">Message.</param>
        public void Error(String source, String message)
        {
            // With priority Unknown (9), even errors are dropped, because 9 is greater than Error
            // (3).
            if (priority > Priotity.Error)
            {
                return;
            }
            output(ERROR_STRING, source, message);
        }

        /// <summary>
        /// Outputs an error trace.
        /// </summary>
        /// <param name="source">Source like method name.</param>
        /// <param name="e">Exception.</param>
        public void Error(String source, Exception e)
        {
            if (priority > Priotity.Error)
            {
                return;
            }
            if (e == null)
            {
                return;
            }
            // For an AMException the stack trace is added after ToString; other exceptions rely on
            // ToString alone.
            if (e is AMException)
            {
                output(ERROR_STRING, source, String.Format(
                    "{0} {1}", e.ToString(), e.StackTrace));
            }
            else
            {
                output(ERROR_STRING, source, e.ToString());
            }
        }

        /// <summary>
        /// Outputs a trace, when an exception occurs.
        /// </summary>
        /// <remarks>
        /// Chooses its priority according to AMExceptionType.
        /// Warning is written as warning.
        /// Other types and other exceptions are written as error.
        /// </remarks>
        /// <param name="source">Source like method name.</param>
        /// <param name="e">Exception.</param>
        public void Exception(String source, Exception e)
        {
            if (e == null)
            {
                return;
            }
            if (e is AMException)
            {
                AMException me = (AMException)e;
                // Only AMException of type Warning is written at warning level; every other type
                // and every other exception is written as an error.
                if (me.Type != AMExceptionType.Warning)
                {
                    Error(source, e);
                }
                else
                {
                    if (priority > Priotity.Warning)
                    {
                        return;
                    }
                    output(WARNING_STRING, source, e.ToString());
                }
            }
            else
            {
                Error(source, e);
            }
        }

        /// <summary>
        /// Outputs a trace.
        /// </summary>
        /// <param name="priority">Priority string like info or warning.</param>
        /// <param name="source">Source like method name.</param>
        /// <param name="msg">Message to write.</param>
        private void output(String priority, String source, String msg)
        {
            try
            {
                DateTime now;
                String line;

                // The rotation check, the size count and the write happen under one lock, so
                // threads cannot interleave a rotation with a write.
                lock (this)
                {
                    now = DateTime.Now;
                    if (traceSwitch == Switch.Size)
                    {
                        // Check rotation by size.
                        CheckRotateBySize();
                    }
                    else
                    {
                        // Check rotation by days.
                        CheckRotateByDate(now);
                    }
                    // The writer can be null when a rotation failed to reopen the file; in that
                    // case the line is dropped rather than thrown.
                    if (this.writer != null)
                    {
                        sbuilder.Length = 0;
                        sbuilder.Append(MakeHeader(priority, now));
                        if (source != null)
                        {
                            sbuilder.Append(source);
                            sbuilder.Append(" ");
                        }
                        sbuilder.Append(msg);
                        sbuilder.Append(this.writer.NewLine);
                        line = sbuilder.ToString();
                        if (traceSwitch == Switch.Size)
                        {
                            // The size is counted in UTF-8 bytes, the same encoding as the writer,
                            // so multi-byte text counts toward the limit by its encoded length.
                            currentSize = currentSize + Encoding.UTF8.GetByteCount(line);
                        }
                        this.writer.Write(line);
                        this.writer.Flush();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Makes header.
        /// </summary>
        /// <param name="priority">priority of a trace.</param>
        /// <param name="now">current time.</param>
        /// <returns>Headre string.</returns>
        private String MakeHeader(String priority, DateTime now)
        {
            // Example header: "1234 9 2024/03/05 07:08:09.045 INFO ", made of the pid, the thread
            // value, the local time to the millisecond and the level.
            String line = String.Format(
                "{0:d} {1:d} {2:d4}/{3:d2}/{4:d2} {5:d2}:{6:d2}:{7:d2}.{8:d3} {9} ",
                    Process.GetCurrentProcess().Id,
                    Thread.CurrentThread.GetHashCode(),
                    now.Year,
                    now.Month,
                    now.Day,
                    now.Hour,
                    now.Minute,
                    now.Second,
                    now.Millisecond,
                    priority);
            return line;
        }

        /// <summary>
        /// Checks a trace whether it should be rotated by size or not, and rotates it if it needed.
        /// </summary>
        private void CheckRotateBySize()
        {
            // Rotation happens only once the count reaches the limit, so a file can exceed
            // traceSize by up to one line.
            if (currentSize < traceSize)
            {
                return;
            }

            // Rotate a trace.
            Dispose();
            // Numbered files at delgen and above are deleted first, which frees the highest slot
            // for the shift below; with 5 generations, .4 and up are removed.
            int delgen = traceGeneration - 1;
            try
            {
                FileInfo fi = new FileInfo(traceFile);
                DirectoryInfo pdi = fi.Directory;
                FileInfo[] oldfiles = pdi.GetFiles(fi.Name + ".*");

                for (int i = 0; i < oldfiles.Length; i++)
                {
                    int gen;
                    try
                    {
                        int pos = oldfiles[i].Name.LastIndexOf(".");
                        if (pos == -1)
                        {
                            continue;
                        }
                        // Files whose suffix is not an integer, such as day-rotated ".yyyyMMdd"
                        // names, are skipped and not deleted.
                        gen = int.Parse(oldfiles[i].Name.Substring(pos + 1));
                    }
                    catch
                    {
                        continue;
                    }
                    if (delgen <= gen)
                    {
                        try
                        {
                            oldfiles[i].Delete();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                FileInfo fi = new FileInfo(traceFile);
                // The shift runs from the highest number down so that no move overwrites a file
                // that has not yet been moved: .3 goes to .4, then .2 to .3, and so on.
                for (int i = traceGeneration - 1; 0 < i; i--)
                {
                    FileInfo fi2;
                    fi2 = new FileInfo(String.Format("{0}.{1:d}", traceFile, i - 1));
                    if (fi2.Exists)
                    {
                        fi2.MoveTo(String.Format("{0}.{1:d}", traceFile, i));
                    }
                }
                // The live file always becomes ".0", so with generation 1 only the ".0" file is
                // kept besides the live one.
                fi.MoveTo(String.Format("{0}.{1:d}", traceFile, 0));
            }
            catch
            {
            }
            OpenWriter();
            // The count is reset even if the move failed; the reopened file may then still hold
            // the old content.
            currentSize = 0;
        }

        /// <summary>
        /// Checks a trace whether it should be rotated by date or not, and rotates it if it needed.
        /// </summary>
        /// <param name="now">Current date.</param>
        private void CheckRotateByDate(DateTime now)
        {
            // Only the day of the month is compared, so two dates in different months that share
            // the same day number do not trigger a rotation.
            if (lastDate.Day == now.Day)
            {
                return;
            }

            Dispose();
            // Rotate a trace.
            try
            {
                // The file is named after the last written day, not today; an older file with the
                // same name is replaced.
                String toname = String.Format("{0}.{1}", traceFile, lastDate.ToString(DAYS_SUFFIX_PATTERN));
                FileInfo fi = new FileInfo(traceFile);
                FileInfo fi2 = new FileInfo(toname);
                if (fi2.Exists)
                {
                    fi2.Delete();
                }
                fi.MoveTo(toname);
            }
            catch
            {
            }
            try
            {
                OpenWriter();
            }
            catch
            {
            }
            // Delte old trace file.
            try
            {
                FileInfo fi = new FileInfo(traceFile);
                // Example with traceSaveDays 7 on 20240310: the cutoff name is "<name>.20240303",
                // and any older suffix sorts below it and is deleted.
                DateTime delDate = now.AddDays(0 - traceSaveDays);
                String delname = String.Format("{0}.{1}", fi.Name, delDate.ToString(DAYS_SUFFIX_PATTERN));
                DirectoryInfo pdi = fi.Directory;
                FileInfo[] oldfiles = pdi.GetFiles(fi.Name + ".*");

                for (int i = 0; i < oldfiles.Length; i++)
                {
                    // The comparison is by string and culture-sensitive; it works for names that
                    // share the same prefix and use the fixed-width yyyyMMdd suffix.
                    if (delname.CompareTo(oldfiles[i].Name) > 0)
                    {
                        try
                        {
                            oldfiles[i].Delete();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            // lastDate is advanced even when the rename failed, so a failed rotation is not
            // retried until the next day changes.
            lastDate = now;
        }

        /// <summary>
        /// Opens a writer.
        /// </summary>
        /// <exception cref="AMException" />
        private void OpenWriter()
        {
            try
            {
                // FileShare.ReadWrite lets other processes read or write the log while it is open;
                // Append always writes at the end.
                FileStream fs = new FileStream(traceFile, FileMode.Append, FileAccess.Write,
                    FileShare.ReadWrite);
                this.writer = new StreamWriter(fs, Encoding.UTF8);
            }
            catch (Exception e)
            {
                throw new AMException(AMExceptionType.Error, AMExceptionCause.FileAccess,
                    "Failed to open a trace file " + traceFile + ".", e);
            }
        }

        /// <summary>
        /// Implementation of IDispose.
        /// </summary>
        public void Dispose()
        {
            // Dispose can be called more than once; the null check makes later calls do nothing,
            // and a disposed trace reopens itself only through rotation.
            try
            {
                lock (this)
                {
                    if (this.writer != null)
                    {
                        this.writer.Close();
                        this.writer = null;
                    }
                }
            }
            catch
            {
            }
        }
    }
}
