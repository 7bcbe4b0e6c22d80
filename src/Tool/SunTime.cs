/*
 * Computes a day's sunrise and sunset for a station given as degree and minute strings, in a fixed
 * UTC+8 zone. GetSunTime turns the coordinates into radians and the date into days since
 * 2000-01-01, then calls SunRiseSetTime once for rise and once for set. That method uses sunLat
 * for the Sun's position and rad2rrad to keep the hour-angle gap within half a day, and timeStr
 * renders each result as HH:mm:ss. The strings are stored in the public SunRiseTime and SunSetTime
 * fields, put on dt's date, and shifted either by GetRealSunTime (longitude offset plus a yearly
 * series) or by CalTotalMinute (longitude offset alone); each call overwrites the fields.
 */
using System;
using System.Linq;

namespace SunlightParalleObservation.Tool
{
    public class SunTime
    {
        /// <summary>
        /// 日出时分
        /// </summary>
        public String SunRiseTime;
        /// <summary>
        /// 日落时分
        /// </summary>
        public String SunSetTime;

        /// <summary>
        /// Equals 180·3600/π, the number of arc-seconds in a radian, so dividing an arc-second
        /// quantity by it yields radians, as SunRiseSetTime does.
        /// </summary>
        private Double rad = 206264.80624709636;

        /// <summary>
        /// 度分秒格式转换为度
        /// </summary>
        /// <param name="value">经度原始格式(DDDMMSS)</param>
        /// <returns>度经度(DDD.ddd)</returns>
        private double ConvDMS(String value)
        {
            double f;
            try
            {
                // Splits a DDDMMSS number by place value: for "1162530", dLong is 116, and the
                // remainder 2530 gives 25 minutes (0.41667°) and 30 seconds (0.00833°), so the
                // result is about 116.425.
                f = Convert.ToDouble(value);
                double db = f / 10000;
                int dLong = (int)Math.Floor(db);  //System.Math.Floor(v)返回小于或等于指定双精度浮点数的最大整数值
                f = f - (dLong * 10000);
                int iByte = (int)Math.Floor(f / 100);
                double dByte = iByte / 60.0;
                f = f - (iByte * 100);
                double w = f / 60 / 60;
                double result = dLong + dByte + w;
                return result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 将弧度规范到(-π, π]区间
        /// </summary>
        /// <param name="v">弧度值</param>
        /// <returns>规范后的弧度值</returns>
        private double rad2rrad(double v)
        {
            try
            {
                // C# % keeps the sign of v, leaving it in (-2π, 2π), and the two tests shift it
                // once into (-π, π]; e.g. 4 becomes 4 − 2π ≈ −2.283, and −4 becomes about 2.283.
                v %= 2 * Math.PI;
                if (v <= -Math.PI)
                    return v + 2 * Math.PI;
                if (v > Math.PI)
                    return v - 2 * Math.PI;
                return v;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 将儒略日的时间部分转为时分秒字符串
        /// </summary>
        /// <param name="jd">儒略日</param>
        /// <returns>HH:mm:ss格式的时间</returns>
        private String timeStr(double jd)
        {
            try
            {
                // The half-day shift makes a whole-number input read as noon: 0 gives "12:00:00",
                // and 0.25 gives 0.75 × 24 = 18 hours, "18:00:00".
                double v = jd + 0.5;
                v = (v - Math.Floor(v)) * 24;

                double h = Math.Floor(v);
                v = (v - h) * 60;
                double m = Math.Floor(v);
                v = (v - m) * 60;
                double s = Math.Floor(v + 0.5);

                // Seconds are rounded, so 59.6 becomes 60 and is carried into the minute, and a
                // minute of 60 is then carried into the hour.
                if (Convert.ToInt32(s) > 59)
                {
                    m++;
                    s = 0;
                }
                if (Convert.ToInt32(m) > 59)
                {
                    h++;
                    m = 0;
                }
                return string.Format("{0:d2}", (Convert.ToInt32(h))) + ":" + string.Format("{0:d2}", (Convert.ToInt32(m))) + ":" + string.Format("{0:d2}", (Convert.ToInt32(s)));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 计算太阳地心黄经
        /// </summary>
        /// <param name="t">儒略世纪</param>
        /// <returns>太阳地心黄经(弧度制)</returns>
        private double sunLat(double t)
        {
            try
            {
                // The quadratic correction is in seconds; dividing by 86400 and then 36525 turns
                // it into centuries before it is added to t.
                t += (32.0 * (t + 1.8) * (t + 1.8) - 20) / 86400 / 36525;
                double result = 4.895062166e+7 + 6.283319653318e+9 * t + 53 * t * t - 994 + 334166 * Math.Cos(4.669257 + 628.307585 * t) + 3489 * Math.Cos(4.6261 + 1256.61517 * t) + 2060.6 * Math.Cos(2.67823 + 628.307585 * t) * t;
                return result / 1e+7;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 计算日出或日落时刻
        /// </summary>
        /// <param name="JDays">儒略日</param>
        /// <param name="Longitude">经度(弧度制,向西为正)</param>
        /// <param name="Latitude">纬度(弧度制,向北为正)</param>
        /// <param name="TimeZ">时区偏移(日)，中国为8.0/24</param>
        /// <param name="RiseSet">是否日出，日出为真，日落为假</param>
        /// <returns>日出或日落时刻的儒略日，无日出日落时为0</returns>
        private double SunRiseSetTime(double JDays, Double Longitude, Double Latitude, double TimeZ, bool RiseSet)
        {
            try
            {
                // The day count arrives in local time; subtracting TimeZ works in UT, and each
                // return adds it back so the result is local again.
                JDays -= TimeZ;
                double t = JDays / 36525;
                double lat = sunLat(t);
                double sinlat = Math.Sin(lat);
                double coslat = Math.Cos(lat);
                double st = 2 * Math.PI * (0.779057273264 + 1.0027378119113546 * JDays) + (0.014506 + 4612.15739966 * t + 1.39667721 * t * t) / rad;
                double d = (84381.406 - 46.836769 * t) / rad;
                double ra = Math.Atan2(sinlat * Math.Cos(d), coslat);
                double dec = Math.Asin(Math.Sin(d) * sinlat);
                // Cosine of the hour angle at which the Sun stands 3000 arc-seconds (50
                // arc-minutes) below the horizon at this latitude.
                double cosRD = (Math.Sin(-3000 / rad) - Math.Sin(Latitude) * Math.Sin(dec)) / (Math.Cos(Latitude) * Math.Cos(dec));
                // Outside (-1, 1) the Sun never reaches that altitude on this day, and 0 is
                // returned; timeStr then yields "12:00:00".
                if (cosRD >= 1 || cosRD <= -1)
                    return 0;
                double RS = -Math.Acos(cosRD);
                double tHour = st - Longitude - ra;
                // The rise hour angle is −acos(cosRD) and the set one +acos(cosRD). The gap from
                // the current hour angle tHour is brought into (-π, π] and divided by 2π, and that
                // fraction of a day is subtracted from JDays.
                if (RiseSet)
                    return JDays - rad2rrad(tHour - RS) / (2 * Math.PI) + TimeZ;
                else
                    return JDays - rad2rrad(tHour + RS) / (2 * Math.PI) + TimeZ;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 计算与东经120度的经度时差(分钟)
        /// </summary>
        /// <param name="du">度(String)</param>
        /// <param name="fen">分(String)</param>
        /// <returns></returns>
        public int CalTotalMinute(String du, String fen)
        {
            try
            {
                double rst;
                //北京时区为东经120度，每度4分钟
                rst = ((Convert.ToInt32(du) + (Convert.ToDouble(fen) / 60.0)) - 120) * 4;
                //Math.Abs 求绝对值
                double rst2 = Math.Abs(rst);
                // Offsets of a minute or less are returned truncated as they are. For −14.333,
                // rst2 × 100 = 1433.3, whose last two digits give tss ≈ 33.3 > 32, so rst becomes
                // −15.333 and the cast returns −15.
                if (rst2 > 1)
                {
                    rst2 *= 100;
                    double tst = rst2;
                    double tss = tst % 100;
                    if (rst > 0 && tss > 65)
                    {
                        if (rst > 0)
                        {
                            rst++;
                        }
                    }
                    else if (rst < 0 && tss > 32)
                    {
                        rst--;
                    }
                }
                // The cast truncates toward zero, so 14.9 returns 14 and −14.9 returns −14.
                return (int)rst;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 计算日出日落时间
        /// </summary>
        /// <param name="dt">取得参数的时间</param>
        /// <param name="Longitude">经度</param>
        /// <param name="Latitude">纬度</param>
        /// <param name="isSumTime">是否计算真太阳时，默认计算</param>
        /// <returns>一个结果类，包含日出时间，日落时间</returns>
        public SunTimeResult GetSunTime(DateTime dt, String[] Longitude/*经度*/, String[] Latitude/*纬度*/, bool isSumTime = true)
        {
            try
            {
                // A coordinate with no fraction part, such as the single string "116", gets "0000"
                // as its minute part.
                if (Longitude.Count() < 2)
                {
                    Longitude = new string[2] { Longitude[0], "0000" };
                }
                if (Latitude.Count() < 2)
                {
                    Latitude = new string[2] { Latitude[0], "0000" };
                }

                // Padding makes "5" into "5000", so Substring(0, 2) reads "50", i.e. 50 minutes;
                // when the array had two elements, this writes into the caller's array.
                Longitude[1] = Longitude[1].PadRight(4, '0');
                Latitude[1] = Latitude[1].PadRight(4, '0');

                double dt2K;   //2000年1月1日0时起算的天数

                //经度
                double tLong = -(Convert.ToInt32(Longitude[0]) + Convert.ToInt32(Longitude[1].Substring(0, 2)) / 60.0) / 180.0 * Math.PI;
                //纬度
                double tLat = (Convert.ToInt32(Latitude[0]) + Convert.ToInt32(Latitude[1].Substring(0, 2)) / 60.0) / 180.0 * Math.PI;
                double TimeZone = 8.0 / 24;

                // TotalDays keeps dt's time of day as a fraction, so the same date at different
                // times gives slightly different results.
                dt2K = (dt - DateTime.Parse("2000-01-01")).TotalDays;

                double d;

                //日出日落时分计算
                d = SunRiseSetTime(dt2K, tLong, tLat, TimeZone, true);
                SunRiseTime = timeStr(d);

                d = SunRiseSetTime(dt2K, tLong, tLat, TimeZone, false);
                SunSetTime = timeStr(d);

                DateTime start = new DateTime();
                DateTime end = new DateTime();
                if (isSumTime)
                {
                    // Puts the computed time on dt's date and parses it back; GetRealSunTime then
                    // shifts it by the longitude and yearly corrections.
                    start = GetRealSunTime(DateTime.Parse(dt.ToString("yyyy-MM-dd " + SunRiseTime)), Longitude, Latitude);
                    end = GetRealSunTime(DateTime.Parse(dt.ToString("yyyy-MM-dd " + SunSetTime)), Longitude, Latitude);
                }
                else
                {
                    // Without the true-solar-time correction, both times move by the same
                    // whole-minute longitude offset.
                    int sunTime = CalTotalMinute(Longitude[0], Longitude[1].Substring(0, 2));
                    start = DateTime.Parse(dt.ToString("yyyy-MM-dd " + SunRiseTime)).AddMinutes(sunTime);
                    end = DateTime.Parse(dt.ToString("yyyy-MM-dd " + SunSetTime)).AddMinutes(sunTime);
                }
                return new SunTimeResult(start, end);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 转为地方太阳时
        /// </summary>
        /// <param name="ddt">日出/日落时间</param>
        /// <param name="strB">经度(度、分)</param>
        /// <param name="strA">纬度(度、分)，未参与计算</param>
        /// <returns>地方太阳时</returns>
        public static DateTime GetRealSunTime(DateTime ddt, String[] strB, String[] strA)
        {
            try
            {
                //先算出时区
                //360(度) / 24(时) = 15(度/每时)
                double rst = (Convert.ToDouble(strB[0]) + Convert.ToDouble(strB[1].Substring(0, 2)) / 60.0) / 15;
                double drs;
                //太阳赤纬
                double L, g;
                double s = ddt.Hour + ddt.Minute / 60.0;
                //格林尼治平均太阳时-转换后时区
                g = (s - rst) / 24.0;
                // L depends only on the year: for 2021, 36 years after 1985, it is 79.6764 +
                // 8.7192 − 9 = 79.3956, where the 9 comes from the integer division 36 / 4.
                L = 79.6764 + 0.2422 * (ddt.Year - 1985) - (ddt.Year - 1985) / 4;
                double sinR, cosR;
                // sinR and cosR hold the same angle, a yearly phase built from the day of the
                // year, the UT day fraction g and L.
                sinR = (2 * Math.PI * ((ddt.DayOfYear - 1) + g - L) / 365.2422);
                cosR = (2 * Math.PI * ((ddt.DayOfYear - 1) + g - L) / 365.2422);
                double tj;
                // tj is a series in that phase whose value, in minutes, is added to ddt in the
                // return together with otherArea.
                tj = 0.0028
                         - 1.9857 * Math.Sin(sinR)
                         + 9.9059 * Math.Sin(2 * sinR)
                         - 7.0924 * Math.Cos(cosR)
                         - 0.6882 * Math.Cos(2 * cosR);
                drs = 0.3723
                + 23.2567 * Math.Sin(sinR)
                + 0.1149 * Math.Sin(2 * sinR)
                - 0.1712 * Math.Sin(3 * sinR)
                - 0.7580 * Math.Cos(cosR)
                + 0.3656 * Math.Cos(2 * cosR)
                + 0.0201 * Math.Cos(3 * cosR);
                double ts, t;

                //同一经线的时差
                double otherArea = (Convert.ToDouble(strB[0]) + Convert.ToDouble(strB[1].Substring(0, 2)) / 60 - 120) * 4;
                // otherArea is four minutes per degree from 120°: "116" and "25" give about
                // −14.33, so a 06:00 input returns about 05:45:40 plus tj.
                t = ddt.Hour * 60 + ddt.Minute + Convert.ToDouble(ddt.Second) / 60.0 + otherArea + tj;

                ts = (t / 60 - 12) * 15;
                //计算地方日出时分(计算地方太阳时)
                return ddt.AddMinutes(otherArea + tj);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
