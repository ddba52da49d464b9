/*
 * Base for the installer's view models. It resolves the model, bundle data and dialog service from
 * the service locator on each access. It keeps wizard state in static fields, so every derived
 * view model reads and changes the same install state, current view, setup mode, result, restart
 * flag and message. The shared cancel command asks the user before closing unless the current view
 * is the completion view, and then either shuts down the dispatcher or turns an ongoing apply into
 * a cancel result. Derived classes override the view-command hooks and OnViewLoaded.
 */
using System;
using System.Reflection;
using System.IO;

using Microsoft.Practices.ServiceLocation;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using Telerik.Windows.Controls;

using Melbelor.Wix.Bootstrapper.Models;
using Melbelor.Wix.Bootstrapper.Views.Dialogs;
using Melbelor.Wix.Bootstrapper.Properties;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
	public abstract class MELRATIAVmdViewModelBase : GalaSoft.MvvmLight.ViewModelBase
	{
		/// <summary>
		/// These fields are static, so a change made through any instance is seen by all, while the
		/// setters raise change notices only on the instance that was used.
		/// </summary>
		private static Support.MELRATIATypes.InstallState m_state;
		private static Support.MELRATIATypes.CurrentViewModelType m_currentViewModelType;
        private static Support.MELRATIATypes.SetupType m_setupMode;

        private static bool m_pauseEngine;

        /// <summary>
        /// Starts as Ok, and the cancel command sets it to Cancel during an apply.
        /// </summary>
        private static Result m_actionResult = Result.Ok;
        private static bool m_restartRequired = false;

        /// <summary>
        /// Each access asks the locator again, so these types must be registered before a view
        /// model reads them.
        /// </summary>
        public MELRATIAModel Model => ServiceLocator.Current.GetInstance<MELRATIAModel>();
        public MELRATIAData BootstrapperData => ServiceLocator.Current.GetInstance<MELRATIAData>();
        public IDialogService DialogService => ServiceLocator.Current.GetInstance<IDialogService>();

        /// <summary>
        /// Used to fill in the exit confirmation text.
        /// </summary>
        public string Name => BootstrapperData.Data.Name;

        public Support.MELRATIATypes.CurrentViewModelType CurrentViewModelType
        {
            get { return m_currentViewModelType; }
            set
            {
                if (m_currentViewModelType == value)
                    return;

                Support.MELRATIATypes.CurrentViewModelType old = m_currentViewModelType;
                m_currentViewModelType = value;
                // The old and new values are also broadcast to messenger recipients.
                RaisePropertyChanged(() => CurrentViewModelType, old, value, true);
            }
        }

        public Support.MELRATIATypes.SetupType SetupMode
        {
            get { return m_setupMode; }
            set
            {
                if (m_setupMode == value)
                    return;

                m_setupMode = value;
                RaisePropertyChanged(() => SetupMode);
            }
        }

        public Result ActionResult
        {
            get { return m_actionResult; }
            set
            {
                if (m_actionResult == value)
                    return;

                m_actionResult = value;
                RaisePropertyChanged(() => ActionResult);
            }
        }

		public RelayCommand<WindowPreviewClosedEventArgs> CancelCommand { get; private set; }
        public RelayCommand NextViewCommand { get; protected set; }
        public RelayCommand PreviousViewCommand { get; protected set; }

        public Support.MELRATIATypes.InstallState State
		{
			get { return m_state; }
			set
			{
				if (m_state == value)
					return;

                Support.MELRATIATypes.InstallState old = m_state;
                m_state = value;
                RaisePropertyChanged(() => State, old, value, true);
            }
		}

        /// <summary>
        /// Unlike State, this is an ordinary per-instance property that raises no change notice.
        /// </summary>
        public Support.MELRATIATypes.InstallState PreApplyState
		{
			get;
			set;
		}

		/// <summary>
		/// Set while the exit confirmation is open and cleared once the user answers; it raises no
		/// change notice.
		/// </summary>
		public bool PauseEngine
        {
            get
            {
                lock (this)
                {
                    return m_pauseEngine;
                }
            }

            set
            {
                lock (this)
                {
                    if (m_pauseEngine == value)
                        return;

                    m_pauseEngine = value;
                }
            }
        }

		public bool RestartRequired
        {
            get { return m_restartRequired; }
            set
            {
                if (m_restartRequired == value)
                    return;

                m_restartRequired = value;
                RaisePropertyChanged(() => RestartRequired);
            }
        }

        #region Common static binding properties

        private static string message;

        /// <summary>
        /// Backed by a static field like the other shared state.
        /// </summary>
        public string Message
        {
            get { return message; }
            set
            {
                if (message != value)
                {
                    message = value;
                    RaisePropertyChanged(() => Message);
                }
            }
        }

        /// <summary>
        /// Resolved beside the executing assembly's file, so the theme file must sit in the same
        /// folder.
        /// </summary>
        public static string MelbelorBAThemeFile
        {
            get
            {
                return Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.ToString(), Support.MELRATIATypes.defaultThemeFileName);
            }
        }

        public byte[] DefaultTextColor
        {
            get
            {
                return Support.MELRATIATypes.TextColor.defaultTextColor;
            }
        }

        #endregion

        public MELRATIAVmdViewModelBase()
        {
            // Each new view model resets the shared view type to Undefined.
            m_currentViewModelType = Support.MELRATIATypes.CurrentViewModelType.Undefined;
            
            // The event arguments can be null when the command runs without a window close, and
            // then nothing is vetoed.
            CancelCommand = new RelayCommand<WindowPreviewClosedEventArgs>(eventArgs =>
            {
                bool dlgConfirmed = true;

                // On the completion view, no question is asked and the command goes straight to
                // exit.
                if (CurrentViewModelType != Support.MELRATIATypes.CurrentViewModelType.ActionComplete)
                {
                    dlgConfirmed = false;

                    PauseEngine = true;
                    // If the callback receives no value, PauseEngine stays true and nothing else
                    // happens.
                    DialogService.ShowConfirmMessage(string.Format(Resources.ID_BA_EXIT_MESSAGE, Name), null, Resources.ID_BA_YES_BUTTON_TEXT, Resources.ID_BA_NO_BUTTON_TEXT, 
                        (bool? confirmed) =>
                        {
                            if (confirmed.HasValue)
                            {
                                dlgConfirmed = confirmed.Value;
                                PauseEngine = false;
                                // The confirm window does not block, so the close was vetoed below
                                // before this answer came; a yes is carried out here.
                                if (dlgConfirmed && State == Support.MELRATIATypes.InstallState.Applying)
                                {
                                    Model.LogMessage(LogLevel.Verbose, "Cancelling...");
                                    ActionResult = Result.Cancel;
                                }
                                else if (dlgConfirmed)
                                {
                                    ExitExecute();
                                }
                            }
                        });
                }

                // During an apply, cancelling only sets ActionResult to Cancel and keeps the
                // window open.
                if (State == Support.MELRATIATypes.InstallState.Applying && dlgConfirmed)
                {
                    // Cancel installation
                    Model.LogMessage(LogLevel.Verbose, "Cancelling...");
                    ActionResult = Result.Cancel;
                    if (eventArgs != null)
                        eventArgs.Cancel = true;
                    return;
                }

                // When the question was shown, dlgConfirmed is still false here unless the service
                // ran the callback before returning, so the close is vetoed in the else branch.
                if (dlgConfirmed)
                {
                    ExitExecute();
                }
                else if (eventArgs != null)
                {
                    eventArgs.Cancel = true;
                }
            });
        }
        /// <summary>
        /// Shuts down the shared bootstrapper dispatcher, which ends its message loop.
        /// </summary>
        protected void ExitExecute()
        {
            MELRATIAWiX.BootstrapperDispatcher.InvokeShutdown();
        }

        protected virtual void OnNextViewCommand()
        {
        }

        protected virtual void OnPreviousViewCommand()
        {
        }

        /// <summary>
        /// Executes some custom code after the view of this view model has been loaded.
        /// </summary>
        public virtual void OnViewLoaded()
        {
        }

        /// <summary>
        /// Invoke runs the notice on the bootstrapper dispatcher and waits for it to finish, so
        /// this can be called from other threads.
        /// </summary>
        protected virtual void RefreshCommands()
        {
            MELRATIAWiX.BootstrapperDispatcher.Invoke((Action)(() =>
            {
                this.CancelCommand.RaiseCanExecuteChanged();
            }));
        }
    }
}
