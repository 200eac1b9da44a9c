/// <summary>
/// One equipment crystal slot: its open flag and socketed crystal.
/// </summary>
public class GameEquipmentCrystalCtrl
{
	public GameCrystalCtrl crystal;

	public bool open;
}
