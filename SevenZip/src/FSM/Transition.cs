namespace FSM
{
    /// <summary>
    /// The events that move a city robot from one state to another; NullTransition is never
    /// taken.
    /// </summary>
    public enum Transition
    {
        NullTransition = 0,
        IdleTimeOver,
        NavOver,
        NavPortal,
        Clicked,
        ClickedOver,
        DisplayPlayer,
    }
}
