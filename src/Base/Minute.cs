/*
 * Plain record of one corrected minute-file entry; its string fields start empty and both heights
 * start at zero, so an unfilled entry reads as empty text rather than null.
 */
using System;

namespace SunlightParalleObservation.Base
{
    /// <summary>
    /// 订正分钟文件对象
    /// </summary>
    public class Minute
    {
        public string Date = String.Empty;
        public string TM = String.Empty;
        public string isSunlight = String.Empty;
        public string hourTotal = String.Empty;
        public string dayTotal = String.Empty;
        public float stationHight = 0;
        public float baroceptorHight = 0;
    }
}
