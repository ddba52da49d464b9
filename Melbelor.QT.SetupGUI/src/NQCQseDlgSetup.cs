/*
 * Edits the questionnaire's question list, questionnaire type and font on working copies held by
 * the dialog. The list box shows the working list, and selecting an entry loads that question into
 * the edit fields. Add and Change turn the fields into a new question through BuildQuestion, which
 * shows a reason in the error label when it refuses. The answer type box and s_arrAnswerType share
 * one order, and three overlapping panels show the fields for the chosen type. OK copies
 * everything into the settings and saves them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melbelor.QT.Common.Service;
using Melbelor.QT.SetupService;
using Resources = Melbelor.QT.Text.Properties.Resources;

namespace Melbelor.QT.SetupGUI
{
    /// <summary>
    /// Questionnaire setup: its questions, its type and its font. The dialog works on copies;
    /// OK writes them into the settings and saves them, Cancel leaves the settings as they were.
    /// </summary>
    public class NQCQseDlgSetup : Form
    {
        #region Constants
        /// <summary>
        /// Most answers a multiple choice question takes
        /// </summary>
        private const int MaxChoiceAnswers = 9;
        /// <summary>
        /// Answer types in the order of the answer type box
        /// </summary>
        private static readonly EAnswerType[] s_arrAnswerType =
            { EAnswerType.eLikertScale, EAnswerType.eMultiChoise, EAnswerType.eOpenended };
        #endregion

        #region Members
        private NQCQsesSettings m_settings;
        /// <summary>
        /// A new list holding the same question objects as the settings' list. Edits put new
        /// objects in place instead of changing the old ones, so the settings' list stays as it was
        /// until OK.
        /// </summary>
        private NQCQussQuestionList m_listQuestion;
        /// <summary>
        /// The dialog's own font settings, filled from the settings' family and size, so the font
        /// button changes nothing outside the dialog before OK.
        /// </summary>
        private NQCQussUISettings m_UI;
        #endregion

        #region Windows Form Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtQuestions = new System.Windows.Forms.Label();
            this.m_listBoxQuestion = new System.Windows.Forms.ListBox();
            this.m_btnAdd = new System.Windows.Forms.Button();
            this.m_btnChange = new System.Windows.Forms.Button();
            this.m_btnRemove = new System.Windows.Forms.Button();
            this.m_txtTitle = new System.Windows.Forms.Label();
            this.m_editTitle = new System.Windows.Forms.TextBox();
            this.m_txtQuestion = new System.Windows.Forms.Label();
            this.m_editQuestion = new System.Windows.Forms.TextBox();
            this.m_txtAnswerType = new System.Windows.Forms.Label();
            this.m_comboAnswerType = new System.Windows.Forms.ComboBox();
            this.m_panelLikert = new System.Windows.Forms.Panel();
            this.m_txtChoices = new System.Windows.Forms.Label();
            this.m_editChoices = new System.Windows.Forms.TextBox();
            this.m_txtLeft = new System.Windows.Forms.Label();
            this.m_editLeft = new System.Windows.Forms.TextBox();
            this.m_txtRight = new System.Windows.Forms.Label();
            this.m_editRight = new System.Windows.Forms.TextBox();
            this.m_panelMultiChoice = new System.Windows.Forms.Panel();
            this.m_txtAnswers = new System.Windows.Forms.Label();
            this.m_editAnswers = new System.Windows.Forms.TextBox();
            this.m_checkMultiSelection = new System.Windows.Forms.CheckBox();
            this.m_panelOpenEnded = new System.Windows.Forms.Panel();
            this.m_checkNumeric = new System.Windows.Forms.CheckBox();
            this.m_txtQuestionnaireType = new System.Windows.Forms.Label();
            this.m_comboQuestionnaireType = new System.Windows.Forms.ComboBox();
            this.m_txtFontTitle = new System.Windows.Forms.Label();
            this.m_txtFont = new System.Windows.Forms.Label();
            this.m_btnFont = new System.Windows.Forms.Button();
            this.m_txtError = new System.Windows.Forms.Label();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_panelLikert.SuspendLayout();
            this.m_panelMultiChoice.SuspendLayout();
            this.m_panelOpenEnded.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_txtQuestions
            // 
            this.m_txtQuestions.AutoSize = true;
            this.m_txtQuestions.Location = new System.Drawing.Point(12, 12);
            this.m_txtQuestions.Name = "m_txtQuestions";
            this.m_txtQuestions.Text = "Questions:";
            // 
            // m_listBoxQuestion
            // 
            this.m_listBoxQuestion.FormattingEnabled = true;
            this.m_listBoxQuestion.Location = new System.Drawing.Point(12, 30);
            this.m_listBoxQuestion.Name = "m_listBoxQuestion";
            this.m_listBoxQuestion.Size = new System.Drawing.Size(240, 264);
            this.m_listBoxQuestion.TabIndex = 0;
            this.m_listBoxQuestion.SelectedIndexChanged += new System.EventHandler(this.m_listBoxQuestion_SelectedIndexChanged);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Location = new System.Drawing.Point(12, 300);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(75, 23);
            this.m_btnAdd.TabIndex = 1;
            this.m_btnAdd.Text = "Add";
            this.m_btnAdd.UseVisualStyleBackColor = true;
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            // 
            // m_btnChange
            // 
            this.m_btnChange.Location = new System.Drawing.Point(94, 300);
            this.m_btnChange.Name = "m_btnChange";
            this.m_btnChange.Size = new System.Drawing.Size(75, 23);
            this.m_btnChange.TabIndex = 2;
            this.m_btnChange.Text = "Change";
            this.m_btnChange.UseVisualStyleBackColor = true;
            this.m_btnChange.Click += new System.EventHandler(this.m_btnChange_Click);
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.Location = new System.Drawing.Point(176, 300);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Size = new System.Drawing.Size(75, 23);
            this.m_btnRemove.TabIndex = 3;
            this.m_btnRemove.Text = "Remove";
            this.m_btnRemove.UseVisualStyleBackColor = true;
            this.m_btnRemove.Click += new System.EventHandler(this.m_btnRemove_Click);
            // 
            // m_txtTitle
            // 
            this.m_txtTitle.AutoSize = true;
            this.m_txtTitle.Location = new System.Drawing.Point(268, 12);
            this.m_txtTitle.Name = "m_txtTitle";
            this.m_txtTitle.Text = "Title:";
            // 
            // m_editTitle
            // 
            this.m_editTitle.Location = new System.Drawing.Point(268, 30);
            this.m_editTitle.Name = "m_editTitle";
            this.m_editTitle.Size = new System.Drawing.Size(340, 20);
            this.m_editTitle.TabIndex = 4;
            // 
            // m_txtQuestion
            // 
            this.m_txtQuestion.AutoSize = true;
            this.m_txtQuestion.Location = new System.Drawing.Point(268, 56);
            this.m_txtQuestion.Name = "m_txtQuestion";
            this.m_txtQuestion.Text = "Question:";
            // 
            // m_editQuestion
            // 
            this.m_editQuestion.AcceptsReturn = true;
            this.m_editQuestion.Multiline = true;
            this.m_editQuestion.Location = new System.Drawing.Point(268, 74);
            this.m_editQuestion.Name = "m_editQuestion";
            this.m_editQuestion.Size = new System.Drawing.Size(340, 56);
            this.m_editQuestion.TabIndex = 5;
            // 
            // m_txtAnswerType
            // 
            this.m_txtAnswerType.AutoSize = true;
            this.m_txtAnswerType.Location = new System.Drawing.Point(268, 140);
            this.m_txtAnswerType.Name = "m_txtAnswerType";
            this.m_txtAnswerType.Text = "Answer type:";
            // 
            // m_comboAnswerType
            // 
            this.m_comboAnswerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboAnswerType.Location = new System.Drawing.Point(360, 137);
            this.m_comboAnswerType.Name = "m_comboAnswerType";
            this.m_comboAnswerType.Size = new System.Drawing.Size(160, 21);
            this.m_comboAnswerType.TabIndex = 6;
            this.m_comboAnswerType.SelectedIndexChanged += new System.EventHandler(this.m_comboAnswerType_SelectedIndexChanged);
            // 
            // m_panelLikert
            // 
            this.m_panelLikert.Controls.Add(this.m_txtChoices);
            this.m_panelLikert.Controls.Add(this.m_editChoices);
            this.m_panelLikert.Controls.Add(this.m_txtLeft);
            this.m_panelLikert.Controls.Add(this.m_editLeft);
            this.m_panelLikert.Controls.Add(this.m_txtRight);
            this.m_panelLikert.Controls.Add(this.m_editRight);
            this.m_panelLikert.Location = new System.Drawing.Point(268, 166);
            this.m_panelLikert.Name = "m_panelLikert";
            this.m_panelLikert.Size = new System.Drawing.Size(340, 128);
            this.m_panelLikert.TabIndex = 7;
            // 
            // m_txtChoices
            // 
            this.m_txtChoices.AutoSize = true;
            this.m_txtChoices.Location = new System.Drawing.Point(0, 3);
            this.m_txtChoices.Name = "m_txtChoices";
            this.m_txtChoices.Text = "Choices (2-9):";
            // 
            // m_editChoices
            // 
            this.m_editChoices.Location = new System.Drawing.Point(92, 0);
            this.m_editChoices.Name = "m_editChoices";
            this.m_editChoices.Size = new System.Drawing.Size(50, 20);
            this.m_editChoices.TabIndex = 8;
            // 
            // m_txtLeft
            // 
            this.m_txtLeft.AutoSize = true;
            this.m_txtLeft.Location = new System.Drawing.Point(0, 29);
            this.m_txtLeft.Name = "m_txtLeft";
            this.m_txtLeft.Text = "Left label:";
            // 
            // m_editLeft
            // 
            this.m_editLeft.Location = new System.Drawing.Point(92, 26);
            this.m_editLeft.Name = "m_editLeft";
            this.m_editLeft.Size = new System.Drawing.Size(248, 20);
            this.m_editLeft.TabIndex = 9;
            // 
            // m_txtRight
            // 
            this.m_txtRight.AutoSize = true;
            this.m_txtRight.Location = new System.Drawing.Point(0, 55);
            this.m_txtRight.Name = "m_txtRight";
            this.m_txtRight.Text = "Right label:";
            // 
            // m_editRight
            // 
            this.m_editRight.Location = new System.Drawing.Point(92, 52);
            this.m_editRight.Name = "m_editRight";
            this.m_editRight.Size = new System.Drawing.Size(248, 20);
            this.m_editRight.TabIndex = 10;
            // 
            // m_panelMultiChoice
            // 
            this.m_panelMultiChoice.Controls.Add(this.m_txtAnswers);
            this.m_panelMultiChoice.Controls.Add(this.m_editAnswers);
            this.m_panelMultiChoice.Controls.Add(this.m_checkMultiSelection);
            this.m_panelMultiChoice.Location = new System.Drawing.Point(268, 166);
            this.m_panelMultiChoice.Name = "m_panelMultiChoice";
            this.m_panelMultiChoice.Size = new System.Drawing.Size(340, 128);
            this.m_panelMultiChoice.TabIndex = 11;
            // 
            // m_txtAnswers
            // 
            this.m_txtAnswers.AutoSize = true;
            this.m_txtAnswers.Location = new System.Drawing.Point(0, 3);
            this.m_txtAnswers.Name = "m_txtAnswers";
            this.m_txtAnswers.Text = "Answers, one a line:";
            // 
            // m_editAnswers
            // 
            this.m_editAnswers.AcceptsReturn = true;
            this.m_editAnswers.Multiline = true;
            this.m_editAnswers.Location = new System.Drawing.Point(0, 20);
            this.m_editAnswers.Name = "m_editAnswers";
            this.m_editAnswers.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_editAnswers.Size = new System.Drawing.Size(340, 80);
            this.m_editAnswers.TabIndex = 12;
            // 
            // m_checkMultiSelection
            // 
            this.m_checkMultiSelection.AutoSize = true;
            this.m_checkMultiSelection.Location = new System.Drawing.Point(0, 104);
            this.m_checkMultiSelection.Name = "m_checkMultiSelection";
            this.m_checkMultiSelection.TabIndex = 13;
            this.m_checkMultiSelection.Text = "Several answers allowed";
            this.m_checkMultiSelection.UseVisualStyleBackColor = true;
            // 
            // m_panelOpenEnded
            // 
            this.m_panelOpenEnded.Controls.Add(this.m_checkNumeric);
            this.m_panelOpenEnded.Location = new System.Drawing.Point(268, 166);
            this.m_panelOpenEnded.Name = "m_panelOpenEnded";
            this.m_panelOpenEnded.Size = new System.Drawing.Size(340, 128);
            this.m_panelOpenEnded.TabIndex = 14;
            // 
            // m_checkNumeric
            // 
            this.m_checkNumeric.AutoSize = true;
            this.m_checkNumeric.Location = new System.Drawing.Point(0, 0);
            this.m_checkNumeric.Name = "m_checkNumeric";
            this.m_checkNumeric.TabIndex = 15;
            this.m_checkNumeric.Text = "Numeric answer";
            this.m_checkNumeric.UseVisualStyleBackColor = true;
            // 
            // m_txtQuestionnaireType
            // 
            this.m_txtQuestionnaireType.AutoSize = true;
            this.m_txtQuestionnaireType.Location = new System.Drawing.Point(12, 340);
            this.m_txtQuestionnaireType.Name = "m_txtQuestionnaireType";
            this.m_txtQuestionnaireType.Text = "Questionnaire type:";
            // 
            // m_comboQuestionnaireType
            // 
            this.m_comboQuestionnaireType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboQuestionnaireType.Location = new System.Drawing.Point(130, 337);
            this.m_comboQuestionnaireType.Name = "m_comboQuestionnaireType";
            this.m_comboQuestionnaireType.Size = new System.Drawing.Size(180, 21);
            this.m_comboQuestionnaireType.TabIndex = 16;
            // 
            // m_txtFontTitle
            // 
            this.m_txtFontTitle.AutoSize = true;
            this.m_txtFontTitle.Location = new System.Drawing.Point(330, 340);
            this.m_txtFontTitle.Name = "m_txtFontTitle";
            this.m_txtFontTitle.Text = "Font:";
            // 
            // m_txtFont
            // 
            this.m_txtFont.AutoSize = true;
            this.m_txtFont.Location = new System.Drawing.Point(370, 340);
            this.m_txtFont.Name = "m_txtFont";
            // 
            // m_btnFont
            // 
            this.m_btnFont.Location = new System.Drawing.Point(533, 335);
            this.m_btnFont.Name = "m_btnFont";
            this.m_btnFont.Size = new System.Drawing.Size(75, 23);
            this.m_btnFont.TabIndex = 17;
            this.m_btnFont.Text = "Font...";
            this.m_btnFont.UseVisualStyleBackColor = true;
            this.m_btnFont.Click += new System.EventHandler(this.m_btnFont_Click);
            // 
            // m_txtError
            // 
            this.m_txtError.AutoSize = true;
            this.m_txtError.ForeColor = System.Drawing.Color.Red;
            this.m_txtError.Location = new System.Drawing.Point(12, 370);
            this.m_txtError.Name = "m_txtError";
            // 
            // m_btnOK
            // 
            this.m_btnOK.Location = new System.Drawing.Point(452, 395);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 18;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(533, 395);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 19;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // NQCQseDlgSetup
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(620, 430);
            this.Controls.Add(this.m_txtQuestions);
            this.Controls.Add(this.m_listBoxQuestion);
            this.Controls.Add(this.m_btnAdd);
            this.Controls.Add(this.m_btnChange);
            this.Controls.Add(this.m_btnRemove);
            this.Controls.Add(this.m_txtTitle);
            this.Controls.Add(this.m_editTitle);
            this.Controls.Add(this.m_txtQuestion);
            this.Controls.Add(this.m_editQuestion);
            this.Controls.Add(this.m_txtAnswerType);
            this.Controls.Add(this.m_comboAnswerType);
            this.Controls.Add(this.m_panelLikert);
            this.Controls.Add(this.m_panelMultiChoice);
            this.Controls.Add(this.m_panelOpenEnded);
            this.Controls.Add(this.m_txtQuestionnaireType);
            this.Controls.Add(this.m_comboQuestionnaireType);
            this.Controls.Add(this.m_txtFontTitle);
            this.Controls.Add(this.m_txtFont);
            this.Controls.Add(this.m_btnFont);
            this.Controls.Add(this.m_txtError);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NQCQseDlgSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Questionnaire Setup";
            this.m_panelLikert.ResumeLayout(false);
            this.m_panelLikert.PerformLayout();
            this.m_panelMultiChoice.ResumeLayout(false);
            this.m_panelMultiChoice.PerformLayout();
            this.m_panelOpenEnded.ResumeLayout(false);
            this.m_panelOpenEnded.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region CTors
        /// <summary>
        /// Fills the dialog from copies of the settings' questions, type and font
        /// </summary>
        /// <param name="settings">Settings that OK changes and saves</param>
        public NQCQseDlgSetup(NQCQsesSettings settings)
        {
            this.m_settings = settings;
            this.m_listQuestion = new NQCQussQuestionList();
            this.m_listQuestion.Questions.AddRange(settings.ListQuestion.Questions);
            this.m_UI = new NQCQussUISettings();
            this.m_UI.QuestionnaireFontFamily = settings.UI.QuestionnaireFontFamily;
            this.m_UI.QuestionnaireFontSize = settings.UI.QuestionnaireFontSize;

            InitializeComponent();
            this.Font = SystemFonts.DialogFont;

            // These texts must stay in the order of s_arrAnswerType, since the handlers and
            // BuildQuestion map the selected index through that array. Setting the index to 0
            // fires the type handler, which shows only the Likert panel.
            this.m_comboAnswerType.Items.AddRange(new object[] { Resources.strLikertScale, Resources.strMultiChoice, Resources.strOpenEnded });
            this.m_comboAnswerType.SelectedIndex = 0;
            // The default number of choices; the list handler restores it when the loaded question
            // is not a Likert one.
            this.m_editChoices.Text = "5";
            // The items follow EQuestionnaireType's order.
            this.m_comboQuestionnaireType.Items.AddRange(new object[] { Resources.strManualAsking, Resources.strManualAskingAll });
            this.m_comboQuestionnaireType.SelectedIndex = (int)settings.QuestionnaireType;

            // UpdateList(0) selects the first question if there is one, and the list box event
            // then loads it into the fields. With no questions, the fields keep these defaults.
            UpdateFont();
            UpdateList(0);
        }
        #endregion

        #region GUI
        /// <summary>
        /// Lists the questions as the manager does and selects one
        /// </summary>
        private void UpdateList(int nSelect)
        {
            this.m_listBoxQuestion.Items.Clear();
            for (int iInc = 0; iInc < this.m_listQuestion.Count; iInc++)
            {
                // Entries read "1. - Title", numbered by position, so the numbers shift after a
                // removal.
                this.m_listBoxQuestion.Items.Add((iInc + 1) + ". - " + this.m_listQuestion[iInc].Title);
            }
            // An index at or past the end selects nothing. The -1 that the remove handler passes
            // once the last question is gone is below Items.Count 0, so it clears the selection.
            if (nSelect < this.m_listBoxQuestion.Items.Count)
            {
                this.m_listBoxQuestion.SelectedIndex = nSelect;
            }
        }

        /// <summary>
        /// Shows the questionnaire font
        /// </summary>
        private void UpdateFont()
        {
            // With no family set, the system font text is shown. Otherwise a family at 12 points
            // reads as its name followed by ", 12 pt".
            this.m_txtFont.Text = string.IsNullOrEmpty(this.m_UI.QuestionnaireFontFamily) ? Resources.strSystemFont :
                string.Format("{0}, {1} pt", this.m_UI.QuestionnaireFontFamily, this.m_UI.QuestionnaireFontSize);
        }

        /// <summary>
        /// Builds a question from the fields.
        /// </summary>
        /// <param name="nID">ID of the question</param>
        /// <returns>null, with the reason shown, when the fields make no question</returns>
        private NQCQussQuestion BuildQuestion(int nID)
        {
            NQCQussQuestion question = new NQCQussQuestion();
            question.ID = nID;
            question.Title = this.m_editTitle.Text.Trim();
            question.QuestionString = this.m_editQuestion.Text.Trim();
            question.AnswerType = s_arrAnswerType[this.m_comboAnswerType.SelectedIndex];
            // Title and question text are checked before the rules of the answer type, so an empty
            // title is the reason shown even if the answers are wrong too.
            if (question.Title.Length == 0 || question.QuestionString.Length == 0)
            {
                return Refuse(Resources.strNoValue);
            }

            switch (question.AnswerType)
            {
                case EAnswerType.eLikertScale:
                    int nChoices;
                    // "7" passes. "x" fails the parse, and "1" or "10" fails the range check, each
                    // with its own resource text.
                    if (!int.TryParse(this.m_editChoices.Text.Trim(), out nChoices))
                    {
                        return Refuse(Resources.strNotNumeric);
                    }
                    if (nChoices < 2 || nChoices > 9)
                    {
                        return Refuse(Resources.strNoValue);
                    }
                    if (this.m_editLeft.Text.Trim().Length == 0 || this.m_editRight.Text.Trim().Length == 0)
                    {
                        return Refuse(Resources.strTooFew);
                    }
                    // A Likert question keeps its two end labels as ListAnswer[0] and
                    // ListAnswer[1], which the list handler reads back.
                    question.NrOfChoises = nChoices;
                    question.ListAnswer.Add(this.m_editLeft.Text.Trim());
                    question.ListAnswer.Add(this.m_editRight.Text.Trim());
                    break;
                case EAnswerType.eMultiChoise:
                    // Lines are trimmed and blank ones dropped before counting, so an empty line
                    // between two answers still leaves two.
                    List<string> listAnswer = this.m_editAnswers.Lines.Select(strLine => strLine.Trim()).Where(strLine => strLine.Length > 0).ToList();
                    if (listAnswer.Count < 2)
                    {
                        return Refuse(Resources.strTooFew);
                    }
                    if (listAnswer.Count > MaxChoiceAnswers)
                    {
                        return Refuse(Resources.strTooManyAnswer);
                    }
                    // Distinct compares the trimmed text with case: "Yes", " Yes" and "yes" give
                    // two values out of three and are refused, while "Yes" and "yes" alone pass.
                    if (listAnswer.Distinct().Count() < listAnswer.Count)
                    {
                        return Refuse(Resources.strAnswerDupplication);
                    }
                    question.ListAnswer.AddRange(listAnswer);
                    question.NrOfChoises = listAnswer.Count;
                    question.MultiSelection = this.m_checkMultiSelection.Checked;
                    break;
                case EAnswerType.eOpenended:
                    // An open ended question stores no answers, only the numeric flag.
                    question.NumericAnswer = this.m_checkNumeric.Checked;
                    break;
            }
            // Clears a reason left by an earlier refused attempt.
            this.m_txtError.Text = string.Empty;
            return question;
        }

        /// <summary>
        /// Shows why the fields make no question
        /// </summary>
        private NQCQussQuestion Refuse(string strReason)
        {
            // Returning null lets BuildQuestion refuse in a single return statement. The reason
            // stays shown until a later build succeeds or the selection changes.
            this.m_txtError.Text = strReason;
            return null;
        }
        #endregion

        #region GUI Events
        /// <summary>
        /// Fills the fields from the selected question
        /// </summary>
        private void m_listBoxQuestion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means nothing is selected, as when the last question has been removed; the fields
            // then keep what they show.
            if (this.m_listBoxQuestion.SelectedIndex < 0)
            {
                return;
            }
            NQCQussQuestion question = this.m_listQuestion[this.m_listBoxQuestion.SelectedIndex];
            this.m_editTitle.Text = question.Title;
            this.m_editQuestion.Text = question.QuestionString;
            // IndexOf gives -1 for a type missing from s_arrAnswerType, and Math.Max turns that
            // into 0, the Likert entry. Setting the index also switches the visible panel.
            this.m_comboAnswerType.SelectedIndex = Math.Max(Array.IndexOf(s_arrAnswerType, question.AnswerType), 0);
            // The labels are read only when the list holds at least two entries, so ListAnswer[1]
            // stays in range.
            bool bLikert = question.AnswerType == EAnswerType.eLikertScale && question.ListAnswer.Count > 1;
            this.m_editChoices.Text = bLikert ? question.NrOfChoises.ToString() : "5";
            this.m_editLeft.Text = bLikert ? question.ListAnswer[0] : string.Empty;
            this.m_editRight.Text = bLikert ? question.ListAnswer[1] : string.Empty;
            this.m_editAnswers.Lines = question.AnswerType == EAnswerType.eMultiChoise ? question.ListAnswer.ToArray() : new string[0];
            // The check boxes are set from the question whatever its type; the type handler hides
            // their panels for other types.
            this.m_checkMultiSelection.Checked = question.MultiSelection;
            this.m_checkNumeric.Checked = question.NumericAnswer;
            this.m_txtError.Text = string.Empty;
        }

        /// <summary>
        /// Shows the fields of the chosen answer type
        /// </summary>
        private void m_comboAnswerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The three panels share one location and size, and this makes exactly one of them
            // visible.
            EAnswerType eAnswerType = s_arrAnswerType[this.m_comboAnswerType.SelectedIndex];
            this.m_panelLikert.Visible = eAnswerType == EAnswerType.eLikertScale;
            this.m_panelMultiChoice.Visible = eAnswerType == EAnswerType.eMultiChoise;
            this.m_panelOpenEnded.Visible = eAnswerType == EAnswerType.eOpenended;
        }

        /// <summary>
        /// Adds a question made from the fields, with a new ID
        /// </summary>
        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            NQCQussQuestion question = BuildQuestion(this.m_listQuestion.GetUniqID());
            if (question != null)
            {
                // The new question goes to the end and gets selected, which reloads the fields
                // from the stored, trimmed question.
                this.m_listQuestion.Questions.Add(question);
                UpdateList(this.m_listQuestion.Count - 1);
            }
        }

        /// <summary>
        /// Replaces the selected question with the one made from the fields; its ID stays
        /// </summary>
        private void m_btnChange_Click(object sender, EventArgs e)
        {
            int nIndex = this.m_listBoxQuestion.SelectedIndex;
            if (nIndex < 0)
            {
                return;
            }
            // The replaced question's ID is passed in, so the new object keeps it.
            NQCQussQuestion question = BuildQuestion(this.m_listQuestion[nIndex].ID);
            if (question != null)
            {
                // A new object takes the old one's place. The old object, which the settings' list
                // may still hold, is left as it was.
                this.m_listQuestion[nIndex] = question;
                UpdateList(nIndex);
            }
        }

        /// <summary>
        /// Removes the selected question
        /// </summary>
        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            int nIndex = this.m_listBoxQuestion.SelectedIndex;
            if (nIndex < 0)
            {
                return;
            }
            this.m_listQuestion.Questions.RemoveAt(nIndex);
            // Selects the entry that moved into the freed place, or else the new last one.
            // Removing index 0 of 3 gives 0, removing index 2 of 3 gives Math.Min(2, 1) = 1, and
            // removing the only question gives -1.
            UpdateList(Math.Min(nIndex, this.m_listQuestion.Count - 1));
        }

        /// <summary>
        /// Chooses the questionnaire font
        /// </summary>
        private void m_btnFont_Click(object sender, EventArgs e)
        {
            using (FontDialog dlgFont = new FontDialog())
            {
                // The picker opens at the current questionnaire font, or at the system dialog font
                // while none is set.
                dlgFont.Font = NQCQseDlgQuestionPreview.QuestionnaireFont(this.m_UI);
                if (dlgFont.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the family name and the point size are kept, so a style such as bold
                    // picked in the dialog is not stored.
                    this.m_UI.QuestionnaireFontFamily = dlgFont.Font.FontFamily.Name;
                    this.m_UI.QuestionnaireFontSize = dlgFont.Font.SizeInPoints;
                    UpdateFont();
                }
            }
        }

        /// <summary>
        /// Writes the questions, type and font into the settings and saves them
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // Clearing and refilling keeps the settings' own ListQuestion object and replaces only
            // its contents.
            this.m_settings.ListQuestion.Questions.Clear();
            this.m_settings.ListQuestion.Questions.AddRange(this.m_listQuestion.Questions);
            // Casting the index back to EQuestionnaireType relies on the order used when the box
            // was filled.
            this.m_settings.QuestionnaireType = (EQuestionnaireType)this.m_comboQuestionnaireType.SelectedIndex;
            // The dialog's own UI object becomes the settings' UI object, not a copy of it.
            this.m_settings.UI = this.m_UI;
            this.m_settings.Save();
            // DialogResult is set only after Save returns, so the dialog closes only once the
            // settings are saved.
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Controls
        /// <summary>
        /// All of these are created in InitializeComponent, which the constructor runs before any
        /// of them is used.
        /// </summary>
        private System.Windows.Forms.Label m_txtQuestions;
        private System.Windows.Forms.ListBox m_listBoxQuestion;
        private System.Windows.Forms.Button m_btnAdd;
        private System.Windows.Forms.Button m_btnChange;
        private System.Windows.Forms.Button m_btnRemove;
        private System.Windows.Forms.Label m_txtTitle;
        private System.Windows.Forms.TextBox m_editTitle;
        private System.Windows.Forms.Label m_txtQuestion;
        private System.Windows.Forms.TextBox m_editQuestion;
        private System.Windows.Forms.Label m_txtAnswerType;
        private System.Windows.Forms.ComboBox m_comboAnswerType;
        private System.Windows.Forms.Panel m_panelLikert;
        private System.Windows.Forms.Label m_txtChoices;
        private System.Windows.Forms.TextBox m_editChoices;
        private System.Windows.Forms.Label m_txtLeft;
        private System.Windows.Forms.TextBox m_editLeft;
        private System.Windows.Forms.Label m_txtRight;
        private System.Windows.Forms.TextBox m_editRight;
        private System.Windows.Forms.Panel m_panelMultiChoice;
        private System.Windows.Forms.Label m_txtAnswers;
        private System.Windows.Forms.TextBox m_editAnswers;
        private System.Windows.Forms.CheckBox m_checkMultiSelection;
        private System.Windows.Forms.Panel m_panelOpenEnded;
        private System.Windows.Forms.CheckBox m_checkNumeric;
        private System.Windows.Forms.Label m_txtQuestionnaireType;
        private System.Windows.Forms.ComboBox m_comboQuestionnaireType;
        private System.Windows.Forms.Label m_txtFontTitle;
        private System.Windows.Forms.Label m_txtFont;
        private System.Windows.Forms.Button m_btnFont;
        private System.Windows.Forms.Label m_txtError;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
