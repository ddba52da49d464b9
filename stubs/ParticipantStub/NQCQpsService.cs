// Stand-in for the participant PC's program, which is not part of this project: it hosts
// INQQussQuestionnaireService on this machine, prints each question it is shown and reads the
// participant's answers as lines from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Melbelor.QT.Common.Service;
using Melbelor.QT.SetupService;

namespace Melbelor.QT.ParticipantStub
{
    /// <summary>
    /// The participant side of the questionnaire service, answered from the console.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class NQCQpsService : INQQussQuestionnaireService
    {
        #region Members
        private readonly object m_lock = new object();
        private readonly Queue<NQCQussQuestion> m_queueQuestion = new Queue<NQCQussQuestion>();
        private readonly Queue<NQCQussAnswer> m_queueAnswer = new Queue<NQCQussAnswer>();
        private NQCQussUISettings m_UI;
        #endregion

        #region Start
        /// <summary>
        /// Usage: Melbelor.QT.ParticipantStub.exe [port]
        /// </summary>
        public static void Main(string[] args)
        {
            int nPort = args.Length > 0 ? int.Parse(args[0]) : NQCQsesSettings.DefaultPort;
            NQCQpsService service = new NQCQpsService();

            using (ServiceHost host = new ServiceHost(service))
            {
                host.AddServiceEndpoint(typeof(INQQussQuestionnaireService), NQCQsesNetworkControl.CreateBinding(),
                    NQCQsesNetworkControl.CreateAddress("localhost", nPort));
                host.Open();
                Console.WriteLine("Participant stand-in listening on port {0}", nPort);

                string strLine;
                while ((strLine = Console.ReadLine()) != null)
                {
                    service.Answer(strLine.Trim());
                }
                host.Close();
            }
        }
        #endregion

        #region Console
        /// <summary>
        /// Takes a typed line as the answer to the first question shown and not yet answered.
        /// </summary>
        private void Answer(string strLine)
        {
            lock (this.m_lock)
            {
                if (this.m_queueQuestion.Count == 0)
                {
                    Console.WriteLine("No question is shown.");
                    return;
                }
                NQCQussQuestion question = this.m_queueQuestion.Peek();
                NQCQussAnswer answer = new NQCQussAnswer();
                answer.QuestionID = question.ID;
                answer.AnswerType = question.AnswerType;
                answer.AnswerString = strLine;
                answer.AnswerNumber = -1;

                if (question.AnswerType == EAnswerType.eOpenended)
                {
                    int nAnswer;
                    if (int.TryParse(strLine, out nAnswer))
                    {
                        answer.AnswerNumber = nAnswer;
                    }
                }
                else
                {
                    // Likert scale: a choice from 1 to NrOfChoises; multiple choice: the answers'
                    // positions from 1, several for a multi-selection.
                    int nMax = question.AnswerType == EAnswerType.eLikertScale ? question.NrOfChoises : question.ListAnswer.Count;
                    string[] arrChoice = strLine.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    bool bSeveral = question.AnswerType == EAnswerType.eMultiChoise && question.MultiSelection;
                    List<int> listChoice = new List<int>();
                    foreach (string strChoice in arrChoice)
                    {
                        int nChoice;
                        if (int.TryParse(strChoice, out nChoice) && nChoice >= 1 && nChoice <= nMax)
                        {
                            listChoice.Add(nChoice);
                        }
                    }
                    if (listChoice.Count == 0 || listChoice.Count != arrChoice.Length || (listChoice.Count > 1 && !bSeveral))
                    {
                        Console.WriteLine("Answer with {0} from 1 to {1}.", bSeveral ? "numbers" : "a number", nMax);
                        return;
                    }
                    answer.AnswerNumber = listChoice[0];
                    if (question.AnswerType == EAnswerType.eMultiChoise)
                    {
                        List<string> listAnswer = listChoice.Select(n => question.ListAnswer[n - 1]).ToList();
                        answer.AnswerString = string.Join("; ", listAnswer);
                        answer.ListAnswer = listAnswer.Count > 1 ? listAnswer : null;
                    }
                }
                answer.Time = DateTime.Now;
                this.m_queueQuestion.Dequeue();
                this.m_queueAnswer.Enqueue(answer);
                Console.WriteLine("Answered {0}: {1}", question.ID, answer.AnswerString);
            }
        }
        #endregion

        #region INQQussQuestionnaireService Members
        public bool TestConnection()
        {
            return true;
        }

        public DateTime GetSyncTime()
        {
            return DateTime.Now;
        }

        public bool ShowQuestion(NQCQussQuestion question)
        {
            lock (this.m_lock)
            {
                Console.WriteLine("Question {0}: {1}", question.ID, question.Title);
                Console.WriteLine(question.QuestionString);
                if (question.AnswerType == EAnswerType.eLikertScale)
                {
                    Console.WriteLine("1 = {0} ... {1} = {2}", question.ListAnswer[0], question.NrOfChoises, question.ListAnswer[1]);
                }
                else if (question.AnswerType == EAnswerType.eMultiChoise)
                {
                    for (int i = 0; i < question.ListAnswer.Count; i++)
                    {
                        Console.WriteLine("{0}. {1}", i + 1, question.ListAnswer[i]);
                    }
                }
                this.m_queueQuestion.Enqueue(question);
                return true;
            }
        }

        public NQCQussAnswer GetAnswer(out bool bMoreAnswerExist)
        {
            lock (this.m_lock)
            {
                NQCQussAnswer answer = this.m_queueAnswer.Count > 0 ? this.m_queueAnswer.Dequeue() : null;
                bMoreAnswerExist = this.m_queueAnswer.Count > 0;
                return answer;
            }
        }

        public bool Reset()
        {
            lock (this.m_lock)
            {
                this.m_queueQuestion.Clear();
                this.m_queueAnswer.Clear();
                Console.WriteLine("Reset");
                return true;
            }
        }

        public bool UpdateUIStyle(NQCQussUISettings settings)
        {
            this.m_UI = settings;
            Console.WriteLine("Font: {0} {1}", settings.QuestionnaireFontFamily, settings.QuestionnaireFontSize);
            return true;
        }

        public bool Close()
        {
            return true;
        }
        #endregion
    }
}
