/*
 * A fixed-size About dialog: the constructor lays out the controls, then fills the title and label
 * from the resources and gives the logo button its images; a click on the logo closes the form.
 */
using System;
using System.Windows.Forms;

namespace MIDFileConverter {
    /// <summary>
    /// Shows the product name and version beside the logo button; a click on the logo closes it.
    /// </summary>
    public class FrmAboutDlg : Form{
        private ElmeRel.SOLSANIXImageButton imageButton1;
        private Label label1;

        public FrmAboutDlg(){
            InitializeComponent();
            this.Text = Properties.Resources.PRODUCT_NAME;
            // The name and the version go on two lines, which the About test reads back as one
            // string.
            this.label1.Text = Properties.Resources.PRODUCT_NAME + "\r\n" + Properties.Resources.ABOUT_VERSION;
            // The button owns and disposes its images, so each state gets its own copy.
            this.imageButton1.setImage(Properties.Resources.solsanix, Properties.Resources.solsanix, null);
        }

        private void imageButton1_Click(object sender, EventArgs e){
            this.Close();
        }

        private void InitializeComponent(){
            this.imageButton1 = new ElmeRel.SOLSANIXImageButton();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // imageButton1
            // 
            this.imageButton1.Location = new System.Drawing.Point(12, 12);
            this.imageButton1.Name = "imageButton1";
            this.imageButton1.Size = new System.Drawing.Size(128, 48);
            this.imageButton1.TabIndex = 0;
            this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(152, 18);
            this.label1.Name = "label1";
            this.label1.TabIndex = 1;
            // 
            // FrmAboutDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 72);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.imageButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAboutDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
