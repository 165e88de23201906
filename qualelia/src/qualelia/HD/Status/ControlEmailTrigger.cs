/*
 * Lays out a DevExpress image combo box beside a small square button and exposes both internally.
 * The constructor builds the layout and then sets the button's image.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using qualelia.Icons.Gui;
using Standard = qualelia.Icons.Gui.Standard;

namespace qualelia.HD.Status
{
    /// <summary>
    /// Trigger picker: an image combo plus a properties button, both exposed internally so the host
    /// form can fill the list and handle clicks.
    /// </summary>
    public class MainFormElement : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private ImageComboBoxEdit imageCombo;
        private Button btnProperties;

        public MainFormElement()
        {
            InitializeComponent();
            // Style must run after InitializeComponent, because btnProperties is null until that
            // call creates it.
            Style();
        }

        private void Style()
        {
            btnProperties.Image = Standard.Images.Settings(16);
        }

        /// <summary>
        /// Returns the same button instance as btnProperties, under another name.
        /// </summary>
        internal Button btnTestMail => btnProperties;

        internal ImageComboBoxEdit CbTrigger => imageCombo;

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this branch is skipped and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.imageCombo = new ImageComboBoxEdit();
            this.btnProperties = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.imageCombo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // imageCombo
            // 
            this.imageCombo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.imageCombo.Location = new System.Drawing.Point(0, 0);
            this.imageCombo.Name = "imageCombo";
            this.imageCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.imageCombo.Size = new System.Drawing.Size(282, 20);
            this.imageCombo.TabIndex = 0;
            // 
            // btnProperties
            // 
            this.btnProperties.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnProperties.Location = new System.Drawing.Point(288, -1);
            this.btnProperties.Name = "btnProperties";
            this.btnProperties.Size = new System.Drawing.Size(22, 22);
            this.btnProperties.TabIndex = 1;
            this.btnProperties.UseVisualStyleBackColor = true;
            // 
            // ControlEmailTrigger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnProperties);
            this.Controls.Add(this.imageCombo);
            this.Name = "ControlEmailTrigger";
            this.Size = new System.Drawing.Size(313, 22);
            ((System.ComponentModel.ISupportInitialize)(this.imageCombo.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
