/*
 * Carries one sunshine record as strings: observation time, station metadata, mode, hour values
 * and the day total. The bool constructor with false fills the value fields with "//" and "///"
 * placeholders. The parameterless constructor, and the bool one with true, leave every property
 * null.
 */
namespace SunlightParalleObservation.Base
{
    /// <summary>
    /// 日照类
    /// </summary>
    public class Sunlight
    {
        public Sunlight()
        {
        }

        public Sunlight(bool var)
        {
            if (!var)
            {
                //小时
                HourValue =
                    "// // // // // // // // // // // // // // // // // // // // // // // // ";
                // The hour and day fields get slash placeholders, so a record built with false has
                // text in them rather than null.
                DayValue = "///";
            }
        }

        /// <summary>
        /// 观测时间
        /// </summary>
        public string ObserveTime { get; set; }

        /// <summary>
        /// 站点海拔高度
        /// </summary>
        public string StationHight { get; set; }

        /// <summary>
        /// 气压传感器高度
        /// </summary>
        public string BaroceptorHight { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        public string Latitude { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        public string Longitude { get; set; }

        /// <summary>
        /// 观测模式
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string Time { get; set; }

        /// <summary>
        /// 小时
        /// </summary>
        public string HourValue { get; set; }

        /// <summary>
        /// 天
        /// </summary>
        public string DayValue { get; set; }
    }
}
