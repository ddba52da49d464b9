/*
 * Holds one answer to a question, as a data contract, so it can be passed between service and
 * caller. QuestionID ties it to the question's ID. AnswerType sits beside three value forms: a
 * string, a number and a string list. Nothing here checks which of them is filled. No constructor
 * is defined, so the list starts as null until it is assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Melbelor.QT.Common.Service
{
    /// <summary>
    /// contains questionnaire answer
    /// </summary>
    [DataContractAttribute()]
    public class NQCQussAnswer
    {
        #region member
        private DateTime m_time;
        private int m_QuestionID;
        private EAnswerType m_eAnswerType;
        private string m_strAnswer;
        private int m_nAnswer;
        private List<string> m_listAnswer;
        /// <summary>
        /// Plain flag that this class never sets itself; it stays false until a caller changes it.
        /// </summary>
        private bool m_bSentToObserver;
        #endregion member

        #region property
       
        [DataMemberAttribute()]
        public DateTime Time
        {
            get { return m_time; }
            set { m_time = value; }
        }

        /// <summary>
        /// Expected to match NQCQussQuestion.ID of the question that was asked.
        /// </summary>
        [DataMemberAttribute()]
        public int QuestionID
        {
            get { return m_QuestionID; }
            set { m_QuestionID = value; }
        }

  
        [DataMemberAttribute()]
        public EAnswerType AnswerType
        {
            get { return m_eAnswerType; }
            set { m_eAnswerType = value; }
        }


        [DataMemberAttribute()]
        public string AnswerString
        {
            get { return m_strAnswer; }
            set { m_strAnswer = value; }
        }

        [DataMemberAttribute()]
        public int AnswerNumber
        {
            get { return m_nAnswer; }
            set { m_nAnswer = value; }
        }




        /// <summary>
        /// Can be null after construction, since nothing creates a list here.
        /// </summary>
        [DataMemberAttribute()]
        public List<string> ListAnswer
        {
            get { return m_listAnswer; }
            set { m_listAnswer = value; }
        }

        [DataMemberAttribute()]
        public bool SentToObserver
        {
            get { return m_bSentToObserver; }
            set { m_bSentToObserver = value; }
        }

        #endregion property
    }
}
