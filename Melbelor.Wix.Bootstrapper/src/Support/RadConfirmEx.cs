/*
 * Extends the Telerik confirm dialog with a caption for a third button. DialogParametersEx carries
 * the text, and RadConfirmEx puts it on the template's Cancel1 button before the base class wires
 * its commands.
 */
using System.Windows.Controls;

using Telerik.Windows.Controls;

namespace Melbelor.Wix.Bootstrapper.Support
{
    public class DialogParametersEx : DialogParameters
    {
        public object IgnoreButtonContent { get; set; }
    }
    public class RadConfirmEx : RadConfirm
    {
        public override void Configure(RadWindow window, DialogParameters pars)
        {
            // A missing or empty header becomes a single space before the base configuration runs.
            if (window.Header == null || string.IsNullOrEmpty(window.Header.ToString()))
                window.Header = " ";

            base.Configure(window, pars);
        }

        protected override void SetupBindingsAndCommands()
        {
            // With plain DialogParameters, or a null caption, the button keeps the content its
            // template gives it.
            Button cancel1 = GetTemplateChild("Cancel1") as Button;
            if (cancel1 != null && DialogParams is DialogParametersEx && (DialogParams as DialogParametersEx).IgnoreButtonContent != null)
                cancel1.Content = (DialogParams as DialogParametersEx).IgnoreButtonContent;

            base.SetupBindingsAndCommands();
        }
    }
}
