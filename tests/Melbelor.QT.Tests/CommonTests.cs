/*
 * Checks the answer controls, the answer list control, question IDs and answer summaries, and the
 * text fitting helpers. Each test builds its questions with SetupServiceTests.Question and then
 * asserts on what the control reports: AnswerNumber, AnswerText, Valid and how often ValidateEvent
 * fires. Show hosts a control in a form where a test needs real visibility.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Melbelor.QT.Common.Service;
using Melbelor.QT.Common.UI;
using Melbelor.QT.Text;
using Xunit;

namespace Melbelor.QT.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Shows a control in a form, so that its children report their own visibility.
        /// </summary>
        internal static Form Show(Control control)
        {
            Form form = new Form();
            form.ClientSize = new Size(500, 331);
            form.Controls.Add(control);
            // In WinForms a child's Visible getter is false while its parent is not shown, so the
            // form must be shown before the children are filtered on Visible.
            form.Show();
            return form;
        }

        /// <summary>
        /// Runs the same checks for every scale size from 2 to 9 choices.
        /// </summary>
        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        [InlineData(6)]
        [InlineData(7)]
        [InlineData(8)]
        [InlineData(9)]
        public void LikertScaleShowsItsChoicesFromLeftToRight(int nChoices)
        {
            NQCQguCtrLikertScale likert = new NQCQguCtrLikertScale(SetupServiceTests.Question(1, EAnswerType.eLikertScale, nChoices, "Disagree", "Agree"));
            int nValidated = 0;
            likert.ValidateEvent = () => nValidated++;
            using (Form form = Show(likert))
            {
                // Only the visible buttons count, ordered by their Left, so index 0 is the
                // leftmost choice and the last index is the rightmost.
                List<RadioButton> listVisible = likert.Controls.OfType<RadioButton>().Where(radio => radio.Visible).OrderBy(radio => radio.Left).ToList();

                Assert.Equal(nChoices, listVisible.Count);
                Assert.StartsWith("Disagree", listVisible.First().Text);
                Assert.StartsWith("Agree", listVisible.Last().Text);
                // With nothing checked, AnswerNumber is -1 and the control is not valid.
                Assert.Equal(-1, likert.AnswerNumber);
                Assert.False(likert.Valid);
                // Checking the i-th visible button from the left must give the 1-based answer i +
                // 1. With 5 choices the rightmost gives 5. The loop leaves the last button
                // checked, so AnswerNumber ends at nChoices.
                for (int i = 0; i < nChoices; i++)
                {
                    listVisible[i].Checked = true;
                    Assert.Equal(i + 1, likert.AnswerNumber);
                    Assert.Equal((i + 1).ToString(), likert.AnswerText);
                }
                Assert.True(likert.Valid);
                Assert.True(nValidated > 0);

                // The answer stays readable once the hosting form is hidden.
                form.Hide();
                Assert.Equal(nChoices, likert.AnswerNumber);
            }
        }

        [Fact]
        public void OpenEndedAnswerIsTheTextAndANumberWhereOneIsAsked()
        {
            NQCQussQuestion question = SetupServiceTests.Question(1, EAnswerType.eOpenended, 0);
            question.NumericAnswer = true;
            NQCQguCtrOpenEnded open = new NQCQguCtrOpenEnded(question);
            int nValidated = 0;
            open.ValidateEvent = () => nValidated++;
            TextBox edit = open.Controls.OfType<TextBox>().Single();

            // With NumericAnswer set, an empty or non-numeric text is invalid and AnswerNumber
            // stays -1.
            Assert.False(open.Valid);
            edit.Text = "twelve";
            Assert.False(open.Valid);
            Assert.Equal(-1, open.AnswerNumber);
            edit.Text = "12";
            Assert.True(open.Valid);
            Assert.Equal(12, open.AnswerNumber);
            // Two text assignments give exactly two ValidateEvent calls, so the event fires once
            // for each text change and not when the control is built.
            Assert.Equal(2, nValidated);

            // The flag is changed on the question after the control exists. The next text change
            // must then accept plain text, so the control has to read NumericAnswer from the
            // question when it validates.
            question.NumericAnswer = false;
            edit.Text = "twelve";
            Assert.True(open.Valid);
            Assert.Equal("twelve", open.AnswerText);
        }

        [Fact]
        public void MultipleChoiceGivesTheChosenPositionsAndTexts()
        {
            NQCQussQuestion question = SetupServiceTests.Question(1, EAnswerType.eMultiChoise, 0, "Red", "Green", "Blue");
            NQCQguCtrMultiChoise single = new NQCQguCtrMultiChoise(question);
            single.ValidateEvent = () => { };
            List<RadioButton> listRadio = single.Controls.OfType<RadioButton>().ToList();

            Assert.Equal(3, listRadio.Count);
            Assert.False(single.Valid);
            Assert.Equal(-1, single.AnswerNumber);
            // The radio buttons exclude each other, so checking Green clears Red. The answer is
            // Green's 1-based position, 2, and its text.
            listRadio[0].Checked = true;
            listRadio[1].Checked = true;
            Assert.True(single.Valid);
            Assert.Equal(2, single.AnswerNumber);
            Assert.Equal("Green", single.AnswerText);

            question.MultiSelection = true;
            // With MultiSelection set, the control builds check boxes instead of radio buttons.
            NQCQguCtrMultiChoise multi = new NQCQguCtrMultiChoise(question);
            multi.ValidateEvent = () => { };
            List<CheckBox> listCheck = multi.Controls.OfType<CheckBox>().ToList();
            // Blue is checked before Red, yet the text lists Red first. Choices are kept in
            // position order, and AnswerNumber is the lowest chosen position, 1.
            listCheck[2].Checked = true;
            listCheck[0].Checked = true;
            Assert.Equal(1, multi.AnswerNumber);
            Assert.Equal("Red; Blue", multi.AnswerText);
            Assert.Equal(new List<string> { "Red", "Blue" }, multi.AnswerList);
        }

        [Fact]
        public void AnswerControlListsOneQuestionsAnswersOrAllWithTheirTitles()
        {
            List<NQCQussQuestion> listQuestion = new List<NQCQussQuestion>
            {
                SetupServiceTests.Question(1, EAnswerType.eOpenended, 0),
                SetupServiceTests.Question(2, EAnswerType.eOpenended, 0),
            };
            // A fixed time keeps the expected strings exact. The third answer is 12 h 2 s later,
            // giving 22:04:07, so the time prints on a 24-hour clock.
            DateTime time = new DateTime(2026, 1, 2, 10, 4, 5);
            List<NQCQussAnswer> listAnswer = new List<NQCQussAnswer>
            {
                new NQCQussAnswer { QuestionID = 1, AnswerString = "first", Time = time },
                new NQCQussAnswer { QuestionID = 2, AnswerString = "second", Time = time.AddSeconds(1) },
                new NQCQussAnswer { QuestionID = 1, AnswerString = "third", Time = time.AddHours(12).AddSeconds(2) },
            };
            NQCQguCtrAnswer control = new NQCQguCtrAnswer();
            ListBox list = control.Controls.OfType<ListBox>().Single();

            // For one question, only the answers with its ID are listed, as "time - answer", with
            // no title.
            control.SetAnswers(listQuestion[0], listAnswer);
            Assert.Equal(new[] { "10:04:05 - first", "22:04:07 - third" }, list.Items.Cast<string>());

            // For a list of questions, every answer is listed in the given order, with its
            // question's title between the time and the answer.
            control.SetAnswers(listQuestion, listAnswer);
            Assert.Equal("10:04:06 - Title 2 - second", list.Items[1]);
            Assert.Equal(3, list.Items.Count);
        }

        [Fact]
        public void QuestionTextsAndIDsFollowTheirComments()
        {
            NQCQussQuestionList list = new NQCQussQuestionList();
            // An empty list gives 0. With IDs 0, 7, 3 and 4 it gives 8, one more than the largest
            // ID, even though 1 is still free.
            Assert.Equal(0, list.GetUniqID());
            list.Questions.Add(SetupServiceTests.Question(0, EAnswerType.eLikertScale, 5, "No", "Yes"));
            list.Questions.Add(SetupServiceTests.Question(7, EAnswerType.eMultiChoise, 0, "Yes", "No"));
            list.Questions.Add(SetupServiceTests.Question(3, EAnswerType.eOpenended, 0));
            list.Questions.Add(SetupServiceTests.Question(4, EAnswerType.eEmoteIcons, 0));
            Assert.Equal(8, list.GetUniqID());

            // A Likert scale shows its size, a multiple choice its answers joined by "; ", an
            // open-ended question a fixed text, and an emote-icon question an empty string.
            Assert.Equal(new[] { "Likert scale (5)", "Yes; No", "Open ended", "" }, list.Questions.Select(question => question.AnswerListString));
        }

        [Fact]
        public void TextIsEllipsedOrWrappedToTheWidth()
        {
            Font font = SystemFonts.DialogFont;
            string strText = "The quick brown fox jumps over the lazy dog and a remarkablyunbreakablelongword too";

            // A text that already fits the width comes back unchanged.
            Assert.Equal("short", NQCTxt.EllipseString("short", font, 200));
            string strShort = NQCTxt.EllipseString(strText, font, 100);
            Assert.EndsWith("...", strShort);
            // The shortened text is a prefix of the original plus "...", and it measures under 100
            // pixels.
            Assert.StartsWith(strShort.Substring(0, strShort.Length - 3), strText);
            Assert.True(TextRenderer.MeasureText(strShort, font).Width < 100);

            string[] arrLine = NQCTxt.WrapString(strText, font, 100).Split(new[] { "\r\n" }, StringSplitOptions.None);
            Assert.True(arrLine.Length > 3);
            Assert.All(arrLine, strLine => Assert.True(TextRenderer.MeasureText(strLine, font).Width <= 100, strLine));
            // With spaces removed, the joined lines equal the original text. The unbreakable word
            // is split across lines, and no character is lost.
            Assert.Equal(strText.Replace(" ", ""), string.Concat(arrLine).Replace(" ", ""));

            // A width under one character still places a character a line.
            Task<string> taskNarrow = Task.Run(() => NQCTxt.WrapString("ab", font, 1));
            // The wrap runs on a task with a 10 s wait, so a loop that never ends fails the test
            // instead of hanging the run.
            Assert.True(taskNarrow.Wait(10000), "WrapString does not end");
            Assert.Equal(new[] { "a", "b" }, taskNarrow.Result.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
