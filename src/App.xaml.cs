using System;
using System.Windows;
using ColorfulDiskCleanDeskTop;

namespace ColorfulDiskCleanDeskTop
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// This method chooses the first window. A missing or empty stored key skips validation and
        /// shows the activation window InputKey.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                Config.Load();
                String pwd = Config.getUserPwd();
                String name = Config.UserName;
                if (null == pwd || pwd == "")
                {
                    InputKey inputKey = new InputKey();

                    inputKey.Show();

                }
                else
                {
                    // A stored key that does not validate also shows InputKey instead of the
                    // main window.
                    if (Register.IsValid(name, pwd, "AUTHORIZATION_CODE_PLACEHOLDER"))
                    {
                       
                        MainWindow myWin = new MainWindow();
                        myWin.Title = "Colorful Disk Clean Desktop";

                        myWin.Show();

                    }
                    else
                    {
                        InputKey inputKey = new InputKey();

                        inputKey.Show();

                    }

                }

            }
            catch (Exception ex)
            {
                // Any failure while loading settings or opening a window shows its message and
                // shuts the application down.
                MessageBox.Show(Application.Current.MainWindow as MainWindow, ex.Message, "系统错误", MessageBoxButton.OK, MessageBoxImage.Error);
                Application.Current.Shutdown();
            }
        }
    }
}
