 // Debuff



/* Fc_3 Debuff
 * Calculus
 * 
 * */
public class Fc_3 : Fc
{
  public Fc_3() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  /* Onset 开始执行
  */
  public void OnsetEff()
  {
    float Status = GS_EFF.currentDamage; // Infliction C
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      // Only targets whose IsMissing flag is still true are tried. IsMissing must be at least as
      // long as SecondryTarget.
      if(LogicSKDT.IsMissing[i])
      {
        Ghost target = LogicSKDT.SecondryTarget[i];
        Eff_3 eff = new Eff_3();
        eff.Load(GS_EFF);
        // Init Immunity  i/R
        //          免疫结果   = Debuff克制 / (目标抗性 + 免疫等级*星级)
        float No_KendoChange =Status/ (target.Base.immunity + target.Base.immunityLevel * target.Base.initStar);
         // Range(1, 1000) gives 1 to 999. Status 2 against immunity 4, immunityLevel 1 and
         // initStar 4 gives 2/8 = 0.25 and a threshold of 250, so rolls 1 to 249 succeed. A ratio
         // of 1 or more always succeeds.
         int XX =UnityEngine.Random.Range(1,1000);
        if(XX<(No_KendoChange*1000))
        {
          eff.from = LogicSKDT.SKCaster;
          eff.to = target;
          eff.Trigger = Eff.TRIGGER.Debuff; //运行裁判
          eff.Round = GS_EFF.fc_duration;
          SaveEff(eff);
        }
      }
    }
  }
}
