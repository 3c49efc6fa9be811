/*
 * A dialog that follows a playlist save. The constructor sizes the bar to the number of decks and
 * wraps ShowProgress in a ProgressHandler, which ProgressDelegate hands out as a plain Delegate.
 * Each report sets the status text and the bar position. The report marked complete shows a link
 * that opens the saved file, and makes the button close the dialog with OK instead of Cancel.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Selvivex.SlideStitcher
{
	/// <summary>
	/// Shows the progress of a playlist save. The worker reports from its own thread through
	/// ProgressDelegate, which it calls with BeginInvoke on the main window.
	/// </summary>
	public class ProgressForm : System.Windows.Forms.Form
	{
		public delegate void ProgressHandler(string status, int progress, bool complete);

		private System.Windows.Forms.Label		 _statusLabel;
		private System.Windows.Forms.ProgressBar _progressBar;
		private System.Windows.Forms.LinkLabel	 _viewResultLink;
		private System.Windows.Forms.Button		 _button;
		private string	 _savePath;
		private Delegate _progressDelegate;

		/// <summary>
		/// The bar runs from 0 to progressCount, the number of decks.
		/// </summary>
		public ProgressForm(int progressCount, string savePath)
		{
			InitializeComponent();

			InitializeStrings();

			_progressBar.Maximum = progressCount;
			_savePath = savePath;
			_progressDelegate = new ProgressHandler(ShowProgress);
		}

		public Delegate ProgressDelegate
		{
			get
			{
				return _progressDelegate;
			}
		}

		private void InitializeComponent()
		{
			this._statusLabel = new System.Windows.Forms.Label();
			this._progressBar = new System.Windows.Forms.ProgressBar();
			this._viewResultLink = new System.Windows.Forms.LinkLabel();
			this._button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _statusLabel
			// 
			this._statusLabel.Location = new System.Drawing.Point(8, 8);
			this._statusLabel.Name = "_statusLabel";
			this._statusLabel.Size = new System.Drawing.Size(288, 16);
			this._statusLabel.TabIndex = 0;
			this._statusLabel.Text = "*Starting";
			// 
			// _progressBar
			// 
			this._progressBar.Location = new System.Drawing.Point(8, 32);
			this._progressBar.Name = "_progressBar";
			this._progressBar.Size = new System.Drawing.Size(288, 20);
			this._progressBar.TabIndex = 1;
			// 
			// _viewResultLink
			// 
			this._viewResultLink.Location = new System.Drawing.Point(8, 64);
			this._viewResultLink.Name = "_viewResultLink";
			this._viewResultLink.Size = new System.Drawing.Size(200, 16);
			this._viewResultLink.TabIndex = 2;
			this._viewResultLink.TabStop = true;
			this._viewResultLink.Text = "*View";
			this._viewResultLink.Visible = false;
			this._viewResultLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._viewResultLink_LinkClicked);
			// 
			// _button
			// 
			this._button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._button.Location = new System.Drawing.Point(216, 80);
			this._button.Name = "_button";
			this._button.TabIndex = 3;
			this._button.Text = "*Cancel";
			// 
			// ProgressForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._button;
			this.ClientSize = new System.Drawing.Size(304, 112);
			this.Controls.Add(this._button);
			this.Controls.Add(this._viewResultLink);
			this.Controls.Add(this._progressBar);
			this.Controls.Add(this._statusLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "*Progress";
			this.ResumeLayout(false);

		}

		private void InitializeStrings()
		{
			_statusLabel.Text = Utility.GetString(Constants.Strings.InitialStatus);
			_viewResultLink.Text = Utility.GetString(Constants.Strings.ViewResultStatus);
			_button.Text = Utility.GetString(Constants.Strings.CancelButton);
			this.Text = Utility.GetString(Constants.Strings.ProgressTitle);
		}

		/// <summary>
		/// The completing report offers the saved file and turns Cancel into OK.
		/// </summary>
		private void ShowProgress(string status, int progress, bool complete)
		{
			_statusLabel.Text = status;
			// ProgressBar.Value throws ArgumentOutOfRangeException when progress lies outside the
			// bar's range, which runs from zero to the deck count set in the constructor.
			_progressBar.Value = progress;

			if (complete)
			{
				_viewResultLink.Visible = true;
				_button.Text = Utility.GetString(Constants.Strings.OkayButton);
				_button.DialogResult = DialogResult.OK;
			}
		}

		private void _viewResultLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Process.Start opens _savePath with whatever program the shell associates with its
			// file type.
			Process.Start(_savePath);
		}
	}
}
