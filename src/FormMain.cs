/*
 * Hosts the application's pages as borderless child forms inside one tab control. On load it
 * records the startup directory and then reads the settings XML. If that read fails, only a
 * station-settings page is shown; otherwise it adds data input, query, settings and help pages.
 * The input page reuses the static iBox instance, which is set to null on the settings-only path.
 * Closing while the data input tab is selected asks for confirmation and can be cancelled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SunlightParalleObservation.Tool;

namespace SunlightParalleObservation
{
    public class FormMain : Form
    {
        /// <summary>
        /// Shared input form, created once when the class is first used. FormMain_Load either
        /// embeds it or sets it to null.
        /// </summary>
        public static FormInputBox iBox = new FormInputBox();
        private TabControl tab;
        private IContainer components = null;
        public FormMain()
        {
            this.InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            try
            {
                TabPage tpInputBox = new TabPage();
                TabPage tpSettingBox = new TabPage();
                TabPage tpSelectBox = new TabPage();
                TabPage tpHelpBox = new TabPage();
                // Set before readSettingXml runs; the help image path below is also built from
                // this directory.
                Base.Setting.setRunDirectoryPath = Application.StartupPath;
                // A false result leads to the settings-only layout, which asks the user to enter
                // station details.
                if (!HandleFile.readSettingXml())
                {
                    tpSettingBox.Text = "台站参数";
                    tpSettingBox.Name = "tpSettingBox";
                    this.tab.Controls.Add(tpSettingBox);
                    FormSetting formSetting = new FormSetting();
                    MessageBox.Show("首次安装，请输入台站基本信息！");
                    // Each embedded form is made borderless and non-top-level before being added
                    // to a tab page, because WinForms does not allow a top-level form as a child
                    // control.
                    formSetting.FormBorderStyle = FormBorderStyle.None;
                    formSetting.TopLevel = false;
                    formSetting.Show();
                    tpSettingBox.Controls.Add(formSetting);
                    // Sets the shared field to null, so this layout hosts no input page.
                    FormMain.iBox = null;
                }
                else
                {
                    tpInputBox.Text = "日照数据";
                    tpInputBox.Name = "tpInputBox";
                    this.tab.Controls.Add(tpInputBox);
                    iBox.FormBorderStyle = FormBorderStyle.None;
                    iBox.TopLevel = false;
                    iBox.Show();
                    tpInputBox.Controls.Add(iBox);
                    tpSelectBox.Text = "数据查询";
                    tpSelectBox.Name = "tpSelectBox";
                    this.tab.Controls.Add(tpSelectBox);
                    FormIntegrationFile integrationFile = new FormIntegrationFile();
                    integrationFile.FormBorderStyle = FormBorderStyle.None;
                    integrationFile.TopLevel = false;
                    integrationFile.Show();
                    tpSelectBox.Controls.Add(integrationFile);
                    tpSettingBox.Text = "台站参数";
                    tpSettingBox.Name = "tpSettingBox";
                    this.tab.Controls.Add(tpSettingBox);
                    FormSetting formSetting = new FormSetting();
                    formSetting.FormBorderStyle = FormBorderStyle.None;
                    formSetting.TopLevel = false;
                    formSetting.Show();
                    tpSettingBox.Controls.Add(formSetting);
                    tpHelpBox.Text = "帮助";
                    tpHelpBox.Name = "tpHelpBox";
                    this.tab.Controls.Add(tpHelpBox);
                    // The help page receives the path of an image in the Config folder of the run
                    // directory.
                    FormHelp formHelp = new FormHelp(Base.Setting.getRunDirectoryPath + "\\Config\\使用说明.png");
                    formHelp.FormBorderStyle = FormBorderStyle.None;
                    formHelp.TopLevel = false;
                    formHelp.Show();
                    tpHelpBox.Controls.Add(formHelp);
                }
            }
            catch (Exception ex)
            {
                Log.writeErrLog(ex);
                MessageBox.Show(ex.Message);
            }
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the 日照数据 tab triggers the prompt, and choosing Cancel sets e.Cancel to keep the
            // window open. The settings-only layout never adds that tab, so closing it asks
            // nothing.
            if (((FormMain)sender).tab.SelectedTab.Text == "日照数据" && MessageBox.Show("请确保“日照平行观测软件”实时运行，否则日照对比观测数据不能按时入库！", "提示", MessageBoxButtons.OKCancel) != DialogResult.OK)
                e.Cancel = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the tab control to fill the window, loads the icon from resources, fixes the
        /// border and disables maximize. It also wires the Load and FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.tab = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // tab
            // 
            this.tab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab.Location = new System.Drawing.Point(0, 0);
            this.tab.Name = "tab";
            this.tab.SelectedIndex = 0;
            this.tab.Size = new System.Drawing.Size(1277, 493);
            this.tab.TabIndex = 0;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1277, 493);
            this.Controls.Add(this.tab);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.Text = "日照平行观测软件_Ver2.0.0.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.ResumeLayout(false);

        }
    }
}
