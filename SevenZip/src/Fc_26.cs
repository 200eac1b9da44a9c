/// <summary>
/// Swaps the first two secondary targets when there are at least two. Their BOARD references trade
/// places, and each takes the other's slot in its own CurrentArea.MEMBER list, found by IndexOf. An
/// Eff_26 is then saved for every secondary target, not just the swapped pair.
/// </summary>
public class Fc_26 : Fc //魔术空间
{
  public BattleBoard ChangeBoard;
  public Fc_26() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    if(LogicSKDT.SecondryTarget.Count>=2)
    {
      SwitchInfo(LogicSKDT.SecondryTarget[0], LogicSKDT.SecondryTarget[1]);
    }
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Eff_26 eff = new Eff_26();
      eff.from = LogicSKDT.SKCaster;
      eff.to = LogicSKDT.SecondryTarget[i];
      eff.Trigger = Eff.TRIGGER.Function;
      SaveEff(eff);
    }
  }
  public void SwitchInfo(Ghost ghost1,Ghost ghost2)
  {
    BattleBoard change_battle1=ghost1.BOARD;
    BattleBoard change_battle2=ghost2.BOARD;
    ghost1.BOARD=change_battle2;
    ghost2.BOARD=change_battle1;
    
    Ghost ghost1_unit=ghost1;
    Ghost ghost2_unit=ghost2;
    
    int member_num1=ghost1.CurrentArea.MEMBER.IndexOf(ghost1_unit);
    int member_num2=ghost2.CurrentArea.MEMBER.IndexOf(ghost2_unit);
    ghost1.CurrentArea.MEMBER[member_num1]=ghost2_unit;
    ghost2.CurrentArea.MEMBER[member_num2]=ghost1_unit;
  }
}
