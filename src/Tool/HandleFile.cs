/*
 * Turns the station's sunlight data files into Sunlight records, stores them through DataBase, and
 * writes monthly summary and zip files, with settings kept in an XML file through the static
 * Setting class. Automatic-mode daily files are located by getMonthAllAutoSunlightFilePathList,
 * parsed into Minute rows by readAutoSunlightFile and reduced by screenAutoMinute to 24 hourly
 * values plus a day total. Manual-mode files go through getMonthAllManualSunlightFilePathList and
 * screenManualFile. Path lists keep absent files with a "缺少" prefix instead of dropping them, and
 * each reader checks for that prefix. createIntegrationFile and createZipFile both ask correctCCx
 * for a correction suffix, then leave an empty marker file in the run directory's dataset folder
 * that correctCCx checks on later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using SunlightParalleObservation.Base;

namespace SunlightParalleObservation.Tool
{
    /// <summary>
    /// 文件处理类
    /// </summary>
    public class HandleFile
    {
        #region setting配置文件
        /// <summary>
        /// 写入setting.xml文件
        /// </summary>
        public static void writeSettingXml()
        {
            // Any existing file is deleted and an empty one created before the document is saved
            // over it, so the result holds only the seven elements below under one root; any
            // exception goes to the caller unchanged.
            try
            {
                if (File.Exists(Setting.getSettingXmlFilePath))
                {
                    File.Delete(Setting.getSettingXmlFilePath);
                    File.Create(Setting.getSettingXmlFilePath).Dispose();
                }
                else
                {
                    File.Create(Setting.getSettingXmlFilePath).Dispose();
                }
                //写入xml信息
                XElement doc = new XElement("配置信息");
                //台站号
                doc.Add(new XElement("台站号", Setting.getStationID));
                //气压传感器海拔高度
                doc.Add(new XElement("气压传感器海拔高度", Setting.getBaroceptorHight));
                //观测场海拔高度
                doc.Add(new XElement("观测场海拔高度", Setting.getStationHight));
                //经度
                doc.Add(new XElement("经度", Setting.getLongitude));
                //纬度
                doc.Add(new XElement("纬度", Setting.getLatitude));
                //ISOS根目录
                doc.Add(new XElement("ISOS根目录", Setting.getISOSRootPath));
                //工作模式
                doc.Add(new XElement("工作模式", Setting.getModel));
                //保存
                doc.Save(Setting.getSettingXmlFilePath);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 读取setting.xml文件
        /// </summary>
        /// <returns>读取是否成功</returns>
        public static bool readSettingXml()
        {
            if (File.Exists(Setting.getSettingXmlFilePath))
            {
                try
                {
                    // The order of these names must match the switch cases below, because index i
                    // alone decides which setting receives the value; reordering one without the
                    // other puts values into the wrong settings.
                    string[] Name = { "台站号", "气压传感器海拔高度", "观测场海拔高度", "经度", "纬度", "ISOS根目录", "工作模式" };
                    XElement element = XElement.Load(Setting.getSettingXmlFilePath);
                    for (int i = 0; i < Name.Count(); i++)
                    {
                        // valueList holds every element with the current name and only the first
                        // is used; a missing element leaves the list empty, so valueList[0] throws
                        // and the exception reaches the caller.
                        var valueList = element.Elements(Name[i]).Select(element1 =>
                            new { value = element1.Value }).ToList();
                        switch (i)
                        {
                            case 0:
                                Setting.setStationID = valueList[0].value.ToString();
                                break;
                            case 1:
                                // The file holds the numbers as XElement wrote them, with a point
                                // whatever the culture, so they are parsed the same way.
                                Setting.setBaroceptorHight = float.Parse(valueList[0].value.ToString(), CultureInfo.InvariantCulture);
                                break;
                            case 2:
                                Setting.setStationHight = float.Parse(valueList[0].value.ToString(), CultureInfo.InvariantCulture);
                                break;
                            case 3:
                                Setting.setLongitude = float.Parse(valueList[0].value.ToString(), CultureInfo.InvariantCulture);
                                break;
                            case 4:
                                Setting.setLatitude = float.Parse(valueList[0].value.ToString(), CultureInfo.InvariantCulture);
                                break;
                            case 5:
                                Setting.setISOSRootPath = valueList[0].value.ToString();
                                break;
                            case 6:
                                // The mode is parsed as an integer; elsewhere in this class a
                                // value of 0 makes the manual-mode files get stored as well as the
                                // automatic ones.
                                Setting.setModel = int.Parse(valueList[0].value.ToString());
                                break;
                        }
                    }
                    // true is returned only after all seven settings were read; when the file is
                    // absent the method returns false and leaves every setting as it was.
                    return true;
                }
                catch
                {
                    throw;
                }
            }
            else
                return false;
        }
        #endregion

        #region 规范文件
        /// <summary>
        /// 类型转换为规范类型
        /// </summary>
        /// <param name="value"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private static string CastValue(string value, int length)
        {
            // Null, empty, all-slash or all-dash input becomes length slashes, anything else is
            // left-padded with zeros: "12" with length 3 gives "012", "--" gives "///". A value
            // already longer than length comes back unchanged, since PadLeft never shortens.
            try
            {
                string result = string.Empty;
                //为空或者全为/或者全为-的处理
                if (string.IsNullOrEmpty(value) || value == "/".PadLeft(value.Length, '/') || value == "-".PadLeft(value.Length, '-'))
                {
                    result = "/".PadLeft(length, '/');
                }
                else
                {
                    result = value.PadLeft(length, '0');
                }
                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 四五舍六入
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static string count45(string num)
        {
            try
            {
                // Rounds on the truncated tenths digit: 5 or more adds one to the whole part. For
                // example "7.5" gives 75, digit 5, result "08"; "3.4" gives 34, digit 4, result
                // "03". The "00" format pads to at least two digits, so 100 or more gives three.
                double number = Convert.ToDouble(num);
                if ((int)(number * 10) % 10 >= 5)
                {
                    return ((int)number + 1).ToString("00");
                }
                else
                {
                    return ((int)number).ToString("00");
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 读写文件
        /// <summary>
        /// 保存至传统数据库
        /// </summary>
        /// <param name="Date"></param>
        public static void ConventionalDatabase(DateTime Date)
        {
            // Stores one day's records. The day-mode path list always has exactly one entry, so
            // [0] is either the file or its "缺少"-prefixed path; a missing automatic file still
            // yields a Sunlight filled with "//" values, so the day is stored as empty rather than
            // skipped.
            try
            {
                //读取电文件得到自动模式的实例对象
                string FilePath = getMonthAllAutoSunlightFilePathList(Date, Duration.Day)[0];
                Sunlight E_AUTO = screenAutoMinute(readAutoSunlightFile(FilePath));
                // When no minute row supplied a date, as for a missing or header-only file,
                // ObserveTime is still null here and the requested date is used.
                if (E_AUTO.ObserveTime == null)
                {
                    E_AUTO.ObserveTime = Date.ToString("yyyy-MM-dd");
                }
                List<Sunlight> sunlightList = new List<Sunlight>();
                sunlightList.Add(E_AUTO);
                //入库
                DataBase<List<Sunlight>>.SetSunlight(sunlightList);
                //写入手工模式模型
                if (Setting.getModel == 0)
                {
                    //读取电文件得到手工模式的实例对象
                    string ManualFilePath = getMonthAllManualSunlightFilePathList(Date, Duration.Day)[0];
                    // Manual records are read and stored in a second, separate database call, only
                    // when the working mode is 0.
                    Sunlight E_MANUAL = screenManualFile(ManualFilePath);
                    // A missing manual file leaves ObserveTime unset, so the requested date fills
                    // it in here too.
                    if (E_MANUAL.ObserveTime == null)
                    {
                        E_MANUAL.ObserveTime = Date.ToString("yyyy-MM-dd");
                    }
                    sunlightList = new List<Sunlight>();
                    sunlightList.Add(E_MANUAL);
                    //入库
                    DataBase<List<Sunlight>>.SetSunlight(sunlightList);
                }
            }
            catch(Exception ex)
            {
                // Failures are only logged, not rethrown, so the caller sees no error and nothing
                // after the failing step is stored.
                Log.writeErrLog(ex);
            }
        }

        /// <summary>
        /// 保存至传统数据库
        /// </summary>
        /// <param name="Date"></param>
        public static void BatchDatabase(DateTime Date)
        {
            // Stores a whole month. Unlike the day version, days whose file is missing are not
            // stored at all; their paths are collected and written to the run log instead.
            // MissingTip and FilePath are parallel lists, one tip per path, because writeRunLog
            // pairs them by index.
            try
            {
                List<String> MissingTip = new List<string>();
                List<String> FilePath = new List<string>();
                //读取电文件得到自动模式的实例对象
                List<string> AutoFilePathList = getMonthAllAutoSunlightFilePathList(Date, Duration.Month);
                List<Sunlight> AutoSunlightList = new List<Sunlight>();
                foreach (string SunlightFilePath in AutoFilePathList)
                {
                    if (!SunlightFilePath.Contains("缺少"))
                    {
                        Sunlight E_AUTO = screenAutoMinute(readAutoSunlightFile(SunlightFilePath));
                        AutoSunlightList.Add(E_AUTO);
                    }
                    else
                    {
                        MissingTip.Add("缺少文件：在补调入库时");
                        FilePath.Add(SunlightFilePath);
                    }
                }
                //入库
                DataBase<List<Sunlight>>.SetSunlight(AutoSunlightList);
                if (MissingTip.Count() != 0)
                {
                    Log.writeRunLog(MissingTip, FilePath);
                    // Cleared so the manual pass below logs only its own missing files.
                    MissingTip.Clear();
                    FilePath.Clear();
                }

                //写入手工模式模型
                if (Setting.getModel == 0)
                {
                    //读取电文件得到手工模式的实例对象
                    List<Sunlight> ManualSunlightList = new List<Sunlight>();
                    List<string> ManualFilePathList = getMonthAllManualSunlightFilePathList(Date, Duration.Month);
                    foreach (string ManualSunlightFilePath in ManualFilePathList)
                    {
                        if (!ManualSunlightFilePath.Contains("缺少"))
                        {
                            // Only existing files reach screenManualFile in this loop, so its own
                            // missing-file log entry is never written here; missing manual days
                            // are logged through MissingTip instead.
                            Sunlight E_MANUAL = screenManualFile(ManualSunlightFilePath);
                            ManualSunlightList.Add(E_MANUAL);
                        }
                        else
                        {
                            MissingTip.Add("缺少文件：在补调入库时");
                            FilePath.Add(ManualSunlightFilePath);
                        }
                    }
                    //入库
                    DataBase<List<Sunlight>>.SetSunlight(ManualSunlightList);
                    if (MissingTip.Count() != 0)
                    {
                        Log.writeRunLog(MissingTip, FilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike ConventionalDatabase, the error is logged and then passed on to the
                // caller.
                Log.writeErrLog(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 得到自动模式某月的文件路径列表
        /// </summary>
        /// <param name="Date"></param>
        /// <returns></returns>
        public static List<string> getMonthAllAutoSunlightFilePathList(DateTime Date, Duration dur)
        {
            // Names follow <station ID>_sunlight_value_<yyyyMMdd>.txt under the automatic-mode
            // folder. Month mode returns one entry per calendar day in day order, 28 to 31
            // entries; day mode returns exactly one. Absent files stay in the list with a "缺少"
            // prefix, so callers can report them and day-mode callers can index [0].
            try
            {
                List<string> FilePathList = new List<string>();
                //在月入库时
                if (dur == Duration.Month)
                {
                    // Moves the date to the first of its month, so AddDays(i) walks from day 1 to
                    // the last day counted by DaysInMonth.
                    Date = Convert.ToDateTime(string.Format("{0}-{1}-01 00:00:00", Date.Year, Date.Month));
                    int DateCount = System.DateTime.DaysInMonth(Date.Year, Date.Month);
                    for (int i = 0; i < DateCount; i++)
                    {
                        string FilePath = Setting.getAutoFilePath + string.Format(@"{0}_sunlight_value_{1}.txt", Setting.getStationID, Date.AddDays(i).ToString(@"yyyyMMdd"));
                        if (File.Exists(FilePath))
                        {
                            FilePathList.Add(FilePath);
                        }
                        else
                        {
                            FilePathList.Add("缺少" + FilePath);
                        }
                    }
                }
                else
                {
                    string FilePath = Setting.getAutoFilePath + string.Format(@"{0}_sunlight_value_{1}.txt", Setting.getStationID, Date.ToString(@"yyyyMMdd"));
                    if (File.Exists(FilePath))
                    {
                        FilePathList.Add(FilePath);
                    }
                    else
                    {
                        FilePathList.Add("缺少" + FilePath);
                    }
                }
                return FilePathList;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 得到自动模式数据电文文件的实例对象
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static List<Minute> readAutoSunlightFile(string filePath)
        {
            // Returns null for a "缺少" path, which screenAutoMinute turns into an all-missing
            // record. The file is opened with FileShare.ReadWrite so it can be read while another
            // process still holds it open for writing.
            try
            {
                if (filePath.Contains("缺少"))
                {
                    return null;
                }
                else
                {
                    float StationHight = 0.0f;
                    string Date = "";
                    List<Minute> minuteList = new List<Minute>();
                    using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (StreamReader reader = new StreamReader(stream, Encoding.Default))
                        {
                            string lineData; int index = 0;
                            //一行一行读
                            while ((lineData = reader.ReadLine()) != null)
                            {
                                if (index == 0)
                                {
                                    // The first line is a header read at fixed zero-based columns:
                                    // characters 6 to 13 give the date, rebuilt as yyyy-MM-dd, and
                                    // characters 29 to 33 the station height; every later line is
                                    // a minute row carrying both values.
                                    Date = lineData.Substring(6, 4) + "-" + lineData.Substring(10, 2) + "-" + lineData.Substring(12, 2);
                                    StationHight = float.Parse(lineData.Substring(29, 5));
                                }
                                else
                                {
                                    Minute minute = new Minute();

                                    minute.Date = Date;
                                    // Fixed columns of a minute row: 4 to 7 the time as HHmm, 8
                                    // the sunshine flag, 9 and 10 the hour total, 11 to 13 the day
                                    // total, all kept as text for screenAutoMinute to check.
                                    minute.TM = lineData.Substring(4, 4);
                                    minute.isSunlight = lineData.Substring(8, 1);
                                    minute.hourTotal = lineData.Substring(9, 2);
                                    minute.dayTotal = lineData.Substring(11, 3);
                                    minute.stationHight = StationHight;

                                    minuteList.Add(minute);
                                }
                                index += 1;
                            }
                            reader.Dispose(); reader.Close();
                        }
                        stream.Dispose(); stream.Close();
                    }

                    return minuteList;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 筛选自动模式分钟值
        /// </summary>
        /// <param name="autoMinuteList"></param>
        /// <returns></returns>
        public static Sunlight screenAutoMinute(List<Minute> autoMinuteList)
        {
            // Builds an automatic-mode record, Model "0", from one day's minute rows, or an
            // all-missing record when the list is null. Only rows on the hour, minutes "00", are
            // used, and each gives one of 24 hourly values in tenths of an hour.
            try
            {
                if (autoMinuteList != null)
                {
                    Sunlight E = new Sunlight(true);

                    #region 读取setting配置信息
                    // Coordinates lose their decimal point, so 30.5 becomes "305"; heights are
                    // scaled by ten and zero-padded to five characters, so 12.5 becomes "00125".
                    E.Latitude = Setting.getLatitude.ToString(CultureInfo.InvariantCulture).Replace(".", "");
                    E.Longitude = Setting.getLongitude.ToString(CultureInfo.InvariantCulture).Replace(".", "");
                    E.StationHight = (Setting.getStationHight * 10).ToString().PadLeft(5, '0');
                    E.BaroceptorHight = (Setting.getBaroceptorHight * 10).ToString().PadLeft(5, '0');
                    //日总值
                    E.DayValue = "000";
                    //观测时间为空
                    E.Time = "";
                    #endregion

                    #region 筛选分钟值
                    // Slot i holds hour i+1, and the row stamped 0000 counts as hour 24 and lands
                    // in the last slot; slots no row fills stay null and are written as "//"
                    // below.
                    string[] hourList = new string[24];
                    foreach (Minute minute in autoMinuteList)
                    {
                        // Every row overwrites ObserveTime with the same header date, so the
                        // record takes the file's date whenever at least one minute row exists.
                        E.ObserveTime = minute.Date;
                        // A blank or "----" time is skipped, and only HH00 rows pass; Substring(2,
                        // 2) assumes the time has four characters.
                        if (minute.TM != "" && minute.TM != "----" && minute.TM.Substring(2, 2) == "00")
                        {
                            if (minute.TM.Substring(0, 2) != "00")
                            {
                                if (minute.isSunlight != "" && minute.isSunlight != "-" && minute.hourTotal != "--")
                                {
                                    // hourTotal is minutes of sunshine in the hour, converted to
                                    // tenths of an hour and rounded by count45: "45" gives 45 / 60
                                    // * 10 = 7.5, written as "08". A blank or "-" flag, or a "--"
                                    // total, writes "//" instead.
                                    hourList[int.Parse(minute.TM.Substring(0, 2)) - 1] = count45((float.Parse(minute.hourTotal) / 60d * 10d).ToString());
                                }
                                else
                                {
                                    hourList[int.Parse(minute.TM.Substring(0, 2)) - 1] = "//";
                                }
                            }
                            else
                            {
                                if (minute.isSunlight != "" && minute.isSunlight != "-" && minute.hourTotal != "--")
                                {
                                    hourList[23] = count45((float.Parse(minute.hourTotal) / 60d * 10d).ToString());
                                }
                                else
                                {
                                    hourList[23] = "//";
                                }
                            }
                            // Each on-the-hour row with a dash-free total overwrites DayValue, so
                            // the last such row decides it; if none has one, the "000" set above
                            // stays.
                            if (minute.dayTotal != "" && !minute.dayTotal.Contains("-"))
                            {
                                E.DayValue = minute.dayTotal;
                            }
                        }
                    }
                    #endregion

                    #region 小时值加空格
                    // The 24 values are appended in slot order, each followed by a space, so the
                    // string ends with a space before the day total is written after it.
                    foreach (string hour in hourList)
                    {
                        if (hour == null)
                        {
                            E.HourValue += "// ";
                        }
                        else
                        {
                            E.HourValue += hour + " ";
                        }
                    }
                    #endregion

                    E.Model = "0";
                    return E;
                }
                else
                {
                    // A null list, meaning a missing file, gives 24 "//" hour values and a "///"
                    // day total with the same station fields; ObserveTime and Time are not set
                    // here, so callers fill in the date.
                    Sunlight E = new Sunlight(true);

                    #region 读取setting配置信息
                    E.Latitude = Setting.getLatitude.ToString(CultureInfo.InvariantCulture).Replace(".", "");
                    E.Longitude = Setting.getLongitude.ToString(CultureInfo.InvariantCulture).Replace(".", "");
                    E.StationHight = (Setting.getStationHight * 10).ToString().PadLeft(5, '0');
                    E.BaroceptorHight = (Setting.getBaroceptorHight * 10).ToString().PadLeft(5, '0');
                    //清空小时值和日值
                    for (int i = 0; i < 24; i++)
                    {
                        E.HourValue += "// ";
                    }
                    E.DayValue = "///";
                    E.Model = "0";
                    #endregion

                    return E;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 得到手工模式某月的文件路径列表
        /// </summary>
        /// <param name="Date"></param>
        /// <returns></returns>
        public static List<string> getMonthAllManualSunlightFilePathList(DateTime Date, Duration dur)
        {
            // Manual files live in a yyyyMM subfolder of the manual-mode folder and are named
            // Z_SURF_I_<station ID>_<yyyyMMdd>000000_O_AWS-SS_DAY, optionally followed by a
            // correction suffix from -CCA to -CCX. Each day's template is resolved to the
            // highest-lettered suffix that exists.
            try
            {
                List<string> FilePathList = new List<string>();
                //后缀
                //ABC.txt
                //ABC-CCA.txt
                //ABC-CCB.txt
                //.
                //.
                //.
                //ABC-CCX.txt
                string[] CCx = { "", "-CCA", "-CCB", "-CCC", "-CCD", "-CCE", "-CCF", "-CCG",
                                    "-CCH", "-CCI", "-CCJ", "-CCK", "-CCL", "-CCM", "-CCN",
                                    "-CCO", "-CCP", "-CCQ", "-CCR", "-CCS", "-CCT", "-CCU",
                                    "-CCV", "-CCW", "-CCX"};
                //在月入库时
                if (dur == Duration.Month)
                {
                    // Moves the date to the first of its month; the subfolder below is built from
                    // this date, so every day of the month is looked up in the same yyyyMM folder.
                    Date = Convert.ToDateTime(string.Format("{0}-{1}-01 00:00:00", Date.Year, Date.Month));
                    int DateCount = System.DateTime.DaysInMonth(Date.Year, Date.Month);
                    for (int i = 0; i < DateCount; i++)
                    {
                        string FilePath = Setting.getManualFilePath + Date.ToString(@"yyyyMM") + @"\" + string.Format(@"Z_SURF_I_{0}_{1}_O_AWS-SS_DAY[-CCx].txt", Setting.getStationID, Date.AddDays(i).ToString(@"yyyyMMdd000000"));
                        // Scanning from -CCX down to no suffix, the first name that exists
                        // replaces the placeholder; after that the path has no placeholder left,
                        // so later iterations change nothing. With the plain file and -CCB
                        // present, the result ends in -CCB.
                        for (int j = 24; j >= 0; j--)
                        {
                            if (File.Exists(FilePath.Replace(@"[-CCx]", CCx[j])))
                            {
                                FilePath = FilePath.Replace(@"[-CCx]", CCx[j]);
                            }
                        }
                        // No candidate existed: the placeholder is dropped, so the path that gets
                        // the "缺少" prefix shows the plain name.
                        if (FilePath.Contains(@"[-CCx]"))
                        {
                            FilePath = FilePath.Replace(@"[-CCx]", "");
                        }
                        if (File.Exists(FilePath))
                        {
                            FilePathList.Add(FilePath);
                        }
                        else
                        {
                            FilePathList.Add("缺少" + FilePath);
                        }
                    }
                }
                //在日入库时
                else
                {
                    // The single-day path uses the same template and the same highest-suffix
                    // search as the month loop.
                    string FilePath = Setting.getManualFilePath + Date.ToString(@"yyyyMM") + @"\" + string.Format(@"Z_SURF_I_{0}_{1}_O_AWS-SS_DAY[-CCx].txt", Setting.getStationID, Date.ToString(@"yyyyMMdd000000"));
                    for (int j = 24; j >= 0; j--)
                    {
                        if (File.Exists(FilePath.Replace(@"[-CCx]", CCx[j])))
                        {
                            FilePath = FilePath.Replace(@"[-CCx]", CCx[j]);
                        }
                    }
                    if (FilePath.Contains(@"[-CCx]"))
                    {
                        FilePath = FilePath.Replace(@"[-CCx]", "");
                    }
                    if (File.Exists(FilePath))
                    {
                        FilePathList.Add(FilePath);
                    }
                    else
                    {
                        FilePathList.Add("缺少" + FilePath);
                    }
                }
                return FilePathList;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 得到手工模式数据电文文件的实例对象
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static Sunlight screenManualFile(string filePath)
        {
            // Reads a manual-mode file as whitespace-separated tokens at fixed positions: token 4
            // starts with the date as yyyyMMdd, tokens 5 to 28 are the 24 hourly values and token
            // 29 is the day total ending in "=". A file with fewer than 30 tokens makes the
            // indexing throw, which is rethrown.
            try
            {
                Sunlight E = new Sunlight(true);
                List<string> Tip = new List<string>();
                List<string> tip_Sub = new List<string>();
                if (!filePath.Contains("缺少"))
                {
                    using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (StreamReader reader = new StreamReader(stream, Encoding.Default))
                        {
                            //每个空格分开读取手工模式文件内容
                            string[] valueArray = reader.ReadToEnd().Split(new char[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                            //得到观测时间
                            E.ObserveTime = valueArray[4].Substring(0, 4) + "-" + valueArray[4].Substring(4, 2) + "-" + valueArray[4].Substring(6, 2);
                            E.Latitude = Setting.getLatitude.ToString(CultureInfo.InvariantCulture).Replace(".", "");
                            E.Longitude = Setting.getLongitude.ToString(CultureInfo.InvariantCulture).Replace(".", "");
                            E.StationHight = (Setting.getStationHight * 10).ToString().PadLeft(5, '0');
                            E.BaroceptorHight = (Setting.getBaroceptorHight * 10).ToString().PadLeft(5, '0');
                            E.Time = "";
                            for (int i = 0; i < valueArray.Count(); i++)
                            {
                                if (i >= 5 && i <= 28)
                                {
                                    // Tokens are copied as written, each followed by a space,
                                    // matching the HourValue layout of the automatic records so
                                    // both write alike in the summary file.
                                    E.HourValue += valueArray[i] + " ";
                                }
                            }
                            //去除日总值中的=字符
                            E.DayValue = valueArray[29].Replace("=", "");
                            reader.Dispose();
                            reader.Close();
                        }
                        stream.Dispose(); stream.Close();
                    }
                }
                else
                {
                    // A "缺少" path gives an all-missing record and one run-log entry with the
                    // prefix stripped from the path; ObserveTime is left unset for the caller to
                    // fill in.
                    for (int i = 0; i < 24; i++)
                    {
                        E.HourValue += "// ";
                    }
                    E.DayValue = "///";
                    //经度
                    //纬度
                    E.Longitude = Setting.getLongitude.ToString(CultureInfo.InvariantCulture).Replace(".", "");
                    E.Latitude = Setting.getLatitude.ToString(CultureInfo.InvariantCulture).Replace(".", "");
                    E.StationHight = (Setting.getStationHight * 10).ToString().PadLeft(5, '0');
                    E.BaroceptorHight = (Setting.getBaroceptorHight * 10).ToString().PadLeft(5, '0');
                    Tip.Add("【缺少文件】缺少人工数据文件：");
                    tip_Sub.Add(filePath.Replace("缺少", ""));
                }
                if (Tip.Count != 0)
                {
                    Log.writeRunLog(Tip, tip_Sub);
                }

                // Model "1" marks manual records, as "0" marks automatic ones.
                E.Model = "1";
                return E;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 生成汇总文件
        /// 在月入库前更正
        /// </summary>
        /// <param name="Date"></param>
        public static void createIntegrationFile(DateTime Date)
        {
            // Writes the month's summary file: a header line, an "SA" section with one line per
            // automatic record and an "SM" section with one line per manual record, each section
            // closed by "=". The name carries the current timestamp and the month, and correctCCx
            // picks its correction suffix and the CCX code written at the end of the header.
            try
            {
                #region 更正检查
                string name = string.Format(@"Z_SURF_I_{0}_{1}_O_sunlight-TEMP-{2}[-CCx].txt", Setting.getStationID, DateTime.Now.ToString(@"yyyyMMddHHmmss"), Date.ToString(@"yyyyMM"));
                List<Sunlight> sunlightList = new List<Sunlight>();
                // Both lists come from the database, so the month has to be stored first; each
                // section lists records in the order GetSunlight returns them.
                sunlightList = DataBase<List<Sunlight>>.GetSunlight(Date, DataBase<List<Sunlight>>.Duration.Month, DataBase<List<Sunlight>>.Model.Auto);
                List<Sunlight> sunlightList_Sub = new List<Sunlight>();
                sunlightList_Sub = DataBase<List<Sunlight>>.GetSunlight(Date, DataBase<List<Sunlight>>.Duration.Month, DataBase<List<Sunlight>>.Model.Manual);
                string backupName = "";
                string CCX = null;
                #endregion

                #region 创建
                // correctCCx runs before the writer opens, so CCX and backupName are set before
                // the header and the marker file use them; if all suffixes are taken, it throws
                // and no file is written.
                using (StreamWriter writer = new StreamWriter(Setting.getIntegrationFilePath + HandleFile.correctCCx(name, out CCX, out backupName), true))
                {
                    #region 头文件
                    writer.Write(Setting.getStationID);
                    writer.Write(" ");
                    string Latitude = "";
                    // Latitude becomes its integer digits, padded to two, plus decimals padded to
                    // four: 30.5 gives "30" + "5000" = "305000", and a whole number gets "0000".
                    // Longitude below pads to three integer digits the same way, so 120.25 gives
                    // "1202500".
                    string[] strSplit = Setting.getLatitude.ToString(CultureInfo.InvariantCulture).Split('.');
                    if (strSplit.Count() > 1)
                    {
                        strSplit[0] = strSplit[0].PadLeft(2, '0');
                        Latitude = strSplit[0] + strSplit[1].PadRight(4, '0');
                    }
                    else
                    {
                        strSplit[0] = strSplit[0].PadLeft(2, '0');
                        Latitude = strSplit[0] + "0000";
                    }
                    writer.Write(Latitude);

                    writer.Write(" ");
                    string Longitude = "";
                    strSplit = Setting.getLongitude.ToString(CultureInfo.InvariantCulture).Split('.');
                    if (strSplit.Count() > 1)
                    {
                        strSplit[0] = strSplit[0].PadLeft(3, '0');
                        Longitude = strSplit[0] + strSplit[1].PadRight(4, '0');
                    }
                    else
                    {
                        strSplit[0] = strSplit[0].PadLeft(3, '0');
                        Longitude = strSplit[0] + "0000";
                    }
                    writer.Write(Longitude);
                    writer.Write(" ");
                    // The header takes station and barometer height from the first automatic
                    // record, so a month with no automatic records throws here; the error is
                    // logged and rethrown.
                    writer.Write(sunlightList[0].StationHight);
                    writer.Write(" ");
                    // This stored barometer height is written as slashes instead of the number.
                    if (sunlightList[0].BaroceptorHight == "99990")
                    {
                        writer.Write("/////");
                    }
                    else
                    {
                        writer.Write(sunlightList[0].BaroceptorHight);
                    }
                    writer.Write(" ");
                    writer.Write(Date.ToString("yyyy"));
                    writer.Write(" ");
                    writer.Write(Date.ToString("MM"));
                    writer.Write(" ");
                    writer.Write(CCX);
                    writer.Write("\r\n");
                    #endregion

                    writer.Write("SA");
                    // Each record line is its hourly values followed directly by the day total and
                    // ",.".
                    foreach (Sunlight S in sunlightList)
                    {
                        writer.Write("\r\n");
                        writer.Write(S.HourValue);
                        writer.Write(S.DayValue);
                        writer.Write(",.");
                    }
                    writer.Write("=");
                    writer.Write("\r\n");
                    writer.Write("SM");
                    foreach (Sunlight S in sunlightList_Sub)
                    {
                        writer.Write("\r\n");
                        writer.Write(S.HourValue);
                        writer.Write(S.DayValue);
                        writer.Write(",.");
                    }
                    writer.Write("=");
                    writer.Write("\r\n");
                    writer.Write("??????");
                    writer.Dispose(); writer.Close();
                }

                //备份至运行目录文件夹
                using (StreamWriter writer = new StreamWriter(Setting.getRunDirectoryPath + "\\dataset\\" + backupName, true))
                {
                    // Opening and closing an appending writer leaves an empty file named
                    // backupName in the dataset folder; correctCCx checks these files to choose
                    // the next suffix for the same month.
                    writer.Dispose(); writer.Close();
                }
                #endregion
            }
            catch (Exception ex)
            {
                Log.writeErrLog(ex);
                throw;
            }
        }
        
        /// <summary>
        /// 更正检查 
        /// </summary>
        /// <param name="originalFileName"></param>
        /// <param name="CCX"></param>
        /// <param name="backupName"></param>
        /// <returns></returns>
        public static string correctCCx(string originalFileName, out string CCX, out string backupName)
        {
            // P is the marker path: the run directory's dataset folder plus the name without its
            // first 46 characters, the same form backupName takes below.
            string P = Setting.getRunDirectoryPath + "\\dataset\\" + originalFileName.Remove(0, 46);
            try
            {
                //后缀
                string[] CCx = { "-CCA", "-CCB", "-CCC", "-CCD", "-CCE", "-CCF", "-CCG",
                                   "-CCH", "-CCI", "-CCJ", "-CCK", "-CCL", "-CCM", "-CCN",
                                   "-CCO", "-CCP", "-CCQ", "-CCR", "-CCS", "-CCT", "-CCU",
                                   "-CCV", "-CCW", "-CCX"};
                // With no plain marker, this is the first file: CCX is "000" and no suffix is
                // added. Otherwise the first suffix from -CCA to -CCX without a marker is used, so
                // with the plain and -CCA markers present the name gets -CCB and CCX is "CCB".
                // When all 24 are taken, the outs get "NNN" and the plain name and an exception is
                // thrown.
                if (File.Exists(P.Replace("[-CCx]", "")))
                {
                    foreach (string s in CCx)
                    {
                        if (!File.Exists(P.Replace("[-CCx]", s)))
                        {
                            CCX = s.Replace("-", "");
                            backupName = originalFileName.Replace("[-CCx]", s).Remove(0, 46);
                            return originalFileName.Replace("[-CCx]", s);
                        }
                    }
                    CCX = "NNN";
                    backupName = originalFileName.Replace("[-CCx]", "").Remove(0, 46);
                    throw new Exception("文件更正标识已用完");
                }
                else
                {
                    CCX = "000";
                    backupName = originalFileName.Replace("[-CCx]", "").Remove(0, 46);
                    return originalFileName.Replace("[-CCx]", "");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 生成压缩文件
        /// </summary>
        /// <param name="Date"></param>
        public static string createZipFile(DateTime Date)
        {
            // Zips all of the month's existing automatic daily files into one archive in the
            // integration folder, named like the summary file but with VALUE and .txt.zip, and
            // returns the archive path. Missing days are removed from the list, not reported.
            string filePath = string.Empty;
            string name = string.Format(@"Z_SURF_I_{0}_{1}_O_sunlight-VALUE-{2}[-CCx].txt.zip", Setting.getStationID, DateTime.Now.ToString(@"yyyyMMddHHmmss"), Date.ToString(@"yyyyMM"));
            try
            {
                string backupName = "";
                string CCX = null;
                filePath = Setting.getIntegrationFilePath + HandleFile.correctCCx(name, out CCX, out backupName);
                ZipHelper Z = new ZipHelper();
                List<string> filePathList = HandleFile.getMonthAllAutoSunlightFilePathList(Date, Duration.Month);
                // Removes "缺少" entries in place; i advances only when nothing was removed, so no
                // entry is skipped after RemoveAt shifts the list.
                int i = 0;//去除缺少的文件
                while (i < filePathList.Count())
                {
                    if (filePathList[i].Contains("缺少"))
                    {
                        filePathList.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                Z.ZipManyFilesOrDictorys(filePathList, filePath, null);
                //备份至运行目录文件夹
                using (StreamWriter writer = new StreamWriter(Setting.getRunDirectoryPath + "\\dataset\\" + backupName, true))
                {
                    // Leaves the empty marker file, so the next zip for this month takes the next
                    // correction suffix.
                    writer.Dispose(); writer.Close();
                }
            }
            catch (Exception ex)
            {
                Log.writeErrLog(ex);
                throw;
            }
            // filePath is always set by this point: if correctCCx throws, the exception is
            // rethrown before the return.
            return filePath;
        }
        #endregion

        /// <summary>
        /// 定义两个枚举值：日 月
        /// </summary>
        public enum Duration
        {
            /// <summary>
            /// Day makes the path-list methods return a single path for the given date; Month makes
            /// them return one path per day of that date's month.
            /// </summary>
            Day, Month
        }
    }
}
