using System;
using System.Collections.Generic;
using System.IO;
using Melbelor.QT.Common.Service;

namespace Melbelor.QT.SetupService
{
    /// <summary>
    /// Drives a questionnaire: its settings and questions, the link to the participant PC, the
    /// questions asked and the answers received.
    /// </summary>
    public class NQCQsesManager
    {
        #region Members
        private ERunMode m_eMode;
        private NQCQsesSettings m_settings;
        private NQCQussQuestion m_SelectedQuestion;
        private List<NQCQussAnswer> m_listAnswer;
        private int m_nNrOfAnswerReceived;
        private int m_nNrOfQuestionAsked;
        private string m_strParticipant;
        private bool m_bConnected;
        private bool m_bResetNeed;
        private NQCQsesNetworkControl m_NetworkControl;
        private TimeSpan m_TimeCompOffset;
        #endregion

        #region CTors
        /// <summary>
        /// Reads the settings saved in the folder strPath.
        /// </summary>
        /// <param name="strPath">Folder of the settings file</param>
        public NQCQsesManager(string strPath)
        {
            this.m_settings = NQCQsesSettings.Load(Path.Combine(strPath, NQCQsesSettings.SettingsFileName));
            this.m_listAnswer = new List<NQCQussAnswer>();
            this.m_NetworkControl = new NQCQsesNetworkControl();
        }
        #endregion

        #region Properties
        public ERunMode Mode
        {
            get { return this.m_eMode; }
            set { this.m_eMode = value; }
        }

        public NQCQsesSettings Settings
        {
            get { return this.m_settings; }
        }

        /// <summary>
        /// The questionnaire's questions, as the settings hold them
        /// </summary>
        public NQCQussQuestionList ListQuestion
        {
            get { return this.m_settings.ListQuestion; }
        }

        public NQCQussQuestion SelectedQuestion
        {
            get { return this.m_SelectedQuestion; }
            set { this.m_SelectedQuestion = value; }
        }

        /// <summary>
        /// Answers received from the participant
        /// </summary>
        public List<NQCQussAnswer> ListAnswer
        {
            get { return this.m_listAnswer; }
        }

        public int NrOfAnswerReceived
        {
            get { return this.m_nNrOfAnswerReceived; }
            set { this.m_nNrOfAnswerReceived = value; }
        }

        public int NrOfQuestionAsked
        {
            get { return this.m_nNrOfQuestionAsked; }
        }

        /// <summary>
        /// Name of the participant being asked
        /// </summary>
        public string Participant
        {
            get { return this.m_strParticipant; }
            set { this.m_strParticipant = value; }
        }

        /// <summary>
        /// State of the link to the participant PC, as the connection test last found it
        /// </summary>
        public bool Connected
        {
            get { return this.m_bConnected; }
            set { this.m_bConnected = value; }
        }

        /// <summary>
        /// Set when the participant could not be reset; the reset is made once the link is back
        /// </summary>
        public bool ResetNeed
        {
            get { return this.m_bResetNeed; }
        }

        public NQCQsesNetworkControl NetworkControl
        {
            get { return this.m_NetworkControl; }
        }

        /// <summary>
        /// This computer's clock less the participant PC's
        /// </summary>
        public TimeSpan TimeCompOffset
        {
            get { return this.m_TimeCompOffset; }
            set { this.m_TimeCompOffset = value; }
        }
        #endregion

        #region Questionnaire
        /// <summary>
        /// Sends the questionnaire font, then the selected question, or every question when the
        /// whole questionnaire is asked at once.
        /// </summary>
        /// <returns>false when not connected or when the participant refuses</returns>
        public bool AskQuestion()
        {
            if (!this.m_bConnected)
            {
                return false;
            }
            List<NQCQussQuestion> listQuestion = new List<NQCQussQuestion>();
            if (this.m_settings.QuestionnaireType == EQuestionnaireType.SingleQuestionAtOnce)
            {
                listQuestion.AddRange(this.ListQuestion.Questions);
            }
            else if (this.m_SelectedQuestion != null)
            {
                listQuestion.Add(this.m_SelectedQuestion);
            }
            try
            {
                if (listQuestion.Count == 0 || !this.m_NetworkControl.UpdateUIStyle(this.m_settings.UI))
                {
                    return false;
                }
                foreach (NQCQussQuestion question in listQuestion)
                {
                    if (!this.m_NetworkControl.ShowQuestion(question))
                    {
                        return false;
                    }
                    this.m_nNrOfQuestionAsked++;
                }
            }
            catch (Exception)
            {
                // A failed call counts as refused, whatever the transport throws (under Mono
                // also IOException and SocketException).
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets the participant; when the link is down, the reset waits for it (ResetNeed).
        /// </summary>
        public void Reset()
        {
            this.m_bResetNeed = true;
            if (this.m_bConnected)
            {
                try
                {
                    this.m_bResetNeed = !this.m_NetworkControl.Reset();
                }
                catch (Exception)
                {
                    // The link is gone; ResetNeed stays set.
                }
            }
        }
        #endregion
    }
}
