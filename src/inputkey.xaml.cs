/*
 * Collects a user name and registration key, checks them with Register.IsValid, and on success
 * stores them through Config and writeRegist, then either opens MainWindow or just closes. A
 * second button opens a purchase page read from the registry. Both success branches store the key
 * the same way, so a user who cancels the success prompt still passes the key check the next time
 * App starts and reads the stored key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ColorfulDiskCleanDeskTop;
using Microsoft.Win32;


namespace ColorfulDiskCleanDeskTop
{
    /// <summary>
    /// InputKey.xaml 的交互逻辑
    /// </summary>
    public partial class InputKey : Window
    {
        public InputKey()
        {
            InitializeComponent();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            string name = userName.Text;
            string key = userKey.Text;
            // Empty fields are rejected before validation; text made only of spaces is not empty
            // and goes on to Register.IsValid.
            if (name == "" || key == "")
            {
                MessageBox.Show("Please input your name or the registration key", "Error", MessageBoxButton.OK);

                return;
            }
                if (Register.IsValid(name, key, "AUTHORIZATION_CODE_PLACEHOLDER"))
                {
                    // Choosing OK saves the key and replaces this window with MainWindow; Cancel
                    // saves the same values but only closes this window.
                    if (MessageBoxResult.OK == MessageBox.Show("Thanks,you success to Activate our product", "Success", MessageBoxButton.OKCancel))
                    {
                       
                            Config.UserName = name.ToString();
                            Config.SetUserPwd(key.ToString());
                            Config.writeRegist();
                            String id = Config.getUserPwd();

                            MainWindow myWin = new MainWindow();
                            myWin.Title = "Colorful Disk Clean Desktop";

                            myWin.Show();
                            Close();


                    
                       
                    }
                    else
                    {
                        Config.UserName = name.ToString();
                        Config.SetUserPwd(key.ToString());
                        Config.writeRegist();
                        String id = Config.getUserPwd();
                        Close();
                    }
                }
                else
                {
                    MessageBox.Show("Sorry, the key what you input is wrong", "Error", MessageBoxButton.OK);
                }

        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            try
            {
                // Walks the local machine registry one read-only subkey at a time down to the
                // product's BuyURL value; a missing subkey makes OpenSubKey return null, and the
                // next call on it throws.
                RegistryKey Register = Microsoft.Win32.Registry.LocalMachine;
                RegistryKey SOFTWARE = Register.OpenSubKey(@"SOFTWARE", false);
                RegistryKey YourRegistryKey = SOFTWARE.OpenSubKey(@"Digital River", false);
                RegistryKey SoftwarePassport = YourRegistryKey.OpenSubKey(@"SoftwarePassport", false);
                RegistryKey Developer = SoftwarePassport.OpenSubKey(@"SELRITRA", false);
                RegistryKey Product = Developer.OpenSubKey(@"Colorful Disk Clean Desktop", false);
                RegistryKey Key = Product.OpenSubKey(@"0", false);
                string PurchaseUrl = Key.GetValue("BuyURL").ToString();

                System.Diagnostics.Process.Start(PurchaseUrl);
            }
            catch (System.Security.SecurityException)
            {
                // Without permission to read the registry, a fixed purchase address is opened
                // instead.
                System.Diagnostics.Process.Start("http://www.elmevik.com/colorful-disk-clean-desktop/");
            }
            catch (Exception)
            {
                // Any other failure, such as a missing subkey or BuyURL value, opens the same
                // fixed address.
                System.Diagnostics.Process.Start("http://www.elmevik.com/colorful-disk-clean-desktop/");
            }



        }
    }
}
