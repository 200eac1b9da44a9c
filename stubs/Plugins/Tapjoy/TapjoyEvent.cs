// Stand-in for the Tapjoy SDK's TapjoyEvent and TapjoyEventRequest, named by the game's ITapjoyEvent; no event is ever sent.
public class TapjoyEvent
{
}

public class TapjoyEventRequest
{
}
