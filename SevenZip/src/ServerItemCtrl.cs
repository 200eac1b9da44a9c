/// <summary>
/// Item record whose count is stored as the string value*17+1, so count 3 is kept as "52".
/// </summary>
public class ServerItemCtrl {

    public string itemId;
    public string id;
    private string m_count;
    public int count
    {
        get
        {
            return (int.Parse(m_count) - 1)/17;
        }
        set
        {
            m_count = (value * 17 + 1).ToString();
        }
    }
}
