/*
 * Declares two plain data holders, for purchase-check and account-status fields, and an empty
 * SDKPlatformBase subclass.
 */
using UnityEngine;

public class PurchaseCheck
{
    public int status;
    public string productId;
    public string sign;
    public string orginalJson;
}
public class MyCtrl
{
    public int status;
    public int gems;
    public int vipLevel;
    public int vipCharge;
}

public class APPStoreManager : SDKPlatformBase
{
}
