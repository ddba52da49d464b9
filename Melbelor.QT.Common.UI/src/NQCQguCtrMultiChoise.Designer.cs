namespace Melbelor.QT.Common.UI
{
	partial class NQCQguCtrMultiChoise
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
			this.SuspendLayout();
			// 
			// NQCQguCtrMultiChoise
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Name = "NQCQguCtrMultiChoise";
			this.Size = new System.Drawing.Size( 500, 300 );
			this.BackColorChanged += new System.EventHandler( this.NQCQguCtrMultiChoise_BackColorChanged );
			this.SizeChanged += new System.EventHandler( this.NQCQguCtrMultiChoise_SizeChanged );
			this.ResumeLayout( false );
			}

		#endregion
		}
	}
