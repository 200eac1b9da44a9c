/*
 * One row of the config table parsed by ClientTest.LoadConfig.
 */
using UnityEngine;
public class ClientTestCtrl
{
    public string name;
    public string dropid;
}
