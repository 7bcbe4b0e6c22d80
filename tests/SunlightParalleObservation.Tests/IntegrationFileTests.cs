/*
 * Tests FormIntegrationFile, the month form, through the Station helpers. The month picker is set
 * after the form is shown, buttons are clicked with their message boxes captured or answered, and
 * the grid is read back as rows of text. The tests cover the month view, batch import, the file
 * list, reissuing the monthly file with correction marks, the time rule for reissue, and zipping
 * the month's minute files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using SunlightParalleObservation.Base;
using SunlightParalleObservation.Tool;
using Xunit;

namespace SunlightParalleObservation.Tests
{
    public class IntegrationFileTests
    {
        private static readonly DateTime November = new DateTime(2026, 11, 15);

        private static FormIntegrationFile Shown(DateTime month)
        {
            FormIntegrationFile form = new FormIntegrationFile();
            // The picker is set inside Answer, so any box raised by the month change is captured
            // too.
            Assert.Empty(Station.Answer(() =>
            {
                form.Show();
                Station.Find<DateTimePicker>(form, "dtpObsTime").Value = month;
            }));
            return form;
        }

        private static List<string> Click(Form form, string button, params string[] answers)
        {
            // The optional answers go to Answer for boxes that ask a question, such as Cancel for
            // a confirmation.
            return Station.Answer(() => Station.Find<Button>(form, button).PerformClick(), answers);
        }

        private static string[][] Rows(Form form)
        {
            // Every cell is turned into a string, so null cells become empty strings and rows
            // compare as plain text.
            return Station.Find<DataGridView>(form, "dgvOutputBox").Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToArray();
        }

        [Fact]
        public void MonthViewListsStoredAutoAndManualRowsByDate()
        {
            Station.Reset(1);
            // The rows are stored out of date order and include 2026-10-31, which must not appear
            // in the November view.
            DataBase<List<Sunlight>>.SetSunlight(new List<Sunlight>
            {
                new Sunlight { ObserveTime = "2026-11-02", Model = "0", HourValue = "a", DayValue = "010" },
                new Sunlight { ObserveTime = "2026-11-02", Model = "1", HourValue = "m", DayValue = "011" },
                new Sunlight { ObserveTime = "2026-11-01", Model = "0", HourValue = "b", DayValue = "012" },
                new Sunlight { ObserveTime = "2026-10-31", Model = "0", HourValue = "c", DayValue = "013" },
            });
            using (FormIntegrationFile form = Shown(November))
            {
                // Rows are ordered by date, with the automatic row (0) before the manual row (1)
                // on the same date; columns 0, 2 and 3 are the date, the day total and the mode.
                Assert.Equal(new[] { "2026-11-01|012|0", "2026-11-02|010|0", "2026-11-02|011|1" }, Rows(form).Select(r => r[0] + "|" + r[2] + "|" + r[3]));
            }
        }

        [Fact]
        public void BatchImportStoresTheMonthAndLogsEachMissingFileOnce()
        {
            Station.Reset(0);
            Station.WriteIsosFiles("2026-11 --skip 2026-11-03");
            using (FormIntegrationFile form = Shown(November))
            {
                Assert.Equal(new[] { "补调完成" }, Click(form, "btToDB"));
                // 58 rows: one automatic and one manual row for each of the 29 days that have
                // files.
                Assert.Equal(58, Rows(form).Length);
                Assert.DoesNotContain(Rows(form), r => r[0] == "2026-11-03");
                string log = Station.RunLog();
                // Each of the two missing files for the 3rd is logged on exactly one line, though
                // the import covers the whole month.
                Assert.Single(log.Split('\n'), l => l.EndsWith("54511_sunlight_value_20261103.txt"));
                Assert.Single(log.Split('\n'), l => l.EndsWith("Z_SURF_I_54511_20261103000000_O_AWS-SS_DAY.txt"));
            }
        }

        [Fact]
        public void FileListShowsTheMonthsIsosFiles()
        {
            Station.Reset(0);
            Station.WriteIsosFiles("2026-11 --skip 2026-11-03");
            using (FormIntegrationFile form = Shown(November))
            {
                Assert.Empty(Click(form, "btFileList"));
                string[][] rows = Rows(form);
                // The list also has 58 rows, two files for each of the 29 days, marked 0 for the
                // minute file and 1 for the AWS-SS_DAY file in the third column.
                Assert.Equal(58, rows.Length);
                Assert.Contains(new[] { "2026-11-04", "54511_sunlight_value_20261104.txt", "0" }, rows);
                Assert.Contains(new[] { "2026-11-04", "Z_SURF_I_54511_20261104000000_O_AWS-SS_DAY.txt", "1" }, rows);
                Assert.DoesNotContain(rows, r => r[0] == "2026-11-03");
            }
        }

        private static string[] Issued(string pattern)
        {
            return Directory.GetFiles(Path.Combine(Station.IsosRoot, "bin", "Awsnet", "sunlight"), pattern);
        }

        [Fact]
        public void ReissueWritesTheMonthsFileWithItsCorrectionMark()
        {
            Station.Reset(0);
            Station.WriteIsosFiles("2026-11 --skip 2026-11-03");
            using (FormIntegrationFile form = Shown(November))
            {
                Click(form, "btToDB");
                // After the confirmation, messages[1] lists missing dates ending with the 3rd, and
                // messages[2] is the list for the manual data.
                List<string> messages = Click(form, "btReissue");
                Assert.Equal("确定补发11月的日照整编文件吗？", messages[0]);
                Assert.EndsWith("· 2026-11-03\n", messages[1]);
                Assert.StartsWith("11月份【人工日照数据】缺少以下日期数据", messages[2]);
                string[] lines = File.ReadAllLines(Issued("*-202611.txt").Single());
                // The first line holds the station, the latitude and longitude with two zeros
                // added, the two heights, the year, the month, and 000 as the mark of a first
                // issue.
                Assert.Equal("54511 395700 1162800 00313 00325 2026 11 000", lines[0]);
                Assert.Equal("SA", lines[1]);
                Assert.Equal("SM", lines[32]);
                Assert.EndsWith(" ///,.", lines[4]);
                // A second reissue, run under de-DE, gets the mark CCA and keeps the coordinates
                // without a separator.
                Station.InCulture("de-DE", () => Click(form, "btReissue"));
                Assert.Equal("54511 395700 1162800 00313 00325 2026 11 CCA", File.ReadLines(Issued("*-202611-CCA.txt").Single()).First());
            }
        }

        [Fact]
        public void ReissueIsRefusedUntilEightOnTheFirstOfTheNextMonth()
        {
            Station.Reset(1);
            DateTime now = DateTime.Now;
            using (FormIntegrationFile form = Shown(now))
            {
                foreach (DateTime picked in new[] { now, now.AddMonths(1), now.AddYears(-1), now.AddMonths(-1) })
                {
                    Station.Find<DateTimePicker>(form, "dtpObsTime").Value = picked;
                    string message = Click(form, "btReissue", "Cancel").Single();
                    // The cut-off is 08:00 on the 1st of the month after the picked one; for
                    // example, November 2026 gives 2026-12-01 08:00.
                    DateTime cutOff = new DateTime(picked.Year, picked.Month, 1).AddMonths(1).AddHours(8);
                    if (now < cutOff)
                        Assert.Equal(string.Format("{0}年{1}月的日照观测数据整编文件需在{2}年{3}月1日08时后手动更正编发!", picked.Year, picked.Month, cutOff.Year, cutOff.Month), message);
                    else
                        Assert.Equal("确定补发" + picked.Month + "月的日照整编文件吗？", message);
                }
            }
        }

        [Fact]
        public void ZipPacksTheMonthsMinuteFilesAndIsRefusedForTheRunningMonth()
        {
            Station.Reset(1);
            Station.WriteIsosFiles("2026-11 --skip 2026-11-03");
            using (FormIntegrationFile form = Shown(November))
            {
                List<string> messages = Click(form, "btZip");
                Assert.Equal(new[] { "成功保存文件：" + Station.IsosRoot + "\\bin\\Awsnet\\sunlight\\" + Path.GetFileName(Issued("*-202611.txt.zip").Single()) }, messages);
                using (ZipFile zip = new ZipFile(Issued("*-202611.txt.zip").Single()))
                {
                    List<string> names = zip.Cast<ZipEntry>().Select(e => e.Name).ToList();
                    // 29 entries: one minute file for each day except the 3rd.
                    Assert.Equal(29, names.Count);
                    Assert.Contains("54511_sunlight_value_20261130.txt", names);
                    Assert.DoesNotContain("54511_sunlight_value_20261103.txt", names);
                }
                Click(form, "btZip");
                // A second zip of the same month is written with the CCA mark.
                Assert.Single(Issued("*-202611-CCA.txt.zip"));
                Station.Find<DateTimePicker>(form, "dtpObsTime").Value = DateTime.Now;
                // The running month is refused, with a message that names the time from which its
                // zip may be made.
                Assert.Contains("zip格式压缩文件需在", Click(form, "btZip").Single());
            }
        }
    }
}
