/*
 * Final installer window that receives a folder and executable name, and closes on either button.
 * The launch button first starts that executable if the file exists.
 */
using System.IO;
using System.Windows;
using System.Diagnostics;

namespace TRUStoryInstaller
{
    public partial class FinishWindow : Window
    {
        // Храним пути здесь, чтобы передать их в логику запуска
        private string _installPath;
        private string _exeName;

        public FinishWindow(string installPath, string exeName)
        {
            InitializeComponent();
            _installPath = installPath;
            _exeName = exeName;
        }

        private void BtnLaunch_Click(object sender, RoutedEventArgs e)
        {
            string fullPath = Path.Combine(_installPath, _exeName);
            // If the file is missing, nothing starts and no error is shown, but the window still
            // closes.
            if (File.Exists(fullPath))
            {
                // Запускаем процесс игры
                Process.Start(fullPath);
            }
            this.Close();
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
