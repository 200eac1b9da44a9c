/*
 * Declares an empty public class in the MainDll namespace.
 */
using UnityEngine;

namespace MainDll
{
    public class MyClass
    {
    }
}
