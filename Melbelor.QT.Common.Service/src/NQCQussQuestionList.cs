/*
 * Stores the questions in one list, written to XML under the root "Question_List" with one
 * "Question" element per entry. Count and the indexer use the same list and are kept out of XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Melbelor.QT.Common.Service
{
    [XmlRoot("Question_List")]
    public class NQCQussQuestionList
    {
        private List<NQCQussQuestion> m_listQuestion;

        public NQCQussQuestionList()
        {
            m_listQuestion = new List<NQCQussQuestion>();
        }

        [XmlIgnore()]
        public int Count
        {
            get{return m_listQuestion.Count();}
        }

        [XmlIgnore()]
        public NQCQussQuestion this[int i]
        {
            get { return m_listQuestion[i]; }
            set { m_listQuestion[i] = value; }
        }
        /// <summary>
        /// list of question text
        /// </summary>
        [XmlElement("Question")]
        public List<NQCQussQuestion> Questions
        {
            get { return m_listQuestion; }
            set { m_listQuestion = value; }
        }
        /// <summary>
        /// Returns a unique ID per question for in QALogger
        /// </summary>
        public int GetUniqID()
        {
            // Starting at -1 makes an empty list return 0. For IDs 3, 7 and 2, the maximum is 7
            // and the result is 8. Gaps below the maximum are not reused.
            int ID = -1;
            foreach (NQCQussQuestion question in m_listQuestion)
            {
                ID = Math.Max(question.ID, ID);
            }
            return ID + 1;
        }
    }
}
