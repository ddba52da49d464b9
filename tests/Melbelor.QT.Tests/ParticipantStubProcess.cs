using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Melbelor.QT.SetupService;

namespace Melbelor.QT.Tests
{
    /// <summary>
    /// Runs the participant stand-in on a port of this machine, types into it and reads its lines.
    /// </summary>
    public sealed class ParticipantStubProcess : IDisposable
    {
        private readonly Process m_process;
        private readonly BlockingCollection<string> m_lines = new BlockingCollection<string>();

        public ParticipantStubProcess(int nPort)
        {
            string strExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Melbelor.QT.ParticipantStub.exe");
            m_process = new Process();
            m_process.StartInfo = new ProcessStartInfo("mono", "\"" + strExe + "\" " + nPort)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            m_process.OutputDataReceived += (sender, e) => { if (e.Data != null) m_lines.Add(e.Data); };
            m_process.Start();
            m_process.BeginOutputReadLine();
            WaitFor("Participant stand-in listening");
        }

        public void Type(string strLine)
        {
            m_process.StandardInput.WriteLine(strLine);
            m_process.StandardInput.Flush();
        }

        /// <summary>
        /// Waits for a printed line that starts with strStart and returns it.
        /// </summary>
        public string WaitFor(string strStart)
        {
            string strLine;
            while (m_lines.TryTake(out strLine, TimeSpan.FromSeconds(20)))
            {
                if (strLine.StartsWith(strStart))
                    return strLine;
            }
            throw new TimeoutException("The stand-in never printed " + strStart);
        }

        /// <summary>
        /// Connects a manager to the stand-in, as the dialog's connection test does.
        /// </summary>
        public static void Connect(NQCQsesManager manager, int nPort)
        {
            for (int i = 0; i < 100 && !manager.Connected; i++)
            {
                manager.Connected = manager.NetworkControl.Connect("localhost", nPort) && manager.NetworkControl.TestConnection();
                Thread.Sleep(manager.Connected ? 0 : 100);
            }
        }

        public void Dispose()
        {
            if (!m_process.HasExited)
                m_process.Kill();
            m_process.Dispose();
        }
    }

    /// <summary>
    /// A folder of its own for a manager's settings, removed afterwards.
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public TempFolder()
        {
            Directory.CreateDirectory(Path);
        }

        public void Dispose()
        {
            Directory.Delete(Path, true);
        }
    }
}
