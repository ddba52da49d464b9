namespace Melbelor.QT.Common.UI
{
	partial class NQCQguCtrLikertScale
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
			this.m_radioAnwer1 = new System.Windows.Forms.RadioButton();
			this.m_radioAnwer2 = new System.Windows.Forms.RadioButton();
			this.m_radioAnwer3 = new System.Windows.Forms.RadioButton();
			this.m_radioAnwer4 = new System.Windows.Forms.RadioButton();
			this.m_radioAnwer5 = new System.Windows.Forms.RadioButton();
			this.m_radioAnwer6 = new System.Windows.Forms.RadioButton();
			this.m_radioAnwer7 = new System.Windows.Forms.RadioButton();
			this.m_radioAnwer8 = new System.Windows.Forms.RadioButton();
			this.m_radioAnwer9 = new System.Windows.Forms.RadioButton();
			this.m_textNote = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_radioAnwer1
			// 
			this.m_radioAnwer1.AutoSize = true;
			this.m_radioAnwer1.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_radioAnwer1.Location = new System.Drawing.Point( 27, 140 );
			this.m_radioAnwer1.Name = "m_radioAnwer1";
			this.m_radioAnwer1.Size = new System.Drawing.Size( 14, 30 );
			this.m_radioAnwer1.TabIndex = 0;
			this.m_radioAnwer1.Text = " ";
			this.m_radioAnwer1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_radioAnwer1.UseVisualStyleBackColor = true;
			this.m_radioAnwer1.CheckedChanged += new System.EventHandler( this.m_radioAnwer_CheckedChanged );
			// 
			// m_radioAnwer2
			// 
			this.m_radioAnwer2.AutoSize = true;
			this.m_radioAnwer2.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_radioAnwer2.Location = new System.Drawing.Point( 81, 140 );
			this.m_radioAnwer2.Name = "m_radioAnwer2";
			this.m_radioAnwer2.Size = new System.Drawing.Size( 14, 30 );
			this.m_radioAnwer2.TabIndex = 1;
			this.m_radioAnwer2.Text = " ";
			this.m_radioAnwer2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_radioAnwer2.UseVisualStyleBackColor = true;
			this.m_radioAnwer2.CheckedChanged += new System.EventHandler( this.m_radioAnwer_CheckedChanged );
			// 
			// m_radioAnwer3
			// 
			this.m_radioAnwer3.AutoSize = true;
			this.m_radioAnwer3.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_radioAnwer3.Location = new System.Drawing.Point( 135, 140 );
			this.m_radioAnwer3.Name = "m_radioAnwer3";
			this.m_radioAnwer3.Size = new System.Drawing.Size( 14, 30 );
			this.m_radioAnwer3.TabIndex = 2;
			this.m_radioAnwer3.Text = " ";
			this.m_radioAnwer3.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_radioAnwer3.UseVisualStyleBackColor = true;
			this.m_radioAnwer3.CheckedChanged += new System.EventHandler( this.m_radioAnwer_CheckedChanged );
			// 
			// m_radioAnwer4
			// 
			this.m_radioAnwer4.AutoSize = true;
			this.m_radioAnwer4.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_radioAnwer4.Location = new System.Drawing.Point( 189, 140 );
			this.m_radioAnwer4.Name = "m_radioAnwer4";
			this.m_radioAnwer4.Size = new System.Drawing.Size( 14, 30 );
			this.m_radioAnwer4.TabIndex = 3;
			this.m_radioAnwer4.Text = " ";
			this.m_radioAnwer4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_radioAnwer4.UseVisualStyleBackColor = true;
			this.m_radioAnwer4.CheckedChanged += new System.EventHandler( this.m_radioAnwer_CheckedChanged );
			// 
			// m_radioAnwer5
			// 
			this.m_radioAnwer5.AutoSize = true;
			this.m_radioAnwer5.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_radioAnwer5.Location = new System.Drawing.Point( 243, 140 );
			this.m_radioAnwer5.Name = "m_radioAnwer5";
			this.m_radioAnwer5.Size = new System.Drawing.Size( 14, 30 );
			this.m_radioAnwer5.TabIndex = 4;
			this.m_radioAnwer5.Text = " ";
			this.m_radioAnwer5.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_radioAnwer5.UseVisualStyleBackColor = true;
			this.m_radioAnwer5.CheckedChanged += new System.EventHandler( this.m_radioAnwer_CheckedChanged );
			// 
			// m_radioAnwer6
			// 
			this.m_radioAnwer6.AutoSize = true;
			this.m_radioAnwer6.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_radioAnwer6.Location = new System.Drawing.Point( 297, 140 );
			this.m_radioAnwer6.Name = "m_radioAnwer6";
			this.m_radioAnwer6.Size = new System.Drawing.Size( 14, 30 );
			this.m_radioAnwer6.TabIndex = 5;
			this.m_radioAnwer6.Text = " ";
			this.m_radioAnwer6.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_radioAnwer6.UseVisualStyleBackColor = true;
			this.m_radioAnwer6.CheckedChanged += new System.EventHandler( this.m_radioAnwer_CheckedChanged );
			// 
			// m_radioAnwer7
			// 
			this.m_radioAnwer7.AutoSize = true;
			this.m_radioAnwer7.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_radioAnwer7.Location = new System.Drawing.Point( 351, 140 );
			this.m_radioAnwer7.Name = "m_radioAnwer7";
			this.m_radioAnwer7.Size = new System.Drawing.Size( 14, 30 );
			this.m_radioAnwer7.TabIndex = 6;
			this.m_radioAnwer7.Text = " ";
			this.m_radioAnwer7.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_radioAnwer7.UseVisualStyleBackColor = true;
			this.m_radioAnwer7.CheckedChanged += new System.EventHandler( this.m_radioAnwer_CheckedChanged );
			// 
			// m_radioAnwer8
			// 
			this.m_radioAnwer8.AutoSize = true;
			this.m_radioAnwer8.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_radioAnwer8.Location = new System.Drawing.Point( 405, 140 );
			this.m_radioAnwer8.Name = "m_radioAnwer8";
			this.m_radioAnwer8.Size = new System.Drawing.Size( 14, 30 );
			this.m_radioAnwer8.TabIndex = 7;
			this.m_radioAnwer8.Text = " ";
			this.m_radioAnwer8.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_radioAnwer8.UseVisualStyleBackColor = true;
			this.m_radioAnwer8.CheckedChanged += new System.EventHandler( this.m_radioAnwer_CheckedChanged );
			// 
			// m_radioAnwer9
			// 
			this.m_radioAnwer9.AutoSize = true;
			this.m_radioAnwer9.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
			this.m_radioAnwer9.Location = new System.Drawing.Point( 459, 140 );
			this.m_radioAnwer9.Name = "m_radioAnwer9";
			this.m_radioAnwer9.Size = new System.Drawing.Size( 14, 30 );
			this.m_radioAnwer9.TabIndex = 8;
			this.m_radioAnwer9.Text = " ";
			this.m_radioAnwer9.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.m_radioAnwer9.UseVisualStyleBackColor = true;
			this.m_radioAnwer9.CheckedChanged += new System.EventHandler( this.m_radioAnwer_CheckedChanged );
			// 
			// m_textNote
			// 
			this.m_textNote.AutoSize = true;
			this.m_textNote.Location = new System.Drawing.Point( 245, 161 );
			this.m_textNote.Name = "m_textNote";
			this.m_textNote.Size = new System.Drawing.Size( 9, 13 );
			this.m_textNote.TabIndex = 9;
			this.m_textNote.Text = "|";
			// 
			// NQCQguCtrLikertScale
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add( this.m_textNote );
			this.Controls.Add( this.m_radioAnwer9 );
			this.Controls.Add( this.m_radioAnwer8 );
			this.Controls.Add( this.m_radioAnwer7 );
			this.Controls.Add( this.m_radioAnwer6 );
			this.Controls.Add( this.m_radioAnwer5 );
			this.Controls.Add( this.m_radioAnwer4 );
			this.Controls.Add( this.m_radioAnwer3 );
			this.Controls.Add( this.m_radioAnwer2 );
			this.Controls.Add( this.m_radioAnwer1 );
			this.Name = "NQCQguCtrLikertScale";
			this.Size = new System.Drawing.Size( 500, 300 );
			this.BackColorChanged += new System.EventHandler( this.NQCQguCtrLikertScale_BackColorChanged );
			this.SizeChanged += new System.EventHandler( this.NQCQguCtrLikertScale_SizeChanged );
			this.ResumeLayout( false );
			this.PerformLayout();
			}

		#endregion

		private System.Windows.Forms.RadioButton m_radioAnwer1;
		private System.Windows.Forms.RadioButton m_radioAnwer2;
		private System.Windows.Forms.RadioButton m_radioAnwer3;
		private System.Windows.Forms.RadioButton m_radioAnwer4;
		private System.Windows.Forms.RadioButton m_radioAnwer5;
		private System.Windows.Forms.RadioButton m_radioAnwer6;
		private System.Windows.Forms.RadioButton m_radioAnwer7;
		private System.Windows.Forms.RadioButton m_radioAnwer8;
		private System.Windows.Forms.RadioButton m_radioAnwer9;
		private System.Windows.Forms.Label m_textNote;
		}
	}
