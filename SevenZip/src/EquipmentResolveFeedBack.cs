/*
 * Extends ServerFeedBackBase with a string list, delete_equipment_array, and a gold integer.
 */
using System.Collections.Generic;

public class EquipmentResolveFeedBack:ServerFeedBackBase
{
    public List<string> delete_equipment_array;

    public int gold;
}
