/*
 * Combat values for one side: fighters, power, skill, intelligence and a doubleAttack that starts
 * at 1.
 */
using System.Collections.Generic;

public class FightDataCtrl
{
	public List<Fighter> fighters;

	public int power;

	public int skill;

	public int intelligence;

	public float doubleAttack = 1f;
}
