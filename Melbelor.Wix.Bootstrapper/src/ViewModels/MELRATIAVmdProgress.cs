/*
 * Follows a WiX Burn bootstrapper engine through planning, caching and applying, and turns its
 * callbacks into view-model state: a blended progress percentage, the current action message, the
 * install state, and the answers the engine reads back from each event's Result. The constructor
 * attaches the handlers to the engine's events, and Cleanup detaches the same set and drops the
 * SimpleIoc registration. When the user must decide something, a handler sets PauseEngine, posts a
 * dialog to the bootstrapper dispatcher, and blocks the engine's callback in WaitForResponse until
 * the dialog's callback writes the answer and clears the flag. ActionResult is shared by the
 * handlers, so a Cancel chosen in one dialog is echoed back on later engine callbacks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Melbelor.Wix.Bootstrapper.Converters;
using Melbelor.Wix.Bootstrapper.Properties;
using Melbelor.Wix.Bootstrapper.Support;
using static Melbelor.Wix.Bootstrapper.Support.MELRATIATypes;
using ErrorEventArgs = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs;

namespace Melbelor.Wix.Bootstrapper.ViewModels
{
	/// <summary>
	///     This class contains properties that are bound to the UI.
	///     See ViewModelBase for more info.
	/// </summary>
	public class MELRATIAVmdProgress : MELRATIAVmdViewModelBase
	{
		/// <summary>
		/// Last value published through Progress; it stays within 0 to 100 while each phase reports
		/// 0 to 100.
		/// </summary>
		private int m_progress;
		/// <summary>
		/// Cache-phase percentage from the engine, forced to 100 by OnCacheComplete.
		/// </summary>
		private int m_cacheProgress;
		/// <summary>
		/// Execute-phase percentage from the engine.
		/// </summary>
		private int m_executeProgress;
		/// <summary>
		/// Apply phase count from OnApplyPhaseCount and the divisor for Progress, so it must be set
		/// to a nonzero value before any progress event. With 2 phases, cache 100 and execute 40
		/// give (100 + 40) / 2 = 70; with 1 phase, execute 40 alone gives 40.
		/// </summary>
		private int m_progressPhases;

        /// <summary>
		///     Public accessor for the current progress of the installation process
		/// </summary>
		public int Progress
		{
			get { return m_progress; }
			set
			{
				m_progress = value;
				// Notifies on every set, even when the value is unchanged.
				RaisePropertyChanged(() => Progress);
			}
		}

		/// <summary>
		///     Get the bundle log path for result presentation
		/// </summary>
		public string LogFileUri { get { return Model.BootstrapperApplication.Engine.StringVariables["WixBundleLog"]; } }

        /// <summary>
		///     Initializes a new instance of the MELRATIAVmdProgress class.
		/// </summary>
		public MELRATIAVmdProgress() {
            // Handlers that block in WaitForResponse must not run on the dispatcher thread,
            // because the dialogs that clear PauseEngine are posted to that dispatcher.
            Model.BootstrapperApplication.CacheAcquireProgress += OnCacheAcquireProgress;
			Model.BootstrapperApplication.ExecuteProgress += OnExecuteProgress;
			Model.BootstrapperApplication.CacheComplete += OnCacheComplete;
			Model.BootstrapperApplication.ApplyPhaseCount += OnApplyPhaseCount;
			Model.BootstrapperApplication.PlanComplete += OnPlanComplete;
			Model.BootstrapperApplication.ApplyBegin += OnApplyBegin;
			Model.BootstrapperApplication.ApplyComplete += OnApplyComplete;
			Model.BootstrapperApplication.ExecutePackageBegin += OnExecutePackageBegin;
			Model.BootstrapperApplication.ExecutePackageComplete += OnExecutePackageComplete;
			Model.BootstrapperApplication.Progress += OnProgress;
			Model.BootstrapperApplication.ExecuteMsiMessage += OnExecuteMsiMessage;
			Model.BootstrapperApplication.Error += OnError;
			Model.BootstrapperApplication.ExecuteFilesInUse += OnExecuteFileInUse;
			Model.BootstrapperApplication.ResolveSource += OnResolveSource;
		}

		public override void Cleanup() {
			// The registration is checked first, so Unregister is only called when an instance is
			// actually registered.
			if (SimpleIoc.Default.IsRegistered<MELRATIAVmdProgress>())
				SimpleIoc.Default.Unregister<MELRATIAVmdProgress>();
			// It leaves the engine events too, so that the fresh one is the only one answering them.
			Model.BootstrapperApplication.CacheAcquireProgress -= OnCacheAcquireProgress;
			Model.BootstrapperApplication.ExecuteProgress -= OnExecuteProgress;
			Model.BootstrapperApplication.CacheComplete -= OnCacheComplete;
			Model.BootstrapperApplication.ApplyPhaseCount -= OnApplyPhaseCount;
			Model.BootstrapperApplication.PlanComplete -= OnPlanComplete;
			Model.BootstrapperApplication.ApplyBegin -= OnApplyBegin;
			Model.BootstrapperApplication.ApplyComplete -= OnApplyComplete;
			Model.BootstrapperApplication.ExecutePackageBegin -= OnExecutePackageBegin;
			Model.BootstrapperApplication.ExecutePackageComplete -= OnExecutePackageComplete;
			Model.BootstrapperApplication.Progress -= OnProgress;
			Model.BootstrapperApplication.ExecuteMsiMessage -= OnExecuteMsiMessage;
			Model.BootstrapperApplication.Error -= OnError;
			Model.BootstrapperApplication.ExecuteFilesInUse -= OnExecuteFileInUse;
			Model.BootstrapperApplication.ResolveSource -= OnResolveSource;
			// The base cleanup runs only after every engine event has been detached.
			base.Cleanup();
		}

        #region Event Handlers

		void OnCacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e) {
			lock (this) {
				m_cacheProgress = e.OverallPercentage;
				// Integer division truncates: cache 55, execute 0 and 2 phases give 27, not 27.5.
				Progress = (m_cacheProgress + m_executeProgress)/m_progressPhases;
				// Echoing the shared ActionResult lets a Cancel picked earlier in a dialog stop
				// the download or cache step.
				e.Result = ActionResult;
			}
		}

		void OnExecuteProgress(object sender, ExecuteProgressEventArgs e) {
			lock (this) {
				m_executeProgress = e.OverallPercentage;
				Progress = (m_cacheProgress + m_executeProgress)/m_progressPhases;
				// In embedded mode, the per-package percentage and the blended overall value are
				// forwarded through the engine to the parent process.
				if (Display.Embedded == Model.Command.Display) {
					Model.BootstrapperApplication.Engine.SendEmbeddedProgress(e.ProgressPercentage, Progress);
				}
				e.Result = ActionResult;
			}
		}

		void OnCacheComplete(object sender, CacheCompleteEventArgs e) {
			lock (this) {
				// Forcing 100 covers the case where the last acquire report stopped below 100, so
				// the cache half of the bar is complete.
				m_cacheProgress = 100;
				Progress = (m_cacheProgress + m_executeProgress)/m_progressPhases;
			}
		}

		void OnApplyPhaseCount(object sender, ApplyPhaseCountArgs e) {
			// No lock is taken; the engine is expected to report the phase count before any
			// progress events use it as a divisor.
			m_progressPhases = e.PhaseCount;
		}

		void OnPlanComplete(object sender, PlanCompleteEventArgs e) {
			// Waiting first lets a pending dialog finish before planning results are acted on.
			WaitForResponse();
			// A non-negative status is success, following the HRESULT convention.
			if (e.Status >= 0) {
				// The state before applying is saved so that OnError can restore it on a cancel
				// and OnApplyComplete can recognise that restore.
				PreApplyState = State;
				State = InstallState.Applying;
				// Control passes to the model's apply step only after a successful plan.
				Model.ApplyAction();
			}
			else {
				State = InstallState.Failed;
			}
		}

		void OnApplyBegin(object sender, ApplyBeginEventArgs e) {
			WaitForResponse();
		}

		void OnApplyComplete(object sender, ApplyCompleteEventArgs e) {
			WaitForResponse();
			// The raw status is stored for whoever reports the final outcome.
			Model.FinalResult = e.Status;
			RestartRequired = ApplyRestart.RestartRequired == e.Restart;
			// not interactive: exit
			if (Display.Full != Model.Command.Display) {
				// Passive mode queues the exit on the dispatcher; any other non-full mode exits
				// directly on the current thread.
				if (Display.Passive == Model.Command.Display) {
					Model.LogMessage(LogLevel.Verbose, "Automatically closing the window for non-interactive install");
					MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(new Action(ExitExecute), null);
				}
				else {
					ExitExecute();
				}
			}
			// interactive and successful update: just exit
			else if (e.Status >= 0 && LaunchAction.UpdateReplace == Model.PlannedAction) {
				// In the full UI, only a successful UpdateReplace closes on its own; any other
				// result stays on screen.
				Model.LogMessage(LogLevel.Verbose, "Automatically closing the window since update successful.");
				MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(new Action(ExitExecute), null);
			}
			// restore paused state or display failure status
			if (State != PreApplyState) {
				// If State still equals PreApplyState because OnError restored it after a cancel,
				// it is left alone; otherwise the status sign picks Applied or Failed.
				State = e.Status >= 0 ? InstallState.Applied : InstallState.Failed;
			}
			// The view switches to ActionComplete in every case, even after an exit was scheduled
			// above.
			CurrentViewModelType = CurrentViewModelType.ActionComplete;
		}

		void OnExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e) {
			// Waits for any open dialog before answering, so the engine sees the user's latest
			// ActionResult.
			WaitForResponse();
			e.Result = ActionResult;
		}

		void OnExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e) {
			// The echoed ActionResult lets a Cancel take effect between packages.
			e.Result = ActionResult;
		}

		void OnExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e) {
			// Waits before taking the lock, so a dialog's callback is never held up by this
			// handler while the engine is paused.
			WaitForResponse();
			lock (this) {
				// Only ActionStart messages change the visible text; other MSI message types are
				// answered without touching Message.
				if (InstallMessage.ActionStart == e.MessageType) {
					Message = e.Message;
				}
				e.Result = ActionResult;
			}
		}

		void OnError(object sender, ErrorEventArgs e) {
			lock (this) {
				// Once ActionResult is Cancel, every later error is answered Cancel in the else
				// branch, with no dialog.
				if (Result.Cancel != ActionResult) {
					// Error code 1223 while applying marks a user cancel: State returns to
					// PreApplyState, no dialog appears, and e.Result is left as the engine set it.
					if (InstallState.Applying == State && 1223 == e.ErrorCode) //ERROR_CANCELLED
					{
						State = PreApplyState;
					}
					else {
						Message = e.ErrorMessage;
						// The flag is set before the dialog is posted, so the WaitForResponse at
						// the end of this handler blocks until a button is pressed.
						PauseEngine = true;
						// Only the low four bits of UIHint choose the button set; any value not
						// listed falls to the default plain alert.
						switch (e.UIHint & 0xF) {
							// User needs to know about the error.
							case MessageButtons.OK:
							default:
								MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(
								                                        new Action(
							                                               () => {
								                                               // A plain alert has one outcome: its callback
								                                               // answers Ok whatever is returned.
								                                               DialogService.ShowAlertMessage
									                                               (e.ErrorMessage,
									                                                confirmed => {
										                                                ActionResult = Result.Ok;
										                                                e.Result = ActionResult;
										                                                PauseEngine = false;
									                                                }
									                                               );
							                                               }
							                                              ), null
								                                       );
								break;
							// User needs to confirm cancelation
							case MessageButtons.OKCANCEL:
								MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(
								                                        new Action(
							                                               () => {
								                                               DialogService.ShowConfirmMessage
									                                               (e.ErrorMessage,
									                                                confirmed => {
										                                                // True answers Ok; false or null answers Cancel,
										                                                // which stays in ActionResult and cancels later
										                                                // callbacks.
										                                                ActionResult =
											                                                confirmed != null && confirmed.Value
												                                                ? e.Result = Result.Ok
												                                                : Result.Cancel;
										                                                e.Result = ActionResult;
										                                                PauseEngine = false;
									                                                }
									                                               );
							                                               }
							                                              ), null
								                                       );
								break;
							// File is in use, user needs to decide next action
							case MessageButtons.ABORTRETRYIGNORE:
								MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(
								                                        new Action(
							                                               () => {
								                                               DialogService.ShowConfirmMessageEx
								                                               (e.ErrorMessage,
								                                                Name,
								                                                Resources.ID_BA_ABORT_BUTTON_TEXT,
								                                                Resources.ID_BA_IGNORE_BUTTON_TEXT,
								                                                Resources.ID_BA_RETRY_BUTTON_TEXT,
								                                                confirmed => {
									                                                // Null (dialog dismissed) maps to Retry, true to
									                                                // Abort and false to Ignore; each is written to both
									                                                // ActionResult and e.Result before the engine is
									                                                // released.
									                                                if (confirmed ==
									                                                    null)
										                                                ActionResult = e.Result = Result.Retry;
									                                                else if (confirmed.Value)
										                                                ActionResult = e.Result = Result.Abort;
									                                                else
										                                                ActionResult = e.Result = Result.Ignore;
									                                                PauseEngine = false;
								                                                }
								                                               );
							                                               }
							                                              ), null
								                                       );
								break;
							// User needs to confirm next action to continue resolving installation problem
							case MessageButtons.YESNOCANCEL:
								MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(
								                                        new Action(
							                                               () => {
								                                               DialogService.ShowConfirmMessageEx
								                                               (e.ErrorMessage,
								                                                Name,
								                                                Resources.ID_BA_YES_BUTTON_TEXT,
								                                                Resources.ID_BA_CANCEL_BUTTON_TEXT,
								                                                Resources.ID_BA_NO_BUTTON_TEXT,
								                                                confirmed => {
									                                                // Null maps to No, true to Yes and false to Cancel.
									                                                if (confirmed == null)
										                                                ActionResult = e.Result = Result.No;
									                                                else if (confirmed.Value)
										                                                ActionResult = e.Result = Result.Yes;
									                                                else
										                                                ActionResult = e.Result = Result.Cancel;
									                                                PauseEngine = false;
								                                                }
								                                               );
							                                               }
							                                              ), null
								                                       );
								break;
							// User needs to confirm next action to continue resolving installation problem
							case MessageButtons.YESNO:
								MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(
								                                        new Action(
							                                               () => {
								                                               DialogService.ShowConfirmMessage
								                                               (e.ErrorMessage,
								                                                Name,
								                                                Resources.ID_BA_YES_BUTTON_TEXT,
								                                                Resources.ID_BA_NO_BUTTON_TEXT,
								                                                confirmed => {
									                                                // Only an explicit true answers Yes; false or null
									                                                // answers No.
									                                                ActionResult =
										                                                confirmed != null && confirmed.Value
											                                                ? e.Result = Result.Yes
											                                                : Result.No;
									                                                e.Result = ActionResult;
									                                                PauseEngine = false;
								                                                }
								                                               );
							                                               }
							                                              ), null
								                                       );
								break;
							// User needs to confirm next action to continue resolving installation problem
							case MessageButtons.RETRYCANCEL:
								MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(
								                                        new Action(
							                                               () => {
								                                               DialogService.ShowConfirmMessage
								                                               (e.ErrorMessage,
								                                                Name,
								                                                Resources.ID_BA_RETRY_BUTTON_TEXT,
								                                                Resources.ID_BA_CANCEL_BUTTON_TEXT,
								                                                confirmed => {
									                                                // Only an explicit true answers TryAgain; false or
									                                                // null answers Cancel.
									                                                ActionResult =
										                                                confirmed != null && confirmed.Value
											                                                ? e.Result = Result.TryAgain
											                                                : Result.Cancel;
									                                                e.Result = ActionResult;
									                                                PauseEngine = false;
								                                                }
								                                               );
							                                               }
							                                              ), null
								                                       );
								break;
						}
					}
				}
				else {
					ActionResult = Result.Cancel;
					e.Result = ActionResult;
				}
			}
			// The wait happens outside the lock, and the dialog callback writes e.Result before
			// clearing PauseEngine, so the engine reads the final answer when this handler
			// returns.
			WaitForResponse();
		}

		void OnExecuteFileInUse(object sender, ExecuteFilesInUseEventArgs e) {
			// If any entry in the file list is an empty string, the handler returns at once and
			// leaves e.Result as the engine set it.
			if (e.Files.Contains(string.Empty))
				return;

			// Without the full UI there is nobody to ask, so the engine is told Ok and continues.
			if (Display.Full != Model.Command.Display) {
				e.Result = Result.Ok;
				return;
			}

			PauseEngine = true;
			// The package and the locked files are logged before the dialog, so the log keeps them
			// whatever the user picks.
			var logMsg = string.Format("Files in use - package: {0}, files: {1}", e.PackageId, string.Join(", ", e.Files));
			Model.LogMessage(LogLevel.Standard, logMsg);
			MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(new Action(() => {
				var message = string.Format(Resources.ID_BA_GENERAL_FILE_IN_USE_TEXT, Name);
				// The text depends on the planned action: Uninstall uses the uninstall text, any
				// other known action uses the install text, and Unknown keeps the general text.
				if (LaunchAction.Uninstall == Model.PlannedAction) {
					message = string.Format(Resources.ID_BA_UNINSTALL_FILE_IN_USE_TEXT, Name);
				}
				else if (LaunchAction.Unknown != Model.PlannedAction) {
					message = string.Format(Resources.ID_BA_INSTALL_FILE_IN_USE_TEXT, Name);
				}
				DialogService.ShowConfirmMessageEx(
				                                   message,
				                                   Name,
				                                   Resources.ID_BA_RETRY_BUTTON_TEXT, Resources.ID_BA_CANCEL_BUTTON_TEXT, Resources.ID_BA_CONTINUE_BUTTON_TEXT,
				                                   confirmed => {
					                                   // Null maps to Continue, true to Retry and false to
					                                   // Cancel, both in ActionResult and in the engine's
					                                   // answer.
					                                   if (confirmed == null)
						                                   ActionResult = e.Result = Result.Continue;
					                                   else if (confirmed.Value)
						                                   ActionResult = e.Result = Result.Retry;
					                                   else
						                                   ActionResult = e.Result = Result.Cancel;
					                                   PauseEngine = false;
				                                   }
				                                  );
			                                   }), null);
			// The engine thread stays here until the dialog callback clears PauseEngine.
			WaitForResponse();
		}

		void OnResolveSource(object sender, ResolveSourceEventArgs e) {
			// The order is: an existing local file answers Ok, otherwise a download URL answers
			// Download, and only when neither exists is the user asked for a file.
			if (Display.Full == Model.Command.Display) {
				if (!string.IsNullOrEmpty(e.LocalSource) && File.Exists(e.LocalSource)) {
					e.Result = Result.Ok;
				}
				else if (!string.IsNullOrEmpty(e.DownloadSource)) {
					e.Result = Result.Download;
				}
				else {
					PauseEngine = true;
					MELRATIAWiX.BootstrapperDispatcher.BeginInvoke(new Action(
							           () => {
							                    using (var dialog = new System.Windows.Forms.OpenFileDialog()) {
							                                                dialog.Multiselect = false;
							                                                dialog.FileName = e.LocalSource;
							                                                dialog.DefaultExt = ".*";
							                                                dialog.Filter = "All Files (*.*)|*.*";
							                                                dialog.Title = Name;
							                                                if (dialog.ShowDialog() ==
							                                                    System.Windows.Forms.DialogResult.OK) {
								                                                // The chosen path is handed to the engine, and Retry
								                                                // makes it resolve the payload again from that path.
								                                                Model.BootstrapperApplication.Engine.SetLocalSource(e.PackageOrContainerId, e.PayloadId, dialog.FileName);
								                                                e.Result = Result.Retry;
							                                                }
							                                                else {
								                                                e.Result = Result.Cancel;
							                                                }
						                                                }

						                                                // PauseEngine is cleared after the dialog has been
						                                                // disposed, whether the user picked a file or
						                                                // cancelled.
						                                                PauseEngine = false;
					                                                }
					                                       ), null);
				}
			}
			else {
				// The same checks apply here, but with no prompt the last case answers Error.
				if (!string.IsNullOrEmpty(e.LocalSource) && File.Exists(e.LocalSource)) {
					e.Result = Result.Ok;
				}
				else if (!string.IsNullOrEmpty(e.DownloadSource)) {
					e.Result = Result.Download;
				}
				else {
					e.Result = Result.Error;
				}
			}

			// An earlier Cancel overrides the choice made above. In the prompting path, the
			// dialog's own answer is written later, while WaitForResponse waits, and is the value
			// the engine finally reads.
			if (Result.Cancel == ActionResult) {
				e.Result = Result.Cancel;
			}

			WaitForResponse();
		}

		void OnProgress(object sender, ProgressEventArgs e) {
			// Overall progress ticks only echo ActionResult, so a Cancel chosen in any dialog
			// stops the engine at its next progress report.
			e.Result = ActionResult;
		}

		void WaitForResponse() {
			// Polls every 500 ms with no timeout; it returns only after a dialog callback, or
			// other code, sets PauseEngine back to false.
			while (PauseEngine) {
				System.Threading.Thread.Sleep(500);
			}
		}
		#endregion
	}
}
