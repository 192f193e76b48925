/*
 * Reads and writes values in a Windows INI file through the kernel32 profile-string functions. The
 * file is either a given path or, by default, an .ini named after the running process in its
 * executable's directory.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;

namespace Ini
{
    /// <summary>
    /// iniPath: 읽어 들일 ini 파일의 위치와 파일명까지 포함한다.
    /// </summary>
    public class IniFile
    {
        public string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public IniFile()
        {
            String dir = Path.GetDirectoryName(System.Environment.GetCommandLineArgs()[0]);
            // A process named Tool started from directory D gives D\Tool.ini.
            String exeName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().ProcessName) + ".ini";
            path = dir + "\\" + exeName;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            // Value must not be null, since it is trimmed before writing.
            WritePrivateProfileString(Section, Key, Value.Trim(), this.path);
        }

        public string IniReadValue(string Section, string Key)
        {
            // Values longer than 254 characters are cut off by the 255-character buffer; a missing
            // key yields the empty default.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, String.Empty, temp, 255, this.path);
            return temp.ToString().Trim();
        }
    }
}
