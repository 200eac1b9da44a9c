/*
 * Wraps DotNetZip to zip a file or folder into an archive, and to extract an archive. Entry names
 * use the system default encoding. Extraction writes only file entries whose resolved path stays
 * inside the target folder. Existing files are overwritten without warning.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using Ionic.Zip;

public class CompressToolsNew {
#region Zip压缩和解压
    /// <summary>
    /// 压缩文件夹
    /// </summary>
    /// <param name="dirPath">要压缩的文件夹路径</param>
    /// <param name="fileName">要生成的压缩文件名</param>
    public static void DotNetZipCompress(string dirPath, string fileName)
    {
        using (ZipFile zip = new ZipFile(fileName, System.Text.Encoding.Default))
        {
            Debug.Log(dirPath);
            // A single file goes to the archive root, because the entry's directory path is empty.
            // Any other path is added as a whole directory.
            if(File.Exists(dirPath)) {
                zip.AddFile(dirPath, string.Empty);
            }
            else
                zip.AddDirectory(dirPath);
            zip.Save();
        }
    }
    /// <summary>
    /// 解压文件
    /// </summary>
    /// <param name="dirPath">要解压缩的文件路径</param>
    /// <param name="fileName">要解压到的文件目录</param>
    public static void DotNetZipDeCompress(string dirPath, string fileName)
    {
        //read打开压缩文件
        using (ZipFile zip = ZipFile.Read(dirPath, new ReadOptions { Encoding = System.Text.Encoding.Default }))
        {
            //如果要解压缩的目标文件夹不存在则创建
            if (!Directory.Exists(fileName))
            {
                Directory.CreateDirectory(fileName);
            }
            foreach (ZipEntry item in zip)
            {
                //如果该实体为文件则解压
                if (!item.IsDirectory && IsInsideFolder(fileName, Path.Combine(fileName, item.FileName)))
                {
                    item.Extract(fileName, ExtractExistingFileAction.OverwriteSilently);
                }
            }
            zip.Dispose();
        }
        
    }

    /// <summary>
    /// Both paths become absolute, and a trailing separator is added to the base. This keeps "out"
    /// from matching "output/a". The check is ordinal, so case must match. An empty folder means
    /// the current directory.
    /// </summary>
    private static bool IsInsideFolder(string folder, string path)
    {
        string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
        if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            baseFull += Path.DirectorySeparatorChar;
        }
        string full = Path.GetFullPath(path);
        return full.StartsWith(baseFull, StringComparison.Ordinal);
    }
#endregion
}
