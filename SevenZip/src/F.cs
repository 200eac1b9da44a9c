/*
 * Loads a helper assembly at startup and then the main one. Start calls CheckSecurity, which
 * either reads the bytes from Resources in local-test mode or downloads them under
 * NetBase.FirstUrl. Downloaded bytes lose the entries at the indices in locations and are
 * DES-decrypted with a key from the native GetSecretKey before MonoManager loads them. After that,
 * InitData flags are set and the first name in MonoManager's dllNames is loaded.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class F : MonoBehaviour
{
    public static F Instance;

    [DllImport("Secret", EntryPoint = "GetSecretKey")]
    [return: MarshalAs(UnmanagedType.LPStr)]
    static extern string GetSecretKey();
    [DllImport("Secret", EntryPoint = "GetIV")]
    [return: MarshalAs(UnmanagedType.LPStr)]
    static extern string GetIV();

    private string SecurityDllLocalFileName
    {
        get
        {
            return "SecurityDll.dll.bytes";
        }
    }
    private string MainDllFileName
    {
        get
        {
            return "MainDll.dll.bytes.core";
        }
    }

    private string secretKey;
    private int[] locations = new int[] { 1, 12, 50, 99, 125, 129, 188, 199 };
    private byte[] ivByte = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF, 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        CheckSecurity();
    }

    private void ReadMainDll()
    {
        MonoManager.Ins.InitDll(MonoManager.Ins.dllNames[0]);
        InitData.Instance.mbLanunchMainDll = true;
    }

    private void CheckMainDll()
    {
        ReadMainDll();
    }

    public void CheckSecurity()
    {
        if (InitData.Instance.isLocalTest)
        {
            // Resources.Load takes a path without an extension, so ".bytes" is stripped and
            // "SecurityDll.dll.bytes" becomes "SecurityDll.dll". A missing asset only logs an
            // error, and nothing further loads.
            TextAsset textAsset = Resources.Load(SecurityDllLocalFileName.Replace(".bytes", string.Empty)) as TextAsset;
            if (textAsset != null)
            {
                byte[] _bytes = textAsset.bytes;
                MonoManager.Ins.InitDll(_bytes);
                InitData.Instance.CanLaunchMainDllUpdate = true;
                CheckMainDll();
            }
            else
            {
                Debug.LogError("资源读取失败");
            }
        }
        else
        {
            string path = null;
            if (NetBase.FirstUrl.EndsWith("/"))
            {
                path = NetBase.FirstUrl + "webservice/SecurityDll.dll.bytes";
            }
            else
            {
                path = NetBase.FirstUrl + "/webservice/SecurityDll.dll.bytes";
            }

            AssetMainManager.Ins.DownloadFileNoSave(new CommonCallBack(OnGetSecurityDll), path);
        }
    }

    /// <summary>
    /// Only the OK case continues; on ERROR nothing is logged and loading stops.
    /// </summary>
    private void OnGetSecurityDll(params object[] objs)
    {
        WWWState state = (WWWState)(int)objs[0];
        if (state == WWWState.OK)
        {
            byte[] oriBytes = (byte[])objs[1];
            RemoveObscureAndDecryDll(oriBytes);
        }
    }

    private void RemoveObscureAndDecryDll(byte[] oriBytes)
    {
        List<byte> bytes = new List<byte>(oriBytes);
        // Removes entries from the highest listed index down, so each removal leaves the lower
        // indices still pointing at their original bytes. The input must be longer than the last
        // index, or RemoveAt throws.
        for (int i = locations.Length - 1; i >= 0; i--)
        {
            bytes.RemoveAt(locations[i]);
        }
        byte[] _bytes = DesDecrypt(bytes.ToArray());
        MonoManager.Ins.InitDll(_bytes);
        InitData.Instance.CanLaunchMainDllUpdate = true;
        CheckMainDll();
    }

    //C#解密  
    public byte[] DesDecrypt(byte[] data)
    {
        try
        {
            // Only the first eight characters become the key, matching DES's 8-byte key size. A
            // shorter native key makes Substring throw, and the catch turns that into a null
            // result.
            secretKey = GetSecretKey();
            byte[] _secretKey = Encoding.UTF8.GetBytes(secretKey.Substring(0, 8));
            byte[] _ivByte = ivByte;
            DESCryptoServiceProvider _des = new DESCryptoServiceProvider();
            _des.Mode = CipherMode.CBC;
            _des.Padding = PaddingMode.PKCS7;
            MemoryStream _memory = new MemoryStream();
            CryptoStream _encryptody = new CryptoStream(_memory, _des.CreateDecryptor(_secretKey, _ivByte), CryptoStreamMode.Write);
            _encryptody.Write(data, 0, data.Length);
            // FlushFinalBlock checks and removes the PKCS7 padding; a padding error throws and
            // also ends in the catch.
            _encryptody.FlushFinalBlock();
            return _memory.ToArray();
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
            return null;
        }
    }
}
