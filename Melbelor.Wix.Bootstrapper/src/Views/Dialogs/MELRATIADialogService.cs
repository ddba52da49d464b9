/*
 * Implements IDialogService with Telerik RadWindow dialogs of three kinds: a confirm, an extended
 * confirm with an extra ignore button, and an alert. Each public overload forwards to one of three
 * internal Impl methods and passes null for every text it doesn't take. Each Impl builds dialog
 * parameters centered on the main window, which it resolves from the service locator. These
 * parameters hold a wrapping message, a header and a style taken from application resources. An
 * optional callback is attached to Closed, so results are delivered only through that callback and
 * never as a return value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using Melbelor.Wix.Bootstrapper.Support;

namespace Melbelor.Wix.Bootstrapper.Views.Dialogs
{
    public class MELRATIADialogService : IDialogService
    {
        #region IDialogService implementation

        public void ShowConfirmMessage(string message, Action<bool?> callback)
        {
            // Null title and button texts select the defaults: the main window's title becomes the
            // header, and the buttons keep the Telerik content.
            ShowConfirmMessageImpl(message, null,  null,null,callback);
        }

        public void ShowConfirmMessage(string message, string title, Action<bool?> callback)
        {
            ShowConfirmMessageImpl(message, title,null, null, callback);
        }

        public void ShowConfirmMessage(string message, string title, string confirmBtnText, string cancelBtnText, Action<bool?> callback)
        {
            ShowConfirmMessageImpl(message, title, confirmBtnText, cancelBtnText, callback);
        }

        public void ShowConfirmMessageEx(string message, Action<bool?> callback)
        {
            ShowConfirmMessageExImpl(message, null, null, null, null, callback);
        }

        public void ShowConfirmMessageEx(string message, string title, Action<bool?> callback)
        {
            ShowConfirmMessageExImpl(message, title, null, null, null,callback);
        }
        
        public void ShowConfirmMessageEx(string message, string title, 
            string confirmBtnText, string cancelBtnText, string ignoreBtnText, 
            Action<bool?> callback)
        {
            ShowConfirmMessageExImpl(message, title, confirmBtnText, cancelBtnText, ignoreBtnText,callback);
        }


             /// <summary>
             /// Alerts take only an optional title and OK text.
             /// </summary>
             public void ShowAlertMessage(string message, Action<bool?> callback)
        {
            ShowAlertMessageImpl(message, null, null, callback);
        }

        public void ShowAlertMessage(string message, string title, Action<bool?> callback)
        {
            ShowAlertMessageImpl(message, title, null, callback);
        }

        public void ShowAlertMessage(string message, string title, string okBtnText, Action<bool?> callback)
        {
            ShowAlertMessageImpl(message, title, okBtnText, callback);
        }
        #endregion
        #region Helper methods

        internal void ShowConfirmMessageImpl(string message, string title, string confirmBtnText, string cancelBtnText, Action<bool?> callBack)
        {
            var dialogParameters = new DialogParameters
            {
                DialogStartupLocation = WindowStartupLocation.CenterOwner,   
            };
            // Only non-null texts override the button content, so passing null keeps the dialog's
            // own captions.
            if (confirmBtnText != null)
                dialogParameters.OkButtonContent = confirmBtnText;
            
            if (cancelBtnText != null)
                dialogParameters.CancelButtonContent = cancelBtnText;
            // Wrapping with MaxWidth 400 keeps a long message from widening the dialog past 400
            // units.
            dialogParameters.Content = new TextBlock()
            {
                TextWrapping = TextWrapping.Wrap,
                Text = message,
                MaxWidth = 400
            };
            // The header has a 5-unit left margin, and a null title falls back to the main
            // window's Title.
            dialogParameters.Header = new TextBlock()
            {
                Margin = new Thickness(5, 0, 0, 0),
                Text = title ??  ServiceLocator.Current.GetInstance<MainWindow>().Title
            };
            // The owner is the same MainWindow instance, so CenterOwner centers the dialog over
            // it.
            dialogParameters.Owner = ServiceLocator.Current.GetInstance<MainWindow>();
            // The as cast gives null when the resource is missing or is not a Style.
            dialogParameters.WindowStyle = Application.Current.Resources["RadWindowStyleDialogBox"] as Style;

            // Without a callback the dialog result is discarded.
            if (callBack != null)
                dialogParameters.Closed += (sender, e) => { callBack(e.DialogResult); };

            RadWindow.Confirm(dialogParameters);
        }


        /// <summary>
        /// Differs from the plain confirm in three ways: it uses DialogParametersEx so an ignore
        /// button can be labelled, it adds a ContentStyle, and it shows a RadConfirmEx through
        /// ConfigureModal instead of RadWindow.Confirm.
        /// </summary>
        internal void ShowConfirmMessageExImpl(string message, string title, string confirmBtnText, string cancelBtnText, string ignoreBtnText, Action<bool?> callBack)
        {
            var dialogParameters = new DialogParametersEx()
            {
                DialogStartupLocation = WindowStartupLocation.CenterOwner,
            };
            if (confirmBtnText != null)
                dialogParameters.OkButtonContent = confirmBtnText;

            if (cancelBtnText != null)
                dialogParameters.CancelButtonContent = cancelBtnText;

            // Like the other buttons, the ignore caption is changed only when a non-null text is
            // given.
            if (ignoreBtnText != null)
                dialogParameters.IgnoreButtonContent = ignoreBtnText;

            dialogParameters.Content = new TextBlock()
            {
                TextWrapping = TextWrapping.Wrap,
                Text = message,
                MaxWidth = 400
            };
            dialogParameters.Header = new TextBlock()
            {
                Margin = new Thickness(5, 0, 0, 0),
                Text = title ?? ServiceLocator.Current.GetInstance<MainWindow>().Title
            };
            dialogParameters.Owner = ServiceLocator.Current.GetInstance<MainWindow>();
            dialogParameters.WindowStyle = Application.Current.Resources["RadWindowStyleDialogBox"] as Style;
            // The content style comes from its own resource key, and only this variant sets it.
            dialogParameters.ContentStyle = Application.Current.Resources["MelbelorBARadConfirmStyle"] as Style;

            if (callBack != null)
                dialogParameters.Closed += (sender, e) => { callBack(e.DialogResult); };

            // RadConfirmEx is created afresh for each call and configured with the prepared
            // parameters.
            RadWindow.ConfigureModal(new RadConfirmEx(), dialogParameters);
        }

        internal void ShowAlertMessageImpl(string message, string title, string okBtnText, Action<bool?> callBack)
        {
            var dialogParameters = new DialogParameters
            {
                DialogStartupLocation = WindowStartupLocation.CenterOwner
            };
            // The alert has only one button, so only OK text can be overridden.
            if (okBtnText != null)
                dialogParameters.OkButtonContent = okBtnText;

            dialogParameters.Content = new TextBlock()
            {
                TextWrapping = TextWrapping.Wrap,
                Text = message,
                MaxWidth = 400
            };
            dialogParameters.Header = new TextBlock()
            {
                Margin = new Thickness(5, 0, 0, 0),
                Text = title ??  ServiceLocator.Current.GetInstance<MainWindow>().Title
            };
            dialogParameters.Owner = ServiceLocator.Current.GetInstance<MainWindow>();
            dialogParameters.WindowStyle = Application.Current.Resources["RadWindowStyleDialogBox"] as Style;

            // The callback receives e.DialogResult from the Closed event, as in the confirm
            // variants.
            if (callBack != null)
                dialogParameters.Closed += (sender, e) => { callBack(e.DialogResult); };

            RadWindow.Alert(dialogParameters);
        }

        #endregion
    }
}
