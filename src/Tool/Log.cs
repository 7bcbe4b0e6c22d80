/*
 * Appends error and run messages to dated log files under the run directory, in Log\Error or
 * Log\Run, with one folder per month named yyyyMM and one file per day. HandleFile calls
 * writeErrLog from its catch blocks and writeRunLog with its parallel lists of missing-file tips
 * and paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;
using SunlightParalleObservation.Base;

namespace SunlightParalleObservation.Tool
{
    public class Log
    {
        /// <summary>
        /// 写入日志
        /// </summary>
        public static void writeErrLog(Exception ex)
        {
            // The month folder and the day file are created if absent, then text is appended, so
            // every error on the same day goes into one file.
            try
            {
                #region 错误日志路径
                string fileNameSub = @"Error_{0}.log";
                string fileName = string.Format(fileNameSub, DateTime.Now.Date.ToString("yyyyMMdd"));
                string foldPath = Setting.getRunDirectoryPath + @"\Log\Error\" + DateTime.Now.Date.ToString(@"yyyyMM");
                string path = foldPath + @"\" + fileName;
                if (!Directory.Exists(foldPath))
                {
                    Directory.CreateDirectory(foldPath);
                }
                if (!File.Exists(path))
                {
                    File.Create(path).Dispose();
                }
                #endregion
                //获取ex的目标位置
                StackTrace stackTrace = new StackTrace(ex, true);
                // Frame 0 is where the exception was thrown; when that frame has no file name, the
                // last frame of the trace is tried instead.
                StackFrame sf = stackTrace.GetFrame(0);
                string method = sf.GetMethod().ToString();
                string filePath = sf.GetFileName();
                if (string.IsNullOrEmpty(filePath))
                {
                    stackTrace = new StackTrace(ex, true);
                    sf = stackTrace.GetFrame(stackTrace.FrameCount - 1);
                    method = sf.GetMethod().ToString();
                    filePath = sf.GetFileName();
                }
                string line = sf.GetFileLineNumber().ToString("d4");

                using (StreamWriter writer = new StreamWriter(path, true))
                {
                    #region 错误内容
                    StringBuilder text = new StringBuilder();
                    // A five-line block is written for each stack frame, every block repeating the
                    // time and the exception message, followed by one separator line for the whole
                    // exception.
                    for (int i = 0; i < stackTrace.FrameCount; i++)
                    {
                        StackFrame stackFrame = stackTrace.GetFrame(i);
                        method = Convert.ToString(stackFrame.GetMethod());
                        filePath = stackFrame.GetFileName();
                        line = stackFrame.GetFileLineNumber().ToString();
                        text.AppendLine("【时间】" + DateTime.Now.ToString("HH时mm分ss秒"));
                        text.AppendLine("【异常信息】" + ex.Message.ToString());
                        text.AppendLine("【函数】" + method);
                        text.AppendLine("【文件位置】" + filePath);
                        text.AppendLine("【行号】" + line);
                    }
                    text.AppendLine("############################ERROR############################");
                    writer.Write(text);
                    #endregion
                    writer.Dispose(); writer.Close();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        public static void writeRunLog(List<string> text, List<string> FP)
        {
            #region 运行日志路径
            // Same folder and file layout as the error log, but under Log\Run and with no try
            // block, so failures reach the caller directly.
            string fileNameSub = @"Run_{0}.log";
            string fileName = string.Format(fileNameSub, DateTime.Now.Date.ToString("yyyyMMdd"));
            string foldPath = Setting.getRunDirectoryPath + @"\Log\Run\" + DateTime.Now.Date.ToString(@"yyyyMM");
            string path = foldPath + @"\" + fileName;
            if (!Directory.Exists(foldPath))
            {
                Directory.CreateDirectory(foldPath);
            }
            if (!File.Exists(path))
            {
                File.Create(path).Dispose();
            }
            #endregion

            using (StreamWriter writer = new StreamWriter(path, true))
            {
                StringBuilder stringText = new StringBuilder();
                #region 运行内容
                stringText.AppendLine(DateTime.Now.ToString("HH时mm分ss秒"));
                // text and FP are read as pairs by index, so FP needs at least as many entries as
                // text; each pair becomes two lines after a single time line.
                for (int i = 0; i < text.Count(); i++)
                {
                    stringText.AppendLine(text[i]);
                    stringText.AppendLine(FP[i]);
                }
                stringText.AppendLine("############################LOG############################");
                writer.Write(stringText);
                #endregion
                writer.Dispose(); writer.Close();
            }
        }
    }
}
