/*
 * Holds one static Logger whose OnTimer opens a new append-mode XML log file and redirects Console
 * output into it, closing the previous writer afterwards. Files go under Log\<exe
 * name>\<yyyy-MM-dd> beside the executable and are named from the exe name, hour, minute and
 * process id.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace ReaL
{
public class Logger
{
    public Logger() { }
    //--------------------------------------------------------------

        static Logger logger = new Logger();

        
        static public void Init()
        {
            if (logger != null)
            {
            }
        }

        static public void Dispose()
        {
            if (logger != null)
            {
                // The timer is never created in the shown code, so it is disposed only when set.
                if (logger.timer != null) logger.timer.Dispose();
            }
        }


        StreamWriter writer;
        System.Threading.Timer timer;

        public void OnTimer(Object stateInfo)
        {
            int pid = Process.GetCurrentProcess().Id;
            DateTime dateTime = DateTime.Now;
            String exeName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().ProcessName);
            String dir = Path.GetDirectoryName(System.Environment.GetCommandLineArgs()[0]);

            String logDir = dir + "\\Log";
            if (!Directory.Exists(logDir)) Directory.CreateDirectory(logDir);
            String logExeName = logDir + "\\" + exeName;
            if (!Directory.Exists(logExeName)) Directory.CreateDirectory(logExeName);

            // Each missing directory level is created in turn, so the first call on a new day
            // starts a new date folder.
            String logDate = logExeName + "\\" + dateTime.Year.ToString("D4") + "-" + dateTime.Month.ToString("D2") + "-" + dateTime.Day.ToString("D2");
            if (!Directory.Exists(logDate)) Directory.CreateDirectory(logDate);

            // A call at 09:05 in process 1234 of Tool writes to Tool_09-05-1234.xml; a second call
            // within the same minute appends to that same file.
            String logName = logDate + "\\" + exeName + "_" + dateTime.Hour.ToString("D2") + "-" + dateTime.Minute.ToString("D2") + "-" + pid.ToString() + ".xml";

            StreamWriter oldWriter = null;
            if (writer != null)
            {
                oldWriter = writer;
            }
            writer = File.AppendText(logName);
            // AutoFlush sends every write to the file at once.
            writer.AutoFlush = true;

            System.Console.SetOut(writer);
            // The old writer is disposed only after Console points at the new one, so console
            // output never targets a closed writer.
            if (oldWriter != null)
            {
                oldWriter.Dispose();
            }
        }
}

}
