/*
 * A component whose constructor, Start and Update are all empty.
 */
using UnityEngine;

public class SkillShowController : MonoBehaviour
{
    public SkillShowController()
    {
    }
    void Start()
    {
    }
    void Update()
    {
    }
}
