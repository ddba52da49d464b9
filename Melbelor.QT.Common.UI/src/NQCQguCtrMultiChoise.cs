using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Melbelor.QT.Common.Service;

namespace Melbelor.QT.Common.UI
{
	/// <summary>
	/// Multiple choice question: one button per answer of the question's ListAnswer, check boxes
	/// when several may be chosen (MultiSelection), radio buttons otherwise.
	/// </summary>
	public partial class NQCQguCtrMultiChoise : UserControl, INQQussQuestionControl
		{
		#region fields

		NQCQussQuestion			m_Question;				// question object
		NQCQguCtrQuestion		m_ctrlQuestion;			// title and question control
		List<ButtonBase>		m_listChoice;			// one button per answer, in ListAnswer order
		ValidateAction			m_eventValidate;		// delegate for validate function

		#endregion

		#region Public Members

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="question"></param>
		public NQCQguCtrMultiChoise( NQCQussQuestion question )
			{
			m_Question = question;

			m_ctrlQuestion = new NQCQguCtrQuestion( m_Question.Title, m_Question.QuestionString );
			Controls.Add( m_ctrlQuestion );

			InitializeComponent();

			Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			this.AutoScaleMode = AutoScaleMode.Dpi;

			m_listChoice = new List<ButtonBase>();
			foreach ( string strAnswer in m_Question.ListAnswer )
				{
				ButtonBase btn;
				if ( m_Question.MultiSelection )
					{
					CheckBox check = new CheckBox();
					check.CheckedChanged += new EventHandler( m_choice_CheckedChanged );
					btn = check;
					}
				else
					{
					RadioButton radio = new RadioButton();
					radio.CheckedChanged += new EventHandler( m_choice_CheckedChanged );
					btn = radio;
					}

				btn.AutoSize = true;
				btn.Left = 27;
				btn.Text = strAnswer;
				btn.TabIndex = m_listChoice.Count;
				btn.UseVisualStyleBackColor = true;

				m_listChoice.Add( btn );
				Controls.Add( btn );
				}

			ArrangeControls();
			}

		/// <summary>
		/// Puts the buttons under each other below the question and fits the height
		/// </summary>
		private void ArrangeControls()
			{
			// SizeChanged can arrive before the constructor has built the list.
			if ( m_listChoice == null )
				return;

			int nBottom = m_ctrlQuestion.Bottom;

			foreach ( ButtonBase btn in m_listChoice )
				{
				btn.Top = nBottom;
				nBottom = btn.Bottom + btn.Font.Height / 2;
				}

			Height = nBottom + Font.Height;
			}

		/// <summary>
		/// Checked state of a check box or a radio button
		/// </summary>
		private static bool IsChecked( ButtonBase btn )
			{
			CheckBox check = btn as CheckBox;
			return check != null ? check.Checked : ((RadioButton)btn).Checked;
			}

		#endregion

		#region INQQussQuestionControl Members

		public string AnswerText
			{
			get
				{
				return string.Join( "; ", AnswerList );
				}
			}

		public int AnswerNumber
			{
			get
				{
				// The first chosen answer, counted from 1; -1 when nothing is chosen.
				for ( int i = 0; i < m_listChoice.Count; i++ )
					{
					if ( IsChecked( m_listChoice[ i ] ) )
						return i + 1;
					}

				return -1;
				}
			}

		public List<string> AnswerList
			{
			get
				{
				List<string> listAnswer = new List<string>();

				foreach ( ButtonBase btn in m_listChoice )
					{
					if ( IsChecked( btn ) )
						listAnswer.Add( btn.Text );
					}

				return listAnswer;
				}
			}

		public bool Valid
			{
			get
				{
				return AnswerNumber > 0;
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

				foreach ( ButtonBase btn in m_listChoice )
					{
					btn.Font = value;
					}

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

		private void NQCQguCtrMultiChoise_BackColorChanged( object sender, EventArgs e )
			{
			m_ctrlQuestion.BackColor = BackColor;
			}

		/// <summary>
		/// Calls the validation function
		/// </summary>
		private void m_choice_CheckedChanged( object sender, EventArgs e )
			{
			m_eventValidate();
			}

		private void NQCQguCtrMultiChoise_SizeChanged( object sender, EventArgs e )
			{
			ArrangeControls();
			}

		#endregion
		}
	}
