/// <summary>
/// Four device-binding states, numbered 0 to 3 in declaration order.
/// </summary>
public enum AccountState
{
	GET_DEVICE_BIND_ERROR,
	DEVICE_ALREADY_BIND,
	DEVICE_NOT_BIND,
	DEVICE_NOT_EXISTS,
}
