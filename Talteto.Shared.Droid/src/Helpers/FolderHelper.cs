/*
 * Resolves two local paths on Android: the .NET personal folder, and the current activity's
 * app-specific external files directory.
 */
using System;
using Talteto.Shared.Interfaces;

namespace Talteto.Shared.Droid.Helpers
{
    public class FolderHelper :IFolderHelper
    {
        public string GetLocalFilePath()
        {
            return Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        }

        public string GetLocalTempFolderPath()
        {
            return Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.GetExternalFilesDir(null).AbsolutePath;
        }
    }
}
