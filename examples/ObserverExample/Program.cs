using System;
using System.IO;
using System.Windows.Forms;
using Melbelor.QT.SetupGUI;
using Melbelor.QT.SetupService;

namespace Melbelor.QT.ObserverExample
{
    /// <summary>
    /// Example of an observer program: opens the questionnaire manager in the run mode named on
    /// the command line (Direct, Setup, TimedSetup or CollectAnswer), on the questionnaire the
    /// standalone program sets up.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ERunMode eMode = (ERunMode)Enum.Parse(typeof(ERunMode), args.Length > 0 ? args[0] : "CollectAnswer", true);

            string strPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Melbelor", "Questionnaire");
            Directory.CreateDirectory(strPath);

            NQCQsesManager qsManager = new NQCQsesManager(strPath);
            qsManager.Mode = eMode;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new NQCQseDlgQuestionManager(qsManager));
        }
    }
}
