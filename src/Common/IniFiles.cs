/*
 * Reads and writes keys in three INI files beside the application through the Win32 profile-string
 * functions. The parameterised constructor replaces only the user file path; the resource and
 * config paths stay fixed to the base directory. Each read and write call opens the file anew, so
 * nothing is cached between calls.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace DordaTia.CodeAssistant.Common
{
    public class IniFiles
    {
        #region ----读写方法

        /// <summary>
        /// 写入INI文件
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// 读取INI文件
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        #endregion

        public string userIni = System.AppDomain.CurrentDomain.BaseDirectory + "Customer.ini";

        public string SysIni = System.AppDomain.CurrentDomain.BaseDirectory + "Resource.ini";

        public string CfgIni = System.AppDomain.CurrentDomain.BaseDirectory + "Common\\Sources\\Programs\\en\\Config.ini";

        public IniFiles(string INIPath)
        {
            userIni = INIPath;
        }

        public IniFiles()
        { }

        public void UserIniWriteValue(string Section, string Key, string Value)
        {
            // The Win32 call creates the file if it does not exist, and a null value removes the
            // key.
            WritePrivateProfileString(Section, Key, Value, userIni);
        }

        public void SysIniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, SysIni);
        }

        public void CfgIniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, CfgIni);
        }

        public string UserIniReadValue(string Section, string Key)
        {
            // Reads use a 500-character buffer and an empty default, so a missing section, key or
            // file yields an empty string and longer values come back truncated.
            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(Section, Key, "", temp, 500, userIni);
            return temp.ToString();
        }

        public string SysIniReadValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(Section, Key, "", temp, 500, SysIni);
            return temp.ToString();
        }

        public string CfgIniReadValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(Section, Key, "", temp, 500, CfgIni);
            return temp.ToString();
        }

        /// <summary>
        /// Checks only the user file, not the resource or config file.
        /// </summary>
        public bool ExistINIFile()
        {
            return File.Exists(userIni);
        }
    }
}
