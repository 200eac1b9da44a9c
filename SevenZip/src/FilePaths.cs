/*
 * Holds a static relative path to the card data folder.
 */
using UnityEngine;

public class FilePaths : MonoBehaviour
{
    public static string PathName_Card = "Resources/Datas/Card";
}
