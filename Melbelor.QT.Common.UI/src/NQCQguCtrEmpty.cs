/*
 * Shows a fixed text in a borderless, read-only multiline text box.
 */
using System.Windows.Forms;

namespace Melbelor.QT.Common.UI
{
	public partial class NQCQguCtrEmpty : UserControl
		{
		public NQCQguCtrEmpty( string strText )
			{
			InitializeComponent();

			m_editDesc.Text = strText;
			}
		}
	}
