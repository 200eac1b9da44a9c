/// <summary>
/// Field-only types: LoginPetCaptrue groups arrays of pets, grids and per-field counters, and a
/// pet's overTime is a long, unlike the int counters elsewhere.
/// </summary>
public class LoginPetCaptrueGrid
{
    /// <summary>
    /// 0灵兽1药材2金币3经验
    /// </summary>
    public int type;
    public int total;
    public int open;
}
public class LoginPetCaptruePet
{
    public string id;
    public string cardId;
    public int tired;
    public long overTime;
}
public class LoginPetCaptrue
{
    public LoginPetCaptruePet[] pet;
    public LoginPetCaptrueGrid[] index;
    public LoginCaptrueField[] count;
}

public class LoginCaptrueField
{
    public string fieldId;
    public int playCount;
    public int buyCount;
}
