/// <summary>
/// Named points of the main city (MainCityNavPos): the NPCs first, then the square's spots
/// ("Pos" names), then the two points robots never walk to, the explore gate and the portal.
/// The names are also dialogue keys (name + "_100" to "_103").
/// </summary>
public enum npcID
{
    NULLType = 0,
    Npc_05,
    Npc_06,
    Npc_07,
    Npc_08,
    Npc_09,
    Npc_10,
    Pos_Square1,
    Pos_Square2,
    Pos_Square3,
    Pos_Explore,
    portal,
}
