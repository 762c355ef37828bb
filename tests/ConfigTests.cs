/*
 * Checks that Config round-trips the name and key through the current user's registry, and that
 * Load empties the key when nothing is stored. Both tests share Config's static fields and the
 * real registry, so each one deletes the key tree first.
 */
using Microsoft.Win32;
using Xunit;

namespace ColorfulDiskCleanDeskTop.Tests
{
    public class ConfigTests
    {
        private const string RegistPath = "SOFTWARE\\ColorfulDiskKey";

        [Fact]
        public void ActivatedKeyIsLoadedBackAndFoundByTheCleanButton()
        {
            // Passing false makes a missing key a no-op, not an error.
            Registry.CurrentUser.DeleteSubKeyTree(RegistPath, false);
            // What Activate saves for a key that passes the check.
            Config.UserName = "Ann";
            Config.SetUserPwd("KEY-1234");
            Config.writeRegist();
            // Clearing these makes Load, not memory, the source of the asserted values.
            Config.UserName = "";
            Config.SetUserPwd("");

            Config.Load();

            Assert.Equal("Ann", Config.UserName);
            Assert.Equal("KEY-1234", Config.getUserPwd());
            // The Clean button's own read of the stored key.
            string regKeyValue = Registry.CurrentUser.OpenSubKey(
                  "SOFTWARE\\ColorfulDiskKey", false).GetValue("ActiveKey").ToString();
            Assert.Equal("KEY-1234", regKeyValue);
        }

        [Fact]
        public void LoadWithNothingStoredLeavesTheKeyEmpty()
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegistPath, false);
            Config.SetUserPwd("KEY-OLD");

            Config.Load();

            Assert.Equal("", Config.getUserPwd());
        }
    }
}
