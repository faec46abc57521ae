// Stand-in for the COM interop assembly that Visual Studio generates from the Windows Script Host
// Object Model, holding just what MainWindow calls. Save hands the shortcut on to the real
// "WScript.Shell" COM object, late-bound.
using System;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        string Description { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }

        private class WshShortcut : IWshShortcut
        {
            private readonly string _pathLink;

            public WshShortcut(string pathLink)
            {
                _pathLink = pathLink;
            }

            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }
            public string Description { get; set; }

            public void Save()
            {
                dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true));
                dynamic shortcut = shell.CreateShortcut(_pathLink);
                shortcut.TargetPath = TargetPath;
                shortcut.WorkingDirectory = WorkingDirectory;
                shortcut.Description = Description;
                shortcut.Save();
            }
        }
    }
}
