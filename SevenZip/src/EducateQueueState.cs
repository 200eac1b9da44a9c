/// <summary>
/// Five queue states numbered 0 to 4, from INEDUCATE through READY.
/// </summary>
public enum EducateQueueState
{
	INEDUCATE,
	OUTEDUCATE,
	CANOPEN,
	CLOSE,
	READY,
}
