/*
 * Lets the user edit the station settings and stores them through the static Setting class:
 * station ID, latitude and longitude as degrees, minutes and seconds, the pressure-sensor and
 * observation-field altitudes, the ISOS root folder and the manual sunshine-hours mode.
 * FormSetting_Load splits the stored latitude and longitude floats back into three text boxes
 * each. btSave_Click checks every box, packs each coordinate into a DDD.MMSS float, writes the
 * settings file through HandleFile, reads it back and reloads the form. Each text box has a Leave
 * handler that checks its own value and puts focus back on failure. After saving, a null
 * FormMain.iBox makes the program exit and start again.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SunlightParalleObservation.Base;
using SunlightParalleObservation.Tool;
using System.Text.RegularExpressions;

namespace SunlightParalleObservation
{
    /// <summary>
    /// 基本设置窗口
    /// </summary>
    public partial class FormSetting : Form
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public FormSetting()
        {
            // Wires the Leave handlers of the text boxes, the browse and save clicks, and
            // FormSetting_Load as the Load handler.
            InitializeComponent();
        }

        /// <summary>
        /// 保存基本配置
        /// 并将数据实体类保存在本地xml配置文件中
        /// </summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The mode is checked first, because the combo box stays unselected when
                // FormSetting_Load found no settings file.
                if (comboBox1.SelectedItem == null)
                {
                    MessageBox.Show("人工日照时数获取方式，请选择人工或自动！");
                    return;
                }

                 
                // Each empty check shows a message, focuses the box and returns before any Setting
                // value is assigned, so an incomplete form changes nothing.
                if (tbStationID.Text == "")//台站号
                {
                    MessageBox.Show("台站号不得为空！");
                    tbStationID.Focus();
                    return;
                }
                if (tbLatitude_h.Text == "")//纬度
                {
                    MessageBox.Show("纬度不得为空！");
                    tbLatitude_h.Focus();
                    return;
                }
                if (tbLatitude_m.Text == "")//纬度
                {
                    MessageBox.Show("纬度(分)不得为空！");
                    tbLatitude_m.Focus();
                    return;
                }
                if (tbLatitude_s.Text == "")//纬度
                {
                    MessageBox.Show("纬度(秒)不得为空！");
                    tbLatitude_s.Focus();
                    return;
                }
                if (tbLongitude_h.Text == "")//经度
                {
                    MessageBox.Show("经度不得为空！");
                    tbLongitude_h.Focus();
                    return;
                }
                if (tbLongitude_m.Text == "")//经度
                {
                    MessageBox.Show("经度(分)不得为空！");
                    tbLongitude_m.Focus();
                    return;
                }
                if (tbLongitude_s.Text == "")//经度
                {
                    MessageBox.Show("经度(秒)不得为空！");
                    tbLongitude_s.Focus();
                    return;
                }
                 
                if (tbBaroceptorHight.Text == "")//传感器海拔高度
                {
                    MessageBox.Show("传感器拔海高度不得为空！");
                    tbBaroceptorHight.Focus();
                    return;
                }
                if (tbStationHight.Text == "")//观测场海拔高度
                {
                    MessageBox.Show("观测场拔海高度不得为空！");
                    tbStationHight.Focus();
                    return;
                }
                if (tbIsosPath.Text == "")//ISOS路径
                {
                    MessageBox.Show("ISOS目录不得为空！");
                    tbIsosPath.Focus();
                    return;
                }
                Setting.setStationID = tbStationID.Text;//台站号
                // Each part is left-padded to two digits and joined as degrees.minutesseconds,
                // parsed with the invariant culture so '.' is always the separator; e.g. 116, 5,
                // 30 gives "116.0530", stored as 116.053.
                Setting.setLongitude = float.Parse((tbLongitude_h.Text.Length < 2 ? tbLongitude_h.Text.PadLeft(2, '0') : tbLongitude_h.Text) + "." + (tbLongitude_m.Text.Length < 2 ? tbLongitude_m.Text.PadLeft(2, '0') : tbLongitude_m.Text) + (tbLongitude_s.Text.Length < 2 ? tbLongitude_s.Text.PadLeft(2, '0') : tbLongitude_s.Text), CultureInfo.InvariantCulture);
                Setting.setLatitude = float.Parse((tbLatitude_h.Text.Length < 2 ? tbLatitude_h.Text.PadLeft(2, '0') : tbLatitude_h.Text) + "." + (tbLatitude_m.Text.Length < 2 ? tbLatitude_m.Text.PadLeft(2, '0') : tbLatitude_m.Text) + (tbLatitude_s.Text.Length < 2 ? tbLatitude_s.Text.PadLeft(2, '0') : tbLatitude_s.Text), CultureInfo.InvariantCulture);
                // Text containing "/" is stored as 9999, which FormSetting_Load turns back into
                // "/////"; any other text must parse as a float or the catch below reports it.
                if (!tbBaroceptorHight.Text.Contains("/"))
                    Setting.setBaroceptorHight = float.Parse(tbBaroceptorHight.Text);//传感器海拔高度
                else
                    Setting.setBaroceptorHight = 9999;//传感器海拔高度
                // These heights are parsed with the current culture, unlike the coordinates above.
                Setting.setStationHight = float.Parse(tbStationHight.Text);//观测场海拔高度
                              
                // The Setting values assigned above stay set in memory when this check fails, but
                // nothing is written to the file.
                if (Directory.Exists(tbIsosPath.Text))
                {
                    Setting.setISOSRootPath = tbIsosPath.Text;//ISOS根目录
                }
                else
                {
                    MessageBox.Show("自动数据目录出错，本机并无此目录：" + tbIsosPath.Text + "，请改正。");
                    return;
                }
                // "自动" maps to mode 0 and any other selection to mode 1; FormSetting_Load maps
                // them back to index 0 and 1.
                int iModel = 0;
                if (comboBox1.SelectedItem != null && comboBox1.SelectedItem.ToString() == "自动")
                {
                    iModel = 0;
                }
                else
                {
                    iModel = 1;
                }

                // Clearing FormMain.iBox on a mode change is what triggers the restart further
                // down.
                if (iModel != Setting.getModel)
                {
                    Setting.setModel = iModel;
                    FormMain.iBox = null;
                }

                // Writing, then reading the file back and reloading the form makes the boxes show
                // the values as they round-trip through the file, e.g. seconds of 30 reappear as
                // "30" after the float drops its trailing zero.
                HandleFile.writeSettingXml();//写入本地文件
                MessageBox.Show("保存成功");

                HandleFile.readSettingXml();//初始化本地文件内容到属性
                FormSetting_Load(null,null);

                 
                // The restart runs whenever iBox is null at this point, so it covers a mode change
                // and also any case where iBox was already null.
                if (FormMain.iBox == null)
                {

                    // Exit is requested first, then a new process of the same executable is
                    // started so it begins with the saved settings.
                    Application.Exit();
                    System.Diagnostics.Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location);//重启程序，刷新系统参数
                }
            }
            catch (Exception ee)
            {
                Log.writeErrLog(ee);
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// 自动文件路径按钮点击
        /// 弹出FolderBrowserDialog选择路径
        /// </summary>
        private void btAutoFilePath_Click(object sender, EventArgs e)
        {
            try
            {
                // Only fills the path box; the folder is checked for existence when saving.
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.Description = "请选择ISOS所在文件夹(根目录)";
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    // On an empty selection the box keeps its previous text.
                    if (String.IsNullOrEmpty(fbd.SelectedPath))
                    {
                        MessageBox.Show(this, "文件夹路径不能为空", "提示");
                        return;
                    }
                    tbIsosPath.Text = fbd.SelectedPath;
                }
            }
            catch (Exception ee)
            {
                Log.writeErrLog(ee);
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// FormSetting初始化
        /// 加载数据
        /// </summary>
        private void FormSetting_Load(object sender, EventArgs e)
        {
            try
            {
                // Without a settings file every box stays empty and the combo box unselected, so
                // the user must fill in everything before saving.
                if (!File.Exists(Setting.getSettingXmlFilePath))
                {
                    return;
                }
                tbStationID.Text = Setting.getStationID;
                // The coordinate float is printed with the invariant culture so the split on '.'
                // always separates degrees from the minutes-and-seconds digits.
                string[] LongSp = Setting.getLongitude.ToString(CultureInfo.InvariantCulture).Split('.');
                if (LongSp.Count() > 1)
                {
                    if (LongSp[1].Length < 4)
                    {
                        LongSp[1].PadRight(4, '0');
                    }
                }
                else
                {
                    // A whole-number coordinate such as 116 has no fraction part and gets "0000",
                    // i.e. 0 minutes and 0 seconds.
                    LongSp = new string[] { LongSp[0], "0000" };
                }
                string[] LatSp = Setting.getLatitude.ToString(CultureInfo.InvariantCulture).Split('.');
                if (LatSp.Count() > 1)
                {
                    if (LatSp[1].Length < 4)
                    {
                        LatSp[1].PadRight(4, '0');
                    }
                }
                else
                {
                    LatSp = new string[] { LatSp[0], "0000" };
                }
                tbLongitude_h.Text = LongSp[0];
                if (LongSp.Count() > 1)
                {
                    if (LongSp[1].Length < 4)
                    {
                        // The float drops trailing zeros, so the fraction is padded back to four
                        // digits; e.g. 39.54 gives "54", padded to "5400", which is 54 minutes and
                        // 00 seconds.
                        LongSp[1] = LongSp[1].PadRight(4, '0');
                    }
                    // Minutes are the two digits four places from the end and seconds the last
                    // two; e.g. "5427" gives "54" and "27".
                    tbLongitude_m.Text = LongSp[1].Substring(LongSp[1].Length - 4, 2);
                    tbLongitude_s.Text = LongSp[1].Substring(LongSp[1].Length - 2, 2);
                }
                tbLatitude_h.Text = LatSp[0];
                if (LatSp.Count() > 1)
                {
                    if (LatSp[1].Length < 4)
                    {
                        LatSp[1] = LatSp[1].PadRight(4, '0');
                    }
                    tbLatitude_m.Text = LatSp[1].Substring(LatSp[1].Length - 4, 2);
                    tbLatitude_s.Text = LatSp[1].Substring(LatSp[1].Length - 2, 2);
                }
                
                tbIsosPath.Text = Setting.getISOSRootPath;
                // 9999 is the marker for a missing sensor height, shown as "/////" so that saving
                // it again keeps the marker.
                if (Setting.getBaroceptorHight == 9999)
                    tbBaroceptorHight.Text = "/////";
                else
                    tbBaroceptorHight.Text = Setting.getBaroceptorHight.ToString(".0");//传感器海拔高度
                // The ".0" format keeps one decimal place; a value below 1 shows without a leading
                // zero, e.g. 0.5 as ".5".
                tbStationHight.Text = Setting.getStationHight.ToString(".0");//观测场海拔高度
                if (Setting.getModel == 0)
                {
                    comboBox1.SelectedIndex = 0;
                }
                else
                {
                    comboBox1.SelectedIndex = 1;
                }
            }
            catch (Exception ee)
            {
                Log.writeErrLog(ee);
                MessageBox.Show(ee.Message + "\n请检查配置文件setting.txt是否存在");
            }
        }

        private void tbStationID_Leave(object sender, EventArgs e)
        {
            // The length must be exactly 5 before the digit check runs; a failure returns focus to
            // the box.
            if (tbStationID.Text.Length != 5)
            {
                MessageBox.Show("台站号为5位数字！");
                tbStationID.Focus();
                return;
            }
            // The pattern matches any non-digit character, so signs, spaces and decimal points are
            // all rejected.
            Regex r = new Regex("[^0-9]");
            if (r.IsMatch(tbStationID.Text.ToString()))
            {
                MessageBox.Show("台站号仅能输入数字!");
                tbStationID.Focus();
                return;
            }

            if (tbStationID.Text.Length > 5)
            {
                MessageBox.Show("台站号长度不应大于五位数字");
                tbStationID.Focus();
                return;
            }
        }

        /// <summary>
        /// Only emptiness is checked here, so the "/" marker passes; whether the text parses is
        /// left to btSave_Click.
        /// </summary>
        private void tbBaroceptorHight_Leave(object sender, EventArgs e)
        {
            if (tbBaroceptorHight.Text == "")//传感器海拔高度
            {
                MessageBox.Show("气压传感器海拔高度不得为空！");
                tbBaroceptorHight.Focus();
                return;
            }
        }

        /// <summary>
        /// Degrees of latitude must be non-empty, digits only and no greater than 90.
        /// </summary>
        private void tbLatitude_h_Leave(object sender, EventArgs e)
        {
            if (tbLatitude_h.Text == "")
            {
                MessageBox.Show("纬度不得为空！");
                tbLatitude_h.Focus();
                return;
            }
            Regex r = new Regex("[^0-9]");
            if (r.IsMatch(tbLatitude_h.Text.ToString()))
            {
                MessageBox.Show("纬度仅能输入数字!");
                tbLatitude_h.Focus();
                return;
            }
            // Int32.Parse runs only after the digit check, so its input holds nothing but digits.
            if (Int32.Parse(tbLatitude_h.Text) < -90 || Int32.Parse(tbLatitude_h.Text) > 90)
            {
                MessageBox.Show("纬度取值范围-90~90");
                tbLatitude_h.Focus();
                return;
            }

        }

        /// <summary>
        /// Minutes of latitude must be digits in the range 0 to 59.
        /// </summary>
        private void tbLatitude_m_Leave(object sender, EventArgs e)
        {
            if (tbLatitude_m.Text == "")
            {
                MessageBox.Show("纬度(分)不得为空！");
                tbLatitude_m.Focus();
                return;
            }
            Regex r = new Regex("[^0-9]");
            if (r.IsMatch(tbLatitude_m.Text.ToString()))
            {
                MessageBox.Show("纬度(分)仅能输入数字!");
                tbLatitude_m.Focus();
                return;
            }
            if (Int32.Parse(tbLatitude_m.Text) < 0 || Int32.Parse(tbLatitude_m.Text) > 59)
            {
                MessageBox.Show("纬度(分)取值范围0~59");
                tbLatitude_m.Focus();
                return;
            }
        }

        /// <summary>
        /// Seconds of latitude follow the same rules as minutes, 0 to 59.
        /// </summary>
        private void tbLatitude_s_Leave(object sender, EventArgs e)
        {
            if (tbLatitude_s.Text == "")
            {
                MessageBox.Show("纬度(秒)不得为空！");
                tbLatitude_s.Focus();
                return;
            }
            Regex r = new Regex("[^0-9]");
            if (r.IsMatch(tbLatitude_s.Text.ToString()))
            {
                MessageBox.Show("纬度(秒)仅能输入数字!");
                tbLatitude_s.Focus();
                return;
            }
            if (Int32.Parse(tbLatitude_s.Text) < 0 || Int32.Parse(tbLatitude_s.Text) > 59)
            {
                MessageBox.Show("纬度(秒)取值范围0~59");
                tbLatitude_s.Focus();
                return;
            }
        }

        /// <summary>
        /// Degrees of longitude accept digits from 0 to 359.
        /// </summary>
        private void tbLongitude_h_Leave(object sender, EventArgs e)
        {
            if (tbLongitude_h.Text == "")
            {
                MessageBox.Show("经度不得为空！");
                tbLongitude_h.Focus();
                return;
            }
            Regex r = new Regex("[^0-9]");
            if (r.IsMatch(tbLongitude_h.Text.ToString()))
            {
                MessageBox.Show("经度仅能输入数字!");
                tbLongitude_h.Focus();
                return;
            }
            if (Int32.Parse(tbLongitude_h.Text) < 0 || Int32.Parse(tbLongitude_h.Text) > 359)
            {
                MessageBox.Show("经度取值范围为0~359");
                tbLongitude_h.Focus();
                return;
            }
        }

        /// <summary>
        /// Minutes of longitude must be digits in the range 0 to 59.
        /// </summary>
        private void tbLongitude_m_Leave(object sender, EventArgs e)
        {
            if (tbLongitude_m.Text == "")
            {
                MessageBox.Show("经度(分)不得为空！");
                tbLongitude_m.Focus();
                return;
            }
            Regex r = new Regex("[^0-9]");
            if (r.IsMatch(tbLongitude_m.Text.ToString()))
            {
                MessageBox.Show("经度(分)仅能输入数字!");
                tbLongitude_m.Focus();
                return;
            }
            if (Int32.Parse(tbLongitude_m.Text) < 0 || Int32.Parse(tbLongitude_m.Text) > 59)
            {
                MessageBox.Show("经度(分)取值范围为0~59");
                tbLongitude_m.Focus();
                return;
            }
        }

        /// <summary>
        /// Seconds of longitude must be digits in the range 0 to 59.
        /// </summary>
        private void tbLongitude_s_Leave(object sender, EventArgs e)
        {
            if (tbLongitude_s.Text == "")
            {
                MessageBox.Show("经度(秒)不得为空！");
                tbLongitude_s.Focus();
                return;
            }
            Regex r = new Regex("[^0-9]");
            if (r.IsMatch(tbLongitude_s.Text.ToString()))
            {
                MessageBox.Show("经度(秒)仅能输入数字!");
                tbLongitude_s.Focus();
                return;
            }
            if (Int32.Parse(tbLongitude_s.Text) < 0 || Int32.Parse(tbLongitude_s.Text) > 59)
            {
                MessageBox.Show("经度(秒)取值范围为0~59");
                tbLongitude_s.Focus();
                return;
            }
        }

        /// <summary>
        /// Only emptiness is checked; the text is parsed as a float when saving.
        /// </summary>
        private void tbStationHight_Leave(object sender, EventArgs e)
        {
            if (tbStationHight.Text == "")//观测场海拔高度
            {
                MessageBox.Show("观测场海拔高度不得为空！");
                tbStationHight.Focus();
                return;
            }
        }
    }
}
