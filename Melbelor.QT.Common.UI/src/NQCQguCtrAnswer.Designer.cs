namespace Melbelor.QT.Common.UI
{
	partial class NQCQguCtrAnswer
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
			this.m_txtTitle = new System.Windows.Forms.Label();
			this.m_listBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// m_txtTitle
			// 
			this.m_txtTitle.AutoSize = true;
			this.m_txtTitle.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)) );
			this.m_txtTitle.Location = new System.Drawing.Point( 11, 9 );
			this.m_txtTitle.Name = "m_txtTitle";
			this.m_txtTitle.Size = new System.Drawing.Size( 0, 13 );
			this.m_txtTitle.TabIndex = 4;
			// 
			// m_listBox
			// 
			this.m_listBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_listBox.FormattingEnabled = true;
			this.m_listBox.Location = new System.Drawing.Point( 14, 38 );
			this.m_listBox.Name = "m_listBox";
			this.m_listBox.Size = new System.Drawing.Size( 473, 277 );
			this.m_listBox.TabIndex = 5;
			// 
			// NQCQguCtrAnswer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add( this.m_listBox );
			this.Controls.Add( this.m_txtTitle );
			this.Name = "NQCQguCtrAnswer";
			this.Size = new System.Drawing.Size( 500, 330 );
			this.SizeChanged += new System.EventHandler( this.NQCQguCtrAnswer_SizeChanged );
			this.ResumeLayout( false );
			this.PerformLayout();
			}

		#endregion

		private System.Windows.Forms.Label m_txtTitle;
		private System.Windows.Forms.ListBox m_listBox;
		}
	}
