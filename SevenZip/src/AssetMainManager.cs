/*
 * Wraps Unity's WWW downloads in coroutines run on the scene instance stored in Ins, which Awake
 * sets, so that object must be active before any public download method is used. Each public
 * method only starts a coroutine, and results arrive later through a CommonCallBack. Zip and
 * updater downloads write the body to a local file and report the size on success, or an error
 * text, the size and the URL on failure. Text and raw downloads report a WWWState, a payload and
 * the URL. CheckError turns a transport error or a non-200 STATUS header into a message for most
 * paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class AssetMainManager : MonoBehaviour
{
    public static AssetMainManager Ins;
    /// <summary>
    /// Root for saved files: the project's data folder in the Windows and macOS editors and on any
    /// other platform, and the writable persistent data folder on iOS and Android. It always ends
    /// in a slash, so a file name can be appended directly.
    /// </summary>
    public static string StreamingAssetsPathDownloadCreatPath
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                    return Application.dataPath + "/StreamingAssets/";
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.Android:
                    return Application.persistentDataPath + "/StreamingAssets/";
                default:
                    return Application.dataPath + "/StreamingAssets/";
            }
        }
    }

    void Awake()
    {
        Ins = this;
    }

    void Update()
    {

    }

    //下载zip包
    public void DownLoadFileWithZip(string serverFilePath, string fileName, string localSaveDir, long size, CommonCallBack callBack)
    {
        // Paths are joined by plain concatenation, so localSaveDir must end with a separator; e.g.
        // dir "C:/d/" and name "pack" give "C:/d/pack.zip".
        string localFilePath = localSaveDir + fileName + ".zip";

        if (!System.IO.Directory.Exists(localSaveDir))
            Directory.CreateDirectory(localSaveDir);

        StartCoroutine(DownloadZipFile(serverFilePath, localFilePath, size, callBack));
    }

    public void DownLoadFileWithZip(string serverFilePath, string fileName, string localSaveDir, CommonCallBack callBack)
    {
        // Unlike the first overload, fileName is used as given with no ".zip" added, and 0 is
        // reported as the size.
        string localFilePath = localSaveDir + fileName;

        if (!System.IO.Directory.Exists(localSaveDir))
            Directory.CreateDirectory(localSaveDir);

        StartCoroutine(DownloadZipFile(serverFilePath, localFilePath, 0, callBack));
    }

    public void DownLoadFileWithZip(string fileName, string localSaveDir, CommonCallBack callBack)
    {
        // The server path is the file name itself, since GetServerFilePath returns its argument
        // unchanged; the local copy gets ".zip" appended.
        string serverFilePath = GetServerFilePath(fileName);
        string localFilePath = localSaveDir + fileName + ".zip";

        if (!System.IO.Directory.Exists(localSaveDir))
            Directory.CreateDirectory(localSaveDir);

        StartCoroutine(DownloadZipFile(serverFilePath, localFilePath, 0, callBack));
    }

    //拼远端文件路径
    string GetServerFilePath(string fileName)
    {
        return fileName;
    }

    public void DownloadZipFile(string serverFilePath, string localFilePath, CommonCallBack callBack)
    {
        // The directory is the text before the last '/', e.g. "a/b/c.zip" gives "a/b". A path with
        // no '/' makes LastIndexOf return -1, so Substring throws ArgumentOutOfRangeException
        // before any download starts.
        string localSaveDir = localFilePath.Substring(0, localFilePath.LastIndexOf ('/'));
        if (!System.IO.Directory.Exists(localSaveDir))
            System.IO.Directory.CreateDirectory(localSaveDir);

        StartCoroutine(DownloadZipFile(serverFilePath, localFilePath,0, callBack));
    }

    /// <summary>
    /// Suspends until the request finishes, then creates or overwrites the local file with the
    /// whole body. After a one-second wait it calls back with the size alone. On a CheckError
    /// message or a null body it instead calls back with the message, the size and the server path,
    /// so a handler can tell the two cases apart by argument count.
    /// </summary>
    IEnumerator DownloadZipFile(string serverFilePath, string localFilePath, long size, CommonCallBack callBack)
    {
        WWW www = new WWW(serverFilePath);
        yield return www;

        string result = CheckError(www);
		if (result == null)
        {
            if (www.bytes != null)
            {
                Stream outStream = File.Create(localFilePath);
                byte[] buffer = www.bytes;
                outStream.Write(buffer, 0, buffer.Length);
                outStream.Close();
                www.Dispose();
                yield return new WaitForSeconds(1);

                Debug.Log(localFilePath);

                if (callBack != null)
                    callBack(size);
            }
            else
            {
                yield return 1;

                if (callBack != null)
                    callBack("www.bytes is null", size, serverFilePath);
            }
        }
        else
        {
            if (callBack != null)
                callBack(result, size, serverFilePath);
            www = null;
            yield return 1;
        }
    }


    /// <summary>
    /// call later receives WWWState.OK with the body decoded as UTF-8, or WWWState.ERROR with the
    /// error text, and the URL in both cases.
    /// </summary>
    public void DownloadTxt(CommonCallBack call, string url)
    {
        StartCoroutine(DownloadTxtIE(call, url));
    }

    IEnumerator DownloadTxtIE(CommonCallBack call, string url)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;

            if (www.error == null)
            {

                UTF8Encoding uTF8Encoding = new UTF8Encoding();
                string config = uTF8Encoding.GetString(www.bytes);

                if (call != null)
                    call(WWWState.OK, config, url);
            }
            else
            {
                if (call != null)
                    call(WWWState.ERROR, www.error, url);
            }
        }
    }


    //直接下来成功之后callback
    public void DownloadFileNoSave(CommonCallBack call, string path)
    {
        // The bytes reach the callback in memory only; F uses this path for a library that is not
        // written to disk here.
        StartCoroutine(DownloadFileNoSaveIE(call, path));
    }

    IEnumerator DownloadFileNoSaveIE(CommonCallBack call, string url)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;

            if (www.error == null)
            {
                if (call != null)
                    call(WWWState.OK, www.bytes, url);
            }
            else
            {
                if (call != null)
                    call(WWWState.ERROR, www.error, url);
            }
        }
    }

    //直接下, 并且保存在streamingassets下
    public void DownloadFileSave(CommonCallBack call, string path)
    {
        StartCoroutine(DownloadFileSaveIE(call, path));
    }

    IEnumerator DownloadFileSaveIE(CommonCallBack call, string url)
    {
        using (WWW www = new WWW(url))
        {
            yield return www;

            string result = CheckError(www);
            if (result == null)
            {
                string path = GameTools.StreamingAssetsPathDownloadCreatPath;

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                path = path + url.Substring(url.LastIndexOf("/") + 1);
                File.WriteAllBytes(path, www.bytes);

                if (call != null)
                    call(WWWState.OK, www.bytes, url);
            }
            else
            {
                if (call != null)
                    call(WWWState.ERROR, result, url);
            }

            www.Dispose();
        }
    }



    //UPdater下载文件
    public void DownLoadFileSave(string serverFilePath, string localSavePath, long size , CommonCallBack callBack)
    {
        // Same flow as DownloadZipFile, but with no wait before the success callback and no folder
        // creation. File.Create therefore throws if the directory of localSavePath does not exist
        // yet.
        StartCoroutine(DownloadFileSaveIE(serverFilePath, localSavePath, size, callBack));

    }

    IEnumerator DownloadFileSaveIE(string serverFilePath, string localFilePath, long size,CommonCallBack callBack)
    {
        WWW www = new WWW(serverFilePath);
        yield return www;

        string result = CheckError(www);
        if (result == null)
        {
            if (www.bytes != null)
            {
                Stream outStream = File.Create(localFilePath);
                byte[] buffer = www.bytes;
                outStream.Write(buffer, 0, buffer.Length);
                outStream.Close();
                www.Dispose();


                if (callBack != null)
                    callBack(size);

            }
            else
            {
                if (callBack != null)
                    callBack("www.bytes is null", size, serverFilePath);
            }
        }
        else
        {
            if (callBack != null)
                callBack(result, size, serverFilePath);
            www = null;
        }
    }


    /// <summary>
    /// Unload(false) frees the bundle data but keeps objects already loaded from it alive; a null
    /// bundle is ignored.
    /// </summary>
    public static void UnLoadAssets(AssetBundle bundle)
    {
        if (bundle != null)
        {
            bundle.Unload(false);
        }
    }

    /// <summary>
    /// Returns null when the request looks successful. Otherwise it returns "www is null", the
    /// transport error, or the raw STATUS header when that lacks "200", e.g. "HTTP/1.1 404 Not
    /// Found". A missing STATUS header counts as success, and the check is a substring match.
    /// </summary>
    public string CheckError(WWW www)
    {
        string error = null;
        if (www != null)
        {
            if (www.error != null)
            {
                error = www.error;
            }
            else if(www.responseHeaders.ContainsKey("STATUS") && !www.responseHeaders["STATUS"].Contains("200"))
            {
                error = www.responseHeaders["STATUS"];
            }
        }
        else
        {
            error = "www is null";
        }

        return error;
    }

    public delegate void DownLoadFinishCallBack();
}
