/*
 * Declares CommonCallBack, a void delegate that takes any number of object arguments as an array.
 */
using UnityEngine;

public delegate void CommonCallBack (params object[] objs);
