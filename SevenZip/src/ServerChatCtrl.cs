/*
 * Holds one chat message; loaded lists are compared by messageId to count new entries.
 */
using UnityEngine;

public class ServerChatCtrl
{
    public int roleType;

    public int vipLevel;

    public string name;

    public string content;

    public string messageId;
}
