using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;

using Melbelor.QT.Common.Service;

namespace Melbelor.QT.Common.UI
{
    public partial class NQCQguCtrLikertScale : UserControl, INQQussQuestionControl        
        {
        #region fields

        NQCQussQuestion         m_Question;             // question object
        NQCQguCtrQuestion       m_ctrlQuestion;         // title and question control
        List<RadioButton>		m_listRadio;			// list of radiobuttons
        List<RadioButton>		m_listShown;			// radiobuttons of the scale, the hidden ones left out
		ValidateAction			m_eventValidate;		// delegate for validate function

        #endregion

        #region Publix Members

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="question"></param>
        public NQCQguCtrLikertScale( NQCQussQuestion question )
            {
            // Requires a non-null question with NrOfChoises from 2 to 9 and at least two
            // ListAnswer entries.
            m_Question = question;

            m_ctrlQuestion = new NQCQguCtrQuestion(m_Question.Title, m_Question.QuestionString);
            Controls.Add( m_ctrlQuestion );

            InitializeComponent();

			Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			this.AutoScaleMode = AutoScaleMode.Dpi;

			m_listRadio = new List<RadioButton>( new RadioButton[] 
				{
				m_radioAnwer1, m_radioAnwer2, m_radioAnwer3, 
				m_radioAnwer4, m_radioAnwer5, m_radioAnwer6, 
				m_radioAnwer7, m_radioAnwer8, m_radioAnwer9
				});
			// Buttons are hidden from the outside in, alternating right and left. After 9 - N
			// hides, entries i and i+1 are the outermost visible buttons. For N=5: 8,0,7,1 hidden,
			// then 6 and 2 are the ends. The trailing 5 serves N=2, where i=7 reaches index 8.
			List<int> listButtonToHide = new List<int>( new int[] {8, 0, 7, 1, 6, 2, 5, 3, 5} );

			// hide buttons
			int i = 0;
			while ( i < 9 - m_Question.NrOfChoises )
				{
				m_listRadio[ listButtonToHide[ i ] ].Visible = false;
				i++;
				}

			// shift linkert scale for even amount of choises
			if ( m_Question.NrOfChoises % 2 == 0 && m_Question.NrOfChoises > 2 )
				ShiftButtons();

			// fix two choise Linkert scale
			if ( m_Question.NrOfChoises == 2 )
				{
				// Two choices use buttons 3 and 5, whose midpoint (189 and 297 give 243) is
				// already under the note.
				m_listRadio[4].Visible = false;
				m_listRadio[5].Visible = true;
				}

			// Kept here, as Visible reads false for every button while the hosting form or page is hidden
			m_listShown = m_listRadio.FindAll( btn => btn.Visible );

			// render answer text
			if ( m_Question.NrOfChoises % 2 == 0 )
				{
				// Either branch puts ListAnswer[0] on the leftmost visible button and
				// ListAnswer[1] on the rightmost.
				SetRadioText( m_listRadio[ listButtonToHide[ i ] ], m_Question.ListAnswer[ 0 ] );
				SetRadioText( m_listRadio[ listButtonToHide[ i + 1 ] ], m_Question.ListAnswer[ 1 ] );
				}
			else
				{
				SetRadioText( m_listRadio[ listButtonToHide[ i ] ], m_Question.ListAnswer[ 1 ] );
				SetRadioText( m_listRadio[ listButtonToHide[ i + 1 ] ], m_Question.ListAnswer[ 0 ] );
				}

			// The labelled buttons grow wide, so they go to the back where they overlap their
			// neighbours.
			m_listRadio[ listButtonToHide[ i ] ].SendToBack();
			m_listRadio[ listButtonToHide[ i + 1 ] ].SendToBack();

			// adjust size of the control
			Size sizeControl = this.SizeFromClientSize( m_ctrlQuestion.Size );
			this.Size = new Size( sizeControl.Width, this.Size.Height );

			ArrangeControls();
            }

		/// <summary>
		/// Sets a radiobutton text and centers it
		/// </summary>
		/// <param name="btn">Radiobutton</param>
		/// <param name="strText">Text</param>
		private void SetRadioText( RadioButton btn, string strText )
			{
			int nRight = btn.Right;

			btn.Text = Wrap( strText, 12 );
			// AutoSize widens the button to the right. Moving it back by half the growth keeps its
			// centre, e.g. 60 px wider moves it 30 left.
			btn.Left -= (btn.Right - nRight) / 2;
			}

		/// <summary>
		/// Sets a radiobutton font and centers it
		/// </summary>
		/// <param name="btn">Radiobutton</param>
		/// <param name="font">Font</param>
		private void SetRadioFont( RadioButton btn, Font font )
			{
			int nRight = btn.Right;

			btn.Font = font;
			btn.Left -= (btn.Right - nRight) / 2;
			}

		/// <summary>
		/// Wraps a text with the specified maximum line length
		/// </summary>
		/// <param name="strText"></param>
		/// <param name="nMaxLength"></param>
		/// <returns></returns>
		private static string Wrap( string strText, int nMaxLength )
			{
			int nMinLength = 1;
			// Breaks at spaces into lines of at most 12 characters. A longer word is cut into
			// 12-character pieces. Every line, the last included, ends with a newline.
			string regex = @"(.{" + nMinLength.ToString() + "," + nMaxLength.ToString() + "})(?: |$)|([^ ]{" + nMaxLength.ToString() + "})";
			System.Text.RegularExpressions.MatchCollection wrapped = Regex.Matches( strText, regex );

			StringBuilder sb = new StringBuilder();

			foreach( System.Text.RegularExpressions.Match m in wrapped)
				{
				sb.AppendLine( m.Value );
				}
				
			return sb.ToString();
			}

		/// <summary>
		/// Moves the buttons to the right
		/// </summary>
		private void ShiftButtons()
			{
			int nshiftAmount = (m_listRadio[1].Left - m_listRadio[0].Left) / 2;

			foreach ( RadioButton btn in m_listRadio )
				{
				btn.Left += nshiftAmount;
				}			
			}

		/// <summary>
		/// Arranges the linkert scale depending on its size
		/// </summary>
		private void ArrangeControls()
			{
			// SizeChanged can arrive before the constructor has built the list.
			if ( m_listRadio == null || m_listRadio.Count == 0 )
				return;

			int nBottom = m_ctrlQuestion.Bottom;

			// find height of the scale
			foreach ( RadioButton btn in m_listRadio )
				{
				btn.Top = m_ctrlQuestion.Bottom;
				// Leaves one font line below each button.
				nBottom = Math.Max( nBottom, btn.Bottom + btn.Font.Height );
				}

			// arrange text
			m_textNote.Top = m_ctrlQuestion.Bottom + 20;

			// adjust height
			Height = nBottom;

			// center visible buttons
			int nLeft = Right;
			int nRight = 0;
			foreach ( RadioButton btn in m_listRadio )
				{
				if ( btn.Visible )
					{
					nLeft = Math.Min( nLeft, btn.Left );
					nRight = Math.Max( nRight, btn.Right );
					}
				}

			// Shifts the visible span to the middle, but never leaves the leftmost button under 30
			// px. Width 500 with span 100..300 gives 50. Width 150 gives -70 instead of -125.
			int nAmount = Math.Max( (Width - nRight + nLeft) / 2 - nLeft, 30 - nLeft );
			foreach ( RadioButton btn in m_listRadio )
				{
				if ( btn.Visible )
					btn.Left += nAmount;
				}

			// The note moves with the buttons so it stays under the scale's midpoint.
			m_textNote.Left += nAmount;
			}

       #endregion

        #region INQQussQuestionControl Members

		public string AnswerText 
            { 
            get 
                { 
                return AnswerNumber.ToString(); 
                } 
            }

        public int AnswerNumber
            {
            get
                {
                // find checked button
				int nSkipped = 0;
				// Numbers only visible buttons, 1 from the left, so hidden gaps (two choices use
				// buttons 3 and 5) still give 1 and 2. It gives -1 when nothing is checked.
				for ( int i = 0; i < m_listRadio.Count; i++ )
					{
					if ( !m_listShown.Contains( m_listRadio[ i ] ) )
						nSkipped++;
					else if (m_listRadio[ i ].Checked)
						return i - nSkipped + 1;
					}

				return -1;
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
				foreach ( RadioButton btn in m_listRadio )
					{
					if ( m_listShown.Contains( btn ) && btn.Checked )
						return true;
					}

				return false;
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
				// Each button is recentred, and its new font height changes the control's height
				// below.
				foreach ( RadioButton btn in m_listRadio )
					{
					SetRadioFont( btn, value );
					}

				m_textNote.Font = value;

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

        private void NQCQguCtrLikertScale_BackColorChanged( object sender, EventArgs e )
            {
            m_ctrlQuestion.BackColor = BackColor;
            }

		/// <summary>
		/// Calls the validation function
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void m_radioAnwer_CheckedChanged( object sender, EventArgs e )
			{
            // ValidateEvent must be set before any button changes. This runs for both the
            // unchecked and the newly checked button.
            m_eventValidate();
			}

		/// <summary>
		/// Evenhandler for the Resize event. Adjusts the size of the control.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void NQCQguCtrLikertScale_SizeChanged( object sender, EventArgs e )
			{
			ArrangeControls();
			}

		#endregion
		}
	}
