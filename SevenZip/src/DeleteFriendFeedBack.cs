/// <summary>
/// Extends ServerFeedBackBase with a single string field, friend_delete.
/// </summary>
public class DeleteFriendFeedBack:ServerFeedBackBase
{
    public string friend_delete;
}
