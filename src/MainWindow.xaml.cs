/*
 * Installer window that copies resources embedded in the assembly into a chosen folder and its
 * Fix-DX9 subfolder, and can add a desktop shortcut. The browse handler fills the path box that
 * the install handler later reads. The install handler reports each step in the status text and
 * progress bar, then hands over to FinishWindow. On any exception it shows the message and offers
 * a retry.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Windows.Forms; 

namespace TRUStoryInstaller
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Each name must match an embedded resource under the TRUStoryInstaller.InstallFiles
        /// prefix, or extraction throws.
        /// </summary>
        private readonly string[] GameFiles = { "d3d9.dll", "TRU-Story.exe", "libcrypto-3-x64.dll" };
        /// <summary>
        /// These are copied into the Fix-DX9 subfolder, not the game folder.
        /// </summary>
        private readonly string[] Dx9Files = { "d3d9_intel.dll", "d3d9_nvidia_amd.dll" };
        
        private const string MainExeName = "TRU-Story.exe";

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed) DragMove();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Application.Current.Shutdown();
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new FolderBrowserDialog();
            dialog.Description = "Выберите корневую папку для установки (будет создана папка TRUStory)";

            if (!string.IsNullOrEmpty(PathTextBox.Text)) 
            {
                dialog.SelectedPath = PathTextBox.Text;
            }

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A TRUStory subfolder is appended, so choosing C:\Games gives C:\Games\TRUStory.
                PathTextBox.Text = Path.Combine(dialog.SelectedPath, "TRUStory");
            }
        }

        private async void InstallButton_Click(object sender, RoutedEventArgs e)
        {
            InstallButton.IsEnabled = false;
            InstallButton.Content = "Установка...";
            InstallProgress.Visibility = Visibility.Visible;
            StatusText.Visibility = Visibility.Visible;

            // The box text is used as typed; an empty box makes CreateDirectory throw, which lands
            // in the catch block.
            string gameFolderPath = PathTextBox.Text;
            string dx9FolderPath = Path.Combine(gameFolderPath, "Fix-DX9");

            try
            {
                StatusText.Text = "Создание структуры папок...";
                InstallProgress.Value = 10;
                Directory.CreateDirectory(gameFolderPath);
                Directory.CreateDirectory(dx9FolderPath);

                StatusText.Text = "Распаковка файлов игры...";
                InstallProgress.Value = 30;
                // Extraction runs on a thread-pool task so the window stays responsive, and the
                // await resumes on the UI thread before the next status update.
                await Task.Run(() => ExtractFiles(GameFiles, gameFolderPath));

                StatusText.Text = "Распаковка компонентов DirectX...";
                InstallProgress.Value = 70;
                await Task.Run(() => ExtractFiles(Dx9Files, dx9FolderPath));

                // IsChecked is a nullable bool, so an unset state counts as unchecked.
                if (DesktopShortcutCheckBox.IsChecked == true)
                {
                    StatusText.Text = "Создание ярлыка...";
                    InstallProgress.Value = 90;
                    CreateShortcut(gameFolderPath);
                }

                InstallProgress.Value = 100;
                StatusText.Text = "Установка успешно завершена!";
                // This window is only hidden, so closing the finish window is what ends the
                // application.
                FinishWindow finishWindow = new FinishWindow(gameFolderPath, MainExeName);
                finishWindow.Closed += (s, args) => System.Windows.Application.Current.Shutdown();
                finishWindow.Show();
                
                this.Hide();
            }
            catch (Exception ex)
            {
                // Files already written stay in place, and a retry overwrites them because they
                // are opened with FileMode.Create.
                StatusText.Text = $"Ошибка: {ex.Message}";
                StatusText.Foreground = System.Windows.Media.Brushes.Red;
                InstallButton.IsEnabled = true;
                InstallButton.Content = "Повторить";
            }
        }

        /// <summary>
        /// Writes each named resource under the same file name, replacing existing files; it
        /// touches no controls because it runs off the UI thread.
        /// </summary>
        private void ExtractFiles(string[] fileNames, string destinationFolder)
        {
            var assembly = Assembly.GetExecutingAssembly();
            foreach (var fileName in fileNames)
            {
                string resourceName = $"TRUStoryInstaller.InstallFiles.{fileName}";
                // A missing resource throws with a list of every resource name in the assembly,
                // which shows the names the prefix must match.
                using (Stream stream = assembly.GetManifestResourceStream(resourceName) ?? throw new FileNotFoundException($"Ресурс не найден: {resourceName}. В сборке: {string.Join(", ", assembly.GetManifestResourceNames())}"))
                using (FileStream fs = new FileStream(Path.Combine(destinationFolder, fileName), FileMode.Create, FileAccess.Write))
                {
                    stream.CopyTo(fs);
                }
            }
        }

        /// <summary>
        /// Writes TRU Story.lnk to the user's desktop through the Windows Script Host COM object,
        /// targeting the main executable with the install folder as working directory.
        /// </summary>
        private void CreateShortcut(string targetDirectory)
        {
            string shortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "TRU Story.lnk");
            var wsh = new IWshRuntimeLibrary.WshShell();
            var shortcut = (IWshRuntimeLibrary.IWshShortcut)wsh.CreateShortcut(shortcutPath);
            
            shortcut.TargetPath = Path.Combine(targetDirectory, MainExeName);
            shortcut.WorkingDirectory = targetDirectory;
            shortcut.Description = "TRU Story Game";
            shortcut.Save();
        }
    }
}
