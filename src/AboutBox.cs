/*
 * Builds a fixed-size About dialog whose OK button, also its accept button, closes it with
 * DialogResult.OK. InitializeComponent creates the labels and button with starred placeholder
 * texts, and InitializeStrings must run after it, because it replaces each of those texts with one
 * from Utility.GetString.
 */
using System;
using System.Windows.Forms;

namespace Selvivex.SlideStitcher
{
	/// <summary>
	/// Help → About: the program's name, its copyright and an OK button.
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label	_aboutLabel;
		private System.Windows.Forms.Label	_copyrightLabel;
		private System.Windows.Forms.Label	_copyrightMessageLabel;
		private System.Windows.Forms.Button _okButton;

		public AboutBox()
		{
			InitializeComponent();

			InitializeStrings();
		}

		private void InitializeComponent()
		{
			this._aboutLabel = new System.Windows.Forms.Label();
			this._copyrightLabel = new System.Windows.Forms.Label();
			this._copyrightMessageLabel = new System.Windows.Forms.Label();
			this._okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _aboutLabel
			// 
			this._aboutLabel.Location = new System.Drawing.Point(8, 8);
			this._aboutLabel.Name = "_aboutLabel";
			this._aboutLabel.Size = new System.Drawing.Size(272, 32);
			this._aboutLabel.TabIndex = 0;
			this._aboutLabel.Text = "*About";
			// 
			// _copyrightLabel
			// 
			this._copyrightLabel.Location = new System.Drawing.Point(8, 48);
			this._copyrightLabel.Name = "_copyrightLabel";
			this._copyrightLabel.Size = new System.Drawing.Size(272, 16);
			this._copyrightLabel.TabIndex = 1;
			this._copyrightLabel.Text = "*Copyright";
			// 
			// _copyrightMessageLabel
			// 
			this._copyrightMessageLabel.Location = new System.Drawing.Point(8, 72);
			this._copyrightMessageLabel.Name = "_copyrightMessageLabel";
			this._copyrightMessageLabel.Size = new System.Drawing.Size(272, 48);
			this._copyrightMessageLabel.TabIndex = 2;
			this._copyrightMessageLabel.Text = "*Copyright message";
			// 
			// _okButton
			// 
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.Location = new System.Drawing.Point(104, 128);
			this._okButton.Name = "_okButton";
			this._okButton.TabIndex = 3;
			this._okButton.Text = "*OK";
			// 
			// AboutBox
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 160);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._copyrightMessageLabel);
			this.Controls.Add(this._copyrightLabel);
			this.Controls.Add(this._aboutLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.Text = "*About";
			this.ResumeLayout(false);

		}

		private void InitializeStrings()
		{
			_aboutLabel.Text = Utility.GetString(Constants.Strings.AboutMessage);
			_copyrightLabel.Text = Utility.GetString(Constants.Strings.Copyright);
			_copyrightMessageLabel.Text = Utility.GetString(Constants.Strings.CopyrightMessage);
			_okButton.Text = Utility.GetString(Constants.Strings.OkayButton);
			this.Text = Utility.GetString(Constants.Strings.AboutDlgTitle);
		}
	}
}
