/*
 * Declares a delegate type that takes one string parameter and returns nothing.
 */
using UnityEngine;

public delegate void DialogueOverCallBack(string parameter);
