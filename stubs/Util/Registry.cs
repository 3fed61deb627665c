// Stand-in for the maker's Util library: values of the program under HKEY_CURRENT_USER\Software\<app>.
// A machine with no registry reads "" and keeps nothing.
using System;

namespace Util
{
    public static class Registry
    {
        public static string ReadKeyValueFromRegistry(string app, string key)
        {
            if (!OperatingSystem.IsWindows())
            {
                return "";
            }

            using (var appKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\" + app))
            {
                return appKey?.GetValue(key) as string ?? "";
            }
        }

        public static void WriteKeyValueToRegistry(string app, string key, string value)
        {
            if (!OperatingSystem.IsWindows())
            {
                return;
            }

            using (var appKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\" + app))
            {
                appKey.SetValue(key, value);
            }
        }
    }
}
