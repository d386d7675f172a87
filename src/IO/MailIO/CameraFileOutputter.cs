/*
 * Copies the first attached image of each camera mail into a configured output folder, keeps only
 * a limited number of images per camera, and writes a text file holding each camera's name. The
 * constructor takes the camera list from sys and loads the camera configuration, which supplies
 * OutputDir. Exec walks the mails in order, and each image is copied before that camera's older
 * images are trimmed. The name files are written only after every mail is handled. File errors are
 * swallowed throughout, so one failing copy or delete does not stop the run.
 */
namespace GalvoLin.Src.IO.MailIO
{
    using System;
    using System.Collections.Generic;
    using Src.Model.Node;
    using Src.Model.Config;
    using Src.IO.CameraMailIO;
    using Src.IO.Util;

    public class CameraFileOutputter
    {
        private CAMList camItems;
        private CameraConfig config;

        public CameraFileOutputter(Sys sys)
        {
            camItems = sys.CAMItems;
            config = new CameraConfig(sys.SysDir);
            config.Load();
        }

        /// <summary>
        /// Does nothing if OutputDir is missing. Cameras that are unknown or have IsOutput off are
        /// skipped. camList makes sure each camera's name file is written once per call.
        /// </summary>
        public void Exec(List<CameraMailObject> cameraMails)
        {
            if (!System.IO.Directory.Exists(config.OutputDir))
            {
                return;
            }

            var camList = new List<CAMItem>();

            foreach (var obj in cameraMails)
            {
                var item = camItems.GetItem(obj.SerialNum);
                if (item == null ||
                    !item.IsOutput)
                {
                    continue;
                }

                // Compact runs after each copy so the new file counts toward the limit. For
                // example, with OutputLimit 3 and four matching files, the one that sorts first by
                // name is deleted.
                OutputFile(obj);

                Compact(item);

                if (!camList.Contains(item))
                {
                    camList.Add(item);
                }
            }


            foreach (var cam in camList)
            {
                OutputName(cam);
            }

        }

        private void OutputFile(CameraMailObject obj)
        {
            try
            {
                // Only the first attached file is used. When the attachment array is empty or
                // null, the resulting exception is caught below and the mail produces no file.
                var src = obj.MailItem.AttachedFiles[0].LocalPath;
                // The name is the serial in 4-digit hex plus a timestamp, for example
                // 001A.240105093000.jpg.
                // Because of this format, name order equals time order within a year prefix, which
                // Compact relies on.
                var fileName = string.Format("{0:X4}.{1:yyMMddHHmmss}.jpg", obj.SerialNum, obj.CreateTime);
                var dst = System.IO.Path.Combine(config.OutputDir, fileName);

                // Overwrite is on, so a second mail from the same camera within the same second
                // replaces the earlier copy.
                System.IO.File.Copy(src, dst, true);
            }
            catch (Exception)
            {
            }
        }

        private void Compact(CAMItem cam)
        {
            try
            {
                var pattern = string.Format("{0:X4}.*.jpg", cam.SerialNum);
                var files = new List<string>(System.IO.Directory.GetFiles(config.OutputDir, pattern));
                // After sorting, files[0] is the oldest image by the timestamp in its name.
                files.Sort();

                // Files are dropped from the front until at most OutputLimit remain. A failed
                // delete still removes the entry from the list, so the loop ends even when a file
                // stays on disk.
                while (files.Count > cam.OutputLimit)
                {
                    try
                    {
                        System.IO.File.Delete(files[0]);
                    }
                    catch (Exception)
                    {
                    }
                    files.RemoveAt(0);
                }
            }
            catch (Exception)
            {
            }
        }

        private void OutputName(CAMItem cam)
        {
            // There is one name file per serial, for example 001A.txt. FileMode.Create truncates
            // it on every run.
            var path = System.IO.Path.Combine(config.OutputDir, string.Format("{0:X4}.txt", cam.SerialNum));

            FileStreamEx fileEx = null;
            System.IO.StreamWriter writer = null;

            try
            {
                fileEx = new FileStreamEx(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                writer = new System.IO.StreamWriter(fileEx.FileStream, new System.Text.UTF8Encoding(false));

                writer.Write(cam.Name);
            }
            catch
            {
            }
            finally
            {
                // The writer is closed before fileEx so that its buffered text is flushed first.
                if (writer != null)
                {
                    writer.Close();
                }
                if (fileEx != null)
                {
                    fileEx.Close();
                }
            }
        }
    }
}
