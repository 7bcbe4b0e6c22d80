/*
 * Shows one day of sunshine records and lets the observer enter the manual hourly values. Load
 * sets whether the manual group is editable from the mode setting, stores yesterday's files
 * through HandleFile, starts the hourly import timer and then shows the picker's day. ShowDay is
 * shared by the picker, the timer and Save: it redraws the sun times and the grid, and returns the
 * day's manual records, which the picker handler uses to fill the 24 boxes. Save checks every box
 * before writing, so one bad hour stores nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;
using SunlightParalleObservation.Base;
using SunlightParalleObservation.Tool;
namespace SunlightParalleObservation
{
    /// <summary>
    /// 日照数据窗口：实时入库、日出日落时间、人工日照时数录入
    /// </summary>
    public class FormInputBox : Form
    {
        private DateTimePicker dtpObsTime;
        private Label lSunTime;
        private DataGridView dgvOutputBox;
        private GroupBox gbManual;
        /// <summary>
        /// Parallel arrays filled in InitializeComponent: index i is the hour from i to i+1 for
        /// both the label and the box.
        /// </summary>
        private Label[] lHour = new Label[24];
        private TextBox[] tbHour = new TextBox[24];
        private Button btSave;
        private Timer timerImport;
        private IContainer components = null;
        /// <summary>
        /// Built before the settings are read, so only the controls are made here; the work starts
        /// in Load.
        /// </summary>
        public FormInputBox()
        {
            this.InitializeComponent();
        }

        private void FormInputBox_Load(object sender, EventArgs e)
        {
            // Manual hours are entered only in mode 1; in mode 0 they come from the AWS-SS_DAY file.
            this.gbManual.Enabled = Setting.getModel == 1;
            // The picker starts on yesterday, so yesterday's imported rows are already stored when
            // the first ShowDay below reads them.
            HandleFile.ConventionalDatabase(DateTime.Now.Date.AddDays(-1));
            this.timerImport.Start();
            // The picker's start value is set before its handler is attached in
            // InitializeComponent, so the first fill is done by hand here.
            this.dtpObsTime_ValueChanged(null, null);
        }

        /// <summary>
        /// Stores yesterday's files at load and then every hour; REPLACE INTO makes a repeat
        /// harmless. ConventionalDatabase logs its own errors.
        /// </summary>
        private void timerImport_Tick(object sender, EventArgs e)
        {
            HandleFile.ConventionalDatabase(DateTime.Now.Date.AddDays(-1));
            this.ShowDay();
        }

        /// <summary>
        /// Shows the picked day and fills the hour boxes from its stored manual record, or 00.
        /// </summary>
        private void dtpObsTime_ValueChanged(object sender, EventArgs e)
        {
            List<Sunlight> manualData = this.ShowDay();
            string[] hours = new string[0];
            // HourValue holds two-digit tenths separated by spaces, as Save writes them; empty
            // parts are dropped, and any hour past the end shows 00. Example: "05 10 " fills hours
            // 0 and 1 and leaves hours 2 to 23 at 00.
            if (manualData.Count != 0 && manualData[0].HourValue != null)
                hours = manualData[0].HourValue.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < 24; i++)
                this.tbHour[i].Text = i < hours.Length ? hours[i] : "00";
        }

        /// <summary>
        /// Shows sunrise and sunset in true solar time and the day's stored records; returns the
        /// manual ones.
        /// </summary>
        private List<Sunlight> ShowDay()
        {
            List<Sunlight> manualData = new List<Sunlight>();
            try
            {
                DateTime date = this.dtpObsTime.Value.Date;
                SunTimeResult sunTime = new SunTime().GetSunTime(date, Setting.getLongitudeArr, Setting.getLatitudeArr);
                this.lSunTime.Text = string.Format("日出：{0:HH:mm:ss}    日落：{1:HH:mm:ss}（真太阳时）", sunTime.SunriseTime, sunTime.SunsetTime);
                List<Sunlight> autoData = DataBase<List<Sunlight>>.GetSunlight(date, DataBase<List<Sunlight>>.Duration.Day, DataBase<List<Sunlight>>.Model.Auto);
                manualData = DataBase<List<Sunlight>>.GetSunlight(date, DataBase<List<Sunlight>>.Duration.Day, DataBase<List<Sunlight>>.Model.Manual);
                DataTable dataTable = new DataTable();
                dataTable.Columns.Add("日期");
                dataTable.Columns.Add("小时数据");
                dataTable.Columns.Add("日累计");
                dataTable.Columns.Add("自动/人工");
                foreach (Sunlight sunlight in autoData)
                    dataTable.Rows.Add(sunlight.ObserveTime, sunlight.HourValue, sunlight.DayValue, sunlight.Model);
                foreach (Sunlight sunlight in manualData)
                    dataTable.Rows.Add(sunlight.ObserveTime, sunlight.HourValue, sunlight.DayValue, sunlight.Model);
                // Automatic rows come first, then manual ones. The hour column can be widened only
                // after binding, because the columns exist only once DataSource is set.
                this.dgvOutputBox.DataSource = dataTable;
                this.dgvOutputBox.Columns["小时数据"].Width = 600;
            }
            catch (Exception ex)
            {
                Log.writeErrLog(ex);
                MessageBox.Show(ex.Message);
            }
            // After an error the list may be empty, and the caller then puts 00 in every box.
            return manualData;
        }

        /// <summary>
        /// Stores the 24 hour boxes, in tenths of an hour, as the day's manual (Model 1) record.
        /// </summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            try
            {
                string hourValue = string.Empty;
                int dayValue = 0;
                for (int i = 0; i < 24; i++)
                {
                    int hour;
                    // Each value is in tenths of an hour, so 0 to 10 covers one full hour; an
                    // empty or non-numeric box fails TryParse. Returning at the first bad box
                    // leaves the database untouched.
                    if (!int.TryParse(this.tbHour[i].Text.Trim(), out hour) || hour < 0 || hour > 10)
                    {
                        MessageBox.Show(string.Format("{0}-{1}时的日照时数须为0~10的整数（单位：0.1小时）！", i, i + 1));
                        this.tbHour[i].Focus();
                        return;
                    }
                    // Example: 05, 10 and 7 in hours 8 to 10 and 00 elsewhere give "... 05 10 07
                    // ..." with a trailing space, and a dayValue of 22, written as "022".
                    hourValue += hour.ToString("00") + " ";
                    dayValue += hour;
                }
                Sunlight sunlight = new Sunlight();
                sunlight.ObserveTime = this.dtpObsTime.Value.ToString("yyyy-MM-dd");
                // InvariantCulture keeps the point as the decimal separator in every culture, so
                // removing it leaves only the digits; for example, 39.57 becomes 3957.
                sunlight.Latitude = Setting.getLatitude.ToString(CultureInfo.InvariantCulture).Replace(".", "");
                sunlight.Longitude = Setting.getLongitude.ToString(CultureInfo.InvariantCulture).Replace(".", "");
                // Heights are stored times ten and padded to five characters; for example, 32.5
                // becomes 00325.
                sunlight.StationHight = (Setting.getStationHight * 10).ToString().PadLeft(5, '0');
                sunlight.BaroceptorHight = (Setting.getBaroceptorHight * 10).ToString().PadLeft(5, '0');
                sunlight.Model = "1";
                sunlight.Time = "";
                sunlight.HourValue = hourValue;
                sunlight.DayValue = dayValue.ToString("000");
                // The record is stored as Model 1 for the picked date, and the refresh that
                // follows shows it beside the automatic row.
                DataBase<List<Sunlight>>.SetSunlight(new List<Sunlight>() { sunlight });
                this.ShowDay();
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
            this.components = new System.ComponentModel.Container();
            this.dtpObsTime = new System.Windows.Forms.DateTimePicker();
            this.lSunTime = new System.Windows.Forms.Label();
            this.dgvOutputBox = new System.Windows.Forms.DataGridView();
            this.gbManual = new System.Windows.Forms.GroupBox();
            this.btSave = new System.Windows.Forms.Button();
            this.timerImport = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOutputBox)).BeginInit();
            this.gbManual.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtpObsTime
            // 
            this.dtpObsTime.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dtpObsTime.Location = new System.Drawing.Point(12, 13);
            this.dtpObsTime.Name = "dtpObsTime";
            this.dtpObsTime.Size = new System.Drawing.Size(281, 31);
            this.dtpObsTime.TabIndex = 0;
            this.dtpObsTime.Value = System.DateTime.Now.Date.AddDays(-1);
            this.dtpObsTime.ValueChanged += new System.EventHandler(this.dtpObsTime_ValueChanged);
            // 
            // lSunTime
            // 
            this.lSunTime.AutoSize = true;
            this.lSunTime.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lSunTime.Location = new System.Drawing.Point(309, 17);
            this.lSunTime.Name = "lSunTime";
            this.lSunTime.Size = new System.Drawing.Size(0, 24);
            this.lSunTime.TabIndex = 1;
            // 
            // dgvOutputBox
            // 
            this.dgvOutputBox.AllowUserToAddRows = false;
            this.dgvOutputBox.BackgroundColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dgvOutputBox.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOutputBox.Location = new System.Drawing.Point(12, 56);
            this.dgvOutputBox.Name = "dgvOutputBox";
            this.dgvOutputBox.ReadOnly = true;
            this.dgvOutputBox.RowTemplate.Height = 27;
            this.dgvOutputBox.Size = new System.Drawing.Size(1244, 120);
            this.dgvOutputBox.TabIndex = 2;
            // 
            // gbManual: two rows of twelve hour boxes, the box for hour i-(i+1) under its label
            // 
            for (int i = 0; i < 24; i++)
            {
                this.lHour[i] = new System.Windows.Forms.Label();
                this.lHour[i].AutoSize = true;
                this.lHour[i].Location = new System.Drawing.Point(20 + i % 12 * 100, 35 + i / 12 * 80);
                this.lHour[i].Name = "lHour" + i;
                this.lHour[i].Text = string.Format("{0}-{1}时", i, i + 1);
                this.tbHour[i] = new System.Windows.Forms.TextBox();
                this.tbHour[i].Location = new System.Drawing.Point(20 + i % 12 * 100, 58 + i / 12 * 80);
                this.tbHour[i].MaxLength = 2;
                this.tbHour[i].Name = "tbHour" + i;
                this.tbHour[i].Size = new System.Drawing.Size(70, 25);
                this.tbHour[i].TabIndex = i;
                this.gbManual.Controls.Add(this.lHour[i]);
                this.gbManual.Controls.Add(this.tbHour[i]);
            }
            this.gbManual.Controls.Add(this.btSave);
            this.gbManual.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbManual.Location = new System.Drawing.Point(12, 190);
            this.gbManual.Name = "gbManual";
            this.gbManual.Size = new System.Drawing.Size(1244, 255);
            this.gbManual.TabIndex = 3;
            this.gbManual.TabStop = false;
            this.gbManual.Text = "人工日照时数（单位：0.1小时，每小时0~10）";
            // 
            // btSave
            // 
            this.btSave.Location = new System.Drawing.Point(1054, 205);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(170, 36);
            this.btSave.TabIndex = 24;
            this.btSave.Text = "保存";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // timerImport
            // 
            this.timerImport.Interval = 3600000;
            this.timerImport.Tick += new System.EventHandler(this.timerImport_Tick);
            // 
            // FormInputBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1268, 457);
            this.Controls.Add(this.gbManual);
            this.Controls.Add(this.dgvOutputBox);
            this.Controls.Add(this.lSunTime);
            this.Controls.Add(this.dtpObsTime);
            this.Name = "FormInputBox";
            this.Load += new System.EventHandler(this.FormInputBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOutputBox)).EndInit();
            this.gbManual.ResumeLayout(false);
            this.gbManual.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
