/*
 * Packs files into one zip with SharpZipLib: each listed file is stored under its own name, and a
 * listed folder adds the files it holds.
 */
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace SunlightParalleObservation.Tool
{
    /// <summary>
    /// 压缩文件类
    /// </summary>
    public class ZipHelper
    {
        /// <summary>
        /// 压缩多个文件或文件夹
        /// </summary>
        /// <param name="paths">文件或文件夹路径列表</param>
        /// <param name="zipFilePath">压缩文件路径</param>
        /// <param name="password">密码，为null时不加密</param>
        public void ZipManyFilesOrDictorys(List<string> paths, string zipFilePath, string password)
        {
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipFilePath)))
            {
                if (password != null)
                {
                    zip.Password = password;
                }
                foreach (string path in paths)
                {
                    if (Directory.Exists(path))
                    {
                        foreach (string file in Directory.GetFiles(path))
                        {
                            AddFile(zip, file);
                        }
                    }
                    else
                    {
                        AddFile(zip, path);
                    }
                }
            }
        }

        /// <summary>
        /// 以文件名写入一个文件
        /// </summary>
        private static void AddFile(ZipOutputStream zip, string filePath)
        {
            // The paths are built with backslashes, so the name is cut at either separator.
            zip.PutNextEntry(new ZipEntry(filePath.Substring(filePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1)));
            byte[] buffer = File.ReadAllBytes(filePath);
            zip.Write(buffer, 0, buffer.Length);
            zip.CloseEntry();
        }
    }
}
