namespace Melbelor.Wix.Bootstrapper.Support
{
    /// <summary>
    /// Shared states, constants, payload file names and Burn variable names. It holds no WPF type,
    /// so it also compiles outside the WPF project.
    /// </summary>
    public static class MELRATIATypes
    {
        #region Enums

        public enum InstallState
        {
            Initializing,
            DetectedAbsent,
            DetectedPresent,
            DetectedNewer,
            Applying,
            Applied,
            Failed
        }

        public enum CurrentViewModelType
        {
            Undefined,
            StartupNormal,
            StartupMaintenance,
            LicenseAgreement,
            Preferences,
            Progress,
            ActionComplete,
            Update
        }

        public enum SetupType
        {
            Standard,
            Custom
        }

        #endregion

        #region Constants

        /// <summary>
        /// The Windows message box's button sets, as Burn passes them in the low four bits of
        /// UIHint.
        /// </summary>
        public static class MessageButtons
        {
            public const int OK = 0;
            public const int OKCANCEL = 1;
            public const int ABORTRETRYIGNORE = 2;
            public const int YESNOCANCEL = 3;
            public const int YESNO = 4;
            public const int RETRYCANCEL = 5;
        }

        /// <summary>
        /// ARGB parts of the text colour; defaultTextColor holds them in that order.
        /// </summary>
        public static class TextColor
        {
            public const byte alfa = 255;
            public const byte red = 64;
            public const byte green = 64;
            public const byte blue = 64;
            public static readonly byte[] defaultTextColor = { alfa, red, green, blue };
        }

        /// <summary>
        /// Milliseconds the splash screen stays up once the main window has loaded.
        /// </summary>
        public const int splashScreenVisibilityInterval = 1000;

        #endregion

        #region File names

        /// <summary>
        /// The bundle description Burn writes beside the bootstrapper assembly, and its namespace.
        /// </summary>
        public const string defaultBADataFileName = "BootstrapperApplicationData.xml";
        public const string defaultBAXmlNamespace = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";

        /// <summary>
        /// Payloads the bundle ships beside the bootstrapper assembly.
        /// </summary>
        public const string defaultThemeFileName = "Theme.xml";
        public const string defaultBannerFileName = "Banner.png";
        public const string defaultLicenseFileName = "license.rtf";
        public const string defaultLicensePdfFileName = "license.pdf";
        public const string defaultSeeDetailsFileName = "PatchDetails.pdf";

        #endregion

        #region Burn variable names

        public const string defaultInstallPathVariable = "InstallFolder";
        public const string defaultDesktopShortcutVariable = "DesktopShortcut";
        public const string defaultStartMenuShortcutVariable = "StartMenuShortcut";
        public const string defaultTaskbarShortcutVariable = "TaskbarShortcut";
        public const string defaultLaunchTargetVariable = "LaunchTarget";
        public const string defaultLaunchTargetElevatedIdVariable = "LaunchTargetElevatedId";
        public const string defaultLaunchTargetArgumentsVariable = "LaunchArguments";
        public const string defaultLaunchTargetHiddenVariable = "LaunchHidden";
        public const string defaultLaunchTargetWorkingFolderVariable = "LaunchWorkingFolder";
        public const string defaultCloseTargetVariable = "CloseTarget";
        public const string defaultCloseTargetWorkingFolderVariable = "CloseTargetWorkingFolder";

        #endregion
    }
}
