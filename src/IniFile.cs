/*
 * Reads and writes key/value entries of one INI file through the Win32 profile string functions.
 * fileCreate must be called first: it creates the file if needed and stores its full path. Until
 * then, reads return null or false and writes return false without touching any file.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace FR8000_DWN
{
    class IniFile
    {
        private bool iniFileOpened = false;//是否打开ini
        private string fileName; //INI文件名 用来保存路径
        //声明INI文件的写操作函数 
        [DllImport("kernel32")]
        private static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);

        //声明INI文件的读操作函数 
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def,StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Throws ApplicationException when the file is missing and cannot be created; an existing
        /// file is left unchanged.
        /// </summary>
        public void fileCreate(string path)
        {
            if (!File.Exists(path))//文件不存在
            {
                try
                {
                    File.WriteAllText(path, "#ini file");
                }
                catch
                {
                    throw new ApplicationException("Create ini file failed");
                }
            }

            iniFileOpened = true;
            // Kept whole, so the profile calls use the file created here and not one in the
            // Windows directory.
            fileName = Path.GetFullPath(path);
        }

        /// <summary>
        /// 读取Ini文件方法（参数：字段，未读到则返回默认值）
        /// </summary>
        public string readString(string section, string key, string def)
        {
            if(!iniFileOpened)
            {
                return null ;
            }
            // Values longer than the 1024-character buffer come back cut short; a missing section
            // or key yields def.
            StringBuilder sb = new StringBuilder(1024);
            GetPrivateProfileString(section, key, def, sb, 1024, fileName);
            return sb.ToString();
        }

        /// <summary>
        /// 读取布尔值
        /// </summary>
        public bool readBool(string section, string key, bool def)
        {
            if (!iniFileOpened)
            {
                return false;
            }

            try
            {
                // The default is passed in as True or False, and the stored text must parse as a
                // boolean, ignoring case; any other text raises ApplicationException.
                return Convert.ToBoolean(this.readString(section, key, Convert.ToString(def)));
            }
            catch
            {
                throw new ApplicationException("bool error");
            }
        }

        /// <summary>
        /// 写入Ini文件
        /// </summary>
        public bool writeString(string section, string key, string val)
        {
            if (!iniFileOpened)
            {
                return false;
            }
            // Returns the success flag of the Win32 write call.
            return WritePrivateProfileString(section, key, val, fileName);
        }
    }
}
