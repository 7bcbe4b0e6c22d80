/*
 * Holds one sunrise and sunset pair, as built at the end of SunTime.GetSunTime; both values are
 * set only by the constructor and exposed read-only, so a result never changes after creation.
 */
using System;

namespace SunlightParalleObservation.Tool
{
    /// <summary>
    /// 日出日落结果类
    /// </summary>
    public class SunTimeResult
    {
        private DateTime sunriseTime;
        private DateTime sunsetTime;

        public SunTimeResult(DateTime sunrise, DateTime sunset)
        {
            this.sunriseTime = sunrise;
            this.sunsetTime = sunset;
        }

        public DateTime SunriseTime
        {
            get { return sunriseTime; }
        }

        public DateTime SunsetTime
        {
            get { return sunsetTime; }
        }
    }
}
