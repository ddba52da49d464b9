namespace Melbelor.QT.Common.UI
{
	partial class NQCQguCtrOpenEnded
		{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
			{
			if ( disposing && (components != null) )
				{
				components.Dispose();
				}
			base.Dispose( disposing );
			}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
			{
			this.m_editAnswer = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_editAnswer
			// 
			this.m_editAnswer.Location = new System.Drawing.Point( 14, 140 );
			this.m_editAnswer.Multiline = true;
			this.m_editAnswer.Name = "m_editAnswer";
			this.m_editAnswer.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_editAnswer.Size = new System.Drawing.Size( 472, 80 );
			this.m_editAnswer.TabIndex = 0;
			this.m_editAnswer.TextChanged += new System.EventHandler( this.m_editAnswer_TextChanged );
			// 
			// NQCQguCtrOpenEnded
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add( this.m_editAnswer );
			this.Name = "NQCQguCtrOpenEnded";
			this.Size = new System.Drawing.Size( 500, 300 );
			this.BackColorChanged += new System.EventHandler( this.NQCQguCtrOpenEnded_BackColorChanged );
			this.SizeChanged += new System.EventHandler( this.NQCQguCtrOpenEnded_SizeChanged );
			this.ResumeLayout( false );
			this.PerformLayout();
			}

		#endregion

		private System.Windows.Forms.TextBox m_editAnswer;
		}
	}
