/*
 * View model for the maintenance screen shown when the bundle is already installed. It offers
 * uninstall, repair and modify, each of which plans a Burn action and switches to the progress
 * view. It also hooks Burn's detect and plan events so that Burn variables named after features or
 * package descriptions decide what a Modify run keeps. When the view loads, it reads conflicting
 * packages, listens for property-change messages, and warns if the target application is still
 * running; each command stops that listening before it plans.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Melbelor.Wix.Bootstrapper.Support;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
    public class MELRATIAVmdStartupMaintenance : MELRATIAVmdStartupBase
    {
        #region member variables
        /// <summary>
        /// Backing field for UpgradeMode; starts false.
        /// </summary>
        bool m_upgradeMode = false;
        /// <summary>
        /// Maps feature ids to "True" or "False" strings, filled from detection in
        /// OnDetectMsiFeature.
        /// </summary>
        AdditionalOptions m_addOptions = new AdditionalOptions();

        #endregion
        public AdditionalOptions AdditionalOptions { get { return m_addOptions; } }

        #region observable properties
        public bool UpgradeMode
        {
            get
            {
                return m_upgradeMode;
            }

            set
            {
                // Returning early on an unchanged value means bindings get a change notification
                // only on real changes.
                if(m_upgradeMode == value)
                {
                    return;
                }

                m_upgradeMode = value;
                RaisePropertyChanged(() => UpgradeMode);
            }
        }

        #endregion
        #region constructor and destructor
        public MELRATIAVmdStartupMaintenance() : base()
        {
            // All three commands can run only while State is DetectedPresent, so they stay
            // disabled until detection has found the bundle installed.
            UninstallCommand = new RelayCommand(() => OnUninstallCommand(), () => State == MELRATIATypes.InstallState.DetectedPresent );
            RepairCommand = new RelayCommand(() => OnRepairCommand(), () => State == MELRATIATypes.InstallState.DetectedPresent );
            ModifyCommand = new RelayCommand(() => OnModifyCommand(), () => State == MELRATIATypes.InstallState.DetectedPresent);

            // Runs in order: read conflicting packages, start receiving string property-change
            // messages, then check for the running application. The registration lasts until one
            // of the commands removes it.
            ViewLoadedCommand = new RelayCommand(() => 
            {
                this.ReadConflictingPackages();
                Messenger.Default.Register<PropertyChangedMessage<string>>(this, OnPropertyChanged);
                this.WarnAboutRunningApplication();

            });

            // Burn raises these handlers during detection and planning for the life of this
            // instance.
            Model.BootstrapperApplication.PlanPackageBegin += OnPlanPackageBegin;
            Model.BootstrapperApplication.DetectMsiFeature += OnDetectMsiFeature;
            Model.BootstrapperApplication.PlanMsiFeature += OnPlanMsiFeature;
        }

        public override void Cleanup()
        {
            // Removes this type's registration from the SimpleIoc container, if there is one,
            // before the base cleanup runs.
            if (SimpleIoc.Default.IsRegistered<MELRATIAVmdStartupMaintenance>())
            {
                SimpleIoc.Default.Unregister<MELRATIAVmdStartupMaintenance>();
            }

            base.Cleanup();
        }

        public override void OnViewLoaded()
        {
            // Resets the package variables before the base class handles the loaded view.
            this.InitializeWixVariables();
            base.OnViewLoaded();
        }

        #endregion
        #region event handling
        private void OnPlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            // A package's Description doubles as the name of the Burn variable that switches it on
            // or off.
            MELRATIAData.Package package = BootstrapperData.Data.Packages.Find(p => p.Id == e.PackageId);

            //Add support for WiX controlled modification of the chain that isn't related to the UI.
            //This code to disable/enable deployment of feature/package might be overruled by WiX controlled or additional UI dialog chain manipulation.
            //Remark:
            //  PlanPackageBegin will be invoked after PlanFeature, but before PlanMsiFeature. So we can disable packages earlier as desired for a feature .
            if (Model.BurnVariableExist(package.Description) && LaunchAction.Modify == Model.PlannedAction)
            {
                // Present only if the variable reads exactly "True" (bool.TrueString, compared
                // case-sensitively) and the package's install condition holds; for example
                // "False", or "True" with a false condition, gives Absent.
                e.State = Model.GetBurnVariableValue(package.Description) == bool.TrueString && Model.BootstrapperApplication.Engine.EvaluateCondition(package.InstallCondition) ? RequestState.Present : RequestState.Absent;
            }
        }

        private void OnDetectMsiFeature(object sender, DetectMsiFeatureEventArgs e)
        {
            // Detection results are recorded only while the maintenance view is current.
            if (this.CurrentViewModelType != MELRATIATypes.CurrentViewModelType.StartupMaintenance)
                return;

            // Only features with a Burn variable of the same id are tracked. For example, a
            // feature "Docs" detected as Local gives AdditionalOptions["Docs"] = "True"; any other
            // state gives "False".
            if (Model.BurnVariableExist(e.FeatureId))
            {
                if ((FeatureState.Local == e.State))
                {
                    this.AdditionalOptions[e.FeatureId] = bool.TrueString;
                }
                else
                {
                    this.AdditionalOptions[e.FeatureId] = bool.FalseString;
                }
            }
        }

        private void OnPlanMsiFeature(object sender, PlanMsiFeatureEventArgs e)
        {
            //Add support for WiX controlled modification of the chain that isn't related to the UI.
            if (LaunchAction.Modify == Model.PlannedAction)
            {
                if (Model.BurnVariableExist(e.FeatureId))
                {
                    // A variable reading exactly "True" keeps the feature Local; any other value
                    // removes it.
                    e.State = Model.GetBurnVariableValue(e.FeatureId) == bool.TrueString ? FeatureState.Local : FeatureState.Absent;
                }
                // Features without a variable keep the state the engine plans for them, their
                // installed one.
            }
        }
        #endregion

        #region commands
        public RelayCommand UninstallCommand { get; private set; }

        private void OnUninstallCommand()
        {
            // Each command stops receiving property-change messages before it plans, so nothing
            // from the maintenance view reacts while the chain runs.
            Messenger.Default.Unregister<PropertyChangedMessage<string>>(this, OnPropertyChanged);

            Model.PlanAction(LaunchAction.Uninstall);
            CurrentViewModelType = MELRATIATypes.CurrentViewModelType.Progress;
        }

        public RelayCommand RepairCommand { get; private set; }

        private void OnRepairCommand()
        {
            Messenger.Default.Unregister<PropertyChangedMessage<string>>(this, OnPropertyChanged);

            Model.PlanAction(LaunchAction.Repair);
            CurrentViewModelType = MELRATIATypes.CurrentViewModelType.Progress;
        }

        public RelayCommand ModifyCommand { get; private set; }

        private void OnModifyCommand()
        {
            Messenger.Default.Unregister<PropertyChangedMessage<string>>(this, OnPropertyChanged);

            Model.PlanAction(LaunchAction.Modify);
            CurrentViewModelType = MELRATIATypes.CurrentViewModelType.Progress;
        }

        public RelayCommand ViewLoadedCommand { get; private set; }
        #endregion

        #region methods
        /// <summary>
        /// Sets AuxialiarySoftware to "False" for each package whose Description names an existing
        /// Burn variable; does nothing outside the maintenance view.
        /// </summary>
        private void InitializeWixVariables()
        {
            if (this.CurrentViewModelType != MELRATIATypes.CurrentViewModelType.StartupMaintenance)
                return;

            foreach (MELRATIAData.Package package in BootstrapperData.Data.Packages)
            {
                if (Model.BurnVariableExist(package.Description))
                {
                    this.AuxialiarySoftware[package.Description] = bool.FalseString;
                }
            }

        }

        private void WarnAboutRunningApplication()
        {
            // The check runs only when both the target path and its working-folder variables
            // exist.
            if (Model.BurnVariableExist(MELRATIATypes.defaultCloseTargetVariable) && Model.BurnVariableExist(MELRATIATypes.defaultCloseTargetWorkingFolderVariable))
            {
                // Process lookup by name needs the file name without its extension, for example
                // "App" for "C:\Tools\App.exe".
                string target = Path.GetFileNameWithoutExtension(Model.GetBurnVariableValue(MELRATIATypes.defaultCloseTargetVariable));
                string workingFolder = Model.GetBurnVariableValue(MELRATIATypes.defaultCloseTargetWorkingFolderVariable);

                if (this.CheckApplicationRunning(target, workingFolder))
                {
                    // The dialog is posted to the bootstrapper's dispatcher, so it is shown on the
                    // UI thread.
                    MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(new Action(() =>
                    {
                        string message = string.Format(Properties.Resources.ID_BA_APPLICATION_RUNNING_TEXT, Name);
                        this.DialogService.ShowConfirmMessageEx(message, Name, Properties.Resources.ID_BA_RETRY_BUTTON_TEXT, Properties.Resources.ID_BA_CANCEL_BUTTON_TEXT, Properties.Resources.ID_BA_CONTINUE_BUTTON_TEXT, (bool? confirmed) =>
                        {
                            // True re-runs the whole check, so the prompt keeps returning while
                            // the application is still found; false exits setup; a null answer
                            // lets setup carry on.
                            if (confirmed.HasValue)
                            {
                                if (confirmed.Value)
                                {
                                    this.WarnAboutRunningApplication();
                                }
                                else
                                {
                                    this.ExitExecute();
                                }
                            }
                        }
                    );

                    }));
                }
            }
        }

        /// <summary>
        /// Returns true for the first process with this name whose main module path contains both
        /// the name and the given folder.
        /// </summary>
        private bool CheckApplicationRunning(string process, string processPath)
        {
            Process[] localByName = Process.GetProcessesByName(process);

            foreach (Process hProcess in localByName)
            {
                try
                {
                    if (hProcess.MainModule.FileName.Contains(process) && hProcess.MainModule.FileName.Contains(processPath))
                        return true;
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    // Reading MainModule can throw Win32Exception, for example for processes this
                    // one may not inspect; such a process is traced and skipped.
                    Trace.WriteLine(e.Message);
                }
            }

            return false;
        }
        #endregion

    }
}
