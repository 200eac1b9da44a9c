/// <summary>
/// Singleton computing card stats as base plus growth times (level plus star times a configured
/// factor), halved.
/// </summary>
public class GameFormula
{
	private static GameFormula instance;

	private GameFormula()
	{
	}

	public static GameFormula Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameFormula();
			}
			return instance;
		}
	}

	public float GetAttack(GameCardCtrl card)
	{
		// Keeps the fraction: growth 3, level 5, star 0 adds 7.5 to attack.
		return (float)card.data.attack + (float)card.data.attackGrowth * ((float)card.level + (float)card.star * ClientBaseConfig.Instance.data.formula_pAttack) / 2f;
	}

	public int GetMAttack(GameCardCtrl card)
	{
		// Integer division truncates after multiplying: ma 50, growth 3, level 5, star 0 gives 50
		// + 15 / 2 = 57.
		return card.data.ma + card.data.maGrowth * (card.level + card.star * ClientBaseConfig.Instance.data.formula_mAttack) / 2;
	}

	public int GetMAttack(GameCardCtrl card, int level, int star)
	{
		return card.data.ma + card.data.maGrowth * (level + star * ClientBaseConfig.Instance.data.formula_mAttack) / 2;
	}

	public int GetHP(GameCardCtrl card)
	{
		return card.data.hp + card.data.hpGrowth * (card.level + card.star * ClientBaseConfig.Instance.data.formula_hp) / 2;
	}

	public int GetHP(GameCardCtrl card, int level, int star)
	{
		return card.data.hp + card.data.hpGrowth * (level + star * ClientBaseConfig.Instance.data.formula_hp) / 2;
	}
}
