/*
 * Reads and writes Sunlight observation records in an SQLite table. Reads select rows by date and
 * by a Model column that separates automatic readings from manual corrections. A month read
 * returns exactly one entry per calendar day and fills days with no row with Sunlight(false)
 * placeholders, while a day read returns whatever rows match. Writes turn each object's non-null
 * public properties into a REPLACE INTO statement against a table named after the object's runtime
 * type. Read errors are logged and then rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Data.SQLite;
using System.Data;
using SunlightParalleObservation.Base;

namespace SunlightParalleObservation.Tool
{
    /// <summary>
    /// 数据访问基础类
    /// </summary>
    public class DataBase<T> where T : class
    {
        /// <summary>
        /// 数据时间跨度
        /// </summary>
        public enum Duration
        {
            /// <summary>
            /// 以天为基准
            /// </summary>
            Day,
            /// <summary>
            /// 以月为基准
            /// </summary>
            Month
        }

        /// <summary>
        /// 方式
        /// </summary>
        public enum Model
        {
            /// <summary>
            /// 自动:数据读取
            /// </summary>
            Auto,
            /// <summary>
            /// 人工订正：保存修改数据
            /// </summary>
            Manual
        }

        /// <summary>
        /// 获取观测日照数据
        /// </summary>
        /// <param name="Date">日期</param>
        /// <param name="dur">天为单位或月为单位</param>
        /// <returns></returns>
        public static List<Sunlight> GetSunlight(DateTime Date, Duration dur, Model mo)
        {
            try
            {
                //返回列表
                List<Sunlight> lists = new List<Sunlight>();

                //天数
                int dayCount = 1;

                //数据库模式
                int mIndex = 0;
                // The Model column is matched as text: "0" for Auto and "1" for Manual.
                if (mo == Model.Manual) mIndex = 1;

                //如果是月度数据
                if (dur == Duration.Month)
                {
                    //取月份当月天数
                    dayCount = System.DateTime.DaysInMonth(Date.Year, Date.Month);
                    //临时列表
                    List<Sunlight> tempSun = new List<Sunlight>();
                    //从数据库中取数据
                    DateTime dtime = Convert.ToDateTime(string.Format("{0}-{1}-01", Date.Year, Date.Month));
                    // The range is half-open and ends on the first day of the next month; for
                    // February 2024, dayCount is 29, start is 2024-02-01 and end is 2024-03-01.
                    string start = dtime.ToString("yyyy-MM-dd");
                    string end = dtime.AddDays(dayCount).ToString("yyyy-MM-dd");
                    // Comparing dates this way depends on ObserveTime being zero-padded yyyy-MM-dd
                    // text, whose text order matches date order.
                    string strSql = string.Format("select * from Sunlight where ObserveTime>=@StartTime and ObserveTime<@EndTime and Model=@Model");
                    SQLiteParameter stime = new SQLiteParameter("@StartTime", start);
                    SQLiteParameter etime = new SQLiteParameter("@EndTime", end);
                    SQLiteParameter model = new SQLiteParameter("@Model", mIndex.ToString());
                    var result = SQLite_.ExecuteReader(SQLite_.GetConnectionString(), strSql, new SQLiteParameter[] { stime, etime, model });
                    // AutoMapper fills Sunlight properties from reader columns with matching
                    // names.
                    tempSun = AutoMapper.Mapper.DynamicMap<IDataReader, List<Sunlight>>(result);
                    result.Close();
                    result.Dispose();

                    // Builds the list in day order, so index i holds day i+1 of the month; only
                    // the first record found for a day is kept, and any duplicates are dropped.
                    for (int i = 0; i < dayCount; i++)
                    {
                        bool bFind = false;
                        foreach (Sunlight sun in tempSun)
                        {
                            if (sun.ObserveTime == dtime.AddDays(i).ToString("yyyy-MM-dd"))
                            {
                                bFind = true;
                                lists.Add(sun);
                                break;
                            }
                        }

                        if (!bFind)
                        {
                            // A placeholder keeps the list length equal to the number of days, so
                            // callers can index by day even when data is missing.
                            lists.Add(new Sunlight(false));
                        }
                    }
                }
                else
                {
                    // Day mode uses an exact date match and does no padding, so the result may be
                    // empty or hold several rows.
                    string strSql = string.Format("select * from Sunlight where ObserveTime=@StartTime and Model=@Model");
                    SQLiteParameter stime = new SQLiteParameter("@StartTime", Date.ToString("yyyy-MM-dd"));
                    SQLiteParameter model = new SQLiteParameter("@Model", mIndex.ToString());
                    var result = SQLite_.ExecuteReader(SQLite_.GetConnectionString(), strSql, new SQLiteParameter[] { stime, model });
                    lists = AutoMapper.Mapper.DynamicMap<IDataReader, List<Sunlight>>(result);
                    result.Close();
                    result.Dispose();
                }

                return lists;
            }
            catch (Exception ee)
            {
                Log.writeErrLog(ee);
                throw ee;
            }
        }

        /// <summary>
        /// 把观测数据保存到数据库
        /// </summary>
        /// <param name="sun">观测数据</param>
        public static void SetSunlight(List<Sunlight> sun)
        {
            try
            {
                // Each record is written with its own statement; when one throws, the records
                // after it are not attempted.
                foreach (Sunlight s in sun)
                {
                    //保存或者更新
                    DataBase<Sunlight>.SaveOrUpdateEntity(s);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 新建或者更新数据
        /// </summary>
        /// <param name="entity"></param>
        private static void SaveOrUpdateEntity(T entity)
        {
            try
            {
                // The table name comes from the runtime type, so a Sunlight object is written to a
                // table named Sunlight.
                string strTableName = entity.GetType().Name;
                string fields = string.Empty;
                string values = string.Empty;
                //泛型的字典值
                List<SQLiteParameter> paramList = new List<SQLiteParameter>();
                Dictionary<string, string> fieldsAndValuses = GetFieldsAndValues(entity);
                foreach (KeyValuePair<string, string> item in fieldsAndValuses)
                {
                    // Builds comma-terminated lists; for properties ObserveTime and Model this
                    // gives "ObserveTime,Model," and "@ObserveTime,@Model," before the trailing
                    // commas are removed.
                    fields += string.Format("{0},", item.Key);
                    values += string.Format("@{0},", item.Key);
                    paramList.Add(new SQLiteParameter(string.Format("@{0}", item.Key), item.Value));
                }
                // If every property is null, fields is empty and Remove(-1, 1) throws
                // ArgumentOutOfRangeException.
                fields = fields.Remove(fields.Length - 1, 1);
                values = values.Remove(values.Length - 1, 1);
                StringBuilder strSql = new StringBuilder();
                // REPLACE INTO deletes any row that conflicts on a unique key and inserts a new
                // one. Columns left out because their property was null take their defaults and do
                // not keep their old values.
                strSql.AppendFormat("REPLACE INTO {0}  ({1}) VALUES ({2}) ", strTableName, fields, values);
                SQLite_.ExecuteNonQuery(SQLite_.GetConnectionString(), strSql.ToString(), paramList.ToArray());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 通过查询获取对象字段和值
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetFieldsAndValues(T tObj)
        {
            try
            {
                Dictionary<string, string> fieldsAndValuses = new Dictionary<string, string>();
                //泛型的属性集合
                PropertyInfo[] Tpis = typeof(T).GetProperties();
                //实例化对象的值
                foreach (PropertyInfo pi in Tpis)
                {
                    // Null properties are skipped, so their columns are left out of the statement.
                    // All other values are bound as their ToString text.
                    if (pi.GetValue(tObj, null) == null) continue;
                    fieldsAndValuses.Add(pi.Name, pi.GetValue(tObj, null).ToString());
                }
                return fieldsAndValuses;
            }
            catch
            {
                throw;
            }
        }
    }
}
