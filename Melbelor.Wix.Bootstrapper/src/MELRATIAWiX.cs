using System.Windows.Interop;
using System.Windows.Threading;

using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

using Melbelor.Wix.Bootstrapper.Models;
using Melbelor.Wix.Bootstrapper.ViewModels;
using Melbelor.Wix.Bootstrapper.Views.Dialogs;

[assembly: BootstrapperApplication(typeof(Melbelor.Wix.Bootstrapper.MELRATIAWiX))]

namespace Melbelor.Wix.Bootstrapper
{
    /// <summary>
    /// The start Burn calls. Run owns the UI thread: it fills the container, builds the window and
    /// its view model, starts detection and pumps the dispatcher until a view model shuts it down.
    /// </summary>
    public class MELRATIAWiX : BootstrapperApplication
    {
        /// <summary>
        /// The UI thread's dispatcher; engine callbacks reach the UI through it.
        /// </summary>
        public static Dispatcher BootstrapperDispatcher { get; private set; }

        protected override void Run()
        {
            BootstrapperDispatcher = Dispatcher.CurrentDispatcher;

            MELRATIAModel model = new MELRATIAModel(this);
            SimpleIoc.Default.Register(() => model);
            SimpleIoc.Default.Register<MELRATIAData>();
            SimpleIoc.Default.Register<IDialogService, MELRATIADialogService>();
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            MainWindow view = new MainWindow();
            SimpleIoc.Default.Register(() => view);
            view.DataContext = new MELRATIAVmdMainWindow();
            // A RadWindow gets its Win32 host window only when shown, so the handle is taken then.
            view.HostCreated += (sender, e) => model.HWnd = new WindowInteropHelper(e.HostWindow).EnsureHandle();

            Engine.Detect();

            // Quiet and embedded runs show no UI.
            if (Display.Passive == Command.Display || Display.Full == Command.Display)
            {
                view.Show();
            }

            // Returns once a view model calls InvokeShutdown.
            Dispatcher.Run();

            Engine.Quit(model.FinalResult);
        }
    }
}
