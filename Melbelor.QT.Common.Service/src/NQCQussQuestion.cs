/*
 * Defines a question and the answer options that belong to it. The question uses two serializers
 * that see different members. The XmlSerializer writes the public read/write properties not marked
 * XmlIgnore, including the flat AnswerType, ListAnswer, NrOfChoises, MultiSelection and
 * NumericAnswer. The data contract serializer writes ID, Title, QuestionString and the whole
 * NQCQussAnswerPossibility through AnswerPossibility. Each answer-related property of
 * NQCQussQuestion reads and writes the one m_Answer object it owns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
namespace Melbelor.QT.Common.Service
{
    /// <summary>
    /// Internal holder for the answer settings. The question's public properties forward to it, and
    /// it travels over the data contract as a single member.
    /// </summary>
    [DataContractAttribute()]
    internal class NQCQussAnswerPossibility
    {

        private EAnswerType m_eAnwserType;
        private List<string> m_listAnswer;
        private int m_nNrChoises;
        private bool m_bMultiSelection;
        private bool m_bNumeric;


        /// <summary>
        /// The list must exist before Reset runs, because Reset clears it in place.
        /// </summary>
        public NQCQussAnswerPossibility()
        {
            m_listAnswer = new List<string>();
            Reset();
        }


        [DataMemberAttribute()]
        public EAnswerType AnwserType
        {
            get { return m_eAnwserType; }
            set { m_eAnwserType = value; }
        }

        [DataMemberAttribute()]
        public List<string> ListAnswer
        {
            get { return m_listAnswer; }
            set { m_listAnswer = value; }
        }

        [DataMemberAttribute()]
        public int NrOfChoises
        {
            get { return m_nNrChoises; }
            set { m_nNrChoises = value; }
        }

        [DataMemberAttribute()]
        public bool MultiSelection
        {
            get { return m_bMultiSelection; }
            set { m_bMultiSelection = value; }
        }

        [DataMemberAttribute()]
        public bool Numeric
        {
            get { return m_bNumeric; }
            set { m_bNumeric = value; }
        }

        /// <summary>
        /// Returns to defaults: eUndefined, zero choices and both flags false. The list is cleared
        /// rather than replaced, so any caller still holding a reference to it sees it become
        /// empty.
        /// </summary>
        public void Reset()
        {
            m_eAnwserType = EAnswerType.eUndefined;
            m_listAnswer.Clear();
            m_nNrChoises = 0;
            m_bMultiSelection = false;
            m_bNumeric = false;

        }
    }

    /// <summary>
    /// For XML, the answer settings are written as separate flat elements. For the data contract,
    /// they go inside AnswerPossibility, since AnswerType and the related properties carry no
    /// DataMember attribute.
    /// </summary>
    [Serializable()]
    [DataContractAttribute()]
    public class NQCQussQuestion
    {
        int m_nID;

        string m_strTitle;
        string m_strQuestion;
        NQCQussAnswerPossibility m_Answer;

        public NQCQussQuestion()
        {
            // Creating m_Answer here lets the forwarding properties work on a newly built
            // question.
            m_Answer = new NQCQussAnswerPossibility();
        }


        #region serialize
        /// <summary>
        /// Unique id per question
        /// </summary>
        [XmlAttribute()]
        [DataMemberAttribute()]
        public int ID
        {
            get { return m_nID; }
            set { m_nID =value;}
        }
        /// <summary>
        /// title of question
        /// </summary>
        [XmlElement()]
        [DataMemberAttribute()]
        public string Title
        {
            get { return m_strTitle; }
            set { m_strTitle = value; }
        }
        /// <summary>
        /// main text of question
        /// </summary>
        [XmlElement()]
        [DataMemberAttribute()]
        public string QuestionString
        {
            get { return m_strQuestion; }
            set { m_strQuestion = value; }
        }
        /// <summary>
        /// type of answer
        /// </summary>
        [XmlElement()]
        public EAnswerType AnswerType
        {
            // Has no field of its own; the value lives in m_Answer, so AnswerPossibility and this
            // property always agree.
            get {return m_Answer.AnwserType;}
            set { m_Answer.AnwserType = value; }
        }

        /// <summary>
        /// fixed answer possibilities
        /// </summary>
        [XmlArray("Answer_List")]
        [XmlArrayItem("Answer")]
        public List<string> ListAnswer
        {
            get { return m_Answer.ListAnswer; }
            // Assigning replaces the list object held by m_Answer. Reset and AnswerListString
            // expect it to be non-null.
            set { m_Answer.ListAnswer = value; }
    }
        #endregion serialize

        #region no serialize

        /// <summary>
        /// store answer per question
        ///  string have to convert for other type as required ,not show on dialog box
        /// </summary>
        [XmlIgnore()]
        public string AnswerListString
        {
            get
            {
                // Builds display text from the answer type. With eLikertScale and NrOfChoises 5
                // the result is "Likert scale (5)". With eMultiChoise and the list ["Yes", "No",
                // "Maybe"] it is "Yes; No; Maybe", and an empty list gives "". eOpenended gives
                // "Open ended". Every other type, including eMultiChoiseMore, eEmoteIcons and
                // eUndefined, gives "".
                switch (this.AnswerType)
                {
                    case EAnswerType.eLikertScale:
                        return string.Format("Likert scale ({0})", m_Answer.NrOfChoises);
                   
                    case EAnswerType.eMultiChoise:
                         StringBuilder sb=new StringBuilder();
                        for (int i = 0; i < m_Answer.ListAnswer.Count; i++)
                        {
                            // The separator goes before each item after the first, so the text has
                            // no leading or trailing "; ".
                            if (i > 0)
                            {
                                sb.Append("; ");
                            }
                            sb.Append(ListAnswer[i]);
                        }
                        return sb.ToString();
                            
                                              
                    case EAnswerType.eOpenended:
                        return ("Open ended");
                    
                   
                    default:
                        return "";
                }          
            }
        }

        
         /// <summary>
        /// number of choieses for report but not shown on question setting dialog box
        /// </summary>
        [XmlElement()]
        public int NrOfChoises
        {
            get {return m_Answer.NrOfChoises;}
            set {m_Answer.NrOfChoises = value;}
        }


        /// <summary>
        /// allow multiple anwser but not shown on question setting dialog box
        /// </summary>
        [XmlElement()]
        public bool MultiSelection
        {
            get { return m_Answer.MultiSelection; }
            set { m_Answer.MultiSelection = value; }
        }



        /// <summary>
        /// When allow user to input any numeric value
        /// Not shown on question setting setting dialog box
        /// </summary>
        [XmlElement()]
        public bool NumericAnswer
        {
            get { return m_Answer.Numeric; }
            set { m_Answer.Numeric = value; }
        }

        /// <summary>
        /// Binary serialization
        /// </summary>
        [XmlIgnore()]
        [DataMemberAttribute()]
        internal NQCQussAnswerPossibility AnswerPossibility
        {
            // Internal, so the XmlSerializer does not write it. The XmlIgnore attribute also keeps
            // it out of XML, where the flat properties already carry the same data.
            get { return m_Answer; }
            set { m_Answer = value; }
        }
        #endregion no serialize



        public void ResetAnswers()
        {
            // Clears the answer type as well as the options, so afterwards AnswerType is
            // eUndefined and AnswerListString returns "".
            m_Answer.Reset();

         }

    }
}
