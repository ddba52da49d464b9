namespace Melbelor.QT.Common.UI
{
	partial class NQCQguCtrEmpty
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
			this.m_editDesc = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_editDesc
			// 
			this.m_editDesc.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.m_editDesc.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_editDesc.Location = new System.Drawing.Point( 4, 4 );
			this.m_editDesc.Multiline = true;
			this.m_editDesc.Name = "m_editDesc";
			this.m_editDesc.ReadOnly = true;
			this.m_editDesc.Size = new System.Drawing.Size( 493, 195 );
			this.m_editDesc.TabIndex = 0;
			// 
			// NQCQguCtrEmpty
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add( this.m_editDesc );
			this.Name = "NQCQguDlgEmpty";
			this.Size = new System.Drawing.Size( 500, 300 );
			this.ResumeLayout( false );
			this.PerformLayout();
			}

		#endregion

		private System.Windows.Forms.TextBox m_editDesc;
		}
	}
