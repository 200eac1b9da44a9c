/*
 * Lazily created singleton that builds requests to the logic server for the hero training building
 * and posts them through NetworkCtrl with the caller's response handler. Each request adds the
 * route first, then the building argument, then any extra values. The two refresh requests share
 * one route and differ only in the trailing "0" or "1".
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerHelper
{
    static ServerHelper instance;

    public Dictionary<string, GameErrorType> errorDic;

    private ServerHelper()
    {

    }

    public static ServerHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerHelper();
                instance.InitErrorDic();
            }
            return instance;
        }
    }


    public void InitErrorDic()
    {
        
    }
    //手动刷新
    public void RequestFengBaoRateRefresh(string strbuilding, ResponseHandler handler)
    {
        PostParam param = new PostParam(ServerUrlType.Logic);
        param.AddPair("trainhero/refreshrate");
        param.AddPair(strbuilding);
        param.AddPair("0");

        NetworkCtrl.Post(param, handler);
    }
    //双倍
    public void RequestFengBaoRateDoubleRateOneKeyRefresh(string strbuilding, ResponseHandler handler)
    {
        PostParam param = new PostParam(ServerUrlType.Logic);
        param.AddPair("trainhero/refreshrate");
        param.AddPair(strbuilding);
        param.AddPair("1");

        NetworkCtrl.Post(param, handler);
    }

    //训练
    public void RequestFengBaoRateTrain(string strbuilding,string strheroid,ResponseHandler handler)
    {
        PostParam param = new PostParam(ServerUrlType.Logic);
        param.AddPair("trainhero/train");
        param.AddPair(strbuilding);
        param.AddPair(strheroid);
        // The hero id is sent twice: once as a pair after the building and again through AddArg.
        param.AddArg(strheroid);

        NetworkCtrl.Post(param, handler);
    }

    public void RequestNoCD(string strbuilding, ResponseHandler handler)
    {
        PostParam param = new PostParam(ServerUrlType.Logic);
        // Unlike the other requests, this one sends only the route and the building.
        param.AddPair("trainhero/refreshcoldtime");
        param.AddPair(strbuilding);
        NetworkCtrl.Post(param, handler);
    }
}
