/*
 * Runs a Windows Forms question manager dialog in standalone mode over a manager bound to a folder
 * under common application data, which is created if missing; unhandled exceptions are shown in a
 * message box before the app exits.
 */
using Melbelor.QT.SetupGUI;
using Melbelor.QT.SetupService;
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace Melbelor.QT.StandaloneApp.UI {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            //Configure event handlers for exceptions
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            Application.ThreadException +=
                new ThreadExceptionEventHandler(Application_ThreadException);


            // Both rendering settings must also be set before the first window is made.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string strPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            strPath = Path.Combine(strPath, @"Melbelor\Questionnaire");
            // CreateDirectory builds the whole nested path in one call when it is absent.
            if (!Directory.Exists(strPath)) {
                Directory.CreateDirectory(strPath);
            }

            NQCQsesManager qsManager = new NQCQsesManager(strPath);
            // The mode is set before the dialog receives the manager.
            qsManager.Mode = ERunMode.Standalone;
            Application.Run(new NQCQseDlgQuestionManager(qsManager));

        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            HandleException(e.ExceptionObject.ToString());

        }
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e) {

            HandleException(e.Exception.ToString());

        }

        private static void HandleException(string strExceptionInfo) {

            // ToString gives the exception type, message and stack trace.
            MessageBox.Show(strExceptionInfo, "uASQ");

            Application.Exit();
        }


    }
}
