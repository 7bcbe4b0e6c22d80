namespace SunlightParalleObservation
{
    partial class FormSetting
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbStationInfo = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.lLatitude = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lLongitude = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbLongitude_h = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbLongitude_m = new System.Windows.Forms.TextBox();
            this.tbStationHight = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbLongitude_s = new System.Windows.Forms.TextBox();
            this.tbBaroceptorHight = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lStationID = new System.Windows.Forms.Label();
            this.tbLatitude_s = new System.Windows.Forms.TextBox();
            this.tbLatitude_m = new System.Windows.Forms.TextBox();
            this.tbLatitude_h = new System.Windows.Forms.TextBox();
            this.tbStationID = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btIsosPath = new System.Windows.Forms.Button();
            this.lISOSPath = new System.Windows.Forms.Label();
            this.tbIsosPath = new System.Windows.Forms.TextBox();
            this.btSave = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbStationInfo.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbStationInfo
            // 
            this.gbStationInfo.BackColor = System.Drawing.SystemColors.Window;
            this.gbStationInfo.Controls.Add(this.label11);
            this.gbStationInfo.Controls.Add(this.lLatitude);
            this.gbStationInfo.Controls.Add(this.label7);
            this.gbStationInfo.Controls.Add(this.lLongitude);
            this.gbStationInfo.Controls.Add(this.label4);
            this.gbStationInfo.Controls.Add(this.label1);
            this.gbStationInfo.Controls.Add(this.tbLongitude_h);
            this.gbStationInfo.Controls.Add(this.label6);
            this.gbStationInfo.Controls.Add(this.tbLongitude_m);
            this.gbStationInfo.Controls.Add(this.tbStationHight);
            this.gbStationInfo.Controls.Add(this.label3);
            this.gbStationInfo.Controls.Add(this.label5);
            this.gbStationInfo.Controls.Add(this.tbLongitude_s);
            this.gbStationInfo.Controls.Add(this.tbBaroceptorHight);
            this.gbStationInfo.Controls.Add(this.label2);
            this.gbStationInfo.Controls.Add(this.lStationID);
            this.gbStationInfo.Controls.Add(this.tbLatitude_s);
            this.gbStationInfo.Controls.Add(this.tbLatitude_m);
            this.gbStationInfo.Controls.Add(this.tbLatitude_h);
            this.gbStationInfo.Controls.Add(this.tbStationID);
            this.gbStationInfo.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gbStationInfo.Location = new System.Drawing.Point(13, 13);
            this.gbStationInfo.Name = "gbStationInfo";
            this.gbStationInfo.Size = new System.Drawing.Size(1245, 104);
            this.gbStationInfo.TabIndex = 0;
            this.gbStationInfo.TabStop = false;
            this.gbStationInfo.Text = "台站基本参数";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(698, 52);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(145, 26);
            this.label11.TabIndex = 1;
            this.label11.Text = "观测场海拔高度";
            // 
            // lLatitude
            // 
            this.lLatitude.AutoSize = true;
            this.lLatitude.Location = new System.Drawing.Point(167, 52);
            this.lLatitude.Name = "lLatitude";
            this.lLatitude.Size = new System.Drawing.Size(50, 26);
            this.lLatitude.TabIndex = 1;
            this.lLatitude.Text = "纬度";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(408, 52);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(22, 26);
            this.label7.TabIndex = 1;
            this.label7.Text = "″";
            // 
            // lLongitude
            // 
            this.lLongitude.AutoSize = true;
            this.lLongitude.Location = new System.Drawing.Point(434, 52);
            this.lLongitude.Name = "lLongitude";
            this.lLongitude.Size = new System.Drawing.Size(50, 26);
            this.lLongitude.TabIndex = 1;
            this.lLongitude.Text = "经度";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(675, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(22, 26);
            this.label4.TabIndex = 1;
            this.label4.Text = "″";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(939, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(183, 26);
            this.label1.TabIndex = 1;
            this.label1.Text = "气压传感器海拔高度";
            // 
            // tbLongitude_h
            // 
            this.tbLongitude_h.Location = new System.Drawing.Point(488, 50);
            this.tbLongitude_h.Name = "tbLongitude_h";
            this.tbLongitude_h.Size = new System.Drawing.Size(43, 31);
            this.tbLongitude_h.TabIndex = 5;
            this.tbLongitude_h.Leave += new System.EventHandler(this.tbLongitude_h_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(339, 52);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(18, 26);
            this.label6.TabIndex = 1;
            this.label6.Text = "′";
            // 
            // tbLongitude_m
            // 
            this.tbLongitude_m.Location = new System.Drawing.Point(559, 50);
            this.tbLongitude_m.Name = "tbLongitude_m";
            this.tbLongitude_m.Size = new System.Drawing.Size(43, 31);
            this.tbLongitude_m.TabIndex = 6;
            this.tbLongitude_m.Leave += new System.EventHandler(this.tbLongitude_m_Leave);
            // 
            // tbStationHight
            // 
            this.tbStationHight.Location = new System.Drawing.Point(850, 50);
            this.tbStationHight.Name = "tbStationHight";
            this.tbStationHight.Size = new System.Drawing.Size(85, 31);
            this.tbStationHight.TabIndex = 8;
            this.tbStationHight.Leave += new System.EventHandler(this.tbStationHight_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(606, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(18, 26);
            this.label3.TabIndex = 1;
            this.label3.Text = "′";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(268, 52);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(20, 26);
            this.label5.TabIndex = 1;
            this.label5.Text = "°";
            // 
            // tbLongitude_s
            // 
            this.tbLongitude_s.Location = new System.Drawing.Point(628, 50);
            this.tbLongitude_s.Name = "tbLongitude_s";
            this.tbLongitude_s.Size = new System.Drawing.Size(43, 31);
            this.tbLongitude_s.TabIndex = 7;
            this.tbLongitude_s.Leave += new System.EventHandler(this.tbLongitude_s_Leave);
            // 
            // tbBaroceptorHight
            // 
            this.tbBaroceptorHight.Location = new System.Drawing.Point(1131, 50);
            this.tbBaroceptorHight.Name = "tbBaroceptorHight";
            this.tbBaroceptorHight.Size = new System.Drawing.Size(87, 31);
            this.tbBaroceptorHight.TabIndex = 9;
            this.tbBaroceptorHight.Leave += new System.EventHandler(this.tbBaroceptorHight_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(535, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(20, 26);
            this.label2.TabIndex = 1;
            this.label2.Text = "°";
            // 
            // lStationID
            // 
            this.lStationID.AutoSize = true;
            this.lStationID.Location = new System.Drawing.Point(24, 52);
            this.lStationID.Name = "lStationID";
            this.lStationID.Size = new System.Drawing.Size(69, 26);
            this.lStationID.TabIndex = 1;
            this.lStationID.Text = "区站号";
            // 
            // tbLatitude_s
            // 
            this.tbLatitude_s.Location = new System.Drawing.Point(361, 50);
            this.tbLatitude_s.Name = "tbLatitude_s";
            this.tbLatitude_s.Size = new System.Drawing.Size(43, 31);
            this.tbLatitude_s.TabIndex = 4;
            this.tbLatitude_s.Leave += new System.EventHandler(this.tbLatitude_s_Leave);
            // 
            // tbLatitude_m
            // 
            this.tbLatitude_m.Location = new System.Drawing.Point(292, 50);
            this.tbLatitude_m.Name = "tbLatitude_m";
            this.tbLatitude_m.Size = new System.Drawing.Size(43, 31);
            this.tbLatitude_m.TabIndex = 3;
            this.tbLatitude_m.Leave += new System.EventHandler(this.tbLatitude_m_Leave);
            // 
            // tbLatitude_h
            // 
            this.tbLatitude_h.Location = new System.Drawing.Point(221, 50);
            this.tbLatitude_h.Name = "tbLatitude_h";
            this.tbLatitude_h.Size = new System.Drawing.Size(43, 31);
            this.tbLatitude_h.TabIndex = 2;
            this.tbLatitude_h.Leave += new System.EventHandler(this.tbLatitude_h_Leave);
            // 
            // tbStationID
            // 
            this.tbStationID.Location = new System.Drawing.Point(97, 50);
            this.tbStationID.Name = "tbStationID";
            this.tbStationID.Size = new System.Drawing.Size(66, 31);
            this.tbStationID.TabIndex = 1;
            this.tbStationID.Leave += new System.EventHandler(this.tbStationID_Leave);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.Window;
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.comboBox1);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.btIsosPath);
            this.groupBox2.Controls.Add(this.lISOSPath);
            this.groupBox2.Controls.Add(this.tbIsosPath);
            this.groupBox2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox2.Location = new System.Drawing.Point(13, 123);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1246, 171);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "本地设置";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Crimson;
            this.label10.Location = new System.Drawing.Point(453, 135);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(442, 15);
            this.label10.TabIndex = 103;
            this.label10.Text = "平行观测第二阶段选择“人工”，需逐日输入人工观测日照时数。";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.ForeColor = System.Drawing.Color.Crimson;
            this.label9.Location = new System.Drawing.Point(421, 114);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(472, 15);
            this.label9.TabIndex = 102;
            this.label9.Text = "注：平行观测第一阶段选择“自动”，即自动获取人工观测日照时数；";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "自动",
            "人工"});
            this.comboBox1.Location = new System.Drawing.Point(232, 119);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(183, 23);
            this.comboBox1.TabIndex = 101;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(14, 117);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(202, 26);
            this.label8.TabIndex = 10;
            this.label8.Text = "人工日照时数获取方式";
            // 
            // btIsosPath
            // 
            this.btIsosPath.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btIsosPath.Location = new System.Drawing.Point(1068, 52);
            this.btIsosPath.Name = "btIsosPath";
            this.btIsosPath.Size = new System.Drawing.Size(135, 25);
            this.btIsosPath.TabIndex = 100;
            this.btIsosPath.Text = "浏览";
            this.btIsosPath.UseVisualStyleBackColor = true;
            this.btIsosPath.Click += new System.EventHandler(this.btAutoFilePath_Click);
            // 
            // lISOSPath
            // 
            this.lISOSPath.AutoSize = true;
            this.lISOSPath.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lISOSPath.Location = new System.Drawing.Point(46, 51);
            this.lISOSPath.Name = "lISOSPath";
            this.lISOSPath.Size = new System.Drawing.Size(170, 26);
            this.lISOSPath.TabIndex = 1;
            this.lISOSPath.Text = "ISOS软件安装路径";
            // 
            // tbIsosPath
            // 
            this.tbIsosPath.Location = new System.Drawing.Point(232, 52);
            this.tbIsosPath.Name = "tbIsosPath";
            this.tbIsosPath.Size = new System.Drawing.Size(830, 25);
            this.tbIsosPath.TabIndex = 0;
            // 
            // btSave
            // 
            this.btSave.Font = new System.Drawing.Font("微软雅黑", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btSave.Location = new System.Drawing.Point(563, 320);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(130, 45);
            this.btSave.TabIndex = 9;
            this.btSave.Text = "保存";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // FormSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1270, 457);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbStationInfo);
            this.Name = "FormSetting";
            this.Load += new System.EventHandler(this.FormSetting_Load);
            this.gbStationInfo.ResumeLayout(false);
            this.gbStationInfo.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbStationInfo;
        private System.Windows.Forms.Label lStationID;
        private System.Windows.Forms.TextBox tbStationID;
        private System.Windows.Forms.Label lLatitude;
        private System.Windows.Forms.Label lLongitude;
        private System.Windows.Forms.TextBox tbLongitude_h;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btIsosPath;
        private System.Windows.Forms.Label lISOSPath;
        private System.Windows.Forms.TextBox tbIsosPath;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbBaroceptorHight;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbLongitude_s;
        private System.Windows.Forms.TextBox tbLongitude_m;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbLatitude_s;
        private System.Windows.Forms.TextBox tbLatitude_m;
        private System.Windows.Forms.TextBox tbLatitude_h;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbStationHight;
    }
}
