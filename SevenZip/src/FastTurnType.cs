/// <summary>
/// Eight cases valued 0 to 7: three full cases, then five not-enough cases.
/// </summary>
public enum FastTurnType
{
    EquipmentFull,
    ItemFull,
    CardFull,
    MoneyNotEnough,
    TrpNotEnough,
    PetNotEnough,
    SkillNotEnough,
    EquipmentNotEnough,
}
