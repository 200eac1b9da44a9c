/*
 * Server reply to an avatar change, carrying the avatar id.
 */
using UnityEngine;

public class ServerIconFeedBack : ServerFeedBackBase
{
    public string avatar_id;
}
