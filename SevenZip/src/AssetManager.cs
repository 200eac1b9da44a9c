/*
 * Checks and downloads game assets from a CDN and unpacks them into the local config folder.
 * CheckAssetBundle fetches a CDN address map and then a 2D version map, and compares MD5 hashes of
 * the local 2D zips against it. It then fetches the platform's 3D version list and compares hashes
 * of the local bundle zips. Missing or changed files go into two pending collections. 3D bundles
 * download first and 2D zips after them, with progress shown through LoadingAnimationEx, and the
 * run ends by raising assetBundleDownLoadFinishCallBack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using Ionic.Zip;
using System.Collections;

public class AssetManager : MonoBehaviour {
    public delegate void AssetBundleDownLoadFinishCallBack();
    /// <summary>
    /// Raised through CheckAssetBundleFinish when the update run ends, on network errors as well as
    /// after downloads.
    /// </summary>
    public event AssetBundleDownLoadFinishCallBack assetBundleDownLoadFinishCallBack;
    public delegate void LoadModelFinishCallBack(GameObject obj);
    public event LoadModelFinishCallBack loadModelFinishCallBack;
    /// <summary>
    /// Set in Awake to a jar:file URL pointing into the assets folder inside the archive at
    /// Application.dataPath.
    /// </summary>
    public  static string PathURL;
    /// <summary>
    /// Singleton reference assigned in Awake; the last instance to wake replaces any earlier one.
    /// </summary>
    public static AssetManager Ins = null;
    /// <summary>
    /// Filled from the downloaded CDNAddress.txt JSON; GetRealCDNAddress reads only its AND0 entry.
    /// </summary>
    public Dictionary<string, string> cdnAddressDic;
    /// <summary>
    /// Maps each 2D zip name to its expected MD5 text in BitConverter.ToString format; stays null
    /// if the 2D config never downloads.
    /// </summary>
    public Dictionary<string, string> uiDic;
    private AssetBundle bundle;
    /// <summary>
    /// Names from asset2DUIZipNames whose local zip is missing or out of date; rebuilt on each
    /// Check2DConfigTemp run.
    /// </summary>
    private List<string> needDownloadList;
    /// <summary>
    /// 3D entries to fetch, keyed by fileName; cleared and refilled by CheckAssetBundleVersions.
    /// </summary>
    private Dictionary<string, VersionCtrl> needDownload3dModelDic = new Dictionary<string, VersionCtrl>();
    /// <summary>
    /// Base names of the 2D zips; each is looked up locally and remotely as the platform prefix
    /// plus the name plus .zip.
    /// </summary>
    private string[] asset2DUIZipNames = new string[] {"PetIcon", "Skill", "SkillName", "Photo", "Item", "Medal", "LoadScene", "Equip"};
    /// <summary>
    /// Shared by the 3D and 2D download loops, so one progress bar spans both phases against
    /// TotalCount; reset to zero in Check3DModelOver.
    /// </summary>
    private int curDownloadCount;
    /// <summary>
    /// Sum of pending 3D and 2D downloads, with a null or empty collection counting as zero; for
    /// example 3 bundles and 2 zips give 5, so after the first bundle the full bar shows 1/5 = 0.2.
    /// </summary>
    public int TotalCount {
        get {
            int count = 0;
            if (needDownload3dModelDic != null && needDownload3dModelDic.Count > 0) {
                count = needDownload3dModelDic.Count;
            }
            if (needDownloadList != null && needDownloadList.Count > 0) {
                count += needDownloadList.Count;
            }
            return count;
        }
    }

    /// <summary>
    /// Starts cdnAddressDic empty, so it holds no addresses until GetCDNAddressConfig replaces it.
    /// </summary>
    void Awake() {
        Ins = this;
        cdnAddressDic = new Dictionary<string, string>();
        PathURL = "jar:file://" + Application.dataPath + "!/assets/";
    }

    /// <summary>
    /// Holds the request currently downloading in DownloadZipFile or DownloadBundles, so Update can
    /// feed its progress to the single-file bar; it is never cleared, so Update keeps reporting the
    /// last request.
    /// </summary>
    private WWW www;

    void Update() {
        if (www != null) {
            LoadingAnimationEx.Ins.SetSingleProgress(www.progress);
        }
    }

    /// <summary>
    /// Entry point of the update run; each later step is started by the one before it, and every
    /// path ends in CheckAssetBundleFinish.
    /// </summary>
    public void CheckAssetBundle() {
        StartCoroutine(GetCDNAddressConfig());
        return;
    }

    /// <summary>
    /// A network error or an empty body ends the run at once through the finish callback, which
    /// skips both version checks. ASCIIEncoding turns any non-ASCII byte into a question mark
    /// before the JSON is parsed.
    /// </summary>
    private IEnumerator GetCDNAddressConfig() {
        string url = GetLogicServerCDNAddress() + "CDNAddress.txt";
        Debug.Log(url);
        using (WWW test = new WWW(url)) {
            yield return test;
            if (test.error != null) {
                Debug.Log("cdnaddress error:" + test.error);
                CheckAssetBundleFinish();
            }
            else {
                ASCIIEncoding encoding = new ASCIIEncoding();
                string config = encoding.GetString(test.bytes);
                Debug.Log(config);
                if (config != null && config != string.Empty) {
                    cdnAddressDic = JsonUtil.DeserializeObject<Dictionary<string, string>>(config);
                    Check2DUI();
                }
                else {
                    CheckAssetBundleFinish();
                }
            }
            yield return new WaitForSeconds(1f);
        }
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Adds a slash only when NetBase.CDNUrl lacks one, so "base" and "base/" both give
    /// "base/models/".
    /// </summary>
    private string GetLogicServerCDNAddress() {
        if (NetBase.CDNUrl.EndsWith("/"))
            return NetBase.CDNUrl + "models/";
        else
            return NetBase.CDNUrl + "/models/";
    }

    /// <summary>
    /// Returns the AND0 address plus a slash on every platform; the Dictionary indexer throws
    /// KeyNotFoundException when that key is absent, so the address map must contain it before any
    /// download below runs.
    /// </summary>
    private string GetRealCDNAddress() {
        string url = null;
        url = cdnAddressDic["AND0"];
        return url + "/";
    }

    private void Check2DUI() {
        LoadingAnimationEx.Ins.SetMsg("正在检测更新内容", false);
        StartCoroutine(Check2DConfigTemp());
    }

    /// <summary>
    /// Waits for the 2D version map before hashing, so the comparison uses the server values. A zip
    /// is queued when it is missing, or when the server lists a hash for it that differs from the
    /// local one. If the name is absent from uiDic, or uiDic is null, an existing file is kept.
    /// </summary>
    private IEnumerator Check2DConfigTemp() {
        yield return StartCoroutine(Download2DConfig());
        string resBundlePath = AssetBundleTools.GetConfigPath();
        // This prefix must match the one DownloadZipFile writes with, or every zip would look
        // missing and be fetched again.
        switch (Application.platform) {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.OSXEditor:
                resBundlePath += "Assets.Resources.Belvano.Texture.Download.";
                break;
            case RuntimePlatform.Android:
            case RuntimePlatform.WindowsEditor:
                resBundlePath += "Android_2D_Assets.Resources.Belvano.Texture.Download.";
                break;
            default:
                resBundlePath += "Assets.Resources.Belvano.Texture.Download.";
                break;
        }
        needDownloadList = new List<string>();
        MD5CryptoServiceProvider md5Generator = new MD5CryptoServiceProvider();
        for (int i = 0; i < asset2DUIZipNames.Length; ++i) {
            string path = resBundlePath + asset2DUIZipNames[i] + ".zip";
            if (!File.Exists(path))
                needDownloadList.Add(asset2DUIZipNames[i]);
            else {
                byte[] hash;
                using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    hash = md5Generator.ComputeHash(file);
                }
                // BitConverter.ToString gives uppercase hex byte pairs joined by hyphens, so the
                // server hashes must use exactly that format to match.
                string strMD5 = BitConverter.ToString(hash);
                string serverMD5 = null;
                if (uiDic != null && uiDic.TryGetValue(asset2DUIZipNames[i], out serverMD5) && strMD5 != serverMD5)
                    needDownloadList.Add(asset2DUIZipNames[i]);
            }
        }
        yield return 1;
        Check2DUIOver();
    }

    /// <summary>
    /// Removes newlines before parsing. On a download error uiDic keeps its previous value, and the
    /// chain continues either way.
    /// </summary>
    private IEnumerator Download2DConfig() {
        string downloadUrl = GetRealCDNAddress() + "2DUIVersionConfig.txt";
        using (WWW www = new WWW(downloadUrl)) {
            yield return www;
            if (www.error == null) {
                ASCIIEncoding encoding = new ASCIIEncoding();
                string value = encoding.GetString(www.bytes);
                value = value.Replace("\n", string.Empty);
                if (value != null) {
                    uiDic = JsonUtil.DeserializeObject<Dictionary<string, string>>(value);
                }
            }
        }
        yield return 1;
    }

    private void Check2DUIOver() {
        Check3dModel();
    }

    /// <summary>
    /// iOS and the macOS editor get the IOS list and all other platforms the Android one. The list
    /// comes from the logic-server models folder, not from the AND0 address.
    /// </summary>
    public void Check3dModel() {
        string tail = null;
        switch (Application.platform) {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.OSXEditor:
                tail = "IOS_3DModelVersionConfig.txt";
                break;
            case RuntimePlatform.Android:
            case RuntimePlatform.WindowsEditor:
                tail = "Android_3DModelVersionConfig.txt";
                break;
            default:
                tail = "Android_3DModelVersionConfig.txt";
                break;
        }
        string url = GetLogicServerCDNAddress() + tail;
        StartCoroutine(Download3DModelConfigBundle(url));
    }

    /// <summary>
    /// On error the run ends without downloading anything, including queued 2D zips. A non-empty
    /// list is saved locally as VersionConfig.txt before it is parsed. An empty body passes null,
    /// which clears the 3D queue but still lets pending 2D zips download.
    /// </summary>
    private IEnumerator Download3DModelConfigBundle(string url) {
        using (WWW www = new WWW(url)) {
            yield return www;
            if (www.error != null) {
                Debug.Log("Download3DModelConfigBundle:" + www.error);
                CheckAssetBundleFinish();
            }
            else {
                ASCIIEncoding encoding = new ASCIIEncoding();
                string value = encoding.GetString(www.bytes);
                value = value.Replace("\n", string.Empty);
                Debug.Log(value);
                if (!String.IsNullOrEmpty(value)) {
                    AssetBundleTools.WriteFile("VersionConfig.txt", value);
                    List<VersionCtrl> versions = new List<VersionCtrl>(); ;
                    if (value != null) {
                        versions = JsonUtil.DeserializeObject<List<VersionCtrl>>(value);
                    }
                    CheckAssetBundleVersions(versions);
                }
                else {
                    Debug.Log("val is null");
                    CheckAssetBundleVersions(null);
                }
            }
            www.Dispose();   
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Only fileNames ending in .assetbundle are checked, each against a local file of the same
    /// name plus .zip. An entry is queued when that zip is missing, or when its md5 is present and
    /// differs; a null md5 keeps an existing zip. If one fileName is queued twice, Dictionary.Add
    /// throws.
    /// </summary>
    private void CheckAssetBundleVersions(List<VersionCtrl> newVersions) {
        needDownload3dModelDic.Clear();
        if (newVersions != null) {
            MD5CryptoServiceProvider md5Generator = new MD5CryptoServiceProvider();
            foreach (VersionCtrl item in newVersions) {
                string fileNameStr = item.fileName;
                string path = AssetBundleTools.GetConfigPath() + fileNameStr;
                if (path.EndsWith(".assetbundle")) {
                    if (!File.Exists(path + ".zip"))
                        needDownload3dModelDic.Add(item.fileName, item);
                    else {
                        byte[] hash;
                        using (FileStream file = new FileStream(path + ".zip", FileMode.Open, FileAccess.Read, FileShare.Read)) {
                            hash = md5Generator.ComputeHash(file);
                        }
                        if (item.md5 != null && BitConverter.ToString(hash) != item.md5)
                            needDownload3dModelDic.Add(item.fileName, item);
                    }
                }
            }
        }
        Check3DModelOver();
        Debug.Log("3dModel need download count:" + needDownload3dModelDic.Count);
        Debug.Log("totalCount:" + TotalCount);
    }

    /// <summary>
    /// 3D bundles go first. DownloadBundles starts the 2D downloads itself when it ends, so the two
    /// phases run one after the other and never together.
    /// </summary>
    private void Check3DModelOver() {
        curDownloadCount = 0;
        if (needDownload3dModelDic.Count > 0) {
            LoadingAnimationEx.Ins.SetMsg("资源更新中...", true);
            Download3DModels();
        }
        else if (needDownloadList != null && needDownloadList.Count > 0) {
            LoadingAnimationEx.Ins.SetMsg("资源更新中...", true);
            StartCoroutine(Download2DUIWithZip());
        } else {
            CheckAssetBundleFinish();
        }
    }

    /// <summary>
    /// Each zip is awaited in turn, and the counter then moves the full bar; the URL prefix mirrors
    /// the local one used in Check2DConfigTemp.
    /// </summary>
    private IEnumerator Download2DUIWithZip() {
        string urlHeader = GetRealCDNAddress();
        switch (Application.platform) {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.OSXEditor:
                urlHeader += "Assets.Resources.Belvano.Texture.Download.";
                break;
            case RuntimePlatform.Android:
            case RuntimePlatform.WindowsEditor:
                urlHeader += "Android_2D_Assets.Resources.Belvano.Texture.Download.";
                break;
            default:
                urlHeader += "Assets.Resources.Belvano.Texture.Download.";
                break;
        }
        for(int i = 0; i < needDownloadList.Count; ++i) {
            string urlTail = needDownloadList[i];
            yield return StartCoroutine(DownloadZipFile(urlHeader, urlTail, ZipType.Zip2D));
            ++curDownloadCount;
            float progress = curDownloadCount * 1.0f / TotalCount;
            LoadingAnimationEx.Ins.SetFullProgress(progress);
        }
        LoadingAnimationEx.Ins.SetFullProgress(1f);
        CheckAssetBundleFinish();
    }

    /// <summary>
    /// Writes the downloaded zip under the config folder, replacing any older copy, then starts
    /// extraction without waiting, so unpacking can overlap the next download. If the request
    /// failed, filePath stays the bare config folder; File.Exists is false for a directory, so the
    /// extraction does nothing.
    /// </summary>
    private IEnumerator DownloadZipFile(string urlHeader, string urlTail, ZipType type) {
        string filePath = AssetBundleTools.GetConfigPath();
        string file = urlHeader + urlTail + ".zip";
        www = new WWW(urlHeader + urlTail + ".zip");
        yield return www;
        if (www.error == null) {
            if (www.bytes != null) {
                if (!Directory.Exists(filePath)) {
                    Directory.CreateDirectory(filePath);
                }
                switch (Application.platform) {
                    case RuntimePlatform.IPhonePlayer:
                    case RuntimePlatform.OSXEditor:
                        filePath += "Assets.Resources.Belvano.Texture.Download.";
                        break;
                    case RuntimePlatform.Android:
                    case RuntimePlatform.WindowsEditor:
                        filePath += "Android_2D_Assets.Resources.Belvano.Texture.Download.";
                        break;
                    default:
                        filePath += "Assets.Resources.Belvano.Texture.Download.";
                        break;
                }
                // 2D zips keep their own names, while every 3D zip goes to the same 3D.zip path.
                switch (type) {
                    case ZipType.Zip2D:
                        filePath += urlTail + ".zip";
                        break;
                    case ZipType.Zip3D:
                        filePath += "3D.zip";
                        break;
                }
                if (File.Exists(filePath))
                    File.Delete(filePath);
                Stream outStream = File.Create(filePath);
                byte[] buffer = www.bytes;
                outStream.Write(buffer, 0, buffer.Length);
                outStream.Close();
            }
        }
        else {
            Debug.Log(file);
            Debug.Log(www.error);
        }
        string dirPath = AssetBundleTools.GetConfigPath();
        switch (type) {
            case ZipType.Zip2D:
                StartCoroutine(DotNetZipDeCompressIe(filePath, dirPath, urlTail));
                break;
            case ZipType.Zip3D:
                if (File.Exists(filePath)) {
                    Debug.Log("it is exists");
                }
                else {
                    Debug.Log("not exists");
                }
                // Counts this file, then hands off to the 2D queue, as DownloadBundles does.
                StartCoroutine(DotNetZipDeCompressIe(filePath, dirPath, string.Empty));
                ++curDownloadCount;
                if (needDownloadList != null && needDownloadList.Count > 0) {
                    StartCoroutine(Download2DUIWithZip());
                }
                else {
                    LoadingAnimationEx.Ins.SetFullProgress(1f);
                }
                break;
        }
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// dirPath is the zip file and fileName the target folder. Entry names are read with
    /// Encoding.Default and directories are skipped. An entry whose combined path escapes the
    /// target, such as "../x", is not extracted, and existing files are overwritten.
    /// </summary>
    private IEnumerator DotNetZipDeCompressIe(string dirPath, string fileName, string tailName) {
        if(File.Exists(dirPath)) {
            int count = 0;
            using (ZipFile zip = ZipFile.Read(dirPath, new ReadOptions { Encoding = System.Text.Encoding.Default })) {
                //如果要解压缩的目标文件夹不存在则创建
                if(!Directory.Exists(fileName)) {
                    Directory.CreateDirectory(fileName);
                }
                foreach(ZipEntry entry in zip) {
                    //如果该实体为文件则解压
                    if(!entry.IsDirectory && IsInsideFolder(fileName, Path.Combine(fileName, entry.FileName))) {
                        entry.Extract(fileName, ExtractExistingFileAction.OverwriteSilently);
                    }
                    // Yields a frame at entries 0, 20, 40 and so on, so a large archive is spread
                    // over several frames.
                    if(count % 20 == 0) {
                        yield return 1;
                    }
                    ++count;
                }
            }
            string assetFile = fileName + "Assets.Resources.Belvano.Texture.Download." + tailName + ".assetbundle";
        }
        yield return 1;
    }

    private void Download3DModels() {
        StartCoroutine(DownloadBundles(needDownload3dModelDic));
    }

    /// <summary>
    /// Fetches each bundle as its name plus .zip from the AND0 address. Each file is written into
    /// the config folder only if its resolved path stays inside that folder, and it is unpacked
    /// there before the next request. The counter advances for every entry, failed ones included,
    /// so the bar still reaches the end.
    /// </summary>
    private IEnumerator DownloadBundles(Dictionary<string, VersionCtrl> dic) {
        foreach(VersionCtrl ctrl in dic.Values) {
            string url = GetRealCDNAddress() + ctrl.fileName;
            if (url.EndsWith(".assetbundle")) {
                url += ".zip";
                www = new WWW(url);
                yield return www;
                if (www.error != null) {
                    Debug.Log("DownloadBundles error:" + www.error);
                }
                else {
                    string path = AssetBundleTools.GetConfigPath();
                    string filePath = path + ctrl.fileName + ".zip";
                    if (!IsInsideFolder(path, filePath)) {
                        Debug.Log("DownloadBundles error:" + ctrl.fileName);
                    }
                    else {
                        Stream outStream = File.Create(filePath);
                        byte[] buffer = www.bytes;
                        outStream.Write(buffer, 0, buffer.Length);
                        outStream.Close();
                        outStream.Dispose();
                        CompressToolsNew.DotNetZipDeCompress(filePath, path);
                    }
                }
                yield return 1;
            }
            ++curDownloadCount;
            float progress = curDownloadCount * 1.0f / TotalCount;
            LoadingAnimationEx.Ins.SetFullProgress(progress);
        }
        Debug.Log("all are finished");
        // The 2D queue raises the finish callback itself when done; with no 2D work the run ends
        // here.
        if (needDownloadList != null && needDownloadList.Count > 0) {
            StartCoroutine(Download2DUIWithZip());
        }
        else {
            CheckAssetBundleFinish();
        }
    }

    /// <summary>
    /// With no subscribers, the end of the run goes unreported.
    /// </summary>
    private void CheckAssetBundleFinish() {
        if(assetBundleDownLoadFinishCallBack != null) {
            assetBundleDownLoadFinishCallBack();
        }
    }

    /// <summary>
    /// Resolves both paths to absolute form and tests an ordinal, case-sensitive prefix. The added
    /// separator stops "/cfg2/a" from passing for folder "/cfg". A null or empty folder means the
    /// current directory. Example: folder "/cfg" with path "/cfg/../x.zip" resolves to "/cfg/" and
    /// "/x.zip", so the result is false.
    /// </summary>
    private static bool IsInsideFolder(string folder, string path) {
        string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
        if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString())) {
            baseFull += Path.DirectorySeparatorChar;
        }
        string full = Path.GetFullPath(path);
        return full.StartsWith(baseFull, StringComparison.Ordinal);
    }
}
