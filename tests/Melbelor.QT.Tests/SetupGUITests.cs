using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Melbelor.QT.Common.Service;
using Melbelor.QT.Common.UI;
using Melbelor.QT.SetupGUI;
using Melbelor.QT.SetupService;
using Xunit;
using Resources = Melbelor.QT.Text.Properties.Resources;

// The windows of one test run on one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melbelor.QT.Tests
{
    public class SetupGUITests
    {
        #region helpers
        internal static T Find<T>(Control parent, string strName) where T : Control
        {
            // Searches every descendant because of the true argument; Single throws if the name
            // matches no control or more than one, so a renamed or duplicated control fails the
            // test at this point.
            return (T)parent.Controls.Find(strName, true).Single();
        }

        private static string Status(Form form, string strItem)
        {
            // Items[string] looks the item up by its Name and returns null for an unknown name, so
            // the .Text access then throws.
            return Find<StatusStrip>(form, "m_statusBar").Items[strItem].Text;
        }

        private static void Click(Form form, string strButton)
        {
            // A name missing from the toolbar gives null instead of an exception, which lets the
            // helper fall back to a button on the form.
            ToolStripItem item = Find<ToolStrip>(form, "m_toolbar").Items[strButton];
            if (item != null)
                item.PerformClick();
            else
                Find<Button>(form, strButton).PerformClick();
        }

        /// <summary>
        /// Runs the message loop until the condition holds.
        /// </summary>
        private static void Pump(Func<bool> until)
        {
            // A twenty-second deadline makes a condition that never holds fail the test instead of
            // hanging it.
            DateTime timeEnd = DateTime.Now.AddSeconds(20);
            while (!until())
            {
                Assert.True(DateTime.Now < timeEnd, "timed out");
                // Processes pending messages on this thread, so timer ticks and control updates
                // can run between checks.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Acts on the next dialog of type T from inside its modal loop, as a user would.
        /// </summary>
        private static void OnDialog<T>(Action<T> action) where T : Form
        {
            // A WinForms timer ticks through the thread's message loop, including the nested loop
            // of a modal dialog, so it fires while the test is still blocked in the click that
            // opened the dialog.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (sender, e) =>
            {
                T dlg = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dlg != null)
                {
                    // Stopping first makes the action run only once, even if it pumps messages
                    // before it returns.
                    timer.Stop();
                    action(dlg);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Saves two questions and the port through one manager, then returns a second manager
        /// built from the same folder, so each test starts from what was read back from disk.
        /// </summary>
        private static NQCQsesManager Manager(TempFolder folder, ERunMode eMode, int nPort)
        {
            NQCQsesManager manager = new NQCQsesManager(folder.Path);
            manager.Mode = eMode;
            manager.Settings.Port = nPort;
            // IDs 0 and 1 give the titles "Title 0" and "Title 1" checked in the lists below: a
            // 5-point Likert question with end labels, and a multiple-choice question with two
            // options.
            manager.ListQuestion.Questions.Add(SetupServiceTests.Question(0, EAnswerType.eLikertScale, 5, "Bad", "Good"));
            manager.ListQuestion.Questions.Add(SetupServiceTests.Question(1, EAnswerType.eMultiChoise, 0, "Red", "Green"));
            manager.Settings.Save();
            return new NQCQsesManager(folder.Path) { Mode = eMode };
        }
        #endregion

        [Fact]
        public void WindowListsTheSavedQuestionsAndShowsTheChosenOne()
        {
            using (TempFolder folder = new TempFolder())
            {
                // A fresh folder has no questions, so the question tab holds the empty placeholder
                // control.
                using (NQCQseDlgQuestionManager dlg = new NQCQseDlgQuestionManager(new NQCQsesManager(folder.Path)))
                {
                    Assert.IsType<NQCQguCtrEmpty>(Find<TabPage>(dlg, "m_tabQuestion").Controls[0]);
                }
                NQCQsesManager managerNone = new NQCQsesManager(folder.Path);
                // With no question list at all, the description shows the no-questionnaire text
                // and the Setup button is disabled.
                managerNone.Settings.ListQuestion = null;
                using (NQCQseDlgQuestionManager dlg = new NQCQseDlgQuestionManager(managerNone))
                {
                    dlg.Show();
                    Find<TabControl>(dlg, "m_tabView").SelectedIndex = 2;
                    Assert.Equal(Resources.strNoOpenedQuestionnaire, Find<TextBox>(dlg, "m_editDesc").Text);
                    Assert.False(Find<ToolStrip>(dlg, "m_toolbar").Items["m_btnSetup"].Enabled);
                }
                NQCQsesManager manager = Manager(folder, ERunMode.Standalone, 18760);
                using (NQCQseDlgQuestionManager dlg = new NQCQseDlgQuestionManager(manager))
                {
                    ListBox list = Find<ListBox>(dlg, "m_listBoxView");
                    TabPage tab = Find<TabPage>(dlg, "m_tabQuestion");

                    // Entries are numbered from 1 and show each question's title; the first
                    // question starts out selected, which gives the Likert control.
                    Assert.Equal(new[] { "1. - Title 0", "2. - Title 1" }, list.Items.Cast<string>());
                    Assert.IsType<NQCQguCtrLikertScale>(tab.Controls[0]);
                    // Changing the selection swaps in a control that matches the new question's
                    // answer type and updates the manager's selected question.
                    list.SelectedIndex = 1;
                    Assert.IsType<NQCQguCtrMultiChoise>(tab.Controls[0]);
                    Assert.Same(manager.ListQuestion[1], manager.SelectedQuestion);

                    // No selection, as while the list is cleared, keeps the chosen question.
                    list.SelectedIndex = -1;
                    Assert.Same(manager.ListQuestion[1], manager.SelectedQuestion);
                }
            }
        }

        [Fact]
        public void SetupChangesTheQuestionsAndDropsTheAnswersOfARemovedOne()
        {
            using (TempFolder folder = new TempFolder())
            {
                NQCQsesManager manager = Manager(folder, ERunMode.Standalone, 18761);
                // There is one answer for each question; removing question 1 in setup must drop
                // only the answer with QuestionID 1.
                manager.ListAnswer.Add(new NQCQussAnswer { QuestionID = 0, AnswerString = "4" });
                manager.ListAnswer.Add(new NQCQussAnswer { QuestionID = 1, AnswerString = "Red" });
                using (NQCQseDlgQuestionManager dlg = new NQCQseDlgQuestionManager(manager))
                {
                    dlg.Show();
                    // This is registered before the click below, because the setup dialog keeps
                    // that click from returning until it closes.
                    OnDialog<NQCQseDlgSetup>(setup =>
                    {
                        ListBox list = Find<ListBox>(setup, "m_listBoxQuestion");
                        Find<TextBox>(setup, "m_editTitle").Text = "Age";
                        Find<TextBox>(setup, "m_editQuestion").Text = "How old are you?";
                        // Index 2 is the open ended answer type, as the saved AnswerListString
                        // "Open ended" confirms at the end of the test.
                        Find<ComboBox>(setup, "m_comboAnswerType").SelectedIndex = 2;
                        Find<CheckBox>(setup, "m_checkNumeric").Checked = true;
                        Find<Button>(setup, "m_btnAdd").PerformClick();
                        // The added question takes the next number, 3, and becomes the selected
                        // item.
                        Assert.Equal("3. - Age", list.SelectedItem);

                        list.SelectedIndex = 0;
                        // Changes the first question's scale from 5 to 7 choices, which is saved
                        // as "Likert scale (7)".
                        Find<TextBox>(setup, "m_editChoices").Text = "7";
                        Find<Button>(setup, "m_btnChange").PerformClick();

                        list.SelectedIndex = 1;
                        // Removing "Title 1" renumbers Age to 2; after OK, the answer stored for
                        // ID 1 is gone.
                        Find<Button>(setup, "m_btnRemove").PerformClick();
                        Find<Button>(setup, "m_btnOK").PerformClick();
                    });
                    Click(dlg, "m_btnSetup");

                    Assert.Equal(new[] { "1. - Title 0", "2. - Age" }, Find<ListBox>(dlg, "m_listBoxView").Items.Cast<string>());
                    Assert.Equal(new[] { 0 }, manager.ListAnswer.Select(answer => answer.QuestionID));

                    // Cancel leaves the questions as they were.
                    OnDialog<NQCQseDlgSetup>(setup =>
                    {
                        Find<Button>(setup, "m_btnRemove").PerformClick();
                        Find<Button>(setup, "m_btnCancel").PerformClick();
                    });
                    Click(dlg, "m_btnSetup");
                    Assert.Equal(2, manager.ListQuestion.Count);
                }

                // A new manager reading the folder shows that the setup changes reached disk.
                NQCQussQuestionList listSaved = new NQCQsesManager(folder.Path).ListQuestion;
                Assert.Equal(new[] { "Likert scale (7)", "Open ended" }, listSaved.Questions.Select(question => question.AnswerListString));
                // The new question keeps ID 2, which it was given on Add, and is not renumbered to
                // its list position 1 after the removal.
                Assert.Equal(2, listSaved[1].ID);
                Assert.True(listSaved[1].NumericAnswer);
            }
        }

        [Fact]
        public void SetupRefusesFieldsThatMakeNoQuestion()
        {
            NQCQsesSettings settings = new NQCQsesSettings();
            using (NQCQseDlgSetup setup = new NQCQseDlgSetup(settings))
            {
                setup.Show();
                Label error = Find<Label>(setup, "m_txtError");
                TextBox title = Find<TextBox>(setup, "m_editTitle");
                Find<TextBox>(setup, "m_editQuestion").Text = "Question";
                // Each refusal presses Add and expects the given message in the error label,
                // adding nothing.
                Action<string> refused = strReason =>
                {
                    Find<Button>(setup, "m_btnAdd").PerformClick();
                    Assert.Equal(strReason, error.Text);
                };

                // The title is still empty at this point.
                refused(Resources.strNoValue);
                title.Text = "Title";
                // The choice count must parse as a number, so "five" fails.
                Find<TextBox>(setup, "m_editChoices").Text = "five";
                refused(Resources.strNotNumeric);
                Find<TextBox>(setup, "m_editChoices").Text = "10";
                // A numeric 10 still gets the missing-value message, while 5 lets the check move
                // on.
                refused(Resources.strNoValue);
                Find<TextBox>(setup, "m_editChoices").Text = "5";
                Find<TextBox>(setup, "m_editLeft").Text = "Bad";
                // With 5 choices and only the left label filled in, the refusal reports too few.
                refused(Resources.strTooFew);

                Find<ComboBox>(setup, "m_comboAnswerType").SelectedIndex = 1;
                TextBox answers = Find<TextBox>(setup, "m_editAnswers");
                // Index 1 switches to multiple choice; "Red" and a blank line are refused as too
                // few answers.
                answers.Lines = new[] { "Red", " " };
                refused(Resources.strTooFew);
                // Ten answers are refused as too many.
                answers.Lines = Enumerable.Range(1, 10).Select(n => n.ToString()).ToArray();
                refused(Resources.strTooManyAnswer);
                // Once the count is accepted, the repeated "Red" is caught as a duplicate.
                answers.Lines = new[] { "Red", "Green", "Red" };
                refused(Resources.strAnswerDupplication);
                // After all of these refusals, the dialog's list and the settings' question list
                // are both still empty.
                Assert.Empty(Find<ListBox>(setup, "m_listBoxQuestion").Items);
            }
            Assert.Equal(0, settings.ListQuestion.Count);
        }

        [Fact]
        public void PreviewShowsTheSelectedQuestionInTheQuestionnaireFont()
        {
            using (TempFolder folder = new TempFolder())
            {
                NQCQsesManager manager = Manager(folder, ERunMode.Standalone, 18762);
                // The generic serif family avoids relying on the name of one particular installed
                // font.
                manager.Settings.UI.QuestionnaireFontFamily = FontFamily.GenericSerif.Name;
                manager.Settings.UI.QuestionnaireFontSize = 14;
                using (NQCQseDlgQuestionManager dlg = new NQCQseDlgQuestionManager(manager))
                {
                    dlg.Show();
                    NQCQguCtrLikertScale likert = null;
                    OnDialog<NQCQseDlgQuestionPreview>(preview =>
                    {
                        // Looks the Likert control up by its control Name, which here matches its
                        // type name.
                        likert = Find<NQCQguCtrLikertScale>(preview, "NQCQguCtrLikertScale");
                        Assert.Equal(FontFamily.GenericSerif.Name, likert.Controls.OfType<RadioButton>().First().Font.Name);
                        preview.Close();
                    });
                    Click(dlg, "m_btnPreview");
                    // Confirms that the preview opened and the action ran before Click returned.
                    Assert.NotNull(likert);
                }
            }
            // With no question, the preview holds only the empty placeholder dialog control.
            using (NQCQseDlgQuestionPreview preview = new NQCQseDlgQuestionPreview(null, new NQCQussUISettings()))
            {
                Assert.Single(preview.Controls.Find("NQCQguDlgEmpty", true));
            }
        }

        [Fact]
        public void SubjectAndWindowBoundsComeBackAfterARestart()
        {
            using (TempFolder folder = new TempFolder())
            {
                using (NQCQseDlgQuestionManager dlg = new NQCQseDlgQuestionManager(new NQCQsesManager(folder.Path)))
                {
                    dlg.Show();
                    Find<TextBox>(dlg, "m_editSubject").Text = "Anna";
                    // The bounds are set before closing, so closing stores them together with the
                    // subject.
                    dlg.Bounds = new Rectangle(40, 50, 650, 450);
                    dlg.Close();
                }
                NQCQsesManager manager = new NQCQsesManager(folder.Path);
                Assert.Equal("Anna", manager.Settings.Subject);
                // The window applies the saved bounds when it is constructed, before any Show, and
                // the saved subject becomes the manager's Participant.
                using (NQCQseDlgQuestionManager dlg = new NQCQseDlgQuestionManager(manager))
                {
                    Assert.Equal("Anna", manager.Participant);
                    Assert.Equal(new Rectangle(40, 50, 650, 450), dlg.Bounds);
                }
            }
        }

        [Fact]
        public void StatusBarFollowsTheParticipantStandIn()
        {
            using (TempFolder folder = new TempFolder())
            using (NQCQseDlgQuestionManager dlg = new NQCQseDlgQuestionManager(Manager(folder, ERunMode.Standalone, 18763)))
            {
                dlg.Show();
                // Nothing listens on port 18763 yet.
                Assert.Equal("Not Connected", Status(dlg, "m_statusConnection"));
                using (new ParticipantStubProcess(18763))
                {
                    Pump(() => Status(dlg, "m_statusConnection") == "Connected");
                }
                Pump(() => Status(dlg, "m_statusConnection") == "Not Connected");
                dlg.Close();
            }
        }

        [Fact]
        public void ShowQuestionSendsTheQuestionnaireAndListsTheAnswers()
        {
            using (TempFolder folder = new TempFolder())
            using (ParticipantStubProcess stub = new ParticipantStubProcess(18764))
            {
                NQCQsesManager manager = Manager(folder, ERunMode.CollectAnswer, 18764);
                manager.Settings.QuestionnaireType = EQuestionnaireType.SingleQuestionAtOnce;
                using (NQCQseDlgQuestionManager dlg = new NQCQseDlgQuestionManager(manager))
                {
                    dlg.Show();
                    Button show = Find<Button>(dlg, "m_btnShowQuestion");
                    // The button becomes enabled asynchronously, so the test pumps messages until
                    // it is enabled instead of clicking at once.
                    Pump(() => show.Enabled);
                    Assert.Equal(Resources.strShowAllQuestion, show.Text);
                    show.PerformClick();
                    stub.WaitFor("Question 1");
                    stub.Type("4");
                    stub.Type("2");

                    // 2/2 means both answers to the two asked questions have arrived.
                    Pump(() => Status(dlg, "m_statusAnswers") == "Received answers (2/2)");
                    ListBox all = Find<ListBox>(Find<TabPage>(dlg, "m_tabAllAnswer"), "m_listBox");
                    // Only the end of each entry, the title and the answer, is checked.
                    Assert.EndsWith(" - Title 0 - 4", (string)all.Items[0]);
                    Assert.EndsWith(" - Title 1 - Green", (string)all.Items[1]);
                    dlg.Close();
                }
            }
        }

        [Fact]
        public void ConnectionSettingsAreSavedAndTheLinkIsTriedAgain()
        {
            using (TempFolder folder = new TempFolder())
            using (new ParticipantStubProcess(18766))
            using (NQCQseDlgQuestionManager dlg = new NQCQseDlgQuestionManager(Manager(folder, ERunMode.Setup, 18765)))
            {
                dlg.Show();
                OnDialog<NQCQseDlgConnect>(connect =>
                {
                    // A non-numeric port is refused with the error label, and the dialog stays
                    // open for a second try.
                    Find<TextBox>(connect, "m_editPort").Text = "port";
                    Find<Button>(connect, "m_btnOK").PerformClick();
                    Assert.Equal(Resources.strNotNumeric, Find<Label>(connect, "m_txtError").Text);
                    Find<TextBox>(connect, "m_editPort").Text = "18766";
                    Find<Button>(connect, "m_btnOK").PerformClick();
                });
                Click(dlg, "m_btnConnectSetup");

                Pump(() => Status(dlg, "m_statusConnection") == "Connected");
                // A new manager reads 18766 from disk, which shows that OK saved the settings.
                Assert.Equal(18766, new NQCQsesManager(folder.Path).Settings.Port);
                dlg.Close();
            }
        }
    }
}
