/*
 * Runs a window that lists the questions of the questionnaire held by an NQCQsesManager, shows the
 * selected one, sends questions, and displays the answers that come back over the manager's
 * network link. Two background threads feed it: TestConnection polls and re-establishes the link,
 * and GetAnswer polls for answers while the manager reports a connection. Both reach the UI thread
 * only through Invoke on private events, and both lock the NetworkControl object around link and
 * answer reads. The handlers on the UI thread then update the manager, the answer views and the
 * button states through UpdateState. Closing is limited by mode: the close box only minimizes, and
 * FormClosing stops the connection thread and saves the window rectangle and subject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Melbelor.QT.Common.Service;
using Melbelor.QT.Common.UI;
using Melbelor.QT.SetupService;
using Melbelor.QT.Text;
using Melbelor.QT.SetupGUI.Properties;
using Resources = Melbelor.QT.Text.Properties.Resources;

namespace Melbelor.QT.SetupGUI
{
    /// <summary>
    /// Dialog class that lets the user manage questionnaires.
    /// </summary>
    public class NQCQseDlgQuestionManager : Form
    {
        #region Constants
        /// <summary>
        /// The standard Windows message for window-menu commands, which includes the title bar
        /// close box; WndProc inspects it.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112; // 274
        /// <summary>
        /// The WParam value of WM_SYSCOMMAND that requests closing the window.
        /// </summary>
        private const int SC_CLOSE = 0xF060; // 61536
        #endregion

        #region Delegate 
        /// <summary>
        /// Delegate to hold the connection state change notification
        /// </summary>
        /// <param name="bConnected">New state of the connection</param>
        private delegate void ConnectionMessage(bool bConnected);
        /// <summary>
        /// Delegate to use in the thread to communicate question received
        /// </summary>
        private delegate void ThreadMessage();
        #endregion

        #region Members
        /// <summary>
        /// The control currently on the Questions tab. Each ShowQuestion call replaces it, and the
        /// SizeChanged handler uses it as a sign that setup has finished.
        /// </summary>
        private UserControl m_QuestionControl;
        /// <summary>
        /// Shows the answers for the selected question on the Answers tab. It is refilled from
        /// SelectedQuestion and ListAnswer whenever the selection, size or tab changes or an answer
        /// arrives.
        /// </summary>
        private NQCQguCtrAnswer m_AnswerControl;
        /// <summary>
        /// Shows the answers for every question on the All Answers tab; it is refilled from the
        /// same triggers as the single-question view.
        /// </summary>
        private NQCQguCtrAnswer m_AllAnswerControl;
        /// <summary>
        /// Runs GetAnswer. A Thread can be started only once, so a finished thread is replaced by a
        /// new one rather than restarted.
        /// </summary>
        private Thread m_threadAnswerRecieve;
        /// <summary>
        /// Runs TestConnection. It is started in Load, aborted and recreated around the connection
        /// dialog, and aborted again when the form closes.
        /// </summary>
        private Thread m_threadConnectionTest;
        /// <summary>
        /// A bold caption font owned by this form. It is used for the two labels and as the title
        /// font of the question and answer controls.
        /// </summary>
        private System.Drawing.Font m_fontQuestionnareTitle;
        /// <summary>
        /// The general font handed to each question control.
        /// </summary>
        private System.Drawing.Font m_fontQuestionnare;
        /// <summary>
        /// Holds the button tips that append the keyboard shortcut to each button's text.
        /// </summary>
        private ToolTip m_toolTip;
        #endregion

        #region Events
        /// <summary>
        /// Event the worker thread uses to signal a received answer
        /// </summary>
        private event ThreadMessage m_eventAnswerReceived;
        /// <summary>
        /// Event used to signal that the timed questions are sent
        /// </summary>
        private event ThreadMessage m_eventTimedQuestionsSent;
        /// <summary>
        /// Event the worker thread uses to signal a connection state change
        /// </summary>
        private event ConnectionMessage m_eventConnectionChanged;
        #endregion

        #region Windows Form Designer

        /// <summary>
        /// The questionnaire manager object that drives this dialog.
        /// </summary>
        private NQCQsesManager m_manager;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NQCQseDlgQuestionManager));
            m_tabView = new System.Windows.Forms.TabControl();
            m_tabQuestion = new System.Windows.Forms.TabPage();
            m_tabAnswer = new System.Windows.Forms.TabPage();
            m_tabAllAnswer = new System.Windows.Forms.TabPage();
            m_btnShowQuestion = new System.Windows.Forms.Button();
            m_listBoxView = new System.Windows.Forms.ListBox();
            m_statusBar = new System.Windows.Forms.StatusStrip();
            m_statusConnection = new System.Windows.Forms.ToolStripStatusLabel();
            m_statusEmpty = new System.Windows.Forms.ToolStripStatusLabel();
            m_statusAnswers = new System.Windows.Forms.ToolStripStatusLabel();
            m_toolbar = new System.Windows.Forms.ToolStrip();
            m_btnSetup = new System.Windows.Forms.ToolStripButton();
            m_btnConnectSetup = new System.Windows.Forms.ToolStripButton();
            m_editSubject = new System.Windows.Forms.TextBox();
            m_txtSubject = new System.Windows.Forms.Label();
            m_txtQuestion = new System.Windows.Forms.Label();
            m_btnClose = new System.Windows.Forms.Button();
            m_btnPreview = new System.Windows.Forms.Button();
            this.m_tabView.SuspendLayout();
            this.m_statusBar.SuspendLayout();
            this.m_toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabView
            // 
            this.m_tabView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tabView.Controls.Add(this.m_tabQuestion);
            this.m_tabView.Controls.Add(this.m_tabAnswer);
            this.m_tabView.Controls.Add(this.m_tabAllAnswer);
            this.m_tabView.Location = new System.Drawing.Point(180, 30);
            this.m_tabView.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabView.Name = "m_tabView";
            this.m_tabView.SelectedIndex = 0;
            this.m_tabView.Size = new System.Drawing.Size(508, 357);
            this.m_tabView.TabIndex = 0;
            this.m_tabView.SelectedIndexChanged += new System.EventHandler(this.m_tabView_SelectedIndexChanged);
            // 
            // m_tabQuestion
            // 
            this.m_tabQuestion.BackColor = System.Drawing.Color.White;
            this.m_tabQuestion.Location = new System.Drawing.Point(4, 22);
            this.m_tabQuestion.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabQuestion.Name = "m_tabQuestion";
            this.m_tabQuestion.Size = new System.Drawing.Size(500, 331);
            this.m_tabQuestion.TabIndex = 0;
            this.m_tabQuestion.Text = "Questions";
            // 
            // m_tabAnswer
            // 
            this.m_tabAnswer.BackColor = System.Drawing.Color.White;
            this.m_tabAnswer.Location = new System.Drawing.Point(4, 22);
            this.m_tabAnswer.Name = "m_tabAnswer";
            this.m_tabAnswer.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabAnswer.Size = new System.Drawing.Size(500, 331);
            this.m_tabAnswer.TabIndex = 1;
            this.m_tabAnswer.Text = "Answers";
            // 
            // m_tabAllAnswer
            // 
            this.m_tabAllAnswer.BackColor = System.Drawing.Color.White;
            this.m_tabAllAnswer.Location = new System.Drawing.Point(4, 22);
            this.m_tabAllAnswer.Name = "m_tabAllAnswer";
            this.m_tabAllAnswer.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabAllAnswer.Size = new System.Drawing.Size(500, 331);
            this.m_tabAllAnswer.TabIndex = 2;
            this.m_tabAllAnswer.Text = "All Answers";
            // 
            // m_btnShowQuestion
            // 
            this.m_btnShowQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnShowQuestion.AutoSize = true;
            this.m_btnShowQuestion.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_btnShowQuestion.Location = new System.Drawing.Point(12, 390);
            this.m_btnShowQuestion.Name = "m_btnShowQuestion";
            this.m_btnShowQuestion.Size = new System.Drawing.Size(89, 23);
            this.m_btnShowQuestion.TabIndex = 1;
            this.m_btnShowQuestion.Text = "Show Question";
            this.m_btnShowQuestion.UseVisualStyleBackColor = true;
            this.m_btnShowQuestion.TextChanged += new System.EventHandler(this.m_btnShowQuestion_TextChanged);
            this.m_btnShowQuestion.Click += new System.EventHandler(this.m_btnShowQuestion_Click);
            // 
            // m_listBoxView
            // 
            this.m_listBoxView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.m_listBoxView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_listBoxView.FormattingEnabled = true;
            this.m_listBoxView.Location = new System.Drawing.Point(13, 108);
            this.m_listBoxView.Name = "m_listBoxView";
            this.m_listBoxView.Size = new System.Drawing.Size(161, 277);
            this.m_listBoxView.TabIndex = 2;
            this.m_listBoxView.SelectedIndexChanged += new System.EventHandler(this.m_listBoxView_SelectedIndexChanged);
            // 
            // m_statusBar
            // 
            this.m_statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_statusConnection,
            this.m_statusEmpty,
            this.m_statusAnswers});
            this.m_statusBar.Location = new System.Drawing.Point(0, 416);
            this.m_statusBar.Name = "m_statusBar";
            this.m_statusBar.Size = new System.Drawing.Size(694, 22);
            this.m_statusBar.SizingGrip = false;
            this.m_statusBar.TabIndex = 4;
            // 
            // m_statusConnection
            // 
            this.m_statusConnection.BackColor = System.Drawing.SystemColors.Control;
            this.m_statusConnection.Name = "m_statusConnection";
            this.m_statusConnection.Size = new System.Drawing.Size(88, 17);
            this.m_statusConnection.Text = "Not Connected";
            // 
            // m_statusEmpty
            // 
            this.m_statusEmpty.BackColor = System.Drawing.SystemColors.Control;
            this.m_statusEmpty.Name = "m_statusEmpty";
            this.m_statusEmpty.Size = new System.Drawing.Size(464, 17);
            this.m_statusEmpty.Spring = true;
            // 
            // m_statusAnswers
            // 
            this.m_statusAnswers.BackColor = System.Drawing.SystemColors.Control;
            this.m_statusAnswers.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_statusAnswers.Name = "m_statusAnswers";
            this.m_statusAnswers.Size = new System.Drawing.Size(127, 17);
            this.m_statusAnswers.Text = "Received answers (0/0)";
            // 
            // m_toolbar
            // 
            this.m_toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_btnSetup,
            this.m_btnConnectSetup});
            this.m_toolbar.Location = new System.Drawing.Point(0, 0);
            this.m_toolbar.Name = "m_toolbar";
            this.m_toolbar.Size = new System.Drawing.Size(694, 25);
            this.m_toolbar.TabIndex = 5;
            this.m_toolbar.Text = "toolStrip1";
            // 
            // m_btnSetup
            // 
            this.m_btnSetup.Image = ((System.Drawing.Image)(resources.GetObject("m_btnSetup.Image")));
            this.m_btnSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_btnSetup.Name = "m_btnSetup";
            this.m_btnSetup.Size = new System.Drawing.Size(57, 22);
            this.m_btnSetup.Text = "Setup";
            this.m_btnSetup.ToolTipText = "Setup (Alt+F2)";
            this.m_btnSetup.Click += new System.EventHandler(this.m_btnSetup_Click);
            // 
            // m_btnConnectSetup
            // 
            this.m_btnConnectSetup.Image = ((System.Drawing.Image)(resources.GetObject("m_btnConnectSetup.Image")));
            this.m_btnConnectSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_btnConnectSetup.Name = "m_btnConnectSetup";
            this.m_btnConnectSetup.Size = new System.Drawing.Size(143, 22);
            this.m_btnConnectSetup.Text = "Connection Settings...";
            this.m_btnConnectSetup.ToolTipText = "Connection Settings... (Alt+F3)";
            this.m_btnConnectSetup.Click += new System.EventHandler(this.m_btnConnectSetup_Click);
            // 
            // m_editSubject
            // 
            this.m_editSubject.Location = new System.Drawing.Point(13, 55);
            this.m_editSubject.Name = "m_editSubject";
            this.m_editSubject.Size = new System.Drawing.Size(161, 20);
            this.m_editSubject.TabIndex = 6;
            this.m_editSubject.Text = "Participant";
            this.m_editSubject.TextChanged += new System.EventHandler(this.m_editSubject_TextChanged);
            // 
            // m_txtSubject
            // 
            this.m_txtSubject.AutoSize = true;
            this.m_txtSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtSubject.Location = new System.Drawing.Point(12, 35);
            this.m_txtSubject.Name = "m_txtSubject";
            this.m_txtSubject.Size = new System.Drawing.Size(54, 13);
            this.m_txtSubject.TabIndex = 7;
            this.m_txtSubject.Text = "Subject:";
            // 
            // m_txtQuestion
            // 
            this.m_txtQuestion.AutoSize = true;
            this.m_txtQuestion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtQuestion.Location = new System.Drawing.Point(12, 88);
            this.m_txtQuestion.Name = "m_txtQuestion";
            this.m_txtQuestion.Size = new System.Drawing.Size(67, 13);
            this.m_txtQuestion.TabIndex = 8;
            this.m_txtQuestion.Text = "Questions:";
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnClose.Location = new System.Drawing.Point(612, 390);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(75, 23);
            this.m_btnClose.TabIndex = 9;
            this.m_btnClose.Text = "Close";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // m_btnPreview
            // 
            this.m_btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnPreview.AutoSize = true;
            this.m_btnPreview.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_btnPreview.Location = new System.Drawing.Point(179, 390);
            this.m_btnPreview.Name = "m_btnPreview";
            this.m_btnPreview.Size = new System.Drawing.Size(85, 23);
            this.m_btnPreview.TabIndex = 10;
            this.m_btnPreview.Text = "Show Preview";
            this.m_btnPreview.UseVisualStyleBackColor = true;
            this.m_btnPreview.Click += new System.EventHandler(this.m_btnPreview_Click);
            // 
            // NQCQseDlgQuestionManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(694, 438);
            this.Controls.Add(this.m_btnPreview);
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_txtQuestion);
            this.Controls.Add(this.m_txtSubject);
            this.Controls.Add(this.m_editSubject);
            this.Controls.Add(this.m_toolbar);
            this.Controls.Add(this.m_statusBar);
            this.Controls.Add(this.m_listBoxView);
            this.Controls.Add(this.m_btnShowQuestion);
            this.Controls.Add(this.m_tabView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "NQCQseDlgQuestionManager";
            this.Text = "uASQ Manager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NQCQseDlgQuestionManager_FormClosing);
            this.Load += new System.EventHandler(this.NQCQseDlgQuestionManager_Load);
            this.SizeChanged += new System.EventHandler(this.NQCQseDlgQuestionManager_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NQCQseDlgQuestionManager_KeyDown);
            this.m_tabView.ResumeLayout(false);
            this.m_statusBar.ResumeLayout(false);
            this.m_statusBar.PerformLayout();
            this.m_toolbar.ResumeLayout(false);
            this.m_toolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        /// <summary>
        /// Called automatically if you try to close the control box
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Only the close command is intercepted; moving, sizing, minimizing and every other
            // message reach the default handling below.
            if (m.Msg == WM_SYSCOMMAND)
            {
                if (m.WParam.ToInt32() == SC_CLOSE)
                {
                    // Returning without calling base keeps the form open and skips FormClosing, so
                    // the close box only minimizes the window. Close() from m_btnClose or Ctrl+W
                    // does not pass through this message and still closes the form.
                    WindowState = FormWindowState.Minimized;
                    return;
                }
            }

            // Every message not swallowed above gets the normal Form processing.
            base.WndProc(ref m);
        }

        #region CTors
        /// <summary>
        /// Initializes all the dialog's data structures
        /// </summary>
        /// <param name="manager">The questionnaire manager object that drives this dialog</param>
        public NQCQseDlgQuestionManager(NQCQsesManager manager)
        {
            // The manager is the one store of state that every handler and both threads read, so
            // it must be set before anything else can call into them.
            this.m_manager = manager;
            InitializeComponent();
            // Lets the form's KeyDown see Ctrl and Alt shortcuts before the focused child control
            // does.
            this.KeyPreview = true;

            //Controls
            this.m_AnswerControl = new NQCQguCtrAnswer();
            // The answer views are built here rather than by the designer and are placed on their
            // tabs below.
            this.m_AllAnswerControl = new NQCQguCtrAnswer();

            //Event creation to communicate with the worker thread
            this.m_eventAnswerReceived += ReceiveAnswer;
            // The worker threads raise these events through Invoke, so the handlers always run on
            // the UI thread.
            this.m_eventConnectionChanged += this.OnConnectionChanged;
            // Both threads are only created here. The connection thread is started in Load, and
            // StartReceiveAnswers or OnConnectionChanged replace this unstarted answer thread,
            // because its IsAlive is false.
            this.m_threadAnswerRecieve = new Thread(GetAnswer);
            this.m_threadConnectionTest = new Thread(TestConnection);
            this.m_eventTimedQuestionsSent += this.OnTimedQuestionsSent;

            //Fill in user comfortable variables
            this.m_manager.Participant = this.m_editSubject.Text;

            // Set the status bar alignments
            this.m_statusAnswers.Alignment = ToolStripItemAlignment.Right;            

            //Add the controls
            this.m_tabAnswer.Controls.Add(this.m_AnswerControl);
            // Each answer view fills its tab page; they are resized only by whatever SetAnswers
            // does on later refreshes.
            this.m_tabAllAnswer.Controls.Add(this.m_AllAnswerControl);

            // Fills the all-answers view from the manager's current questions and answers before
            // any answer arrives; with no questionnaire opened it stays empty.
            if (m_manager.ListQuestion != null)
            {
                m_AllAnswerControl.SetAnswers(m_manager.ListQuestion.Questions, m_manager.ListAnswer);
            }

            // Replaces the designer fonts with the system dialog, caption and status fonts, so the
            // window follows the user's system font settings.
            this.Font = SystemFonts.DialogFont;
            // A new bold Font is created from the caption font; the system-provided fonts are used
            // as they are.
            m_fontQuestionnareTitle = new Font(SystemFonts.CaptionFont, FontStyle.Bold);
            m_fontQuestionnare = SystemFonts.DialogFont;

            this.m_txtSubject.Font = this.m_fontQuestionnareTitle;
            this.m_txtQuestion.Font = this.m_fontQuestionnareTitle;
            this.m_btnShowQuestion.Font = SystemFonts.DialogFont;
            this.m_btnPreview.Font = SystemFonts.DialogFont;
            this.m_btnClose.Font = SystemFonts.DialogFont;
            this.m_btnSetup.Font = SystemFonts.DialogFont;
            this.m_btnConnectSetup.Font = SystemFonts.DialogFont;
            this.m_statusConnection.Font = SystemFonts.StatusFont;
            this.m_statusAnswers.Font = SystemFonts.StatusFont;
            this.m_tabView.Font = SystemFonts.DialogFont;
            this.m_editSubject.Font = SystemFonts.DialogFont;
            this.m_listBoxView.Font = SystemFonts.DialogFont;
            // False makes the labels draw through GDI's TextRenderer rather than GDI+.
            this.m_txtSubject.UseCompatibleTextRendering = false;
            this.m_txtQuestion.UseCompatibleTextRendering = false;
            // Switches scaling from the designer's font-based mode to DPI-based scaling after the
            // fonts have been swapped.
            AutoScaleMode = AutoScaleMode.Dpi;

            //Setting the tooltip.
            m_toolTip = new System.Windows.Forms.ToolTip();
            // The delays are in milliseconds: a tip stays for 5 s, appears after 1 s, and takes
            // 0.5 s when moving between controls. ShowAlways also shows tips while the form is
            // inactive.
            m_toolTip.AutoPopDelay = 5000;
            m_toolTip.InitialDelay = 1000;
            m_toolTip.ReshowDelay = 500;
            m_toolTip.ShowAlways = true;
            // Built from the button text at this moment. UpdateState can change this text later,
            // and m_btnShowQuestion_TextChanged then rebuilds the tip.
            this.m_toolTip.SetToolTip(this.m_btnShowQuestion, this.m_btnShowQuestion.Text + " (Ctrl+Q)");
            this.m_toolTip.SetToolTip(this.m_btnPreview, this.m_btnPreview.Text + " (Ctrl+P)");
            this.m_toolTip.SetToolTip(this.m_btnClose, this.m_btnClose.Text + " (Ctrl+W)");

            // When the saved subject differs from the designer default, the assignment fires
            // m_editSubject_TextChanged, which copies it into m_manager.Participant.
            this.m_editSubject.Text = m_manager.Settings.Subject;

            // UpdateGUI may set a list selection, which fires m_listBoxView_SelectedIndexChanged
            // and shows that question. UpdateState then sets the buttons and status texts for the
            // current mode and connection.
            UpdateGUI();            
            UpdateState();

            //size of the main window
            Rectangle recWorkingArea = Settings.Default.m_recWindow;
            // Finds the screen that the saved rectangle mostly lies on.
            Screen scrMainScreen = Screen.FromRectangle(recWorkingArea);

            // Falls back to a centred 700 by 472 window in three cases: no rectangle has been
            // saved yet (it is empty), no screen is found, or the saved rectangle no longer fits
            // inside that screen's working area.
            if (recWorkingArea.IsEmpty || scrMainScreen == null || !scrMainScreen.WorkingArea.Contains(recWorkingArea))
            {
                StartPosition = FormStartPosition.CenterScreen;
                this.Size = new System.Drawing.Size(700, 472);
            }
            else
            {
                // Left, Top and Size are honoured at first show only with a Manual start position.
                StartPosition = FormStartPosition.Manual;
                Left = recWorkingArea.Left;
                Top = recWorkingArea.Top;
                this.Size = recWorkingArea.Size;
            }

            // Limit the max size of the window to the size of the screen it is shown on
            Rectangle recScreenResolution = Screen.GetWorkingArea(this.Location);
            // Caps the window at the working area of the screen containing the current location.
            // For example, a 1920 by 1040 working area allows a window of at most 1920 by 1040.
            this.MaximumSize = new Size(recScreenResolution.Width, recScreenResolution.Height);
        }
        #endregion

        #region GUI
        /// <summary>
        /// Updates the whole GUI.
        /// </summary>
        private void UpdateGUI()
        {
            //clean up the list
            this.m_listBoxView.Items.Clear();

            //Clean the form    
            this.ShowQuestion(null);

            // With no questionnaire or no questions, the list stays empty and ShowQuestion(null)
            // has already placed the placeholder text.
            if (this.m_manager.ListQuestion != null && this.m_manager.ListQuestion.Count > 0)
            {
                // Rows are numbered from 1; the third question titled "Mood" becomes "3. - Mood".
                // Each row is passed through NQCTxt.EllipseString with the list's font and pixel
                // width, so the row text depends on both.
                for (int iInc = 0; iInc < this.m_manager.ListQuestion.Questions.Count; iInc++)
                {
                    //make the shorter title variant
                    string tItem = (iInc + 1) + ". - " + this.m_manager.ListQuestion.Questions[iInc].Title;
                    this.m_listBoxView.Items.Add(Melbelor.QT.Text.NQCTxt.EllipseString(tItem, this.m_listBoxView.Font, this.m_listBoxView.Width));
                }

                // Rows are added in question order, so a question's index in Questions is also its
                // row. Selecting the row fires SelectedIndexChanged, which shows the question and
                // its answers.
                if (this.m_manager.ListQuestion.Questions.Contains(this.m_manager.SelectedQuestion))
                {
                    this.m_listBoxView.SelectedIndex = this.m_manager.ListQuestion.Questions.IndexOf(this.m_manager.SelectedQuestion);
                }
                else if (this.m_listBoxView.Items.Count > 0)
                {
                    // When the previously chosen question is not in the current list, the first
                    // question is selected instead.
                    this.m_listBoxView.SelectedIndex = 0;
                }
            }
        }

        
        /// <summary>
        /// Updates the state of controls.
        /// </summary>
        internal void UpdateState()
        {

            //Set the control state
            this.m_btnSetup.Enabled = (this.m_manager.ListQuestion != null && 
                this.m_manager.Mode != ERunMode.CollectAnswer);
            // Connection settings are available only in Direct, Setup and TimedSetup mode; in any
            // other mode, such as CollectAnswer, the button and Alt+F3 are off.
            this.m_btnConnectSetup.Enabled = (this.m_manager.Mode == ERunMode.Direct ||
                this.m_manager.Mode == ERunMode.Setup ||
                this.m_manager.Mode == ERunMode.TimedSetup);
            // Show Question needs all of the following: a non-empty questionnaire, a live
            // connection, CollectAnswer or TimedSetup mode, and a MultiQuestionnare or
            // SingleQuestionAtOnce questionnaire type. If any of these fails, the button and
            // Ctrl+Q are both disabled.
            this.m_btnShowQuestion.Enabled = (this.m_manager.ListQuestion != null &&
                this.m_manager.ListQuestion.Count > 0 && this.m_manager.Connected &&
                (this.m_manager.Mode == ERunMode.CollectAnswer ||
                this.m_manager.Mode == ERunMode.TimedSetup) &&
                (this.m_manager.Settings.QuestionnaireType == EQuestionnaireType.MultiQuestionnare ||
                this.m_manager.Settings.QuestionnaireType == EQuestionnaireType.SingleQuestionAtOnce));
            // Close appears only in Direct and TimedSetup mode. In Direct mode the control box is
            // also removed, so the button and Ctrl+W are the ways to close the form there.
            this.m_btnClose.Visible = (this.m_manager.Mode == ERunMode.Direct ||
                this.m_manager.Mode == ERunMode.TimedSetup);
            this.m_btnClose.Enabled = (this.m_manager.Mode == ERunMode.Direct ||
                this.m_manager.Mode == ERunMode.TimedSetup);
            this.ControlBox = (this.m_manager.Mode != ERunMode.Direct);

            if (this.m_manager.Connected)
            {
                this.m_statusConnection.Text = Resources.strConnected;
            }
            else
            {
                this.m_statusConnection.Text = Resources.strNoConnection;
            }
            // The format receives the received count first and the asked count second, for example
            // 3 and 5.
            this.m_statusAnswers.Text = string.Format(Resources.strReceivedAnswers, 
                this.m_manager.NrOfAnswerReceived, this.m_manager.NrOfQuestionAsked);

            // Changing the text fires m_btnShowQuestion_TextChanged, which keeps the tooltip in
            // step.
            this.m_btnShowQuestion.Text = this.m_manager.Settings.QuestionnaireType == EQuestionnaireType.SingleQuestionAtOnce ?
                Resources.strShowAllQuestion : Resources.strShowQuestion;
        }
        #endregion
       
        #region Show events
        /// <summary>
        /// The signal from the worker thread that the timing is started
        /// </summary>
        internal void TimedQuestionSent()
        {
            // Invoke runs OnTimedQuestionsSent on the UI thread and blocks the calling thread
            // until it returns.
            this.Invoke(this.m_eventTimedQuestionsSent);            
        }

        /// <summary>
        /// Recreate the actual question
        /// </summary>
        private void ShowQuestion(NQCQussQuestion question)
        {
            // A null question produces a placeholder control instead of a question control.
            if (question != null)
            {
                //Create the control for the current question
                switch (question.AnswerType)
                {
                    // The answer type decides which control class renders the question. Each class
                    // receives the question, and all of them are later used through
                    // INQQussQuestionControl.
                    case EAnswerType.eOpenended:
                        this.m_QuestionControl = new NQCQguCtrOpenEnded(question);
                        break;
                    case EAnswerType.eLikertScale:
                        this.m_QuestionControl = new NQCQguCtrLikertScale(question);
                        break;
                    case EAnswerType.eMultiChoise:
                        this.m_QuestionControl = new NQCQguCtrMultiChoise(question);
                        break;
                    default:
                        // An unknown answer type returns before the tab is cleared, so the
                        // previous control stays on screen and m_QuestionControl is unchanged.
                        return;
                }
                // The size is copied once from the tab page when the control is created.
                this.m_QuestionControl.Size = this.m_tabQuestion.Size;
                ((INQQussQuestionControl)this.m_QuestionControl).TitleFont = this.m_fontQuestionnareTitle;
                ((INQQussQuestionControl)this.m_QuestionControl).GeneralFont = this.m_fontQuestionnare;
                ((INQQussQuestionControl)this.m_QuestionControl).ValidateEvent = this.OnValidate;       
            }
            else //there is no question so create the empty
            {
                string tText;
                // The placeholder text tells apart two cases: no questionnaire loaded, and a
                // questionnaire loaded with no question to show.
                if (this.m_manager.ListQuestion == null)
                {
                    tText = Resources.strNoOpenedQuestionnaire;
                }
                else
                {
                    tText = Resources.strNoQuestion;
                }
                this.m_QuestionControl = new NQCQguCtrEmpty(tText);
            }

            //Recreate the new question
            this.m_tabQuestion.Controls.Clear();
            // The tab holds only the newest control, because the previous contents are cleared
            // first.
            this.m_tabQuestion.Controls.Add(this.m_QuestionControl);
        }
        #endregion

        #region Validate events
        /// <summary>
        /// Event added to the question control that fires when a valid entry is there
        /// </summary>
        private void OnValidate()
        {
        }
        #endregion

        #region Answers

        #region Thread
        /// <summary>
        /// Starts the Thread
        /// </summary>
        internal void StartReceiveAnswers()
        {
            // A live answer thread is left running, so this method never starts a second loop. A
            // finished or never-started thread is replaced, because Thread objects cannot be
            // restarted.
            if (this.m_threadAnswerRecieve == null || !this.m_threadAnswerRecieve.IsAlive)
            {
                this.m_threadAnswerRecieve = new Thread(GetAnswer);
                this.m_threadAnswerRecieve.Start();
            }
        }

        /// <summary>
        /// A thread to get the answers incoming from the questionnaire mmanager
        /// </summary>
        private void GetAnswer()
        {
            // Set by NetworkControl.GetAnswer through its out parameter for each answer read.
            bool bFinal = false;

            //the temporary variable to get the answer into from the network
            var tAnswer = default(NQCQussAnswer);

            //the thread cycle
            while (this.m_manager.Connected)
            {
                // Any exception in a pass ends this thread through the catch below.
                try
                {
                    //Get the next answer or if it is not available return null
                    lock (this.m_manager.NetworkControl)
                    {
                        // The lock on NetworkControl serializes this read with the reconnect block
                        // in TestConnection, which locks the same object. The TestConnection and
                        // GetSyncTime calls below run outside this lock.
                        tAnswer = this.m_manager.NetworkControl.GetAnswer(out bFinal);
                    }
                    
                    // Null means no answer was waiting, and the loop falls through to the 100 ms
                    // pause.
                    if (tAnswer != null)
                    {
                        //Compute the time offset between the computers
                        if (this.m_manager.NetworkControl.TestConnection())
                        {
                            // The offset is local time minus the remote sync time. If the local
                            // clock reads 3 s later than the remote one, the offset is +3 s. If
                            // the test fails, the offset already stored in the manager is reused.
                            this.m_manager.TimeCompOffset = System.DateTime.Now - this.m_manager.NetworkControl.GetSyncTime();
                        }
                        // Shifts the answer's timestamp onto the local clock by adding the offset.
                        tAnswer.Time += this.m_manager.TimeCompOffset;

                        //add the gotten answer to the list in the manager, on the UI thread that reads it
                        this.Invoke((MethodInvoker)delegate { this.m_manager.ListAnswer.Add(tAnswer); });

                        //communicate with the main thread that gui update is needed
                        this.Invoke(this.m_eventAnswerReceived);

                        //blank the temporary variable
                        tAnswer = null;

                        //Reset the final flag and go on with the next cycle right away
                        if (bFinal)
                        {
                            // Clearing the flag keeps a final answer from skipping the pause on
                            // later passes.
                            bFinal = false;
                            continue;
                        }
                    }
                }
                catch (Exception)
                {
                    // The thread simply ends. A new one is started by StartReceiveAnswers, or by
                    // OnConnectionChanged when the link state changes in CollectAnswer or
                    // TimedSetup mode.
                    break;
                }
                // The loop re-reads Connected each pass, so when FormClosing clears it the thread
                // stops after this pause. That gives at most about ten polls a second.
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Respond on the signal from the answer thread, response grabbing.
        /// </summary>
        private void ReceiveAnswer()
        {
            //Go to the answer page that matches the questionnaire type
            if (this.m_manager.Settings.QuestionnaireType == EQuestionnaireType.MultiQuestionnare)
            {
                // The tab indices follow the order in InitializeComponent: 1 is Answers and 2 is
                // All Answers. Changing the tab fires m_tabView_SelectedIndexChanged, which
                // refills both views as well.
                this.m_tabView.SelectedIndex = 1;
            }
            else
            {
                this.m_tabView.SelectedIndex = 2;
            }
            //Update the answer
            m_AnswerControl.SetAnswers(this.m_manager.SelectedQuestion, this.m_manager.ListAnswer);
            m_AllAnswerControl.SetAnswers(m_manager.ListQuestion.Questions, m_manager.ListAnswer);
            
            // The counter is raised once per answer delivered, before UpdateState formats the
            // status text.
            this.m_manager.NrOfAnswerReceived++;

            //Update the current displayed info
            this.UpdateState();
        }
        #endregion
        #endregion
        #region Connection Test

        /// <summary>
        /// Tests the connection in regular intervals
        /// </summary>
        private void TestConnection()
        {
            // The loop ends only on an exception. That includes the ThreadAbortException from the
            // Abort calls in m_btnConnectSetup_Click and FormClosing, and an Invoke failing once
            // the form is gone.
            while (true)
            {
                try
                {
                    // A healthy link reports true on every pass, about every 100 ms.
                    // OnConnectionChanged ignores a repeat of the state already held.
                    if (this.m_manager.NetworkControl.TestConnection())
                    {
                        //signalize the GUI the state of network
                        this.Invoke(this.m_eventConnectionChanged, true);
                    }
                    else
                    {
                        // Shares the NetworkControl lock with GetAnswer, so a reconnect never
                        // overlaps an answer read. The address and port come from the manager's
                        // current Settings.
                        lock (this.m_manager.NetworkControl) // not to interfere with the answer thread
                        {
                            //connect to the prescribed address 
                            if (this.m_manager.NetworkControl.Connect(this.m_manager.Settings.Computer,
                                this.m_manager.Settings.Port))
                            {
                                //Test the connection
                                if (this.m_manager.NetworkControl.TestConnection())
                                {                                    
                                    //signalize the GUI the state
                                    this.Invoke(this.m_eventConnectionChanged, true);
                                }
                                else
                                {
                                    //signalize the GUI the state
                                    this.Invoke(this.m_eventConnectionChanged, false);
                                }
                            }
                            else
                            {
                                //signalize the GUI the state
                                this.Invoke(this.m_eventConnectionChanged, false);
                            }
                        }
                    }

                }
                catch (Exception)
                {
                    // After this break, only m_btnConnectSetup_Click starts a new
                    // connection-testing thread.
                    break;
                }
                //Sleep until new try
                Thread.Sleep(100);
            }//while(true)
        }
        #endregion

        #region GUI Events
        /// <summary>
        /// Handles the connection state change event
        /// </summary>
        /// <param name="bState">New state of the connection</param>
        private void OnConnectionChanged(bool bState)
        {
            //If the state is changed change the controls
            if (this.m_manager.Connected != bState)
            {
                // Connected is stored before UpdateState, so the status text and buttons show the
                // new state.
                this.m_manager.Connected = bState;
                this.UpdateState();

                //if it is remade reset all
                if (bState && this.m_manager.ResetNeed)
                {
                    // Resets the manager only when the link comes back and the manager asks for
                    // it.
                    this.m_manager.Reset();
                }
                //if we are in the other mode then questionnaire then begin to wait for answers such as before
                if (this.m_manager.Mode == ERunMode.CollectAnswer ||
                    this.m_manager.Mode == ERunMode.TimedSetup )
                {
                    // The thread is started on any change in these modes, including a change to
                    // disconnected. In that case its loop condition is already false and it ends
                    // at once.
                    if (this.m_threadAnswerRecieve == null || !this.m_threadAnswerRecieve.IsAlive)
                    {
                        this.m_threadAnswerRecieve = new Thread(GetAnswer);
                        this.m_threadAnswerRecieve.Start();
                    }
                }              
            }//if state changed
        }

        /// <summary>
        /// When the timed question is sent.
        /// </summary>
        private void OnTimedQuestionsSent()
        {
            // The subject stays editable after sending only in TimedSetup mode; in every other
            // mode it is locked from here on.
            this.m_editSubject.Enabled = this.m_manager.Mode == ERunMode.TimedSetup;
            this.UpdateState();
            // Starts polling for the answers to the questions just sent, unless a poll thread is
            // already running.
            this.StartReceiveAnswers();
        }


        /// <summary>
        /// When the selected index changed
        /// </summary>
        private void m_listBoxView_SelectedIndexChanged(object sender, System.EventArgs e)
        {            
            // Clearing the list in UpdateGUI leaves no selection; the chosen question is kept, so
            // that UpdateGUI can select it again.
            if (this.m_listBoxView.SelectedIndex < 0)
            {
                return;
            }
            // The row index maps directly onto the questionnaire's indexer, because UpdateGUI adds
            // the rows in question order.
            this.m_manager.SelectedQuestion = this.m_manager.ListQuestion[this.m_listBoxView.SelectedIndex];
            this.ShowQuestion(this.m_manager.SelectedQuestion);
            this.m_AnswerControl.SetAnswers(this.m_manager.SelectedQuestion, this.m_manager.ListAnswer);
            // The title font is applied again after each refill of the answer views.
            this.m_AnswerControl.TitleFont = this.m_fontQuestionnareTitle;
            this.m_AllAnswerControl.TitleFont = this.m_fontQuestionnareTitle;
        }

        /// <summary>
        /// Show the actual questionnaire
        /// </summary>
        private void m_btnShowQuestion_Click(object sender, System.EventArgs e)
        {
            // The subject lock is applied before AskQuestion, so it takes effect even when sending
            // fails.
            this.m_editSubject.Enabled = this.m_manager.Mode == ERunMode.TimedSetup;
            // Only a successful send refreshes the status and starts the answer thread.
            if (this.m_manager.AskQuestion())
            {
                this.UpdateState();
                this.StartReceiveAnswers();
            }
        }

        /// <summary>
        /// open the questionnaire setup
        /// </summary>
        private void m_btnSetup_Click(object sender, System.EventArgs e)
        {
            // The setup dialog receives the manager's Settings object. Afterwards the form
            // rebuilds its list and states from the manager.
            NQCQseDlgSetup dlgSetup = new NQCQseDlgSetup(this.m_manager.Settings);

            //Change the setting and update the settings in the previous as well 
            dlgSetup.ShowDialog(this);
            // A form shown with ShowDialog is not disposed on closing, so it is disposed here.
            dlgSetup.Dispose();

            this.UpdateGUI();
            this.UpdateState();
            // Drops each answer whose QuestionID matches no current question's ID. With answers
            // for IDs 4 and 7 and only question 4 left, the answer for 7 is removed. The count is
            // then 1, so both views refresh; with nothing removed they stay as they were.
            if (m_manager.ListAnswer.RemoveAll(
                (answer) => { 
                    return !m_manager.ListQuestion.Questions.Exists(
                        (question => question.ID == answer.QuestionID)); 
                }) > 0)
            {
                m_AnswerControl.SetAnswers(m_manager.SelectedQuestion, m_manager.ListAnswer);
                m_AllAnswerControl.SetAnswers(m_manager.ListQuestion.Questions, m_manager.ListAnswer);
            }
            m_AnswerControl.TitleFont = m_fontQuestionnareTitle;
            m_AllAnswerControl.TitleFont = m_fontQuestionnareTitle;
        }

        /// <summary>
        /// Open up the connection setup dialog
        /// </summary>
        private void m_btnConnectSetup_Click(object sender, System.EventArgs e)
        {
            // Stops the polling and reconnecting thread while the connection dialog is open.
            this.m_threadConnectionTest.Abort();
            NQCQseDlgConnect dlgConnect = new NQCQseDlgConnect(this.m_manager.Settings, this.m_manager.Connected);

            if (dlgConnect.ShowDialog(this) == DialogResult.OK)
            {
                // The new settings are saved only when the dialog returns OK.
                this.m_manager.Settings.Save();
                // The link is built again to the new computer and port.
                this.m_manager.NetworkControl.Disconnect();
            }

            // A new thread replaces the aborted one whatever the dialog's result. After a
            // Disconnect, its first test fails and it connects with the saved computer and port.
            m_threadConnectionTest = new Thread(TestConnection);
            m_threadConnectionTest.Start();

        }

        /// <summary>
        /// Close up the dialog
        /// </summary>
        private void m_btnClose_Click(object sender, System.EventArgs e)
        {
            // Close() raises FormClosing, unlike the close box, which WndProc turns into
            // minimizing.
            this.Close();
        }

        /// <summary>
        /// Transmits the text as the new name when it changed.
        /// </summary>
        private void m_editSubject_TextChanged(object sender, System.EventArgs e)
        {
            // Keeps the manager's participant name equal to the subject field on every edit.
            this.m_manager.Participant = this.m_editSubject.Text;
        }

        /// <summary>
        /// When closing the dialog save up the window size.
        /// </summary>
        private void NQCQseDlgQuestionManager_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clearing Connected ends the GetAnswer loop; the connection thread is stopped first,
            // so that it doesn't set Connected again. The window rectangle is saved for the next
            // constructor call.
            this.m_threadConnectionTest.Abort();
            this.m_manager.Connected = false;
            // The constructor reuses this rectangle only when it lies inside a screen's working
            // area.
            Settings.Default.m_recWindow = new Rectangle(this.Left, this.Top, this.Width, this.Height);
            Settings.Default.Save();
            // The subject is stored in the manager's settings, and the constructor puts it back
            // into the field next time.
            this.m_manager.Settings.Subject = this.m_editSubject.Text;
            this.m_manager.Settings.Save();
        }

        /// <summary>
        /// Displays a preview of the selected question.
        /// </summary>
        private void m_btnPreview_Click(object sender, System.EventArgs e)
        {
            // The preview gets the selected question and the UI settings, and is disposed after
            // its modal run.
            NQCQseDlgQuestionPreview dlgPreview = new NQCQseDlgQuestionPreview(this.m_manager.SelectedQuestion,
                this.m_manager.Settings.UI);
            dlgPreview.ShowDialog(this);
            dlgPreview.Dispose();
        }

        /// <summary>
        /// Shortcut key handling.
        /// </summary>
        private void NQCQseDlgQuestionManager_KeyDown(object sender, KeyEventArgs e)
        {
            // The Ctrl branch is checked first, so a key pressed with both Ctrl and Alt is handled
            // only as a Ctrl shortcut.
            if (e.Control)
            {
                // Each shortcut calls the button handler directly. It is gated on the button's
                // Enabled state, so a shortcut works exactly when its button does.
                if (e.KeyCode == Keys.W && m_btnClose.Enabled)
                {
                    m_btnClose_Click(sender, e);
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.Q && m_btnShowQuestion.Enabled)
                {
                    m_btnShowQuestion_Click(sender, e);
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.P && m_btnPreview.Enabled)
                {
                    m_btnPreview_Click(sender, e);
                    e.Handled = true;
                }
            }
            else if (e.Alt)
            {
                // Alt+F2 and Alt+F3 match the shortcuts named in the toolbar button tooltips.
                if (e.KeyCode == Keys.F2 && this.m_btnSetup.Enabled)
                {
                    this.m_btnSetup_Click(sender, e);
                    e.Handled = true;
                }
                else if (e.KeyCode == Keys.F3 && this.m_btnConnectSetup.Enabled)
                {
                    this.m_btnConnectSetup_Click(sender, e);
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Updates the tooltip text based on the textchange of the button.
        /// </summary>
        private void m_btnShowQuestion_TextChanged(object sender, System.EventArgs e)
        {
            // Rebuilds the tip whenever UpdateState changes the button text between its two texts.
            this.m_toolTip.SetToolTip(this.m_btnShowQuestion, this.m_btnShowQuestion.Text + " (Ctrl+Q)");
        }

        
        #endregion

        /// <summary>
        /// Refills both answer views whenever the form is resized. The null checks skip calls made
        /// before the constructor has built the controls.
        /// </summary>
        private void NQCQseDlgQuestionManager_SizeChanged(object sender, System.EventArgs e)
        {
            if (this.m_QuestionControl != null && this.m_AnswerControl != null &&
                this.m_AllAnswerControl != null && this.m_manager != null)
            {
                this.m_AnswerControl.SetAnswers(this.m_manager.SelectedQuestion, this.m_manager.ListAnswer);
                if (m_manager.ListQuestion != null)
                {
                    this.m_AllAnswerControl.SetAnswers(m_manager.ListQuestion.Questions, m_manager.ListAnswer);
                }
            }
        }

        /// <summary>
        /// Switching tabs refills both answer views from the manager's current selection and
        /// answers.
        /// </summary>
        private void m_tabView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.m_AnswerControl.SetAnswers(this.m_manager.SelectedQuestion, this.m_manager.ListAnswer);
            if (m_manager.ListQuestion != null)
            {
                this.m_AllAnswerControl.SetAnswers(m_manager.ListQuestion.Questions, m_manager.ListAnswer);
            }
        }

        /// <summary>
        /// The connection thread starts only once the window exists, so its Invoke calls have a
        /// window handle to marshal to.
        /// </summary>
        private void NQCQseDlgQuestionManager_Load(object sender, System.EventArgs e)
        {
            this.m_threadConnectionTest.Start();
        }

        #region Controls
        /// <summary>
        /// Designer-created controls. The tab pages are added in the order Questions, Answers, All
        /// Answers, which ReceiveAnswer relies on through its fixed indices.
        /// </summary>
        private System.Windows.Forms.TabControl m_tabView;
        private System.Windows.Forms.TabPage m_tabQuestion;
        private System.Windows.Forms.TabPage m_tabAnswer;
        private System.Windows.Forms.Button m_btnShowQuestion;
        private System.Windows.Forms.ListBox m_listBoxView;
        private System.Windows.Forms.StatusStrip m_statusBar;
        private System.Windows.Forms.ToolStrip m_toolbar;
        private System.Windows.Forms.ToolStripButton m_btnSetup;
        private System.Windows.Forms.ToolStripButton m_btnConnectSetup;
        private System.Windows.Forms.TabPage m_tabAllAnswer;
        private System.Windows.Forms.ToolStripStatusLabel m_statusConnection;
        private System.Windows.Forms.TextBox m_editSubject;
        private System.Windows.Forms.Label m_txtSubject;
        private System.Windows.Forms.Label m_txtQuestion;
        private System.Windows.Forms.ToolStripStatusLabel m_statusAnswers;
        private System.Windows.Forms.ToolStripStatusLabel m_statusEmpty;        
        private System.Windows.Forms.Button m_btnClose;
        private System.Windows.Forms.Button m_btnPreview;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing && components != null)
            {
                components.Dispose();
            }
            // The base Form disposal also disposes the child controls, including whatever the tab
            // pages currently hold.
            base.Dispose( disposing );
        }
    }//class NQCQseDlgQuestionManager
}//namespace
