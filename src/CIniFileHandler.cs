/*
 * Reads settings from a Windows INI file through the kernel32 GetPrivateProfileStringW call, with
 * the file path fixed at construction. The public getValue passes through getIniFileString.
 * getKeys and getCategories ask the same call for the key names of one section or the section
 * names of the file, which arrive as a run of null-terminated names, and split them into a
 * List<string>.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DeviceUpdater
{
    class CIniFileHandler
    {
        /// <summary>
        /// Pieces left after splitting a name list on '\0': the empty piece from the closing double
        /// null and the leftover padding.
        /// </summary>
        private const int NULL_COUNT = 2;
        /// <summary>
        /// Buffer sizes are in characters; a value longer than 1023 characters comes back cut short
        /// by the API.
        /// </summary>
        private const int GET_VALSTR_LENGTH = 1024;
        private const int GET_KEYSTR_LENGTH = 32768;
        private const int GET_CATSTR_LENGTH = 65536;

        private string iniFile;

        /// <summary>
        /// The result is read back from the padded string passed as lpReturnString, so that string
        /// must be at least nSize characters long.
        /// </summary>
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = true, ExactSpelling = true)]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, string lpReturnString, int nSize, string lpFilename);

        [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileStringW", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, SetLastError = true, ExactSpelling = true)]
        private static extern int WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFilename);

        public CIniFileHandler(string filename)
        {
            iniFile = filename;
        }

        private string getIniFileString(string iniFile, string category, string key)
        {
            string value = new string(' ', GET_VALSTR_LENGTH);
            GetPrivateProfileString(category, key, "", value, GET_VALSTR_LENGTH, iniFile);
            // The API writes a terminating null, so everything from the first '\0' on, including
            // the space padding, is dropped; a missing key yields the "" default.
            return value.Split('\0')[0];                      
        }  

        private List<string> getKeys(string iniFile, string category)
        {
            string value = new string(' ', GET_KEYSTR_LENGTH);
            // A null key asks for every key name in the section, e.g. "a\0b\0\0" followed by the
            // remaining spaces.
            GetPrivateProfileString(category, null, null, value, GET_KEYSTR_LENGTH, iniFile);

            List<string> values = new List<string>(value.Split('\0'));
            // For "a\0b\0\0" plus padding, the split gives "a", "b", "" and the spaces; removing
            // the last two leaves "a" and "b".
            values.RemoveRange(values.Count - NULL_COUNT, NULL_COUNT);
            return values;
        }

        private List<string> getCategories(string iniFile)
        {
            string value = new string(' ', GET_CATSTR_LENGTH);
            // Null section and key ask for every section name in the file, in the same
            // double-null-terminated form as getKeys.
            GetPrivateProfileString(null, null, null, value, GET_CATSTR_LENGTH, iniFile);

            List<string> values = new List<string>(value.Split('\0'));
            values.RemoveRange(values.Count - NULL_COUNT, NULL_COUNT);
            return values;
        }

        public string getValue(string category, string key)
        {
            return getIniFileString(iniFile, category, key);
        }
    }
}
