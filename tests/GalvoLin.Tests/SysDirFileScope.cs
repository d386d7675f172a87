/*
 * Saves the SysDirFile setting file as raw bytes, along with whether its folder and that folder's
 * parent exist. Dispose either writes the saved bytes back or deletes the file and each folder
 * that was absent.
 */
using System;
using System.IO;
using System.Reflection;
using GalvoLin.Src.Model.Config;

namespace GalvoLin.Tests
{
    /// <summary>
    /// The data-folder setting (SysDirFile) lives in the user's folder: keeps what was there and
    /// puts it back on Dispose.
    /// </summary>
    public sealed class SysDirFileScope : IDisposable
    {
        /// <summary>
        /// GetFileName is private, so if it is renamed, GetMethod returns null and construction
        /// throws.
        /// </summary>
        private readonly string file = (string)typeof(SysDirFile).GetMethod("GetFileName", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        private readonly byte[] before;
        private readonly string settingDir, companyDir;
        private readonly bool hadSettingDir, hadCompanyDir;

        public SysDirFileScope()
        {
            before = File.Exists(file) ? File.ReadAllBytes(file) : null;
            settingDir = Path.GetDirectoryName(file);
            companyDir = Path.GetDirectoryName(settingDir);
            hadSettingDir = Directory.Exists(settingDir);
            hadCompanyDir = Directory.Exists(companyDir);
        }

        public void Dispose()
        {
            if (before != null)
            {
                File.WriteAllBytes(file, before);
                return;
            }
            File.Delete(file);
            // The inner folder is deleted before the outer one, because a non-recursive
            // Directory.Delete needs an empty folder.
            if (!hadSettingDir) Directory.Delete(settingDir);
            if (!hadCompanyDir) Directory.Delete(companyDir);
        }
    }
}
