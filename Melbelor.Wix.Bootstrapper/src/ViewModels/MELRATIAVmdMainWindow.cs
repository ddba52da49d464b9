/*
 * Drives the bootstrapper's main window: it owns one instance of each page view model and swaps
 * which one is CurrentViewModel. The page is chosen from Burn's detection events and from
 * messenger broadcasts of State and CurrentViewModelType changes made by any view model. Detection
 * runs as DetectBegin, which sets State, then related-bundle checks, which may pick a page or mark
 * a downgrade, then DetectComplete, which checks BAL conditions and plans automatically for
 * uninstall, layout and non-full displays. While an install is planned, MSI feature states come
 * from Burn variables named after each feature.
 */
using Melbelor.Wix.Bootstrapper.Support;
using GalaSoft.MvvmLight;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Messaging;
using System.Threading;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Command;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
    public class MELRATIAVmdMainWindow : MELRATIAVmdViewModelBase
    {
        /// <summary>
        /// Set during related-bundle detection when a downgrade is reported; read in
        /// OnDetectComplete to switch State to DetectedNewer.
        /// </summary>
        public bool DetectedNewer { get; set; }

        private MELRATIAVmdViewModelBase m_currentViewModel;
        public MELRATIAVmdViewModelBase CurrentViewModel
        {
            get
            {
                return m_currentViewModel;
            }
            set
            {
                if (m_currentViewModel == value)
                {
                    return;
                }
                m_currentViewModel = value;
                RaisePropertyChanged(() => CurrentViewModel);
            }
        }

        public string LogFileUri
        {
            get
            {
                // Reads the WixBundleLog Burn variable, which holds the path of the bundle's log
                // file.
                return Model.BootstrapperApplication.Engine.StringVariables["WixBundleLog"];
            }
        }

        private MELRATIAVmdStartupNormal m_startupNormalViewModel;
        private MELRATIAVmdStartupMaintenance m_startupMaintenanceViewModel;
        private MELRATIAVmdLicenseAgreement m_licenseAgreementViewModel;
        private MELRATIAVmdPreferences m_preferencesViewModel;
        private MELRATIAVmdProgress m_progressViewModel;
        private MELRATIAVmdActionComplete m_actionCompleteViewModel;
        private MELRATIAVmdUpdate m_updateViewModel;

        public RelayCommand ViewLoadedCommand { get; private set; }
        
        public MELRATIAVmdMainWindow() : base()
        {
            State = MELRATIATypes.InstallState.Initializing;

            // Every page view model is created once here and reused, so switching pages keeps each
            // page's state; building the license page also starts its background EULA load.
            m_progressViewModel = new MELRATIAVmdProgress();
            m_licenseAgreementViewModel = new MELRATIAVmdLicenseAgreement();
            m_startupNormalViewModel = new MELRATIAVmdStartupNormal();
            m_startupMaintenanceViewModel = new MELRATIAVmdStartupMaintenance();
            m_preferencesViewModel = new MELRATIAVmdPreferences();
            m_actionCompleteViewModel = new MELRATIAVmdActionComplete();
            m_updateViewModel = new MELRATIAVmdUpdate();

            ViewLoadedCommand = new RelayCommand(() =>
            {
                OnViewLoaded();
            });
            // A broadcast change of any CurrentViewModelType property, from whichever page, goes
            // through CurrentViewModelTypeChanged to switch the shown page.
            Messenger.Default.Register<PropertyChangedMessage<MELRATIATypes.CurrentViewModelType>>(this, CurrentViewModelTypeChanged);
            // Picks the first page from broadcast State changes. The uninstall test must come
            // before the plain DetectedPresent test, or an uninstall run would land on the
            // maintenance page instead of the progress page.
            Messenger.Default.Register<PropertyChangedMessage<MELRATIATypes.InstallState>>(this, propertyDetails =>
            {
                if ((propertyDetails.PropertyName == "State") && (propertyDetails.NewValue == MELRATIATypes.InstallState.DetectedAbsent))
                {
                    this.CurrentViewModelType = Support.MELRATIATypes.CurrentViewModelType.StartupNormal;
                    return;
                }
                if ((propertyDetails.PropertyName == "State") && (propertyDetails.NewValue == MELRATIATypes.InstallState.DetectedPresent)
                    && (Model.Command.Action == LaunchAction.Uninstall))
                {
                    this.CurrentViewModelType = Support.MELRATIATypes.CurrentViewModelType.Progress;
                    return;
                }
                if ((propertyDetails.PropertyName == "State") && (propertyDetails.NewValue == MELRATIATypes.InstallState.DetectedPresent))
                {
                    this.CurrentViewModelType = Support.MELRATIATypes.CurrentViewModelType.StartupMaintenance;
                    return;
                }
            });

            // Detection handlers are wired here; OnPlanMsiFeature later fills in each feature's
            // state while the engine plans.
            Model.BootstrapperApplication.DetectBegin += this.OnDetectBegin;
            Model.BootstrapperApplication.DetectRelatedBundle += this.OnDetectRelatedBundle;
            Model.BootstrapperApplication.DetectComplete += this.OnDetectComplete;
            Model.BootstrapperApplication.PlanRelatedBundle += this.OnPlanRelatedBundle;

            Model.BootstrapperApplication.PlanMsiFeature += this.OnPlanMsiFeature;
        }

        public override void OnViewLoaded()
        {
            // Blocks the calling thread for the splash interval so the splash stays visible at
            // least that long, then asks Burn to close it.
            Thread.Sleep(MELRATIATypes.splashScreenVisibilityInterval);
            Model.BootstrapperApplication.Engine.CloseSplashScreen();
        }

        void OnDetectBegin(object sender, DetectBeginEventArgs e)
        {
            State = e.Installed ? MELRATIATypes.InstallState.DetectedPresent : MELRATIATypes.InstallState.DetectedAbsent;
            Model.PlannedAction = LaunchAction.Unknown;
        }

        void OnDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            // A downgrade only sets a flag here; the page is not changed, and OnDetectComplete
            // turns the flag into State.
            if (RelatedOperation.Downgrade == e.Operation)
            {
                this.DetectedNewer = true;
            }

            // A major-upgrade relation keeps whatever page the State handler already chose.
            if (RelationType.Upgrade == e.RelationType && RelatedOperation.MajorUpgrade == e.Operation)
            {
                return;
            }

            // For dependent or upgrade relations the page depends on the State set in
            // OnDetectBegin: absent shows Update, present with an uninstall command shows
            // Progress, and present otherwise shows maintenance in upgrade mode. The uninstall
            // case is tested first for the same reason as in the State handler, and
            // SwitchCurrentViewModel is called directly, so these choices are not broadcast.
            if ((e.RelationType == RelationType.Dependent || e.RelationType == RelationType.Upgrade) && this.State == MELRATIATypes.InstallState.DetectedAbsent)
            {
                SwitchCurrentViewModel(Support.MELRATIATypes.CurrentViewModelType.Update);
                return;
            }

            if ((e.RelationType == RelationType.Dependent || e.RelationType == RelationType.Upgrade) 
                && this.State == MELRATIATypes.InstallState.DetectedPresent 
                && Model.Command.Action == LaunchAction.Uninstall)
            {
                SwitchCurrentViewModel(Support.MELRATIATypes.CurrentViewModelType.Progress);
                return;
            }

            if ((e.RelationType == RelationType.Dependent || e.RelationType == RelationType.Upgrade) && this.State == MELRATIATypes.InstallState.DetectedPresent)
            {
                SwitchCurrentViewModel(Support.MELRATIATypes.CurrentViewModelType.StartupMaintenance);
                this.m_startupMaintenanceViewModel.UpgradeMode = true;
                return;
            }
        }

        void OnDetectComplete(object sender, DetectCompleteEventArgs e)
        {
            // The command line is parsed before any plan is made, so an InstallFolder argument
            // reaches the preferences page first.
            ParseCommandLine();
            // The engine evaluates each BAL condition key. The first one that fails ends this
            // handler: its message is shown on the UI dispatcher and logged as an error, State
            // becomes Failed, the completion page is shown, and nothing is planned.
            foreach (var condition in BootstrapperData.Data.BalConditions)
            {
                if (!Model.BootstrapperApplication.Engine.EvaluateCondition(condition.Key))
                {
                    MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(new System.Action(() =>
                    {
                        DialogService.ShowAlertMessage(condition.Value, null);
                    }));
                    Model.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Error, condition.Value);
                    State = MELRATIATypes.InstallState.Failed;
                    CurrentViewModelType = Support.MELRATIATypes.CurrentViewModelType.ActionComplete;
                    return;
                }
            }

            // Uninstall is planned straight away, even when detection reported an error status.
            if (LaunchAction.Uninstall == Model.Command.Action)
            {
                Model.LogMessage(LogLevel.Verbose, "Invoking automatic plan for uninstall");
                Model.PlanAction(LaunchAction.Uninstall);
            }
            else if (e.Status >= 0)
            {
                // Status is an HRESULT, so zero or above means detection succeeded; a detected
                // downgrade then overrides the Present or Absent state.
                if (DetectedNewer)
                {
                    State = MELRATIATypes.InstallState.DetectedNewer;
                }

                // Layout runs its own folder choice. For any other action, a display other than
                // Full is planned at once with the command's action, while a full-UI run waits for
                // the user to act on the pages.
                if (LaunchAction.Layout == Model.Command.Action)
                {
                    this.PlanLayout();
                }
                else if (Display.Full != Model.Command.Display)
                {
                    Model.LogMessage(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Verbose, "Invoking automatic plan for non-interactive mode.");
                    Model.PlanAction(Model.Command.Action);
                }
            }
            else
            {
                // Detection failed on a run that is not an uninstall, so only State records it and
                // the page is not switched here.
                State = MELRATIATypes.InstallState.Failed;
            }
        }

        void OnPlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {

        }

        void OnPlanRelatedBundle(object sender, PlanRelatedBundleEventArgs e)
        {
        }

        private void OnPlanMsiFeature(object sender, PlanMsiFeatureEventArgs e)
        {
            // Feature states are set only while installing; for other planned actions the engine's
            // defaults stay.
            if (Model.PlannedAction == LaunchAction.Install)
            {
                // A Burn variable named after the feature decides its state. Exactly "True"
                // installs it locally, and any other value, including "true" because == is
                // case-sensitive, makes it absent. With no such variable the feature is set to
                // Source.
                if (Model.BurnVariableExist(e.FeatureId))
                {
                    e.State = Model.GetBurnVariableValue(e.FeatureId) == "True" ? FeatureState.Local : FeatureState.Absent;
                }
                else
                {
                    e.State = FeatureState.Source;
                }
            }
        }

        private void ParseCommandLine()
        {
            // Each argument starting with InstallFolder=, in any letter case, sets the install
            // path, and a later match overwrites an earlier one. Split with a count of 2 keeps any
            // further '=' in the value. Path.Combine resolves a relative value such as
            // InstallFolder=App to App under the current directory, while a rooted value replaces
            // the directory entirely.
            string[] args = Model.Command.GetCommandLineArgs();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].StartsWith("InstallFolder=", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    string[] arg = args[i].Split(new[] { '=' }, 2);
                    m_preferencesViewModel.InstallPath = System.IO.Path.Combine(System.Environment.CurrentDirectory, arg[1]);
                }
            }
        }

        private void CurrentViewModelTypeChanged(PropertyChangedMessage<MELRATIATypes.CurrentViewModelType> propertyDetails)
        {
            // Messages of this type can come from any view model, so only those for the
            // CurrentViewModelType property are acted on.
            if (propertyDetails.PropertyName == "CurrentViewModelType")
            {
                SwitchCurrentViewModel(propertyDetails.NewValue);
            }
        }

        private void SwitchCurrentViewModel(MELRATIATypes.CurrentViewModelType newVmdType)
        {
            // Values not listed here leave CurrentViewModel unchanged.
            switch (newVmdType)
            {
                case MELRATIATypes.CurrentViewModelType.StartupNormal:
                    CurrentViewModel = m_startupNormalViewModel;
                    break;
                case MELRATIATypes.CurrentViewModelType.LicenseAgreement:
                    CurrentViewModel = m_licenseAgreementViewModel;
                    break;
                case MELRATIATypes.CurrentViewModelType.Progress:
                    CurrentViewModel = m_progressViewModel;
                    break;
                case MELRATIATypes.CurrentViewModelType.Preferences:
                    CurrentViewModel = m_preferencesViewModel;
                    break;
                case MELRATIATypes.CurrentViewModelType.StartupMaintenance:
                    CurrentViewModel = m_startupMaintenanceViewModel;
                    break;
                case MELRATIATypes.CurrentViewModelType.ActionComplete:
                    CurrentViewModel = m_actionCompleteViewModel;
                    break;
                case MELRATIATypes.CurrentViewModelType.Update:
                    CurrentViewModel = m_updateViewModel;
                    break;
            }

            // OnViewLoaded runs on every switch, including a switch to the page already shown,
            // because the CurrentViewModel setter only skips the change notification.
            CurrentViewModel.OnViewLoaded();
        }

        private void PlanLayout()
        {
            // With no layout directory on the command line, the current directory becomes the
            // default.
            if (string.IsNullOrEmpty(Model.Command.LayoutDirectory))
            {
                Model.LayoutDirectory = System.IO.Directory.GetCurrentDirectory();

                if (Display.Full == Model.Command.Display)
                {
                    // The folder dialog runs on the UI dispatcher; OK plans the layout into the
                    // chosen folder, and any other result exits without planning.
                    MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(new System.Action(() =>
                    {
                        using (var folderBrowserDialog = new FolderBrowserDialog())
                        {
                            folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
                            folderBrowserDialog.SelectedPath = Model.LayoutDirectory;

                            DialogResult result = folderBrowserDialog.ShowDialog();
                            if (DialogResult.OK == result)
                            {
                                Model.LayoutDirectory = folderBrowserDialog.SelectedPath;
                                Model.PlanAction(Model.Command.Action);
                            }
                            else
                            {
                                ExitExecute();
                            }
                        }
                    }));
                }
                else
                {
                    // Without a window to ask in, the default folder is planned at once.
                    Model.PlanAction(Model.Command.Action);
                }
            }
            else
            {
                // A directory given on the command line is used as is, with no prompt.
                Model.LayoutDirectory = Model.Command.LayoutDirectory;
                Model.PlanAction(Model.Command.Action);
            }
        }
    }
}
