/*
 * Holds string arrays of ids and a string-to-int dictionary of values.
 */
using System.Collections.Generic;
/// <summary>
/// 图鉴搜集信息
/// </summary>
public class AlmanacLoginCtrl
{
    public string[] combinIds;

    public string[] illustrationIds;

    public Dictionary<string,int> values;
}
