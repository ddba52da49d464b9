using System.IO;
using System.Xml.Serialization;
using Melbelor.QT.Common.Service;

namespace Melbelor.QT.SetupService
{
    /// <summary>
    /// Settings of the questionnaire manager: the participant PC, the subject, the questionnaire
    /// font and type, and the questions, which keep their Question_List format.
    /// </summary>
    [XmlRoot("Questionnaire_Settings")]
    public class NQCQsesSettings
    {
        #region Constants
        /// <summary>
        /// File in the manager's folder that holds the settings
        /// </summary>
        public const string SettingsFileName = "QuestionnaireSettings.xml";
        public const string DefaultComputer = "localhost";
        public const int DefaultPort = 8765;
        #endregion

        #region Members
        private string m_strFile;
        private string m_strComputer = DefaultComputer;
        private int m_nPort = DefaultPort;
        private string m_strSubject = "Participant";
        private NQCQussUISettings m_UI = new NQCQussUISettings();
        private EQuestionnaireType m_eQuestionnaireType = EQuestionnaireType.MultiQuestionnare;
        private NQCQussQuestionList m_ListQuestion = new NQCQussQuestionList();
        #endregion

        #region Properties
        /// <summary>
        /// Name or address of the participant PC
        /// </summary>
        [XmlElement()]
        public string Computer
        {
            get { return m_strComputer; }
            set { m_strComputer = value; }
        }

        /// <summary>
        /// Port the participant PC listens on
        /// </summary>
        [XmlElement()]
        public int Port
        {
            get { return m_nPort; }
            set { m_nPort = value; }
        }

        [XmlElement()]
        public string Subject
        {
            get { return m_strSubject; }
            set { m_strSubject = value; }
        }

        /// <summary>
        /// Questionnaire font
        /// </summary>
        [XmlElement()]
        public NQCQussUISettings UI
        {
            get { return m_UI; }
            set { m_UI = value; }
        }

        [XmlElement()]
        public EQuestionnaireType QuestionnaireType
        {
            get { return m_eQuestionnaireType; }
            set { m_eQuestionnaireType = value; }
        }

        /// <summary>
        /// The questionnaire's questions
        /// </summary>
        [XmlElement("Question_List")]
        public NQCQussQuestionList ListQuestion
        {
            get { return m_ListQuestion; }
            set { m_ListQuestion = value; }
        }
        #endregion

        #region Load and Save
        /// <summary>
        /// Reads the settings saved in strFile; the defaults when nothing is saved yet.
        /// </summary>
        public static NQCQsesSettings Load(string strFile)
        {
            NQCQsesSettings settings = new NQCQsesSettings();

            if (File.Exists(strFile))
            {
                using (FileStream stream = File.OpenRead(strFile))
                {
                    settings = (NQCQsesSettings)new XmlSerializer(typeof(NQCQsesSettings)).Deserialize(stream);
                }
            }
            settings.m_strFile = strFile;
            return settings;
        }

        /// <summary>
        /// Writes the settings into the file they were loaded from.
        /// </summary>
        public void Save()
        {
            using (FileStream stream = File.Create(this.m_strFile))
            {
                new XmlSerializer(typeof(NQCQsesSettings)).Serialize(stream, this);
            }
        }
        #endregion
    }
}
