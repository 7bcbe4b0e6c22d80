/*
 * Drives the program's main, settings and help forms on a reset station and checks what the user
 * would see. Each test calls Station.Reset first, so it begins with no settings file, no logs and
 * a fresh ISOS folder. Station.Answer clicks through any message boxes a call raises and returns
 * their texts, which the tests compare with the expected prompts. The settings tests read
 * Setting.xml back, checking how the form turns degrees, minutes and seconds and a '/' height into
 * stored values, and what the form shows after it reloads.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SunlightParalleObservation.Base;
using SunlightParalleObservation.Tool;
using Xunit;

namespace SunlightParalleObservation.Tests
{
    public class StartAndSettingsTests
    {
        /// <summary>
        /// Station.Find uses Single, so the form must hold exactly one control named "tab",
        /// searched through nested controls; the page captions come back in tab order.
        /// </summary>
        private static string[] TabTexts(FormMain form)
        {
            return Station.Find<TabControl>(form, "tab").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();
        }

        /// <summary>
        /// Reset deletes Setting.xml, so it is written again from the Setting values Reset chose
        /// before the main form is built; the assertion requires that showing the form raises no
        /// message box.
        /// </summary>
        private static FormMain StartNormally()
        {
            HandleFile.writeSettingXml();
            FormMain.iBox = new FormInputBox();
            FormMain form = new FormMain();
            Assert.Empty(Station.Answer(() => form.Show()));
            return form;
        }

        [Fact]
        public void FirstInstallShowsNoticeAndOnlyTheStationTab()
        {
            // Mode 0 and no settings file written, unlike StartNormally, so the form takes its
            // first-install path: one notice and only the station tab.
            Station.Reset(0);
            using (FormMain form = new FormMain())
            {
                Assert.Equal(new[] { "首次安装，请输入台站基本信息！" }, Station.Answer(() => form.Show()));
                Assert.Equal(new[] { "台站参数" }, TabTexts(form));
                Assert.Null(FormMain.iBox);
            }
        }

        [Fact]
        public void NormalStartShowsFourTabsWithSettingsFilledFromTheFile()
        {
            Station.Reset(1);
            using (FormMain form = StartNormally())
            {
                Assert.Equal(new[] { "日照数据", "数据查询", "台站参数", "帮助" }, TabTexts(form));
                // The hosted forms load when their tab is first shown.
                Station.Find<TabControl>(form, "tab").SelectedIndex = 2;
                // Selecting index 2 and then 3 loads the settings and help pages, so their
                // controls exist when Find searches for them below.
                Station.Find<TabControl>(form, "tab").SelectedIndex = 3;
                // These values come from Reset through the settings file: longitude 116.28 shows
                // as 116 degrees and 28 minutes, and the pressure sensor height 32.5 is shown
                // unchanged.
                Assert.Equal("54511", Station.Find<TextBox>(form, "tbStationID").Text);
                Assert.Equal("116", Station.Find<TextBox>(form, "tbLongitude_h").Text);
                Assert.Equal("28", Station.Find<TextBox>(form, "tbLongitude_m").Text);
                Assert.Equal("32.5", Station.Find<TextBox>(form, "tbBaroceptorHight").Text);
                Assert.Equal("人工", Station.Find<ComboBox>(form, "comboBox1").SelectedItem);
                Assert.Equal(1268, Station.Find<PictureBox>(form, "pbHelp").Image.Width);
            }
        }

        [Fact]
        public void ClosingFromTheDataTabAsksFirst()
        {
            Station.Reset(1);
            FormMain form = StartNormally();
            // On the first tab the close prompt appears, and answering Cancel keeps the form open;
            // after switching to index 1 the form closes with no prompt.
            Assert.Equal(new[] { "请确保“日照平行观测软件”实时运行，否则日照对比观测数据不能按时入库！" }, Station.Answer(() => form.Close(), "Cancel"));
            Assert.False(form.IsDisposed);
            Station.Find<TabControl>(form, "tab").SelectedIndex = 1;
            Assert.Empty(Station.Answer(() => form.Close()));
            Assert.True(form.IsDisposed);
        }

        /// <summary>
        /// Fills every field with valid input except the ISOS folder, which each test passes in;
        /// combo index 1 stores working mode 1.
        /// </summary>
        private static FormSetting FilledSettingForm(string isosPath)
        {
            FormSetting form = new FormSetting();
            form.Show();
            Station.Find<TextBox>(form, "tbStationID").Text = "54511";
            Station.Find<TextBox>(form, "tbLatitude_h").Text = "39";
            Station.Find<TextBox>(form, "tbLatitude_m").Text = "57";
            Station.Find<TextBox>(form, "tbLatitude_s").Text = "5";
            Station.Find<TextBox>(form, "tbLongitude_h").Text = "116";
            Station.Find<TextBox>(form, "tbLongitude_m").Text = "28";
            Station.Find<TextBox>(form, "tbLongitude_s").Text = "0";
            Station.Find<TextBox>(form, "tbStationHight").Text = "31.3";
            Station.Find<TextBox>(form, "tbBaroceptorHight").Text = "/";
            Station.Find<TextBox>(form, "tbIsosPath").Text = isosPath;
            Station.Find<ComboBox>(form, "comboBox1").SelectedIndex = 1;
            return form;
        }

        [Fact]
        public void SaveWritesTheSettingsFileAndReloadsTheForm()
        {
            // Mode 1 already, so 人工 is no change of mode and the program is not restarted.
            Station.Reset(1);
            using (FormSetting form = FilledSettingForm(Station.IsosRoot))
            {
                Assert.Equal(new[] { "保存成功" }, Station.Answer(() => Station.Find<Button>(form, "btSave").PerformClick()));
                XElement xml = XElement.Load(Path.Combine(Station.RunDirectory, "Config", "Setting.xml"));
                Assert.Equal("54511", xml.Element("台站号").Value);
                // Degrees, two-digit minutes and two-digit seconds are joined after the point: 39,
                // 57 and 5 give 39.5705, while longitude 116, 28 and 0 gives 116.28 with the zero
                // seconds left off.
                Assert.Equal("39.5705", xml.Element("纬度").Value);
                Assert.Equal("116.28", xml.Element("经度").Value);
                // A pressure sensor height of "/" is saved as 9999, and after the form reloads it
                // shows as "/////"; the seconds are shown padded to "05".
                Assert.Equal("9999", xml.Element("气压传感器海拔高度").Value);
                Assert.Equal(Station.IsosRoot, xml.Element("ISOS根目录").Value);
                Assert.Equal("1", xml.Element("工作模式").Value);
                Assert.Equal("/////", Station.Find<TextBox>(form, "tbBaroceptorHight").Text);
                Assert.Equal("05", Station.Find<TextBox>(form, "tbLatitude_s").Text);
            }
            // Where decimals are written with a comma, the file and the form keep the same values.
            Station.InCulture("de-DE", () =>
            {
                using (FormSetting form = FilledSettingForm(Station.IsosRoot))
                {
                    // Under a culture whose decimal separator is a comma, "31,3" is still saved as
                    // "31.3", and the reloaded form shows it with a comma again.
                    Station.Find<TextBox>(form, "tbStationHight").Text = "31,3";
                    Assert.Equal(new[] { "保存成功" }, Station.Answer(() => Station.Find<Button>(form, "btSave").PerformClick()));
                    XElement xml = XElement.Load(Path.Combine(Station.RunDirectory, "Config", "Setting.xml"));
                    Assert.Equal("116.28", xml.Element("经度").Value);
                    Assert.Equal("31.3", xml.Element("观测场海拔高度").Value);
                    Assert.Equal("116", Station.Find<TextBox>(form, "tbLongitude_h").Text);
                    Assert.Equal("28", Station.Find<TextBox>(form, "tbLongitude_m").Text);
                    Assert.Equal("39", Station.Find<TextBox>(form, "tbLatitude_h").Text);
                    Assert.Equal("31,3", Station.Find<TextBox>(form, "tbStationHight").Text);
                }
            });
        }

        [Fact]
        public void SaveRefusesAnEmptyLatitudeOrAnIsosFolderThatDoesNotExistAndLeaveChecksTheStationId()
        {
            Station.Reset(1);
            using (FormSetting form = FilledSettingForm(Station.IsosRoot + "-missing"))
            {
                Station.Find<TextBox>(form, "tbLatitude_h").Text = "";
                // Each refused save raises one message and writes nothing, so the file Reset
                // deleted is still absent afterwards.
                Assert.Equal(new[] { "纬度不得为空！" }, Station.Answer(() => Station.Find<Button>(form, "btSave").PerformClick()));
                Station.Find<TextBox>(form, "tbLatitude_h").Text = "39";
                Assert.Equal(new[] { "自动数据目录出错，本机并无此目录：" + Station.IsosRoot + "-missing，请改正。" }, Station.Answer(() => Station.Find<Button>(form, "btSave").PerformClick()));
                Assert.False(File.Exists(Path.Combine(Station.RunDirectory, "Config", "Setting.xml")));
                TextBox stationId = Station.Find<TextBox>(form, "tbStationID");
                stationId.Text = "5451";
                // The station ID is checked when the box loses focus, so focus is moved into it
                // and then away; "5451" has four digits, one short of the five required.
                Assert.Equal(new[] { "台站号为5位数字！" }, Station.Answer(() => { stationId.Focus(); Station.Find<TextBox>(form, "tbLatitude_h").Focus(); }));
            }
        }

        [Fact]
        public void HelpShowsThePictureAndLogsAMissingOne()
        {
            Station.Reset(1);
            using (FormHelp form = new FormHelp(Station.RunDirectory + "\\Config\\使用说明.png"))
            {
                Assert.Empty(Station.Answer(() => form.Show()));
                Assert.Equal(1268, Station.Find<PictureBox>(form, "pbHelp").Image.Width);
            }
            using (FormHelp form = new FormHelp(Station.RunDirectory + "\\Config\\缺少.png"))
            {
                Assert.Single(Station.Answer(() => form.Show()));
                // Error logs sit in a folder named for the year and month and a file named for the
                // day, both built from the current date.
                string log = File.ReadAllText(Path.Combine(Station.RunDirectory, "Log", "Error", DateTime.Now.ToString("yyyyMM"), "Error_" + DateTime.Now.ToString("yyyyMMdd") + ".log"));
                Assert.Contains("【异常信息】", log);
            }
        }
    }
}
