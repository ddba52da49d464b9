/*
 * Builds the control that matches a question's answer type and shows it in a fixed panel, in the
 * questionnaire font. The constructor picks the control and gives it a validation callback that
 * does nothing. It then sizes the control to the panel and sets its fonts, which makes the control
 * lay itself out again. QuestionnaireFont turns the settings into a Font; the setup dialog also
 * uses it to seed its font picker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Melbelor.QT.Common.Service;
using Melbelor.QT.Common.UI;
using Resources = Melbelor.QT.Text.Properties.Resources;

namespace Melbelor.QT.SetupGUI
{
    /// <summary>
    /// Shows a question as the participant sees it, in the questionnaire font.
    /// </summary>
    public class NQCQseDlgQuestionPreview : Form
    {
        #region Members
        private UserControl m_QuestionControl;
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
            this.m_panelQuestion = new System.Windows.Forms.Panel();
            this.m_btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_panelQuestion
            // 
            this.m_panelQuestion.BackColor = System.Drawing.Color.White;
            this.m_panelQuestion.Location = new System.Drawing.Point(0, 0);
            this.m_panelQuestion.Name = "m_panelQuestion";
            this.m_panelQuestion.Size = new System.Drawing.Size(500, 331);
            this.m_panelQuestion.TabIndex = 0;
            // 
            // m_btnClose
            // 
            this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnClose.Location = new System.Drawing.Point(413, 337);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(75, 23);
            this.m_btnClose.TabIndex = 1;
            this.m_btnClose.Text = "Close";
            this.m_btnClose.UseVisualStyleBackColor = true;
            // 
            // NQCQseDlgQuestionPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnClose;
            this.ClientSize = new System.Drawing.Size(500, 368);
            this.Controls.Add(this.m_panelQuestion);
            this.Controls.Add(this.m_btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NQCQseDlgQuestionPreview";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preview";
            this.ResumeLayout(false);
        }
        #endregion

        #region CTors
        /// <summary>
        /// Builds the question's control, or the empty one when there is no question.
        /// </summary>
        /// <param name="question">Question to show, or null</param>
        /// <param name="uiSettings">Questionnaire font</param>
        public NQCQseDlgQuestionPreview(NQCQussQuestion question, NQCQussUISettings uiSettings)
        {
            InitializeComponent();
            this.Font = SystemFonts.DialogFont;

            // A null question is mapped to eUndefined so it falls into the default branch. Any
            // answer type other than the three listed lands there too and gets the empty control
            // with the resource text.
            switch (question == null ? EAnswerType.eUndefined : question.AnswerType)
            {
                case EAnswerType.eOpenended:
                    this.m_QuestionControl = new NQCQguCtrOpenEnded(question);
                    break;
                case EAnswerType.eLikertScale:
                    this.m_QuestionControl = new NQCQguCtrLikertScale(question);
                    break;
                case EAnswerType.eMultiChoise:
                    this.m_QuestionControl = new NQCQguCtrMultiChoise(question);
                    break;
                default:
                    this.m_QuestionControl = new NQCQguCtrEmpty(Resources.strNoQuestion);
                    break;
            }

            // The as cast yields null for a control without INQQussQuestionControl; such a control
            // keeps its own size and fonts and is only added to the panel.
            INQQussQuestionControl questionControl = this.m_QuestionControl as INQQussQuestionControl;
            if (questionControl != null)
            {
                // Set first: the Likert scale calls it on every change of its buttons.
                questionControl.ValidateEvent = this.OnValidate;
                // The size comes before the fonts because the title part docks to the top of the
                // control and wraps its text to that width. The font setters then rearrange the
                // control and set its height to fit the content, so it need not keep the panel's
                // 331.
                this.m_QuestionControl.Size = this.m_panelQuestion.Size;
                Font font = QuestionnaireFont(uiSettings);
                // The title keeps the same family and size as the rest, only bold.
                questionControl.TitleFont = new Font(font, FontStyle.Bold);
                questionControl.GeneralFont = font;
            }
            this.m_panelQuestion.Controls.Add(this.m_QuestionControl);
        }
        #endregion

        #region Font
        /// <summary>
        /// The questionnaire font; the system's while none is set.
        /// </summary>
        internal static Font QuestionnaireFont(NQCQussUISettings uiSettings)
        {
            if (uiSettings == null || string.IsNullOrEmpty(uiSettings.QuestionnaireFontFamily))
            {
                return SystemFonts.DialogFont;
            }
            // A size of 0 or below takes the system dialog font's point size, so a family saved
            // with size 0 shows at the system size. The size is read as points, matching the
            // SizeInPoints that the setup dialog stores.
            return new Font(uiSettings.QuestionnaireFontFamily,
                uiSettings.QuestionnaireFontSize > 0 ? uiSettings.QuestionnaireFontSize : SystemFonts.DialogFont.SizeInPoints);
        }
        #endregion

        #region Validate events
        /// <summary>
        /// The preview takes no answer.
        /// </summary>
        private void OnValidate()
        {
        }
        #endregion

        #region Controls
        private System.Windows.Forms.Panel m_panelQuestion;
        private System.Windows.Forms.Button m_btnClose;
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
