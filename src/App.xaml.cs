using System;
using System.IO;
using System.Windows;

namespace MelveDex
{
    public partial class App : Application
    {
        internal Seltator.AppConfig Config;
        internal string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        public App()
        {
            userFolder = userFolder + UserFolderName;
            Config = new Seltator.AppConfig(userFolder, Directory.GetCurrentDirectory() + FirstFileName, Directory.GetCurrentDirectory() + SecondFileName);
        }
    }
}
