/*
 * Fills a list box under a bold title with either the answers to one question or all answers, each
 * tagged with its question title. Each entry reads "HH:mm:ss - text" and is shortened by
 * NQCTxt.EllipseString to the list box width at the moment it is added, so later resizes do not
 * re-shorten existing entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Melbelor.QT.Common.Service;
using Melbelor.QT.Text;
using Melbelor.QT.Common.UI;

namespace Melbelor.QT.Common.UI
{
    public partial class NQCQguCtrAnswer : UserControl
        {
        public NQCQguCtrAnswer()
            {
            InitializeComponent();

			this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			this.AutoScaleMode = AutoScaleMode.Dpi;
			}

		public Font TitleFont
			{
			set
				{
				m_txtTitle.Font = value;
				}
			}


        public void SetAnswers( NQCQussQuestion question, List<NQCQussAnswer> listAnswer )
            {
            // Returns before clearing, so the previous title and entries stay on screen.
            if (question == null)
                return;

            m_txtTitle.Text = question.Title;
            m_listBox.Items.Clear();

            foreach (NQCQussAnswer answer in listAnswer)
                {
                // Only answers whose QuestionID matches this question are listed.
                if (answer.QuestionID == question.ID)
                    {
                    StringBuilder sb = new StringBuilder();

                    sb.Append(answer.Time.ToString("HH:mm:ss"));
                    sb.Append(" - ");
                    sb.Append(answer.AnswerString);

					m_listBox.Items.Add(NQCTxt.EllipseString(sb.ToString(), m_listBox.Font, m_listBox.Width));
                    }
                }
            }

        public void SetAnswers(List<NQCQussQuestion> listQuestion, List<NQCQussAnswer> listAnswer)
            {
            m_txtTitle.Text = "All answers";
			m_listBox.Items.Clear();

            foreach (NQCQussAnswer answer in listAnswer)
                {
                string strQuestion = string.Empty;

                // Linear search where the first matching ID wins; with no match strQuestion stays
                // empty and the question part is left out.
                foreach (NQCQussQuestion question in listQuestion)
                    {
                    if (answer.QuestionID == question.ID)
                        {
                        strQuestion = question.Title;
                        break;
                        }
                    }

                StringBuilder sb = new StringBuilder();

                sb.Append(answer.Time.ToString("HH:mm:ss"));
                sb.Append(" - ");

                if (strQuestion.Length > 0)
                    {
                    // The title gets a third of the width (473 px gives 157 px) before the whole
                    // line is cut to the full width.
                    sb.Append(NQCTxt.EllipseString(strQuestion, m_listBox.Font, m_listBox.Width / 3));
                    sb.Append(" - ");
                    }

                sb.Append(answer.AnswerString);

                m_listBox.Items.Add(NQCTxt.EllipseString(sb.ToString(), m_listBox.Font, m_listBox.Width));
                }
            }

		private void NQCQguCtrAnswer_SizeChanged( object sender, EventArgs e )
			{
			// Mirrors the left margin on the right: width 500 with Left 14 gives 472, and widths
			// under 28 give 0.
			m_listBox.Width = (Width - m_listBox.Left * 2 > 0) ? Width - m_listBox.Left * 2 : 0;
			}
		}
	}
