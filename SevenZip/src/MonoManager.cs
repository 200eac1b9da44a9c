/*
 * A Unity component, reached through a static instance, loads assembly bytes from an asset bundle
 * or Resources into a CLRSharp interpreter (or the system loader) and calls methods on the loaded
 * types by class and method name. It also keeps two string-keyed registries: lists of
 * CommonCallBack callbacks that CallMethod dispatches, and one ResponseHandler delegate per key
 * that CalNetHandler dispatches. InitDll must run before InvokeDllMethod, because env and context
 * are created on the first InitDll call and InvokeDllMethod returns null while env is null. Logger
 * forwards interpreter messages to the Unity console, and ParamData pairs a declared type with an
 * argument value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using CLRSharp;
using Mono.Cecil.Cil;
using UnityEngine;


public class MonoManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it stays null until a MonoManager has awoken, and the last one to awake
    /// replaces it. MyJsonConvert reads useSystemAssem through it.
    /// </summary>
    public static MonoManager Ins;

    /// <summary>
    /// When true, InitDll hands the bytes to Assembly.Load and registers the result for type search
    /// instead of loading the module into the interpreter. MyJsonConvert switches its
    /// deserialization path on the same flag.
    /// </summary>
    public bool useSystemAssem = false;

    /// <summary>
    /// Created together with env on the first InitDll call and passed to every Invoke in
    /// InvokeDllMethod.
    /// </summary>
    public ThreadContext context = null;
    public CLRSharp_Environment env = null;
    /// <summary>
    /// Each key maps to its registered callbacks. CancelCallBack drops a key once its list is
    /// empty, so a present key normally has at least one entry.
    /// </summary>
    public Dictionary<string, List<CommonCallBack>> allEventDic = new Dictionary<string, List<CommonCallBack>>();
    /// <summary>
    /// One multicast delegate per key. The value can become null once every handler has been
    /// removed, and RegNetHandler reuses such a slot.
    /// </summary>
    public Dictionary<string, ResponseHandler> allNetHandlerDic = new Dictionary<string, ResponseHandler>();

    /// <summary>
    /// Instances for types that InvokeDllMethod treats as singletons, keyed by class name.
    /// InvokeDllMethod only reads this map, so entries must exist before a singleton method is
    /// invoked.
    /// </summary>
    public Dictionary<string, object> methodctorDic = new Dictionary<string, object>();

    /// <summary>
    /// The two properties below read fixed positions, index 0 for the main name and 1 for the
    /// security name, so the array needs at least two entries.
    /// </summary>
    public string[] dllNames = new string[2] { "MainDll", "SecurityDll" };

    public string dllName
    {
        get
        {
            return dllNames[0];
        }
    }

    public string securityDllName
    {
        get
        {
            return dllNames[1];
        }
    }


    void Awake()
    {
        Ins = this;
    }

    void Start()
    {
    }

    /// <summary>
    /// The last argument, through ToString, is the routing key, and every callback receives the
    /// whole array including that key. For example, CallMethod(5, "OnHit") calls each "OnHit"
    /// callback with [5, "OnHit"]. An empty call throws IndexOutOfRangeException, and an unknown
    /// key does nothing.
    /// </summary>
    public void CallMethod(params object[] objs)
    {
        string key = objs[objs.Length - 1].ToString();

        if (allEventDic.ContainsKey(key))
        {
            var booCbList = allEventDic[key];

            for (int i = 0; i < booCbList.Count; i++)
            {
                var booCb = booCbList[i];
                if (booCb != null)
                {
                    booCb(objs);
                }
            }
        }
    }

    /// <summary>
    /// When ifCanMulRegister is false, a callback is added only if the key has no callbacks yet,
    /// and otherwise it is silently ignored. When it is true, the same delegate can be added more
    /// than once.
    /// </summary>
    public void RegCallBack(CommonCallBack call, string key, bool ifCanMulRegister = false)
    {
        List<CommonCallBack> CbList = null;

        if (allEventDic.TryGetValue(key, out CbList))
        {
            if (ifCanMulRegister || (CbList.Count == 0))
            {
                CbList.Add(call);
            }
        }
        else
        {
            CbList = new List<CommonCallBack>();
            CbList.Add(call);

            allEventDic.Add(key, CbList);
        }
    }

    /// <summary>
    /// With isTotalCancel every callback under the key is dropped. Otherwise only the first entry
    /// equal to call is removed.
    /// </summary>
    public void CancelCallBack(CommonCallBack call, string key, bool isTotalCancel)
    {
        List<CommonCallBack> CbList = null;

        if (allEventDic.TryGetValue(key, out CbList))
        {
            if (isTotalCancel)
            {
                for (int i = CbList.Count - 1; i >= 0; i--)
                {
                    var cb = CbList[i];
                    cb -= call;
                }
                CbList.Clear();
            }
            else
            {
                if (CbList.Contains(call))
                {
                    var index = CbList.IndexOf(call);

                    CbList[index] -= call;
                    CbList.Remove(CbList[index]);

                }
            }
        }

        // CbList stays null for an unknown key, so nothing is removed then.
        if (CbList != null && CbList.Count == 0)
        {
            allEventDic.Remove(key);
        }
    }

    /// <summary>
    /// The handler is wrapped in a new delegate before it is stored. A key whose value is null is
    /// reused, and any other case goes through Dictionary.Add, which throws ArgumentException if
    /// the key already holds a non-null handler.
    /// </summary>
    public void RegNetHandler(string key, ResponseHandler handler)
    {
        ResponseHandler newHandler = new ResponseHandler(handler);

        ResponseHandler existing;
        if (allNetHandlerDic.TryGetValue(key, out existing) && existing == null)
        {
            allNetHandlerDic[key] = newHandler;
        }
        else
        {
            allNetHandlerDic.Add(key, newHandler);
        }
    }

    /// <summary>
    /// The key must already be registered, because the indexer throws KeyNotFoundException
    /// otherwise. The result of the subtraction is written back, so removing the last handler
    /// stores null, the state RegNetHandler checks before reusing a slot.
    /// </summary>
    public void RemNetHandler(string key, ResponseHandler handler)
    {
        var s = allNetHandlerDic[key];

        if (s != null)
        {
            s -= handler;
            allNetHandlerDic[key] = s;
        }
    }

    /// <summary>
    /// The key must be registered. A null slot, left behind after removal, is skipped without
    /// invoking anything.
    /// </summary>
    public void CalNetHandler(string key, Response res)
    {
        var s = allNetHandlerDic[key];

        if (s != null)
        {
            s(res);
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// A .pdb file is preferred over a .mdb file. If neither exists, MDB is still chosen,
    /// debugBytes stays null, and the module loads without symbol streams.
    /// </summary>
    public void InitDll(string dllName)
    {
        byte[] dllBytes = LoadDllBytes(dllName + ".dll");
        byte[] pdbBytes = LoadDllBytes(dllName + ".pdb");
        byte[] mdbBytes = LoadDllBytes(dllName + ".mdb");

        if (pdbBytes != null)
        {
            InitDll(dllBytes, pdbBytes, DllDebugType.PDB);
        }
        else
        {
            InitDll(dllBytes, mdbBytes, DllDebugType.MDB);
        }
    }

    public void InitDll(byte[] dllBytes)
    {
        InitDll(dllBytes, null, DllDebugType.NONE);
    }


    /// <summary>
    /// The first call builds env and context and registers delegate bindings so interpreted methods
    /// can be turned into these delegate types. The generic arguments follow each delegate's
    /// parameters; for example, ResponseHandler binds with one Response. Later calls reuse env and
    /// only add another module or assembly.
    /// </summary>
    public void InitDll(byte[] dllBytes, byte[] debugBytes, DllDebugType type)
    {
        if (env == null)
        {
            env = new CLRSharp_Environment(new Logger());
            context = new ThreadContext(env);
            Delegate_Binder.RegBind(typeof(CommonCallBack), new Delegate_BindTool<object[]>());
            Delegate_Binder.RegBind(typeof(ThreadHandler), new Delegate_BindTool());
            Delegate_Binder.RegBind(typeof(IEnumerator), new Delegate_BindTool());
            Delegate_Binder.RegBind(typeof(NetworkHandler), new Delegate_BindTool());
            Delegate_Binder.RegBind(typeof(ResponseHandler), new Delegate_BindTool<Response>());
            Delegate_Binder.RegBind(typeof(UIEventListener.BoolDelegate), new Delegate_BindTool<GameObject, bool>());
            Delegate_Binder.RegBind(typeof(UIEventListener.VoidDelegate), new Delegate_BindTool<GameObject>());
            Delegate_Binder.RegBind(typeof(UIEventListener.FloatDelegate), new Delegate_BindTool<GameObject, float>());
            Delegate_Binder.RegBind(typeof(UIEventListener.VectorDelegate), new Delegate_BindTool<GameObject, Vector2>());
            Delegate_Binder.RegBind(typeof(UIEventListener.ObjectDelegate), new Delegate_BindTool<GameObject, GameObject>());
            Delegate_Binder.RegBind(typeof(UIEventListener.KeyCodeDelegate), new Delegate_BindTool<GameObject, KeyCode>());
            Delegate_Binder.RegBind(typeof(UIEventListener.VectorDelegate), new Delegate_BindTool<GameObject, Vector2>());
        }

        System.IO.MemoryStream fs = new System.IO.MemoryStream(dllBytes);

        // DllDebugType.NONE matches no case, so the provider stays null and no symbols are read.
        ISymbolReaderProvider symbolProvider = null;

        switch (type)
        {
            case DllDebugType.MDB:
                symbolProvider = new Mono.Cecil.Mdb.MdbReaderProvider();
                break;
            case DllDebugType.PDB:
                symbolProvider = new Mono.Cecil.Pdb.PdbReaderProvider();
                break;
        }

        // A copy of the debug bytes for the symbol-store argument of Assembly.Load; it stays null
        // when there are no debug bytes.
        byte[] asynBytes = null;
        if (debugBytes != null)
        {
            System.IO.MemoryStream dSTemp = new System.IO.MemoryStream(debugBytes);
            asynBytes = dSTemp.ToArray();
        }

        if (useSystemAssem)
        {
            Assembly a = Assembly.Load(fs.ToArray(), asynBytes);
            env.AddSerachAssembly(a);
        }
        else
        {
            // The interpreter gets its own stream over the debug bytes, which stays null when
            // there are none.
            System.IO.MemoryStream dS = null;
            if (debugBytes != null)
            {
                dS = new System.IO.MemoryStream(debugBytes);
            }
            env.LoadModule(fs, dS, symbolProvider);
        }
    }

    /// <summary>
    /// Each ParamData type is resolved through env.GetType into a parameter list that selects the
    /// overload, and the values are passed in the same order. A static method is invoked with no
    /// instance. For an instance method, a type without a parameterless constructor, or one marked
    /// single-instance, takes its instance from methodctorDic, and any other type gets a new
    /// instance built on every call.
    /// </summary>
    public object InvokeDllMethod(string className, string methodName, bool isStaticMethod, params ParamData[] paramDatas)
    {
        List<ICLRType> paramList = new List<ICLRType>();
        List<object> paramObjList = new List<object>();

        // An empty list when no ParamData is given, which selects the parameterless overload.
        MethodParamList paramListmy = MethodParamList.constEmpty();

        if (env == null)
        {
            Debug.LogError("方法执行被中断");
            return null;
        }

        if (paramDatas != null && paramDatas.Length > 0)
        {
            foreach (var item in paramDatas)
            {
                paramList.Add(env.GetType(item.type));
                paramObjList.Add(item.val);
            }

            paramListmy = MethodParamList.Make(paramList.ToArray());
        }

        var clrType = env.GetType(className);

        if (clrType == null)
        {
            Debug.Log(className + ":" + methodName);
        }

        if (isStaticMethod)
        {
            var cmstemmethod = clrType.GetMethod(methodName, paramListmy);

            return cmstemmethod.Invoke(context, null, paramObjList.ToArray(), true);
        }
        else
        {
            if(className.Equals("CompressManager"))
            {
                Debug.Log("CompressManager");
            }

            
            object objInstance = null;

            //获取构建函数
            var ctor = clrType.GetMethod(".ctor", MethodParamList.constEmpty());
            if(ctor == null)
            {
                Debug.Log("///");
            }
            // Returns null for a singleton that has no instance registered under className.
            if (ctor == null || (ctor != null && ctor.isSingleInstance))
            {
                if(!methodctorDic.TryGetValue(className,out objInstance))
                {
                    Debug.LogError("单例，需要提前在Dll内部构造实例:" + clrType.FullName);
                    return null;
                }
            }
            else
            {
                //初始化一个普通实例
                objInstance = ctor.Invoke(context, null, null, true);
            }

            var clrMethod = clrType.GetMethod(methodName, paramListmy);

            if(clrMethod == null)
            {
                Debug.Log("谁又坑爹了：" + methodName + "  " + clrType.FullName);
            }

            object retobj = clrMethod.Invoke(context, objInstance, paramObjList.ToArray(), true);

            // A VBox result is converted through BoxStack, and other results are returned
            // unchanged. The static branch above returns its result without this step.
            if (retobj != null && retobj.GetType() == typeof(VBox))
            {
                return (retobj as VBox).BoxStack();
            }
            else
            {
                return retobj;
            }
        }

    }

    /// <summary>
    /// The bundle path joins the download path, the platform name, "_Assets.Resources.", the name
    /// and ".ab". For example, "MainDll.dll" becomes
    /// "&lt;path&gt;&lt;platform&gt;_Assets.Resources.MainDll.dll.ab". The code falls back to
    /// Resources.Load with the same name and returns null if neither source yields a TextAsset.
    /// </summary>
    public byte[] LoadDllBytes(string name)
    {
        TextAsset textAsset = null;
        string realName = GameTools.StreamingAssetsPathDownloadCreatPath + GameTools.GetPlatformName() + "_Assets.Resources." + name + ".ab";
        var ab = AssetBundle.CreateFromFile(realName);
        if (ab != null)
        {
            textAsset = ab.mainAsset as TextAsset;
        }

        if (textAsset == null)
        {
            textAsset = Resources.Load(name) as TextAsset;
        }
        
        if (textAsset != null)
        {
            return textAsset.bytes;
        }

        return null;
    }
}



/// <summary>
/// Passed to the CLRSharp environment in InitDll; each method maps one interpreter log level to the
/// matching Unity Debug call.
/// </summary>
public class Logger : ICLRSharp_Logger
{
    public Logger()
    {

    }

    public void Log(string str)
    {
        Debug.Log(str);
    }

    public void Log_Error(string str)
    {
        Debug.LogError(str);
    }

    public void Log_Warning(string str)
    {
        Debug.LogWarning(str);
    }
}


/// <summary>
/// InvokeDllMethod resolves type through env.GetType to choose an overload and passes val as the
/// argument in that position.
/// </summary>
public class ParamData
{
    public Type type;
    public object val;

    public ParamData(Type tp, object val)
    {
        this.type = tp;
        this.val = val;
    }
}
