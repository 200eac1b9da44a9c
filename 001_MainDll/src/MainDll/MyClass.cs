using UnityEngine;
using XLua;
using ObviLia;
using FenvoVan;
using FenvoVan.Config.CulvertAd;
using TALVATRA;

namespace MainDll
{
    /// <summary>
    /// Empty class with no members.
    /// </summary>
    public class MyClass
    {
    }
}
