/// <summary>
/// ServerFriendCtrl.status: 1 is a friend, 2 a request this player sent, 3 a request from the
/// other player.
/// </summary>
public enum FriendStatus
{
    OTHERAPPLY = 3,
}
