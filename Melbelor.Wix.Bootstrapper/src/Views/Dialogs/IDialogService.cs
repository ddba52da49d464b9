using System;

using Telerik.Windows.Controls;

namespace Melbelor.Wix.Bootstrapper.Views.Dialogs
{
    /// <summary>
    /// Every method shows its dialog and reports the user's choice through the callback, not
    /// through a return value, so callers must act on the result inside the callback. The callback
    /// argument is true for confirm and false for cancel. It can also be null, for example when the
    /// window is closed without choosing; callers such as the cancel command must handle that case,
    /// since ignoring it leaves their default decision in place. The Ex variants add a third,
    /// ignore button whose text is applied by the extended confirm window. The title parameter may
    /// be null, and the extended confirm window then shows a blank header. Button texts passed in
    /// are expected to be localized by the caller, for example from the resource strings for yes,
    /// no and ignore, so every dialog matches the installer's language.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Displays a confirmation dialog box with a default confirm and cancel buttons.
        /// </summary>
        /// <param name="message">Dialog message.</param>
        /// <param name="callback">The user-defined callback method or action to call after the dialog is closed.</param>
        void ShowConfirmMessage(string message, Action<bool?> callback);

        /// <summary>
        /// Displays a confirmation dialog box with a default confirm and cancel buttons.
        /// </summary>
        /// <param name="message">Dialog message.</param>
        /// <param name="title">The custom text in the title bar.</param>
        /// <param name="callback">The user-defined callback method or action to call after the dialog is closed.</param>
        void ShowConfirmMessage(string message, string title, Action<bool?> callback);

        /// <summary>
        /// Displays a confirmation dialog box.
        /// </summary>
        /// <param name="message">Dialog message.</param>
        /// <param name="title">(optional) The custom text in the title bar.</param>
        /// <param name="confirmBtnText">Custom text of the confirm button.</param>
        /// <param name="cancelBtnText">Custom text of the cancel button.</param>
        /// <param name="callback">The user-defined callback method or action to call after the dialog is closed.</param>
        void ShowConfirmMessage(string message, string title, string confirmBtnText, string cancelBtnText, Action<bool?> callback);

        /// <summary>
        /// Displays a three-option confirmation dialog box with default confirm, cancel, and ignore buttons.
        /// </summary>
        /// <param name="message">Dialog message.</param>
        /// <param name="callback">The user-defined callback method or action to call after the dialog is closed.</param>
        void ShowConfirmMessageEx(string message, Action<bool?> callback);

        /// <summary>
        /// Displays a three-option confirmation dialog box with default title, confirm, cancel, and ignore buttons.
        /// </summary>
        /// <param name="message">Dialog message.</param>
        /// <param name="title">The custom text in the title bar.</param>
        /// <param name="callback">The user-defined callback method or action to call after the dialog is closed.</param>
        void ShowConfirmMessageEx(string message, string title, Action<bool?> callback);

        /// <summary>
        /// Displays a three-option confirmation dialog box.
        /// </summary>
        /// <param name="message">Dialog message.</param>
        /// <param name="title">(optional) The custom text in the title bar.</param>
        /// <param name="confirmBtnText">Custom text of the confirm button.</param>
        /// <param name="cancelBtnText">Custom text of the cancel button.</param>
        /// <param name="ignoreBtnText">Custom text of the ignore button.</param>
        /// <param name="callback">The user-defined callback method or action to call after the dialog is closed.</param>
        void ShowConfirmMessageEx(string message, string title, string confirmBtnText, string cancelBtnText, string ignoreBtnText, Action<bool?> callback);

        /// <summary>
        /// Displays an alert dialog box with a default OK button.
        /// </summary>
        /// <param name="message">Dialog message.</param>
        /// <param name="callback">The user-defined callback method or action to call after the dialog is closed.</param>
        void ShowAlertMessage(string message, Action<bool?> callback);

        /// <summary>
        /// Displays an alert dialog box with a default OK button.
        /// </summary>
        /// <param name="message">Dialog message.</param>
        /// <param name="title">(optional) The custom text in the title bar.</param>
        /// <param name="callback">The user-defined callback method or action to call after the dialog is closed.</param>
        void ShowAlertMessage(string message, string title, Action<bool?> callback);

        /// <summary>
        /// Displays an alert dialog box.
        /// </summary>
        /// <param name="message">Dialog message.</param>
        /// <param name="title">(optional) The custom text in the title bar.</param>
        /// <param name="okBtnText">Custom text of the OK button.</param>
        /// <param name="callback">The user-defined callback method or action to call after the dialog is closed.</param>
        void ShowAlertMessage(string message, string title, string okBtnText, Action<bool?> callback);
    }
}
