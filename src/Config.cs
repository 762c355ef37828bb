using System;
using Microsoft.Win32;

namespace ColorfulDiskCleanDeskTop
{
    /// <summary>
    /// The stored user name and registration key. writeRegist keeps both in the current user's
    /// registry under SOFTWARE\ColorfulDiskKey, the key as the value ActiveKey, where the Clean
    /// button reads it back.
    /// </summary>
    public static class Config
    {
        private const String RegistPath = "SOFTWARE\\ColorfulDiskKey";

        private static String userPwd = "";

        public static String UserName = "";

        /// <summary>
        /// Reads the stored name and key back. When nothing is stored both stay empty, so App
        /// shows the activation window.
        /// </summary>
        public static void Load()
        {
            UserName = "";
            userPwd = "";
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistPath, false))
            {
                if (key != null)
                {
                    UserName = key.GetValue("UserName", "").ToString();
                    userPwd = key.GetValue("ActiveKey", "").ToString();
                }
            }
        }

        public static String getUserPwd()
        {
            return userPwd;
        }

        public static void SetUserPwd(String pwd)
        {
            userPwd = pwd;
        }

        public static void writeRegist()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistPath))
            {
                key.SetValue("UserName", UserName);
                key.SetValue("ActiveKey", userPwd);
            }
        }
    }
}
