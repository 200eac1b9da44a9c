/*
 * Plain class with two empty, parameterless methods; it holds no state.
 */
using UnityEngine;

public class ServerDrama
{
    void Start()
    {
    
    }
    
    void Update()
    {
    
    }
}
