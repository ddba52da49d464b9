using System.Xml.Serialization;

namespace Melbelor.QT.Common.Service
{
    /// <summary>
    /// Contains UI settings specific to the questionnaire set
    /// </summary>
    public class NQCQussUISettings
    {
        /// <summary>
        /// Both values default to null and 0 when they are missing from the XML, so callers must
        /// handle them unset.
        /// </summary>
        string m_strFontFamily;
        float m_fFontSize;
        /// <summary>
        /// Font Family name for questionnaire in observer and participant (1)
        /// </summary>
        [XmlElement()]
        public string QuestionnaireFontFamily
        {
            get { return m_strFontFamily; }
            set { m_strFontFamily = value; }
        }
        /// <summary>
        /// Font for questionnaire in observer and participant (2)
        /// </summary>
        [XmlElement()]
        public float QuestionnaireFontSize
        {
            get { return m_fFontSize; }
            set { m_fFontSize = value; }
        }
    }
}
