/*
 * Name, MD5 and size of one file, or of a packed file with its contained files.
 */
using System.Collections.Generic;

public class VersionInfo
{
    public string fileName ;//文件名
    public string md5;//文件MD5值
    public int size;//文件大小
}

public class VersionInfoBig
{
    public string fileName; //打包文件的文件名，及路径名
    public string md5;
    public int size;
    public List<VersionInfo> list;
}
