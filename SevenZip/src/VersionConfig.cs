using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Num holds the version as text; VersionCtrl keeps it as an int next to the file's md5.
/// </summary>
public class VersionConfigCtrl {
    public string FileName;
    public string Num;
}

public class VersionCtrl {
    public string fileName;
    public string md5;
    public int number;
}



/// <summary>
/// 整个下载版本配置
/// </summary>
public class VersionInfo {
    /// <summary>
    ///需要下载资源的路径<summary>
    public string loadPath;
    /// <summary>
    ///预加载的类型名<summary>
    public string loadtypeName;
    /// <summary>
    /// 需要下载的贴图
    /// key文件路径+key + '.png'
    /// value 服务器上md5
    /// </summary>
    public Dictionary<string, string> downloadTexturesDic;
    /// <summary>
    /// 压缩包文件名
    /// </summary>
    public string downloadZipName;
}
