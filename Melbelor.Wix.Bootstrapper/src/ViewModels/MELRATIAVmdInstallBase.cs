/*
 * Base view model for install screens. Its InstallCommand is enabled only when State is
 * DetectedAbsent. Running the command plans an Install action and switches the current view to
 * Progress.
 */
using System;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Melbelor.Wix.Bootstrapper.Support;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
    public class MELRATIAVmdInstallBase : MELRATIAVmdViewModelBase
    {
        #region Construction

        public MELRATIAVmdInstallBase()
        {
            InstallCommand = new RelayCommand(
                () => OnInstallCommand(),
                () => CanInstall());
            // Any PropertyChangedMessage<bool> re-queries CanInstall, whatever its sender or
            // property, so the command's enabled state keeps up with state changes.
            Messenger.Default.Register<PropertyChangedMessage<bool>>(this, propertyDetails =>
            {
                InstallCommand.RaiseCanExecuteChanged();
            });
        }
        #endregion

        #region Commands

        /// <summary>
        /// Installs the product.
        /// </summary>
        public RelayCommand InstallCommand { get; private set; }

        #endregion

        #region Properties

        #endregion

        #region Methods

        /// <summary>
        /// Derived screens can override this to change when installing is allowed.
        /// </summary>
        protected virtual bool CanInstall()
        {
            return (this.State == MELRATIATypes.InstallState.DetectedAbsent);
        }

        private void OnInstallCommand()
        {
            // The plan is made before the view switches to Progress.
            this.Model.PlanAction(LaunchAction.Install);
            this.CurrentViewModelType = MELRATIATypes.CurrentViewModelType.Progress;
        }

        #endregion
    }
}
