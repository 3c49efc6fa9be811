/*
 * A fixed-size dialog that collects a registration code of at most 20 characters. The design-time
 * texts are replaced by localized strings right after the controls are built. Pressing Enter in
 * the text box or clicking OK both set DialogResult to OK and close the form, after which the
 * caller reads RegistrationCode.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace Selvivex.SlideStitcher
{
	public class RegisterDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox _registrationCodeTextBox;
		private System.Windows.Forms.Button  _okButton;
		private System.Windows.Forms.Label	 _registerLabel;

		// Constructor
		public RegisterDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            
            // Must follow InitializeComponent, which creates the controls whose texts this sets.
            InitializeStrings();
		}
		
		// Properties
		public String RegistrationCode
		{
			get 
			{
				// Uppercased with the invariant culture, then trimmed, so "ab-12 " comes back as
				// "AB-12".
				return _registrationCodeTextBox.Text.ToUpper(CultureInfo.InvariantCulture).Trim();
			}
		}

		protected override void Dispose( bool disposing )
		{
			_registerLabel.Dispose(); 
			_registrationCodeTextBox.Dispose(); 
            
			base.Dispose( disposing );

		}

		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = 
                new System.Resources.ResourceManager(typeof(RegisterDialog));
			this._registerLabel = new System.Windows.Forms.Label();
			this._registrationCodeTextBox = new System.Windows.Forms.TextBox();
			this._okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _registerLabel
			// 
			this._registerLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._registerLabel.Location = new System.Drawing.Point(8, 16);
			this._registerLabel.Name = "_registerLabel";
			this._registerLabel.Size = new System.Drawing.Size(192, 24);
			this._registerLabel.TabIndex = 0;
			this._registerLabel.Text = "*Enter your registration code:";
			// 
			// _registrationCodeTextBox
			// 
			this._registrationCodeTextBox.Location = new System.Drawing.Point(8, 40);
			this._registrationCodeTextBox.MaxLength = 20;
			this._registrationCodeTextBox.Name = "_registrationCodeTextBox";
			this._registrationCodeTextBox.Size = new System.Drawing.Size(208, 20);
			this._registrationCodeTextBox.TabIndex = 1;
			this._registrationCodeTextBox.Text = "";
			this._registrationCodeTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._registrationCodeTextBox_KeyDown);
			// 
			// _okButton
			// 
			this._okButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this._okButton.Location = new System.Drawing.Point(80, 80);
			this._okButton.Name = "_okButton";
			this._okButton.TabIndex = 2;
			this._okButton.Text = "*OK";
			this._okButton.Click += new System.EventHandler(this._okButton_Click);
			// 
			// RegisterDialog
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(240, 118);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._registerLabel);
			this.Controls.Add(this._registrationCodeTextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegisterDialog";
			this.Text = "*Enter Your Registration Code";
			this.ResumeLayout(false);

		}

        private void InitializeStrings()
        {
            _okButton.Text = Utility.GetString(Constants.Strings.OkayButton); 
            _registerLabel.Text = Utility.GetString(Constants.Strings.RegistrationCodeDlgLabel); 
            this.Text = Utility.GetString(Constants.Strings.RegistrationCodeDlgTitle); 
        }

		private void _registrationCodeTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		#region Event Handlers

		private void _okButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			
			Close();
		}

		#endregion

	}
}
