/*
 * Keeps the station's settings and folder locations in static fields shared by the whole program,
 * each written through a set-only property and read through a separate get-only one. Station ID,
 * heights, coordinates, ISOS root, run directory and mode are stored as given. The folder getters
 * instead rebuild their path from ISOSRootPath, the station ID or the run directory on every read,
 * so those setters must run first. Longitude and latitude are floats whose digits after the point
 * are read elsewhere as minutes; the Arr getters split them into the degree and minute strings
 * SunTime expects.
 */
using System.Globalization;
using System.IO;

namespace SunlightParalleObservation.Base
{
    /// <summary>
    /// 参数设置
    /// </summary>
    public static class Setting
    {
        /// <summary>
        /// 台站区站号
        /// </summary>
        private static string StationID;

        /// <summary>
        /// 气压传感器海拔高度
        /// </summary>
        private static float BaroceptorHight;

        /// <summary>
        /// 站点海拔高度
        /// </summary>
        private static float StationHight;

        /// <summary>
        /// 经度
        /// </summary>
        private static float Longitude;

        /// <summary>
        /// 纬度
        /// </summary>
        private static float Latitude;

        /// <summary>
        /// 经度数值转换
        /// </summary>
        private static string[] LongitudeArr;

        /// <summary>
        /// 纬度数值转换
        /// </summary>
        private static string[] LatitudeArr;

        /// <summary>
        /// ISOS基础目录
        /// </summary>
        private static string ISOSRootPath;

        /// <summary>
        /// AWS.S自动站文件所属地方
        /// </summary>
        private static string AutoFileRegion;

        /// <summary>
        /// 获取自动站文件路径
        /// </summary>
        private static string AutoFilePath;

        /// <summary>
        /// 日照平行观测人工文件路径
        /// </summary>
        private static string ManualFilePath;

        /// <summary>
        /// 日照平行观测整合文件路径
        /// </summary>
        private static string IntegrationFilePath;

        /// <summary>
        /// 日照平行观测设置界面参数文件
        /// </summary>
        private static string SettingXmlFilePath;

        /// <summary>
        /// 日照平行观测软件当前目录
        /// </summary>
        private static string runDirectoryPath;

        /// <summary>
        /// 0=未选择模式；1=自动选择；2=手动选择；3=订正导入
        /// </summary>
        private static int model;

        /// <summary>
        /// 台站区站号
        /// </summary>
        public static string setStationID
        {
            set
            {
                // The stored ID is read back through getStationID, which getAutoFilePath places in
                // the minute-file path.
                StationID = value;
            }
        }

        public static string getStationID
        {
            get
            {
                return StationID;
            }
        }

        public static float setBaroceptorHight
        {
            set
            {
                BaroceptorHight = value;
            }
        }

        /// <summary>
        /// 气压传感器海拔高度
        /// </summary>
        public static float getBaroceptorHight
        {
            get
            {
                return BaroceptorHight;
            }
        }

        public static float setStationHight
        {
            set
            {
                StationHight = value;
            }
        }

        /// <summary>
        /// 站点海拔高度
        /// </summary>
        public static float getStationHight
        {
            get
            {
                return StationHight;
            }
        }

        public static float setLongitude
        {
            set
            {
                Longitude = value;
            }
        }

        /// <summary>
        /// 经度
        /// </summary>
        public static float getLongitude
        {
            get
            {
                return Longitude;
            }
        }

        public static float setLatitude
        {
            set
            {
                Latitude = value;
            }
        }

        /// <summary>
        /// 纬度
        /// </summary>
        public static float getLatitude
        {
            get
            {
                return Latitude;
            }
        }

        /// <summary>
        /// 数值转换
        /// </summary>
        public static string[] getLongitudeArr
        {
            get
            {
                // A zero coordinate leaves the previous split in place, so the getter returns the
                // last array it built, or null if the coordinate was never nonzero.
                if (Longitude != 0)
                {
                    // The float's text is split at the point: 116.25 gives {"116", "25"}, which
                    // SunTime reads as 116° 25′, and a whole value such as 116 gives only {"116"}.
                    LongitudeArr = Longitude.ToString(CultureInfo.InvariantCulture).Split('.');
                }
                return LongitudeArr;
            }
        }

        /// <summary>
        /// 数值转换
        /// </summary>
        public static string[] getLatitudeArr
        {
            get
            {
                if (Latitude != 0)
                {
                    LatitudeArr = Latitude.ToString(CultureInfo.InvariantCulture).Split('.');
                }
                return LatitudeArr;
            }
        }

        /// <summary>
        /// ISOS文件目录
        /// </summary>
        public static string getISOSRootPath
        {
            get
            {
                return ISOSRootPath;
            }
        }

        /// <summary>
        /// ISOS文件目录
        /// </summary>
        public static string setISOSRootPath
        {
            set
            {
                ISOSRootPath = value;
            }
        }

        /// <summary>
        /// 获取目录下第一个子目录的完整路径
        /// </summary>
        private static string getRegionName(string path)
        {
            // A missing folder makes GetDirectories throw DirectoryNotFoundException.
            DirectoryInfo di = new DirectoryInfo(path);
            DirectoryInfo[] dirInfoArr = di.GetDirectories();

            // Takes whichever subdirectory GetDirectories lists first; with none, the index throws
            // IndexOutOfRangeException.
            return dirInfoArr[0].FullName;
        }

        /// <summary>
        /// AWS.S自动站文件路径参数1
        /// </summary>
        public static string getAutoFileRegion
        {
            get
            {
                // Scans the dataset folder under ISOSRootPath on every read and appends a
                // backslash to the folder it finds.
                AutoFileRegion = getRegionName(ISOSRootPath + @"\dataset\") + @"\";
                return AutoFileRegion;
            }
        }

        /// <summary>
        /// AWS.S自动站文件路径参数2
        /// </summary>
        public static string getAutoFilePath
        {
            get
            {
                // Goes through getAutoFileRegion, so each read also rescans the dataset folder.
                AutoFilePath = getAutoFileRegion + getStationID + @"\AWS\sunlight\订正\Minute\";
                return AutoFilePath;
            }
        }

        /// <summary>
        /// 日照平行观测人工文件目录
        /// </summary>
        public static string getManualFilePath
        {
            get
            {
                // Only concatenates; the folder is neither checked nor created.
                ManualFilePath = ISOSRootPath + @"\bin\Awsnet\";
                return ManualFilePath;
            }
        }

        /// <summary>
        /// 日照平行观测整合文件目录
        /// </summary>
        public static string getIntegrationFilePath
        {
            get
            {
                IntegrationFilePath = ISOSRootPath + @"\bin\Awsnet\sunlight\";
                // Reading this property creates the folder when it is absent, so it has a side
                // effect on disk.
                if (!Directory.Exists(IntegrationFilePath))
                {
                    Directory.CreateDirectory(IntegrationFilePath);
                }
                return IntegrationFilePath;
            }
        }

        /// <summary>
        /// 日照平行观测设置界面参数文件目录
        /// </summary>
        public static string getSettingXmlFilePath
        {
            get
            {
                // Rebuilt from runDirectoryPath on every read, so it follows the latest
                // setRunDirectoryPath.
                SettingXmlFilePath = runDirectoryPath + @"\Config\Setting.xml";
                return SettingXmlFilePath;
            }
        }

        /// <summary>
        /// 日照平行观测软件当前目录
        /// </summary>
        public static string getRunDirectoryPath
        {
            get
            {
                return runDirectoryPath;
            }
        }

        /// <summary>
        /// 日照平行观测软件当前目录
        /// </summary>
        public static string setRunDirectoryPath
        {
            set
            {
                runDirectoryPath = value;
            }
        }

        /// <summary>
        /// 获取模式
        /// </summary>
        public static int getModel
        {
            get
            {
                return model;
            }
        }

        /// <summary>
        /// 设置模式
        /// </summary>
        public static int setModel
        {
            set
            {
                // Any int is stored as given; the setter does not restrict it to 0–3.
                model = value;
            }
        }

    }
}
