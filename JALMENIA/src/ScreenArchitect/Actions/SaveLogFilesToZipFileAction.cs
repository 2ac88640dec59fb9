/*
 * Packs the application's log directory and a system information text into a zip file at a
 * location the user picks. The save dialog proposes a timestamped name in the user's documents
 * folder. The archive is written only after OK, and a message box then reports the chosen path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ScreenArchitect.Logging;
using JALMENIA.Commons;
using JALMENIA.Commons.ExceptionHandling;
using Ionic.Zip;

namespace ScreenArchitect.Actions
{
   public class SaveLogFilesToZipFileAction : AbstractAction
   {
      public const string ActionName = "Logging.SaveLogFilesToZipFile";

      public SaveLogFilesToZipFileAction()
         : base(ActionName, "&Save Log Files to Zip File...", ActionStatus.Enabled)
      {
      }

      protected override void DoInvoke(Dictionary<string, object> args)
      {
         SaveFileDialog saveFileDialog = CreateSaveDialog();
         if (saveFileDialog.ShowDialog() == DialogResult.OK)
         {
            string fileName = saveFileDialog.FileName;
            // No exception is caught here, so if the zip cannot be written, the confirmation
            // message is not shown.
            CreateZipFile(fileName);
            MessageBox.Show("Log files saved to: " + fileName);
         }
      }

      private void CreateZipFile(string fileName)
      {
         using (var zipFile = new ZipFile())
         {
            // The whole log directory goes under a "logs" folder inside the archive.
            zipFile.AddDirectory(LogDirectories.LogFilesDirectory, "logs");
            // Adds a SystemInfo.txt entry that holds the assembly version and
            // EnvironmentDetails.EnvironmentInfo on separate lines.
            zipFile.AddEntry("SystemInfo.txt", string.Format("Screen Architect Version {0}\r\nEnvironment: {1}", GetType().Assembly.GetName().Version, EnvironmentDetails.EnvironmentInfo));
            zipFile.Save(fileName);
         }
      }

      private static SaveFileDialog CreateSaveDialog()
      {
         var saveFileDialog = new SaveFileDialog();
         // AddExtension appends .zip when the user types a name without an extension. The filter
         // shows only .zip files.
         saveFileDialog.AddExtension = true;
         saveFileDialog.AutoUpgradeEnabled = true;
         saveFileDialog.Filter = "Zip files|*.zip";
         saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
         // The proposed name is the fixed prefix followed by the month abbreviation, day, year, an
         // underscore and the 24-hour time with seconds, then .zip.
         saveFileDialog.FileName = @"EnterpriseTesterLogFiles_" + DateTime.Now.ToString("MMMddyyyy_HHmmss") + @".zip";
         return saveFileDialog;
      }
   }
}
