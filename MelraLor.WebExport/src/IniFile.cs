/*
 * Reads and writes Windows INI files through the Win32 private-profile functions. Listings land in
 * a space-filled fixed buffer, get split on null characters and lose their trailing terminator
 * entries, while single values are cut at the first null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

class IniFile
{
    [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true,
    CharSet = CharSet.Unicode, SetLastError = true,
    CallingConvention = CallingConvention.StdCall)]
    static extern int GetPrivateProfileString(string lpAppName,
    string lpKeyName, string lpDefault, string lpReturnString, int nSize, string lpFilename);

    [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileStringW", ExactSpelling = true,
    CharSet = CharSet.Unicode, SetLastError = true,
    CallingConvention = CallingConvention.StdCall)]
    static extern int WritePrivateProfileString(string lpAppName,
    string lpKeyName, string lpString, string lpFilename);

    // Note that this includes a trailing empty string for the  last category
    // ... hence the End-2 on the Remove operation
    static public List<string> GetCategories(string iniFile)
    {
        // The Win32 call writes null-separated names into this buffer and marks the end of the
        // list with an extra null, so everything after that stays as spaces.
        string s = new string(' ', 65536);
        GetPrivateProfileString(null, null, null, s, 65536, iniFile);
        List<string> l = new List<string>(s.Split('\0'));
        // For sections A and B the split gives A, B, an empty string and the leftover spaces, and
        // dropping the last two leaves A and B.
        l.RemoveRange(l.Count - 2, 2);
        return l;
    }

    static public List<string> GetKeys(string iniFile, string category)
    {
        string s = new string(' ', 32768);
        GetPrivateProfileString(category, null, null, s, 32768, iniFile);
        List<string> l = new List<string>(s.Split('\0'));
        l.RemoveRange(l.Count - 2, 2);
        return l;
    }

    static public string GetIniFileString(string iniFile,string category, string key, string defaultValue)
    {
        string s = new string(' ', 2048);
        GetPrivateProfileString(category, key, defaultValue, s, s.Length, iniFile);
        // The value ends at the first null, so the filler spaces after it are discarded.
        return s.Split('\0')[0];
    }

    static public void SetIniFileString(string iniFile,string category, string key, string value)
    {
        WritePrivateProfileString(category, key, value, iniFile);
    }
 }
