using System;
using System.IO;
using System.Windows;

namespace MelveDex
{
    public partial class App : Application
    {
        internal A.MusicState Config;
        internal string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
        internal const string FirstFileName = "\\firstSetting.txt";
        internal const string SecondFileName = "\\secondSetting.txt";

        public App()
        {
            userFolder = Path.Combine(userFolder, A.VO.AB(21961));
            Directory.CreateDirectory(userFolder);
            Config = new A.MusicState(userFolder, Directory.GetCurrentDirectory() + FirstFileName, Directory.GetCurrentDirectory() + SecondFileName);
        }
    }
}
