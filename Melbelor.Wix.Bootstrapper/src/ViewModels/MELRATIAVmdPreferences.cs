/*
 * Drives the installer's preferences step: the install path and three shortcut flags live as
 * installer variables in the model, and three child objects give keyed access to further
 * variables. Setters compare against the stored string and only write and notify on a difference.
 * Flags are stored as text and converted with ToString and Convert.ToBoolean. The next and
 * previous commands switch the current view to the license agreement or the normal startup view.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Melbelor.Wix.Bootstrapper.Support;
using System;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
    public class MELRATIAVmdPreferences : MELRATIAVmdViewModelBase
    {
        #region Properties

        /// <summary>
        /// Each child object is created once per instance and exposed read-only for indexer
        /// bindings.
        /// </summary>
        public AdditionalFoldersPaths AdditionalPaths { get { return m_addPaths; } }

        public AdditionalOptions AdditionalOptions { get { return m_addOptions; } }

        public Shortcuts Shortcuts { get { return m_shortcuts; } }

        public string InstallPath
        {
            get
            {
                // No value is cached here; every get queries the model.
                return Model.GetBurnVariableValue(MELRATIATypes.defaultInstallPathVariable);
            }

            set
            {
                if (Model.GetBurnVariableValue(MELRATIATypes.defaultInstallPathVariable) == value)
                    return;

                Model.SetBurnVariableValue(MELRATIATypes.defaultInstallPathVariable, value);
                // The expression form names the property without a string literal.
                RaisePropertyChanged(() => InstallPath);
            }
        }

        public bool DesktopShortcut
        {
            get
            {
                // Convert.ToBoolean accepts only True or False text in any letter case; a null
                // variable gives false, and other text throws FormatException.
                return Convert.ToBoolean(Model.GetBurnVariableValue(MELRATIATypes.defaultDesktopShortcutVariable));
            }

            set
            {
                // A bool stringifies as True or False, so a stored lower-case true counts as
                // different and is written again.
                if (Model.GetBurnVariableValue(MELRATIATypes.defaultDesktopShortcutVariable) == value.ToString())
                    return;

                Model.SetBurnVariableValue(MELRATIATypes.defaultDesktopShortcutVariable, value.ToString());
                RaisePropertyChanged(() => DesktopShortcut);
            }
        }

        public bool StartMenuShortcut
        {
            get
            {
                return Convert.ToBoolean(Model.GetBurnVariableValue(MELRATIATypes.defaultStartMenuShortcutVariable));
            }

            set
            {
                if (Model.GetBurnVariableValue(MELRATIATypes.defaultStartMenuShortcutVariable) == value.ToString())
                    return;

                Model.SetBurnVariableValue(MELRATIATypes.defaultStartMenuShortcutVariable, value.ToString());
                RaisePropertyChanged(() => StartMenuShortcut);
            }
        }

        public bool TaskbarShortcut
        {
            get
            {
                return Convert.ToBoolean(Model.GetBurnVariableValue(MELRATIATypes.defaultTaskbarShortcutVariable));
            }

            set
            {
                if (Model.GetBurnVariableValue(MELRATIATypes.defaultTaskbarShortcutVariable) == value.ToString())
                    return;

                Model.SetBurnVariableValue(MELRATIATypes.defaultTaskbarShortcutVariable, value.ToString());
                RaisePropertyChanged(() => TaskbarShortcut);
            }
        }

        public RelayCommand ViewLoadedCommand { get; private set; }

        #endregion

        #region Construction

        private AdditionalFoldersPaths m_addPaths = new AdditionalFoldersPaths();
        private AdditionalOptions m_addOptions = new AdditionalOptions();
        private Shortcuts m_shortcuts = new Shortcuts();

        #endregion

        /// <summary>
        /// The commands route to the overridable handlers, so the chosen target view comes from
        /// those overrides.
        /// </summary>
        public MELRATIAVmdPreferences()
        {
            this.NextViewCommand = new RelayCommand(() => { OnNextViewCommand(); });
            this.PreviousViewCommand = new RelayCommand(() => { OnPreviousViewCommand(); });
        }

        public override void Cleanup()
        {
            // Removing the SimpleIoc registration makes a later resolve build a fresh instance
            // instead of returning this cleaned-up one.
            if (GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.IsRegistered<MELRATIAVmdPreferences>())
                GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Unregister<MELRATIAVmdPreferences>();

            base.Cleanup();
        }

        #region Command Event handler

        protected override void OnNextViewCommand()
        {
            // Base handling runs before the target view is chosen.
            base.OnNextViewCommand();
            CurrentViewModelType = MELRATIATypes.CurrentViewModelType.LicenseAgreement;
        }

        protected override void OnPreviousViewCommand()
        {
            base.OnPreviousViewCommand();
            CurrentViewModelType = MELRATIATypes.CurrentViewModelType.StartupNormal;
        }
        #endregion


    }
}
