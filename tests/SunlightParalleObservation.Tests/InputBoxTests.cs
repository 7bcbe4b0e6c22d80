/*
 * Drives FormInputBox through the Station helpers: each test resets the station to a mode, shows
 * the form with its message boxes captured, and reads the stored day back through Station.Day. The
 * mode 0 tests check the automatic import of yesterday's files, including missing ones. The mode 1
 * tests check manual entry and its refusal, and one test checks the sun-times label against true
 * solar time in two cultures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SunlightParalleObservation.Base;
using SunlightParalleObservation.Tool;
using Xunit;
using Model = SunlightParalleObservation.Tool.DataBase<System.Collections.Generic.List<SunlightParalleObservation.Base.Sunlight>>.Model;

namespace SunlightParalleObservation.Tests
{
    public class InputBoxTests
    {
        private static readonly DateTime Yesterday = DateTime.Now.Date.AddDays(-1);

        private static FormInputBox Shown()
        {
            FormInputBox form = new FormInputBox();
            // Answer returns the texts of the message boxes raised by the action, so an empty list
            // means Load ran without an error box.
            Assert.Empty(Station.Answer(() => form.Show()));
            return form;
        }

        [Fact]
        public void LoadImportsYesterdaysFilesAndShowsTheManualRecordInAutomaticMode()
        {
            Station.Reset(0);
            Station.WriteIsosFiles(Yesterday.ToString("yyyy-MM-dd"));
            using (FormInputBox form = Shown())
            {
                Sunlight auto = Station.Day(Yesterday, Model.Auto).Single();
                Sunlight manual = Station.Day(Yesterday, Model.Manual).Single();
                Assert.Equal("0", auto.Model);
                Assert.Equal("00313", auto.StationHight);
                // The automatic record must hold 24 integer hours that sum to its day value, with
                // the six hours before 06 and the six hours from 18 on all at zero.
                int[] autoHours = auto.HourValue.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
                Assert.Equal(24, autoHours.Length);
                Assert.Equal(autoHours.Sum(), int.Parse(auto.DayValue));
                Assert.True(autoHours.Take(6).Concat(autoHours.Skip(18)).All(h => h == 0));
                // The first file in the month's Awsnet folder is split on spaces. Items 5 to 28
                // are the 24 hours and item 29 is the day total, with its line end and "="
                // trimmed, so tbHour8 matches item 13.
                string[] fileItems = File.ReadAllText(Directory.GetFiles(Path.Combine(Station.IsosRoot, "bin", "Awsnet", Yesterday.ToString("yyyyMM")))[0]).Split(' ');
                Assert.Equal(string.Join(" ", fileItems.Skip(5).Take(24)) + " ", manual.HourValue);
                Assert.Equal(fileItems[29].TrimEnd('\r', '\n', '='), manual.DayValue);
                // The grid holds one automatic row and one manual row for the day.
                Assert.Equal(2, Station.Find<DataGridView>(form, "dgvOutputBox").Rows.Count);
                Assert.False(Station.Find<GroupBox>(form, "gbManual").Enabled);
                Assert.Equal(fileItems[13], Station.Find<TextBox>(form, "tbHour8").Text);
            }
        }

        [Fact]
        public void MissingFilesAreStoredAsMissingAndLoggedInAutomaticMode()
        {
            Station.Reset(0);
            // Only the day before yesterday is written, so yesterday's import finds no files and
            // stores /// for both records.
            Station.WriteIsosFiles(Yesterday.AddDays(-1).ToString("yyyy-MM-dd"));
            using (FormInputBox form = Shown())
            {
                Assert.Equal("///", Station.Day(Yesterday, Model.Auto).Single().DayValue);
                Assert.Equal("///", Station.Day(Yesterday, Model.Manual).Single().DayValue);
                string log = Station.RunLog();
                Assert.Contains("【缺少文件】缺少人工数据文件：", log);
                Assert.Contains(string.Format("Z_SURF_I_54511_{0}000000_O_AWS-SS_DAY.txt", Yesterday.ToString("yyyyMMdd")), log);
            }
        }

        private static void AssertLongestDay(FormInputBox form, DateTime date)
        {
            // Setting the picker raises ValueChanged, which redraws the label; Answer captures any
            // error box.
            Assert.Empty(Station.Answer(() => Station.Find<DateTimePicker>(form, "dtpObsTime").Value = date));
            // The text is split on the full-width colon, the space and the bracket. parts[1] is
            // the sunrise, and the first part starting with 1 is taken as the sunset, which needs
            // a sunrise before 10:00.
            string[] parts = Station.Find<Label>(form, "lSunTime").Text.Split('：', ' ', '（');
            TimeSpan sunrise = TimeSpan.Parse(parts[1]);
            TimeSpan sunset = TimeSpan.Parse(parts.First(p => p.StartsWith("1")));
            // True solar noon is 12:00, and at 40° north the longest day lasts about 15 hours.
            Assert.InRange((sunrise + sunset).TotalMinutes, 24 * 60 - 5, 24 * 60 + 5);
            Assert.InRange((sunset - sunrise).TotalHours, 14.7, 15.3);
        }

        [Fact]
        public void SunriseAndSunsetAreInTrueSolarTime()
        {
            Station.Reset(1);
            using (FormInputBox form = Shown())
            {
                AssertLongestDay(form, new DateTime(2026, 6, 21));
                // Under de-DE the label's times must still come out in a form that parses.
                Station.InCulture("de-DE", () => AssertLongestDay(form, new DateTime(2026, 6, 22)));
            }
            // Without the true-solar-time correction the times move only by the station's
            // longitude offset from 120°, which puts noon near 12:00 local mean time.
            SunTimeResult mean = new SunTime().GetSunTime(new DateTime(2026, 6, 21), new[] { "116", "28" }, new[] { "39", "57" }, false);
            // The band here is ±10 minutes, twice as wide as the one used for the corrected times.
            Assert.InRange((mean.SunriseTime.TimeOfDay + mean.SunsetTime.TimeOfDay).TotalMinutes, 24 * 60 - 10, 24 * 60 + 10);
        }

        private static void EnterHours(FormInputBox form, Dictionary<int, string> hours)
        {
            foreach (KeyValuePair<int, string> hour in hours)
                Station.Find<TextBox>(form, "tbHour" + hour.Key).Text = hour.Value;
        }

        [Fact]
        public void ManualEntryIsSavedAsTheDaysManualRecord()
        {
            Station.Reset(1);
            Station.WriteIsosFiles(Yesterday.ToString("yyyy-MM-dd"));
            using (FormInputBox form = Shown())
            {
                Assert.True(Station.Find<GroupBox>(form, "gbManual").Enabled);
                // In mode 1 the AWS-SS_DAY file is not imported: the observer enters the hours.
                Assert.Single(Station.Day(Yesterday, Model.Auto));
                Assert.Empty(Station.Day(Yesterday, Model.Manual));
                // Hour 10 is entered as 7 and must be stored padded as 07; the other 21 boxes keep
                // the 00 they got when the day was shown.
                EnterHours(form, new Dictionary<int, string> { { 8, "05" }, { 9, "10" }, { 10, "7" } });
                // The coordinates are stored without their point, also where decimals take a comma.
                Station.InCulture("de-DE", () => Assert.Empty(Station.Answer(() => Station.Find<Button>(form, "btSave").PerformClick())));
                Sunlight manual = Station.Day(Yesterday, Model.Manual).Single();
                Assert.Equal("1", manual.Model);
                Assert.Equal(Yesterday.ToString("yyyy-MM-dd"), manual.ObserveTime);
                Assert.Equal("00 00 00 00 00 00 00 00 05 10 07 00 00 00 00 00 00 00 00 00 00 00 00 00 ", manual.HourValue);
                // 5 + 10 + 7 makes 22 tenths, written as 022.
                Assert.Equal("022", manual.DayValue);
                Assert.Equal("3957", manual.Latitude);
                Assert.Equal("11628", manual.Longitude);
                Assert.Equal("00325", manual.BaroceptorHight);
                Assert.Equal(2, Station.Find<DataGridView>(form, "dgvOutputBox").Rows.Count);
            }
        }

        [Fact]
        public void ManualEntryRefusesAnEmptyHourAndSavesNothing()
        {
            Station.Reset(1);
            using (FormInputBox form = Shown())
            {
                // Hour 10 is left empty, so Save stops there with the message for 10-11时 and
                // stores nothing.
                EnterHours(form, new Dictionary<int, string> { { 8, "05" }, { 10, "" } });
                Assert.Equal(new[] { "10-11时的日照时数须为0~10的整数（单位：0.1小时）！" }, Station.Answer(() => Station.Find<Button>(form, "btSave").PerformClick()));
                Assert.Empty(Station.Day(Yesterday, Model.Manual));
            }
        }
    }
}
