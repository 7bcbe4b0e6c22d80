/*
 * Lets the user pick a month, view that month's sunlight records from the database or the matching
 * ISOS file paths in one grid, and run the monthly follow-up jobs. Picking a date, loading the
 * form and finishing a re-import all go through dtpObsTime_ValueChanged, which reads automatic and
 * manual records and hands them to DBShowDGV. The file-list button sends paths to FileListShowDGV
 * instead. The reissue and zip buttons both refuse to run before 08:00 on the 1st of the following
 * month. Before calling HandleFile.createIntegrationFile, the reissue path lists days that have no
 * records and asks the user to confirm. Errors caught in handlers are shown in a message box, and
 * all but the zip handler also write them to the error log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using SunlightParalleObservation.Base;
using SunlightParalleObservation.Tool;
namespace SunlightParalleObservation
{

    public class FormIntegrationFile : Form
    {
        private Button btReissue;
        private Button btToDB;
        /// <summary>
        /// The picker's value drives every query and file job on this form.
        /// </summary>
        private DateTimePicker dtpObsTime;
        private DataGridView dgvOutputBox;
        private Label lInfo;
        private Button btFileList;
        private Button btZip;
        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components = null;
        public FormIntegrationFile()
        {
            this.InitializeComponent();
        }

        private void btReissue_Click(object sender, EventArgs e)
        {
            try
            {
                // Reissue is refused until 08:00 on the 1st of the month after the one picked.
                if (DateTime.Now < new DateTime(this.dtpObsTime.Value.Year, this.dtpObsTime.Value.Month, 1).AddMonths(1).AddHours(8))
                {
                    string format = "{0}年{1}月的日照观测数据整编文件需在{2}年{3}月1日08时后手动更正编发!";
                    // The last two placeholders are the year and month after the chosen one, e.g.
                    // December 2023 gives 2024年1月1日08时.
                    MessageBox.Show(string.Format(format, this.dtpObsTime.Value.Year, this.dtpObsTime.Value.Month, this.dtpObsTime.Value.AddMonths(1).Year, this.dtpObsTime.Value.AddMonths(1).Month));
                }
                else
                {
                    string path = Setting.getRunDirectoryPath + "\\Config\\补发说明.txt";
                    // The last argument is the help-file path for this MessageBox overload, which
                    // adds a Help button pointing to the reissue notes under Config. Only OK
                    // continues.
                    if (MessageBox.Show("确定补发" + this.dtpObsTime.Value.Month + "月的日照整编文件吗？", " 提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0, path) == DialogResult.OK)
                    {
                        // Rebuilds the first day of the picked month at midnight, so AddDays(day)
                        // below walks from day 1. For example, 15 March 2024 becomes 2024-03-01
                        // 00:00:00.
                        DateTime obsTime = Convert.ToDateTime(string.Format("{0}-{1}-01 00:00:00", this.dtpObsTime.Value.Year, this.dtpObsTime.Value.Month));
                        StringBuilder stringBuilder = new StringBuilder();
                        // Loads the month's automatic records, whose ObserveTime strings are
                        // compared below against yyyy-MM-dd text.
                        List<Sunlight> sunlightList = DataBase<List<Sunlight>>.GetSunlight(obsTime, DataBase<List<Sunlight>>.Duration.Month, DataBase<List<Sunlight>>.Model.Auto);
                        // Checks each day of the month for a matching record; February 2024, for
                        // example, runs day 0 to 28. Every day without a record is added as a
                        // bullet line to the list shown to the user.
                        for (int day = 0; day < DateTime.DaysInMonth(obsTime.Year, obsTime.Month); ++day)
                        {
                            bool found = false;
                            foreach (Sunlight sunlight in sunlightList)
                            {
                                if (sunlight.ObserveTime == obsTime.AddDays(day).ToString("yyyy-MM-dd"))
                                {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found)
                                stringBuilder.Append("· " + obsTime.AddDays(day).ToString("yyyy-MM-dd") + "\n");
                        }
                        // A non-empty builder means at least one day has no record. The user may
                        // still go on, and only Cancel stops here. With no gaps, no prompt
                        // appears.
                        if (stringBuilder.ToString().Count() != 0 && MessageBox.Show(obsTime.Month.ToString() + "月份【日照自动观测分钟数据文件】缺少以下日期数据，这会导致整编文件出现缺测。如果你确定ISOS目录下有这些文件，可“补调入库”后再试，确定继续编发吗？\n" + stringBuilder.ToString(), "提示", MessageBoxButtons.OKCancel) != DialogResult.OK)
                            return;
                        // The manual records are checked only when Setting.getModel is 0. A fresh
                        // builder is used so the automatic gaps are not listed again.
                        if (Setting.getModel == 0)
                        {
                            stringBuilder = new StringBuilder();
                            List<Sunlight> list = DataBase<List<Sunlight>>.GetSunlight(obsTime, DataBase<List<Sunlight>>.Duration.Month, DataBase<List<Sunlight>>.Model.Manual);
                            for (int day = 0; day < DateTime.DaysInMonth(obsTime.Year, obsTime.Month); ++ day)
                            {
                                bool found = false;
                                foreach (Sunlight sunlight in list)
                                {
                                    if (sunlight.ObserveTime == obsTime.AddDays(day).ToString("yyyy-MM-dd"))
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found)
                                    stringBuilder.Append("· " + obsTime.AddDays(day).ToString("yyyy-MM-dd") + "\n");
                            }
                            if (stringBuilder.ToString().Count() != 0 && MessageBox.Show(obsTime.Month.ToString() + "月份【人工日照数据】缺少以下日期数据，这会导致整编文件出现缺测。你可以补调入库（自动模式）或人工输入（人工模式）后再试，确定继续编发吗？\n" + stringBuilder.ToString(), "提示", MessageBoxButtons.OKCancel) != DialogResult.OK)
                                return;
                        }
                        // Passes the picker's value itself, not the month start held in obsTime.
                        HandleFile.createIntegrationFile(this.dtpObsTime.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                Log.writeErrLog(ex);
            }
        }

        /// <summary>
        /// Shows the merged automatic and manual records for the month, one row per record, with
        /// each record's Model value in the last column.
        /// </summary>
        private void DBShowDGV(List<Sunlight> AutoData, List<Sunlight> ManualData)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("日期");
            dataTable.Columns.Add("小时数据");
            dataTable.Columns.Add("日累计");
            dataTable.Columns.Add("自动/人工");
            // Automatic records come first, so after the stable OrderBy an automatic and a manual
            // record for the same date keep that order.
            List<Sunlight> list = AutoData.Concat(ManualData).ToList();
            int index = 0;
            // Records with no ObserveTime are removed in place. The index moves on only when
            // nothing was removed, so two nulls in a row are both caught.
            while (index < list.Count())
            {
                if (list[index].ObserveTime == null)
                    list.RemoveAt(index);
                else
                    ++index;
            }
            // ObserveTime is matched against yyyy-MM-dd text elsewhere on this form, and sorting
            // such strings gives date order.
            List<Sunlight> sunlightList = list.OrderBy(u => u.ObserveTime).ToList();
            foreach (Sunlight sunlight in sunlightList)
                dataTable.Rows.Add(sunlight.ObserveTime, sunlight.HourValue, sunlight.DayValue, sunlight.Model);
            // The grid generates its columns when the table is bound, so the column width can only
            // be set after this line.
            this.dgvOutputBox.DataSource = dataTable;
            this.dgvOutputBox.Columns["小时数据"].Width = 600;
            this.lInfo.Text = "数据来自数据库:";
        }

        /// <summary>
        /// Lists the month's data files in the grid, automatic paths first. No sorting is applied,
        /// so rows follow the order the paths were received in.
        /// </summary>
        private void FileListShowDGV(List<string> AutoFileList, List<string> ManualFileList)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("日期");
            dataTable.Columns.Add("文件名");
            dataTable.Columns.Add("自动/人工");
            List<string> list = AutoFileList.Concat(ManualFileList).ToList();
            int index = 0;
            // Entries containing 缺少 are dropped with the same remove-or-advance loop as DBShowDGV,
            // so they never reach the Substring calls below.
            while (index < list.Count())
            {
                if (list[index].Contains("缺少"))
                    list.RemoveAt(index);
                else
                    ++index;
            }
            foreach (string path in list)
            {
                // Splitting on backslash leaves the bare file name as the last part.
                string[] pathParts = path.Split('\\');
                // The date comes from fixed character positions in the file name. Manual names
                // containing Z_SURF carry yyyyMMdd at offset 15, automatic names at offset 21. A
                // shorter name throws here.
                if (pathParts[pathParts.Count() - 1].Contains("Z_SURF"))
                {
                    // For example, if characters 15 to 22 of the name are 20240305, the date
                    // column reads 2024-03-05.
                    string date = pathParts[pathParts.Count() - 1].Substring(15, 4) + "-" + pathParts[pathParts.Count() - 1].Substring(19, 2) + "-" + pathParts[pathParts.Count() - 1].Substring(21, 2);
                    // The last column marks the source as the Model column does: "1" for a
                    // manual file, "0" for an automatic one.
                    dataTable.Rows.Add(date, pathParts[pathParts.Count() - 1], "1");
                }
                else
                {
                    // Same layout shifted to offset 21: characters 21 to 28 give the year, month
                    // and day.
                    string date = pathParts[pathParts.Count() - 1].Substring(21, 4) + "-" + pathParts[pathParts.Count() - 1].Substring(25, 2) + "-" + pathParts[pathParts.Count() - 1].Substring(27, 2);
                    dataTable.Rows.Add(date, pathParts[pathParts.Count() - 1], "0");
                }
            }
            this.dgvOutputBox.DataSource = dataTable;
            this.dgvOutputBox.Columns["文件名"].Width = 600;
            this.lInfo.Text = "数据来自ISOS相应目录:";
        }

        /// <summary>
        /// Reloads both automatic and manual records for the picked month and redraws the grid.
        /// Load and btToDB_Click call it directly with null arguments, which it never reads.
        /// </summary>
        private void dtpObsTime_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                List<Sunlight> autoData = DataBase<List<Sunlight>>.GetSunlight(this.dtpObsTime.Value, DataBase<List<Sunlight>>.Duration.Month, DataBase<List<Sunlight>>.Model.Auto);
                List<Sunlight> manualData = DataBase<List<Sunlight>>.GetSunlight(this.dtpObsTime.Value, DataBase<List<Sunlight>>.Duration.Month, DataBase<List<Sunlight>>.Model.Manual);
                this.DBShowDGV(autoData, manualData);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.writeErrLog(ex);
            }
        }

        /// <summary>
        /// Re-imports the picked month through HandleFile.BatchDatabase, then reruns the date
        /// handler so the grid shows the rows just written, and only then reports completion.
        /// </summary>
        private void btToDB_Click(object sender, EventArgs e)
        {
            try
            {
                HandleFile.BatchDatabase(this.dtpObsTime.Value);
                this.dtpObsTime_ValueChanged(null, null);
                MessageBox.Show("补调完成");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                Log.writeErrLog(ex);
            }
        }

        /// <summary>
        /// Fills the grid for the picker's initial value when the form first loads.
        /// </summary>
        private void FormIntegrationFile_Load(object sender, EventArgs e)
        {
            this.dtpObsTime_ValueChanged(null, null);
        }

        /// <summary>
        /// Shows file paths instead of database rows. The manual list stays empty unless
        /// Setting.getModel is 0.
        /// </summary>
        private void btFileList_Click(object sender, EventArgs e)
        {
            List<string> autoSunlightFilePathList = HandleFile.getMonthAllAutoSunlightFilePathList(this.dtpObsTime.Value, HandleFile.Duration.Month);
            List<string> manualSunlightFilePathList = new List<string>();
            if (Setting.getModel == 0)
                manualSunlightFilePathList = HandleFile.getMonthAllManualSunlightFilePathList(this.dtpObsTime.Value, HandleFile.Duration.Month);
            this.FileListShowDGV(autoSunlightFilePathList, manualSunlightFilePathList);
        }

        /// <summary>
        /// After the cut-off, builds the month's zip archive and shows the string
        /// HandleFile.createZipFile returns. Failures are shown but not logged.
        /// </summary>
        private void btZip_Click(object sender, EventArgs e)
        {
            // Uses the same cut-off as the reissue button.
            if (DateTime.Now < new DateTime(this.dtpObsTime.Value.Year, this.dtpObsTime.Value.Month, 1).AddMonths(1).AddHours(8))
            {
                string format = "{0}年{1}月的日照自动观测分钟数据zip格式压缩文件需在{2}年{3}月1日08时后手动更正编发!";
                MessageBox.Show(string.Format(format, this.dtpObsTime.Value.Year, this.dtpObsTime.Value.Month, this.dtpObsTime.Value.AddMonths(1).Year, this.dtpObsTime.Value.AddMonths(1).Month));
            }
            else
            {
                try
                {
                    MessageBox.Show("成功保存文件：" + HandleFile.createZipFile(this.dtpObsTime.Value));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Releases the designer container when disposing, then lets the base Form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and positions the controls, and wires the button Click handlers, the picker's
        /// ValueChanged and the form's Load. Because ValueChanged is wired, choosing a new date
        /// reloads the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.btReissue = new System.Windows.Forms.Button();
            this.btToDB = new System.Windows.Forms.Button();
            this.dtpObsTime = new System.Windows.Forms.DateTimePicker();
            this.dgvOutputBox = new System.Windows.Forms.DataGridView();
            this.lInfo = new System.Windows.Forms.Label();
            this.btFileList = new System.Windows.Forms.Button();
            this.btZip = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOutputBox)).BeginInit();
            this.SuspendLayout();
            // 
            // btReissue
            // 
            this.btReissue.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btReissue.Location = new System.Drawing.Point(309, 12);
            this.btReissue.Name = "btReissue";
            this.btReissue.Size = new System.Drawing.Size(261, 32);
            this.btReissue.TabIndex = 4;
            this.btReissue.Text = "更正编发日照月整编文件";
            this.btReissue.UseVisualStyleBackColor = true;
            this.btReissue.Click += new System.EventHandler(this.btReissue_Click);
            // 
            // btToDB
            // 
            this.btToDB.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btToDB.Location = new System.Drawing.Point(885, 12);
            this.btToDB.Name = "btToDB";
            this.btToDB.Size = new System.Drawing.Size(182, 32);
            this.btToDB.TabIndex = 4;
            this.btToDB.Text = "数据补调";
            this.btToDB.UseVisualStyleBackColor = true;
            this.btToDB.Click += new System.EventHandler(this.btToDB_Click);
            // 
            // dtpObsTime
            // 
            this.dtpObsTime.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dtpObsTime.Location = new System.Drawing.Point(12, 13);
            this.dtpObsTime.Name = "dtpObsTime";
            this.dtpObsTime.Size = new System.Drawing.Size(281, 31);
            this.dtpObsTime.TabIndex = 5;
            this.dtpObsTime.ValueChanged += new System.EventHandler(this.dtpObsTime_ValueChanged);
            // 
            // dgvOutputBox
            // 
            this.dgvOutputBox.AllowUserToAddRows = false;
            this.dgvOutputBox.BackgroundColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dgvOutputBox.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOutputBox.Location = new System.Drawing.Point(12, 73);
            this.dgvOutputBox.Name = "dgvOutputBox";
            this.dgvOutputBox.RowTemplate.Height = 27;
            this.dgvOutputBox.Size = new System.Drawing.Size(1244, 372);
            this.dgvOutputBox.TabIndex = 6;
            // 
            // lInfo
            // 
            this.lInfo.AutoSize = true;
            this.lInfo.Location = new System.Drawing.Point(13, 51);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(0, 15);
            this.lInfo.TabIndex = 7;
            // 
            // btFileList
            // 
            this.btFileList.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btFileList.Location = new System.Drawing.Point(1073, 12);
            this.btFileList.Name = "btFileList";
            this.btFileList.Size = new System.Drawing.Size(182, 32);
            this.btFileList.TabIndex = 4;
            this.btFileList.Text = "文件列表";
            this.btFileList.UseVisualStyleBackColor = true;
            this.btFileList.Click += new System.EventHandler(this.btFileList_Click);
            // 
            // btZip
            // 
            this.btZip.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btZip.Location = new System.Drawing.Point(576, 12);
            this.btZip.Name = "btZip";
            this.btZip.Size = new System.Drawing.Size(303, 32);
            this.btZip.TabIndex = 4;
            this.btZip.Text = "更正编发日照zip格式压缩文件";
            this.btZip.UseVisualStyleBackColor = true;
            this.btZip.Click += new System.EventHandler(this.btZip_Click);
            // 
            // FormIntegrationFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1268, 457);
            this.Controls.Add(this.lInfo);
            this.Controls.Add(this.dgvOutputBox);
            this.Controls.Add(this.dtpObsTime);
            this.Controls.Add(this.btFileList);
            this.Controls.Add(this.btToDB);
            this.Controls.Add(this.btZip);
            this.Controls.Add(this.btReissue);
            this.Name = "FormIntegrationFile";
            this.Load += new System.EventHandler(this.FormIntegrationFile_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOutputBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
