using System;
using System.Drawing;
using System.Windows.Forms;

using Melbelor.QT.Text;

namespace Melbelor.QT.Common.UI
{
	/// <summary>
	/// Title and question text shown on top of every question control. It is docked to the top of
	/// its owner, and its height follows the question text wrapped to its width.
	/// </summary>
	public partial class NQCQguCtrQuestion : UserControl
		{
		#region fields

		string			m_strQuestion;			// question text before wrapping

		#endregion

		#region Public Members

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strTitle">title of the question</param>
		/// <param name="strQuestion">question text</param>
		public NQCQguCtrQuestion( string strTitle, string strQuestion )
			{
			InitializeComponent();

			Dock = DockStyle.Top;

			m_txtTitle.Text = strTitle;
			m_strQuestion = strQuestion ?? string.Empty;

			ArrangeControls();
			}

		public Font TitleFont
			{
			set
				{
				m_txtTitle.Font = value;
				ArrangeControls();
				}
			}

		public Font QuestionFont
			{
			set
				{
				m_txtQuestion.Font = value;
				ArrangeControls();
				}
			}

		#endregion

		#region private members

		/// <summary>
		/// Wraps the question under the title and fits the height to the text
		/// </summary>
		private void ArrangeControls()
			{
			m_txtQuestion.Top = m_txtTitle.Top + m_txtTitle.Font.Height * 2;
			m_txtQuestion.Text = NQCTxt.WrapString( m_strQuestion, m_txtQuestion.Font, Width - m_txtQuestion.Left * 2 );

			Height = m_txtQuestion.Bottom + m_txtQuestion.Font.Height;
			}

		#endregion

		#region event handlers

		private void NQCQguCtrQuestion_SizeChanged( object sender, EventArgs e )
			{
			// SizeChanged arrives from InitializeComponent before the text is set.
			if ( m_strQuestion != null )
				ArrangeControls();
			}

		#endregion
		}
	}
