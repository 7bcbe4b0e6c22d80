/*
 * Shows one help picture in a window: the constructor stores the path, and Load reads the file
 * into a zoomed PictureBox that fills the form. A read failure is logged and shown in a message
 * box, and the form stays open with no picture.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SunlightParalleObservation.Tool;

namespace SunlightParalleObservation
{
    /// <summary>
    /// 帮助窗口：显示使用说明图片
    /// </summary>
    public class FormHelp : Form
    {
        private PictureBox pbHelp;
        private string imagePath;
        private IContainer components = null;
        /// <summary>
        /// The path is only stored here; the file is not read until Load, so a bad path fails when
        /// the form is shown, not when it is built.
        /// </summary>
        public FormHelp(string imagePath)
        {
            this.imagePath = imagePath;
            this.InitializeComponent();
        }

        private void FormHelp_Load(object sender, EventArgs e)
        {
            try
            {
                // Read through a stream: the picture is held in memory, so the file stays free.
                this.pbHelp.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(this.imagePath)));
            }
            catch (Exception ex)
            {
                Log.writeErrLog(ex);
                MessageBox.Show(ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pbHelp = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // pbHelp
            // 
            this.pbHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbHelp.Location = new System.Drawing.Point(0, 0);
            this.pbHelp.Name = "pbHelp";
            this.pbHelp.Size = new System.Drawing.Size(1268, 457);
            this.pbHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbHelp.TabIndex = 0;
            this.pbHelp.TabStop = false;
            // 
            // FormHelp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1268, 457);
            this.Controls.Add(this.pbHelp);
            this.Name = "FormHelp";
            this.Load += new System.EventHandler(this.FormHelp_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbHelp)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
