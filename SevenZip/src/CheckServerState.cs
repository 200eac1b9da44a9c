/// <summary>
/// Wraps a single status string, which is null in a default instance.
/// </summary>
public struct CheckServerState {
	public string status;
}
