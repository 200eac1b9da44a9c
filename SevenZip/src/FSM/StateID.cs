namespace FSM
{
    /// <summary>
    /// The states a city robot can be in; NullStateID marks "no state".
    /// </summary>
    public enum StateID
    {
        NullStateID = 0,
        Idle,
        Nav,
        Hide,
        Clicked,
    }
}
