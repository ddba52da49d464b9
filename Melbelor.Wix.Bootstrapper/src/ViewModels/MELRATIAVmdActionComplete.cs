/*
 * Drives the screen shown after the bundle's action has finished, offering a restart command and a
 * command that launches a target program. The constructor builds both commands and hooks three
 * engine events: RestartRequired turns restart on, LaunchApprovedExeComplete catches a failed
 * elevated launch, and Shutdown carries out a restart the user asked for. A restart is a two-step
 * handshake: RestartCommand sets m_restart and calls ExitExecute, and OnShutdown later turns that
 * flag into Result.Restart. A launch first tries the engine's approved-exe path when an elevated
 * id variable exists, and falls back to a shell-execute launch that ends with ExitExecute.
 */
using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Melbelor.Wix.Bootstrapper.Support;
using System.Windows;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
    public class MELRATIAVmdActionComplete : MELRATIAVmdViewModelBase
    {
        /// <summary>
        /// Set only by RestartCommand and read only in OnShutdown, so a restart is requested from
        /// the engine only when the user chose it.
        /// </summary>
        private bool m_restart;

        #region Construction

        public MELRATIAVmdActionComplete()
        {
            // Can-execute follows RestartRequired, which OnRestartRequired copies from the
            // engine's notification.
            this.RestartCommand = new RelayCommand(
                () =>
                {
                    this.m_restart = true;
                    ExitExecute();
                },
                () => RestartRequired);

            LaunchTargetCommand = new RelayCommand(
                () =>
                {
                    this.LaunchTargetApproved(); 
                });

            // Subscribed here so the handlers are in place before any engine callback for this
            // screen arrives.
            this.Model.BootstrapperApplication.Shutdown += this.OnShutdown;
            this.Model.BootstrapperApplication.LaunchApprovedExeComplete += this.OnLaunchApprovedExeComplete;
            this.Model.BootstrapperApplication.RestartRequired += this.OnRestartRequired;
        }

        #endregion

        #region Commands

        public RelayCommand RestartCommand { get; protected set; }

        public RelayCommand LaunchTargetCommand { get; protected set; }
        #endregion

        #region Public properties

        public string LogFileUri
        {
            get
            {
                // WixBundleLog is the Burn built-in variable holding the path of the bundle's log
                // file.
                return this.Model.BootstrapperApplication.Engine.StringVariables["WixBundleLog"];
            }
        }

        /// <summary>
        /// True only when the launch-target variable exists, the planned action is Install, Repair,
        /// Modify or UpdateReplace, no restart is pending, and State is not Failed. For example, an
        /// Uninstall plan gives false even when the target is set.
        /// </summary>
        public bool LaunchTargetAvailable
        {
            get
            {
                if (Model.BurnVariableExist(MELRATIATypes.defaultLaunchTargetVariable))
                {
                    if ((Model.PlannedAction ==  LaunchAction.Install) 
                        || (Model.PlannedAction == LaunchAction.Repair) 
                        || (Model.PlannedAction == LaunchAction.Modify)
                        || (Model.PlannedAction == LaunchAction.UpdateReplace))
                    {
                        if ((RestartRequired == false) && (State != MELRATIATypes.InstallState.Failed))
                            return true;
                    }
                }
                return false;
            }
        }

        #endregion

        #region Methods

        public override void Cleanup()
        {
            // The check guards Unregister so that it runs only for a registered type, before the
            // base cleanup.
            if (SimpleIoc.Default.IsRegistered<MELRATIAVmdActionComplete>())
            {
                SimpleIoc.Default.Unregister<MELRATIAVmdActionComplete>();
            }

            base.Cleanup();
        }

        private void OnShutdown(object sender, ShutdownEventArgs e)
        {
            // When no restart was chosen, e.Result is left as it arrived.
            if (this.m_restart)
            {
                e.Result = Result.Restart;
            }
        }

        private void OnLaunchApprovedExeComplete(object sender, LaunchApprovedExeCompleteArgs e)
        {
            // A negative status counts as failure, and the same target is then started through
            // shell execute.
            if (e.Status < 0)
            {
                Model.LogMessage(LogLevel.Verbose, "Launched approved exe failed. Will try to launch target using shell execute.");
                LaunchTargetNormal();
            }
        }

        private void OnRestartRequired(object sender, RestartRequiredEventArgs e)
        {
            Model.LogMessage(LogLevel.Verbose, "Restart of the PC is required before Engine can continue");
            // The engine's value is copied as given, so a notification carrying false leaves
            // RestartRequired false.
            RestartRequired = e.Restart;
        }

        private void LaunchTargetApproved()
        {
            // The engine launches the approved exe with the window handle, id and arguments, and
            // the outcome comes back later through OnLaunchApprovedExeComplete. Without the id
            // variable, the shell-execute path runs directly.
            if (Model.BurnVariableExist(MELRATIATypes.defaultLaunchTargetElevatedIdVariable))
            {
                this.Model.BootstrapperApplication.Engine.LaunchApprovedExe(Model.HWnd,
                    Model.GetBurnVariableValue(MELRATIATypes.defaultLaunchTargetElevatedIdVariable),
                    Model.GetBurnVariableValue(MELRATIATypes.defaultLaunchTargetArgumentsVariable));
            }
            else
            {
                LaunchTargetNormal();
            }
        }
        private void LaunchTargetNormal()
        {
            var procStartInfo = new System.Diagnostics.ProcessStartInfo();
            // Arguments and working folder are optional, and unset fields keep the
            // ProcessStartInfo defaults.
            if (Model.BurnVariableExist(MELRATIATypes.defaultLaunchTargetArgumentsVariable))
            {
                procStartInfo.Arguments = Model.GetBurnVariableValue(MELRATIATypes.defaultLaunchTargetArgumentsVariable);
            }
            if (Model.BurnVariableExist(MELRATIATypes.defaultLaunchTargetWorkingFolderVariable))
            {
                procStartInfo.WorkingDirectory = Model.GetBurnVariableValue(MELRATIATypes.defaultLaunchTargetWorkingFolderVariable);
            }
            procStartInfo.FileName = Model.GetBurnVariableValue(MELRATIATypes.defaultLaunchTargetVariable);
            procStartInfo.UseShellExecute = true;
            procStartInfo.ErrorDialogParentHandle = Model.HWnd;

            // Only the existence of the hidden variable is checked, not its value.
            if (Model.BurnVariableExist(MELRATIATypes.defaultLaunchTargetHiddenVariable))
            {
                procStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            }
            try
            {
                System.Diagnostics.Process.Start(procStartInfo);
            }
            catch (Exception e)
            {
                Model.LogMessage(LogLevel.Error, "Failed to launch targer application. " + e.Message);
            }
            ExitExecute();
        }

        #endregion
    }
}
