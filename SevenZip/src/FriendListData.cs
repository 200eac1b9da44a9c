/// <summary>
/// This is the information of friend of user.
/// </summary>
public struct FriendListData
{
	/// <summary>
	/// The unique ID.
	/// </summary>
	public int id;
	/// <summary>
	/// This id of friend.
	/// </summary>
	public int friend_id;
	/// <summary>
	/// The operation of user to the friend.
	/// </summary>
	public string op; //apply - success/reject
	/// <summary>
	/// The date of the request to be friend.
	/// </summary>
	public int opdate;
}
