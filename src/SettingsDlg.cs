/*
 * Presents a small dialog with two checkboxes for per-user options, embedding TrueType fonts and
 * using the first slide's design, backed by values under the CurrentUser root of Registry. The
 * constructor builds the controls and then replaces their placeholder captions with localized
 * strings. LoadSettings copies stored values into the checkboxes, and SaveSettings writes their
 * states back as lowercase text. The OK and Cancel buttons only set the dialog result, so calling
 * LoadSettings and SaveSettings is left to the caller.
 */
namespace Selvivex.SlideStitcher
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Resources;
    using System.Globalization;

    public class SettingsDlg : System.Windows.Forms.Form
    {
        private System.Windows.Forms.CheckBox _checkboxEmbedTrueTypeFonts;
        private System.Windows.Forms.Button _btnOk;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.CheckBox _checkboxUseFirstSlideDesign;
        private System.ComponentModel.Container components = null;

        public SettingsDlg()
        {
            InitializeComponent();
            // InitializeStrings must run after InitializeComponent because it writes to controls
            // created there, overwriting the asterisk-marked designer captions.
            InitializeStrings();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        internal void LoadSettings()
        {
            // The key names read here must match those written in SaveSettings, or a saved choice
            // will not be restored.
            _checkboxEmbedTrueTypeFonts.Checked = Registry.GetBool(Registry.RootKey.CurrentUser, "EmbedFonts");
            _checkboxUseFirstSlideDesign.Checked = Registry.GetBool(Registry.RootKey.CurrentUser, "UseFirstSlideDesign");
        }

        internal void SaveSettings()
        {
            // The invariant culture plus lowercasing stores the same text in any locale: Checked
            // true gives "True", then "true".
            Registry.SetValue(Registry.RootKey.CurrentUser, "EmbedFonts", _checkboxEmbedTrueTypeFonts.Checked.ToString(CultureInfo.InvariantCulture).ToLower(CultureInfo.InvariantCulture));
            Registry.SetValue(Registry.RootKey.CurrentUser, "UseFirstSlideDesign", _checkboxUseFirstSlideDesign.Checked.ToString(CultureInfo.InvariantCulture).ToLower(CultureInfo.InvariantCulture));
        }

        #region non-generated code

        private void InitializeStrings()
        {
            _checkboxEmbedTrueTypeFonts.Text = Utility.GetString(Constants.Strings.EmbedTrueTypeFontsSetting, null);
            _checkboxUseFirstSlideDesign.Text = Utility.GetString(Constants.Strings.UseFirstSlideDesignSetting, null);
            _btnOk.Text = Utility.GetString(Constants.Strings.OkayButton, null);
            _btnCancel.Text = Utility.GetString(Constants.Strings.CancelButton, null);
            
            // Setting the form's own Text sets the title bar caption.
            Text = Utility.GetString(Constants.Strings.SettingsDialogTitle, null);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SettingsDlg));
			this._checkboxEmbedTrueTypeFonts = new System.Windows.Forms.CheckBox();
			this._checkboxUseFirstSlideDesign = new System.Windows.Forms.CheckBox();
			this._btnOk = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _checkboxEmbedTrueTypeFonts
			// 
			this._checkboxEmbedTrueTypeFonts.Location = new System.Drawing.Point(16, 16);
			this._checkboxEmbedTrueTypeFonts.Name = "_checkboxEmbedTrueTypeFonts";
			this._checkboxEmbedTrueTypeFonts.Size = new System.Drawing.Size(200, 24);
			this._checkboxEmbedTrueTypeFonts.TabIndex = 0;
			this._checkboxEmbedTrueTypeFonts.Text = "*Embed True Type Fonts";
			// 
			// _checkboxUseFirstSlideDesign
			// 
			this._checkboxUseFirstSlideDesign.Location = new System.Drawing.Point(16, 48);
			this._checkboxUseFirstSlideDesign.Name = "_checkboxUseFirstSlideDesign";
			this._checkboxUseFirstSlideDesign.Size = new System.Drawing.Size(208, 24);
			this._checkboxUseFirstSlideDesign.TabIndex = 1;
			this._checkboxUseFirstSlideDesign.Text = "*Use Design From the First Slide";
			// 
			// _btnOk
			// 
			this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOk.Location = new System.Drawing.Point(104, 80);
			this._btnOk.Name = "_btnOk";
			this._btnOk.TabIndex = 2;
			this._btnOk.Text = "*OK";
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(184, 80);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.TabIndex = 3;
			this._btnCancel.Text = "*Cancel";
			// 
			// SettingsDlg
			// 
			this.AcceptButton = this._btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(264, 110);
			this.ControlBox = false;
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOk);
			this.Controls.Add(this._checkboxUseFirstSlideDesign);
			this.Controls.Add(this._checkboxEmbedTrueTypeFonts);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsDlg";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "SettingsDlg";
			this.ResumeLayout(false);

		}
		#endregion

    }
}
