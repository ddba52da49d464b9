/*
 * Edits the participant computer name and port in a settings object passed in by the caller, and
 * shows whether the link is up. The constructor fills the fields from the settings. The OK handler
 * parses the port, writes both values back and sets the dialog result. Cancel closes through its
 * DialogResult and never touches the settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Melbelor.QT.SetupService;
using Resources = Melbelor.QT.Text.Properties.Resources;

namespace Melbelor.QT.SetupGUI
{
    /// <summary>
    /// Dialog for the participant computer and port; it shows the state of the link too.
    /// </summary>
    public class NQCQseDlgConnect : Form
    {
        #region Members
        /// <summary>
        /// The settings that OK changes; the caller saves them.
        /// </summary>
        private NQCQsesSettings m_settings;
        #endregion

        #region Windows Form Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_txtComputer = new System.Windows.Forms.Label();
            this.m_editComputer = new System.Windows.Forms.TextBox();
            this.m_txtPort = new System.Windows.Forms.Label();
            this.m_editPort = new System.Windows.Forms.TextBox();
            this.m_txtStateTitle = new System.Windows.Forms.Label();
            this.m_txtState = new System.Windows.Forms.Label();
            this.m_txtError = new System.Windows.Forms.Label();
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_txtComputer
            // 
            this.m_txtComputer.AutoSize = true;
            this.m_txtComputer.Location = new System.Drawing.Point(12, 15);
            this.m_txtComputer.Name = "m_txtComputer";
            this.m_txtComputer.Text = "Computer:";
            // 
            // m_editComputer
            // 
            this.m_editComputer.Location = new System.Drawing.Point(90, 12);
            this.m_editComputer.Name = "m_editComputer";
            this.m_editComputer.Size = new System.Drawing.Size(200, 20);
            this.m_editComputer.TabIndex = 0;
            // 
            // m_txtPort
            // 
            this.m_txtPort.AutoSize = true;
            this.m_txtPort.Location = new System.Drawing.Point(12, 41);
            this.m_txtPort.Name = "m_txtPort";
            this.m_txtPort.Text = "Port:";
            // 
            // m_editPort
            // 
            this.m_editPort.Location = new System.Drawing.Point(90, 38);
            this.m_editPort.Name = "m_editPort";
            this.m_editPort.Size = new System.Drawing.Size(80, 20);
            this.m_editPort.TabIndex = 1;
            // 
            // m_txtStateTitle
            // 
            this.m_txtStateTitle.AutoSize = true;
            this.m_txtStateTitle.Location = new System.Drawing.Point(12, 67);
            this.m_txtStateTitle.Name = "m_txtStateTitle";
            this.m_txtStateTitle.Text = "State:";
            // 
            // m_txtState
            // 
            this.m_txtState.AutoSize = true;
            this.m_txtState.Location = new System.Drawing.Point(87, 67);
            this.m_txtState.Name = "m_txtState";
            // 
            // m_txtError
            // 
            this.m_txtError.AutoSize = true;
            this.m_txtError.ForeColor = System.Drawing.Color.Red;
            this.m_txtError.Location = new System.Drawing.Point(12, 93);
            this.m_txtError.Name = "m_txtError";
            // 
            // m_btnOK
            // 
            this.m_btnOK.Location = new System.Drawing.Point(134, 115);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(75, 23);
            this.m_btnOK.TabIndex = 2;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(215, 115);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 3;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            // 
            // NQCQseDlgConnect
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(302, 150);
            this.Controls.Add(this.m_txtComputer);
            this.Controls.Add(this.m_editComputer);
            this.Controls.Add(this.m_txtPort);
            this.Controls.Add(this.m_editPort);
            this.Controls.Add(this.m_txtStateTitle);
            this.Controls.Add(this.m_txtState);
            this.Controls.Add(this.m_txtError);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NQCQseDlgConnect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connection Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region CTors
        /// <summary>
        /// Fills the dialog from the settings
        /// </summary>
        /// <param name="settings">Settings that OK changes</param>
        /// <param name="bConnected">State of the link to show</param>
        public NQCQseDlgConnect(NQCQsesSettings settings, bool bConnected)
        {
            // The settings are kept by reference, so OK changes the caller's own object and
            // nothing is handed back.
            this.m_settings = settings;
            InitializeComponent();
            this.Font = SystemFonts.DialogFont;

            this.m_editComputer.Text = settings.Computer;
            this.m_editPort.Text = settings.Port.ToString();
            // bConnected only picks which resource text the state label shows; nothing in this
            // dialog opens or tests a link.
            this.m_txtState.Text = bConnected ? Resources.strConnected : Resources.strNoConnection;
        }
        #endregion

        #region GUI Events
        /// <summary>
        /// Takes the computer and port; a port that is no number is refused.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            int nPort;
            // Trim lets " 8080 " pass as 8080. Empty text or "80a" fails int.TryParse, and the
            // dialog stays open because DialogResult is not set on this path.
            if (!int.TryParse(this.m_editPort.Text.Trim(), out nPort))
            {
                this.m_txtError.Text = Resources.strNotNumeric;
                this.m_editPort.Focus();
                return;
            }
            // The settings change only after the port has parsed, so a refused port leaves both
            // the computer and the port as they were.
            this.m_settings.Computer = this.m_editComputer.Text.Trim();
            this.m_settings.Port = nPort;
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Controls
        /// <summary>
        /// Created in InitializeComponent, which the constructor calls before it uses any of them.
        /// </summary>
        private System.Windows.Forms.Label m_txtComputer;
        private System.Windows.Forms.TextBox m_editComputer;
        private System.Windows.Forms.Label m_txtPort;
        private System.Windows.Forms.TextBox m_editPort;
        private System.Windows.Forms.Label m_txtStateTitle;
        private System.Windows.Forms.Label m_txtState;
        private System.Windows.Forms.Label m_txtError;
        private System.Windows.Forms.Button m_btnOK;
        private System.Windows.Forms.Button m_btnCancel;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
