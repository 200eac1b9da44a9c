/// <summary>
/// Holds a string id with exp and level integers.
/// </summary>
public class UpdateCardWithSeedFeedBack
{
     public string id;

     public int exp;

     public int level;
}
