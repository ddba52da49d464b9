using System.Collections.Generic;
using Melbelor.QT.Common.Service;
using Melbelor.QT.SetupService;
using Xunit;

namespace Melbelor.QT.Tests
{
    public class SetupServiceTests
    {
        /// <summary>
        /// The title and text come from the ID, so ID 3 gives "Title 3" and "Question 3"; nChoices
        /// is the Likert scale size, and arrAnswer holds the end labels for Likert or the options
        /// for multiple choice.
        /// </summary>
        internal static NQCQussQuestion Question(int nID, EAnswerType eType, int nChoices, params string[] arrAnswer)
        {
            NQCQussQuestion question = new NQCQussQuestion();
            question.ID = nID;
            question.Title = "Title " + nID;
            question.QuestionString = "Question " + nID;
            question.AnswerType = eType;
            question.NrOfChoises = nChoices;
            question.ListAnswer.AddRange(arrAnswer);
            return question;
        }

        [Fact]
        public void AskedQuestionsComeBackWithTheAnswersTypedAtTheParticipant()
        {
            using (TempFolder folder = new TempFolder())
            using (ParticipantStubProcess stub = new ParticipantStubProcess(18741))
            {
                NQCQsesManager manager = new NQCQsesManager(folder.Path);
                manager.Settings.QuestionnaireType = EQuestionnaireType.SingleQuestionAtOnce;
                manager.ListQuestion.Questions.Add(Question(3, EAnswerType.eLikertScale, 5, "Bad", "Good"));
                NQCQussQuestion choice = Question(7, EAnswerType.eMultiChoise, 0, "Red", "Green", "Blue");
                choice.MultiSelection = true;
                manager.ListQuestion.Questions.Add(choice);
                ParticipantStubProcess.Connect(manager, 18741);

                // In single-question mode both questions are still sent, and NrOfQuestionAsked
                // counts them.
                Assert.True(manager.AskQuestion());
                Assert.Equal(2, manager.NrOfQuestionAsked);
                stub.Type("4");
                stub.WaitFor("Answered 3");
                // Options are typed as 1-based positions separated by spaces: "1 3" picks Red and
                // Blue out of Red, Green, Blue.
                stub.Type("1 3");
                stub.WaitFor("Answered 7");

                bool bMore;
                // Answers come back in question order, bMore tells whether another is waiting, and
                // after the last one GetAnswer returns null.
                NQCQussAnswer first = manager.NetworkControl.GetAnswer(out bMore);
                Assert.True(bMore);
                Assert.Equal(3, first.QuestionID);
                Assert.Equal(4, first.AnswerNumber);
                NQCQussAnswer second = manager.NetworkControl.GetAnswer(out bMore);
                Assert.False(bMore);
                Assert.Equal(7, second.QuestionID);
                // A multi-selection answer joins the chosen options with "; " and also keeps them
                // as a list.
                Assert.Equal("Red; Blue", second.AnswerString);
                Assert.Equal(new List<string> { "Red", "Blue" }, second.ListAnswer);
                Assert.Null(manager.NetworkControl.GetAnswer(out bMore));
            }
        }

        [Fact]
        public void WithoutParticipantNothingIsAskedAndTheResetWaits()
        {
            using (TempFolder folder = new TempFolder())
            {
                NQCQsesManager manager = new NQCQsesManager(folder.Path);
                manager.ListQuestion.Questions.Add(Question(0, EAnswerType.eOpenended, 0));
                manager.SelectedQuestion = manager.ListQuestion[0];

                // Nothing listens on 18742 yet, so the connection test fails and no question is
                // sent.
                manager.NetworkControl.Connect("localhost", 18742);
                Assert.False(manager.NetworkControl.TestConnection());
                Assert.False(manager.AskQuestion());
                manager.Reset();
                // A reset that cannot reach the participant leaves ResetNeed set.
                Assert.True(manager.ResetNeed);

                // The participant goes away after the last connection test: the calls fail and
                // say so.
                using (new ParticipantStubProcess(18742))
                {
                    ParticipantStubProcess.Connect(manager, 18742);
                }
                Assert.True(manager.Connected);
                Assert.False(manager.AskQuestion());
                manager.Reset();
                Assert.True(manager.ResetNeed);
                // The failed ask leaves the asked count at 0.
                Assert.Equal(0, manager.NrOfQuestionAsked);
            }
        }

        [Fact]
        public void SavedSettingsAndQuestionsAreReadBackByANewManager()
        {
            using (TempFolder folder = new TempFolder())
            {
                NQCQsesManager manager = new NQCQsesManager(folder.Path);
                // A fresh folder gives localhost and an empty question list.
                Assert.Equal("localhost", manager.Settings.Computer);
                Assert.Equal(0, manager.ListQuestion.Count);

                manager.Settings.Computer = "participant-pc";
                manager.Settings.Port = 9123;
                manager.Settings.Subject = "Subject 12";
                manager.Settings.QuestionnaireType = EQuestionnaireType.SingleQuestionAtOnce;
                manager.Settings.UI.QuestionnaireFontFamily = "Arial";
                manager.Settings.UI.QuestionnaireFontSize = 14f;
                NQCQussQuestion open = Question(5, EAnswerType.eOpenended, 0);
                open.NumericAnswer = true;
                manager.ListQuestion.Questions.Add(Question(2, EAnswerType.eLikertScale, 7, "No", "Yes"));
                manager.ListQuestion.Questions.Add(open);
                // Only Settings.Save is called, yet the questions added through
                // manager.ListQuestion come back in settings.ListQuestion.
                manager.Settings.Save();

                NQCQsesSettings settings = new NQCQsesManager(folder.Path).Settings;
                Assert.Equal("participant-pc", settings.Computer);
                Assert.Equal(9123, settings.Port);
                Assert.Equal("Subject 12", settings.Subject);
                Assert.Equal(EQuestionnaireType.SingleQuestionAtOnce, settings.QuestionnaireType);
                Assert.Equal("Arial", settings.UI.QuestionnaireFontFamily);
                Assert.Equal(14f, settings.UI.QuestionnaireFontSize);
                Assert.Equal(2, settings.ListQuestion.Count);
                // A Likert question with 7 choices describes itself as "Likert scale (7)".
                Assert.Equal("Likert scale (7)", settings.ListQuestion[0].AnswerListString);
                Assert.Equal(new List<string> { "No", "Yes" }, settings.ListQuestion[0].ListAnswer);
                Assert.Equal(5, settings.ListQuestion[1].ID);
                Assert.True(settings.ListQuestion[1].NumericAnswer);
            }
        }
    }
}
