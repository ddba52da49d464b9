/*
 * View model for the update screen, offering two links that open files from the folder of the
 * running assembly: a patch-details file and a license PDF. Each command opens its file through
 * the shell and is enabled only while that file exists on disk. Cleanup removes this type's
 * SimpleIoc registration before the base cleanup runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Xml.XPath;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Melbelor.Wix.Bootstrapper.Support;
using Melbelor.Wix.Bootstrapper.Views;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
    public class MELRATIAVmdUpdate : MELRATIAVmdInstallBase
    {
        #region commands
        public RelayCommand SeeDetailsCommand { get; private set; }
        public RelayCommand EulaCommand { get; private set; }
        #endregion

        #region constructor and destructor
        public MELRATIAVmdUpdate() : base()
        {
            // Both commands share one handler and one CanExecute check, which differ only in the
            // file path passed in.
            SeeDetailsCommand = new RelayCommand(() => OnLinkCommand(PatchDetailsFile), () => CanExecuteLinkCommand(PatchDetailsFile));
            EulaCommand = new RelayCommand(() => OnLinkCommand(LicensePdfFile), () => CanExecuteLinkCommand(LicensePdfFile));
        }

        public override void Cleanup()
        {
            if (SimpleIoc.Default.IsRegistered<MELRATIAVmdUpdate>())
            {
                SimpleIoc.Default.Unregister<MELRATIAVmdUpdate>();
            }

            base.Cleanup();
        }

        #endregion

        #region methods
        private void OnLinkCommand(string filePath)
        {
            Process process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            // Shell execution opens the file with whatever program the system associates with its
            // type, so a PDF opens in the default viewer.
            startInfo.UseShellExecute = true;
            startInfo.FileName = filePath;
            process.StartInfo = startInfo;
            try
            {
                process.Start();
            }
            catch (Exception exception)
            {
                // A failed start is logged as an error and not rethrown, so a missing or
                // unopenable file does not end the update screen.
                Model.LogMessage(LogLevel.Error, exception.Message);
            }
            process.Dispose();
        }

        private bool CanExecuteLinkCommand(string filePath)
        {
            // Checked again each time the command's state is queried, so the link turns on or off
            // as the file appears or disappears.
            return System.IO.File.Exists(filePath);
        }

        private string PatchDetailsFile
        {
            // Builds the path from the directory of the executing assembly and the configured
            // file-name constant.
            get { return Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.ToString(), MELRATIATypes.defaultSeeDetailsFileName); }
        }

        private string LicensePdfFile
        {
            get
            {
                return System.IO.Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.ToString(),
                    MELRATIATypes.defaultLicensePdfFileName);
            }
        }

        #endregion
    }
}
