/*
 * Component whose Over method switches Unity to the Start scene.
 */
using UnityEngine;

public class GameLOGO : MonoBehaviour
{

    public void Over()
    {
        Application.LoadLevel("Start");
    }
}
