/*
 * Wrapper for client data initialization; InitData has an empty body.
 */
using UnityEngine;

public class InitClientData
{
    public InitClientData()
    {
        
    }
    

    /// <summary>
    /// 读取初始化数据
    /// </summary>
    public void InitData()
    {
       
    }
}
