/*
 * Loads the built installer executable from the test output folder and asserts that each of five
 * listed file names is embedded in it as a manifest resource under the InstallFiles prefix.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace TRUStoryInstaller.Tests
{
    public class InstallFilesTests
    {
        [Fact]
        public void InstallerEmbedsEveryFileThatExtractFilesLooksUp()
        {
            // The names of MainWindow.GameFiles and MainWindow.Dx9Files.
            string[] names = { "d3d9.dll", "TRU-Story.exe", "libcrypto-3-x64.dll", "d3d9_intel.dll", "d3d9_nvidia_amd.dll" };
            // LoadFile needs an absolute path, so the installer must sit beside the test assembly.
            var resources = Assembly.LoadFile(Path.Combine(AppContext.BaseDirectory, "TRUStoryInstaller.exe")).GetManifestResourceNames();

            foreach (var name in names)
            {
                // The match is exact and case-sensitive, e.g.
                // "TRUStoryInstaller.InstallFiles.d3d9.dll".
                Assert.Contains($"TRUStoryInstaller.InstallFiles.{name}", resources);
            }
        }
    }
}
