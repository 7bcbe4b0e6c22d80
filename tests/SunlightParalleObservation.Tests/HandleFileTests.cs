/*
 * Checks three HandleFile helpers: rounding an hour total to tenths, turning minute records into a
 * day's hourly string, and picking the next correction mark for a monthly file until the marks run
 * out. The tests that touch stored data first reset the station in mode 0.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SunlightParalleObservation.Base;
using SunlightParalleObservation.Tool;
using Xunit;

namespace SunlightParalleObservation.Tests
{
    public class HandleFileTests
    {
        [Fact]
        public void HoursAreRoundedOnTheirFirstDecimal()
        {
            // 3.49 rounds down and 3.5 rounds up, so only the first decimal decides; 9.6 rounds to
            // 10.
            Assert.Equal("03", HandleFile.count45("3.49"));
            Assert.Equal("04", HandleFile.count45("3.5"));
            Assert.Equal("10", HandleFile.count45("9.6"));
        }

        private static Minute At(string time, string flag, string hourTotal, string dayTotal)
        {
            return new Minute { Date = "2026-11-01", TM = time, isSunlight = flag, hourTotal = hourTotal, dayTotal = dayTotal };
        }

        [Fact]
        public void OnTheHourMinutesFillTheHourThatTheyClose()
        {
            Station.Reset(0);
            // A record on the hour closes the hour before it. 0100 fills hour 0-1 with 36, which
            // becomes 06; 0130 falls between hours and does not replace it. 1300 carries dashes
            // and gives // for hour 12-13, and 0000 closes hour 23 with 02. DayValue matches that
            // record's 008.
            Sunlight day = HandleFile.screenAutoMinute(new List<Minute>
            {
                At("0100", "1", "36", "006"),
                At("0130", "1", "50", "009"),
                At("1300", "-", "--", "---"),
                At("0000", "0", "12", "008"),
            });
            string[] hours = day.HourValue.Split(' ');
            Assert.Equal("06", hours[0]);
            Assert.Equal("//", hours[12]);
            Assert.Equal("02", hours[23]);
            Assert.Equal("008", day.DayValue);
            Assert.Equal("2026-11-01", day.ObserveTime);
        }

        [Fact]
        public void CorrectionMarksRunOutAfterCcx()
        {
            Station.Reset(0);
            string name = "Z_SURF_I_54511_20261218120000_O_sunlight-TEMP-202611[-CCx].txt";
            string mark, backup;
            // With no dataset file yet the first mark is 000. Once the plain file and CCA through
            // CCX all exist, the next call throws.
            HandleFile.correctCCx(name, out mark, out backup);
            Assert.Equal("000", mark);
            File.Create(Path.Combine(Station.RunDirectory, "dataset", "202611.txt")).Dispose();
            foreach (char letter in Enumerable.Range('A', 24).Select(c => (char)c))
                File.Create(Path.Combine(Station.RunDirectory, "dataset", "202611-CC" + letter + ".txt")).Dispose();
            Assert.Equal("文件更正标识已用完", Assert.Throws<System.Exception>(() => HandleFile.correctCCx(name, out mark, out backup)).Message);
        }
    }
}
