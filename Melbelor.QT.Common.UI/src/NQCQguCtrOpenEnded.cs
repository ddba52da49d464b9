using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Melbelor.QT.Common.Service;

namespace Melbelor.QT.Common.UI
{
	/// <summary>
	/// Open ended question: the answer is typed into a text box.
	/// </summary>
	public partial class NQCQguCtrOpenEnded : UserControl, INQQussQuestionControl
		{
		#region fields

		NQCQussQuestion			m_Question;				// question object
		NQCQguCtrQuestion		m_ctrlQuestion;			// title and question control
		ValidateAction			m_eventValidate;		// delegate for validate function

		#endregion

		#region Public Members

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="question"></param>
		public NQCQguCtrOpenEnded( NQCQussQuestion question )
			{
			m_Question = question;

			m_ctrlQuestion = new NQCQguCtrQuestion( m_Question.Title, m_Question.QuestionString );
			Controls.Add( m_ctrlQuestion );

			InitializeComponent();

			Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			this.AutoScaleMode = AutoScaleMode.Dpi;

			ArrangeControls();
			}

		/// <summary>
		/// Puts the text box under the question and fits the height
		/// </summary>
		private void ArrangeControls()
			{
			// SizeChanged can arrive before the constructor has built the text box.
			if ( m_editAnswer == null )
				return;

			m_editAnswer.Top = m_ctrlQuestion.Bottom;
			m_editAnswer.Width = Math.Max( Width - m_editAnswer.Left * 2, 0 );
			Height = m_editAnswer.Bottom + m_editAnswer.Font.Height;
			}

		#endregion

		#region INQQussQuestionControl Members

		public string AnswerText
			{
			get
				{
				return m_editAnswer.Text;
				}
			}

		public int AnswerNumber
			{
			get
				{
				int nAnswer;
				return int.TryParse( m_editAnswer.Text.Trim(), out nAnswer ) ? nAnswer : -1;
				}
			}

		public List<string> AnswerList
			{
			get
				{
				return null;
				}
			}

		public bool Valid
			{
			get
				{
				double dAnswer;

				if ( m_editAnswer.Text.Trim().Length == 0 )
					return false;

				// A numeric question takes only a number.
				return !m_Question.NumericAnswer || double.TryParse( m_editAnswer.Text.Trim(), out dAnswer );
				}
			}

		public Font TitleFont
			{
			set
				{
				m_ctrlQuestion.TitleFont = value;
				}
			}

		public Font GeneralFont
			{
			set
				{
				m_ctrlQuestion.QuestionFont = value;
				m_editAnswer.Font = value;

				ArrangeControls();
				}
			}

		/// <summary>
		/// Validation function for the validate event
		/// </summary>
		public ValidateAction ValidateEvent
			{
			set
				{
				m_eventValidate = value;
				}
			}

		#endregion

		#region event handlers

		private void NQCQguCtrOpenEnded_BackColorChanged( object sender, EventArgs e )
			{
			m_ctrlQuestion.BackColor = BackColor;
			}

		/// <summary>
		/// Calls the validation function
		/// </summary>
		private void m_editAnswer_TextChanged( object sender, EventArgs e )
			{
			m_eventValidate();
			}

		private void NQCQguCtrOpenEnded_SizeChanged( object sender, EventArgs e )
			{
			ArrangeControls();
			}

		#endregion
		}
	}
