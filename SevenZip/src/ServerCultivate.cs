/*
 * Sends cultivation requests through ServerHelper and applies the replies to local card, chip and
 * practice data. CultivateHandler reads the practice type and consume type back from res.args[0]
 * and res.args[1]. It removes what was consumed, then writes the new level and experience for that
 * practice and selects its tab in the cultivation UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerCultivate
{
	private static ServerCultivate instance;
	
	public Dictionary<CultivateType, ServerCultivateCtrl> datas;
	
	private ServerCultivate() { }
	
	public static ServerCultivate Instance
	{
		get{ 
			if (instance == null) {
				instance = new ServerCultivate();
			}
			return instance;
		}
	}

	public void InitData(){}

    public void Cultivate(PracticeType type, ConsumeType consumeType, List<CultivateCtrl> cultivateCtrls)
    {
        ServerHelper.Instance.Cultivate(type, consumeType, cultivateCtrls, CultivateHandler);
    }

    public void CultivateHandler(Response res)
    {
        // Errors return before GameCultivate is cleared, so a failed request leaves local data
        // untouched.
        if (res.errorMsg != GameErrorType.NO_ERROR)
        {
            return;
        }
        
        ServerCultivateFeedBack feed = JsonUtil.DeserializeObject<ServerCultivateFeedBack>(res.value);

        // GameCultivate.ClearDatas runs on every successful reply, before consumed items are
        // removed.
        GameCultivate.Instance.ClearDatas();
        // Both args are unboxed as int, so they must arrive as boxed ints.
        ConsumeType consumeType = (ConsumeType)(int)res.args[1];
        switch (consumeType)
        {
            case ConsumeType.Pet:
                // Each key of delete_dic is the id of a consumed card.
                foreach (KeyValuePair<string, int> cardCtrl in feed.delete_dic)
                {
                    GameCards.Instance.RemoveCard(cardCtrl.Key);
                }
                break;
            case ConsumeType.PetBlock:
                foreach (KeyValuePair<string, int> chipCtrl in feed.delete_dic)
                {
                    string chipId = chipCtrl.Key;
                    // The chip must already be in chipDic, or the lookup throws. The new count is
                    // owned minus used, e.g. 10 held and 4 used leaves 6.
                    GameCardChipCtrl chip = GameCards.Instance.chipDic[chipId];
                    int count = chip.count - chipCtrl.Value;
                    GameCards.Instance.UpdateCardChipNor(chipId, count);
                }
                break;
            case ConsumeType.Skill:
                
                break;
            // Skill consumption changes nothing locally, and a skill-chip reply only logs an
            // error.
            case ConsumeType.SkillBlock:
                Debug.LogError("NO SKILL CHIP");
                break;
            default:
                break;
        }

        PracticeType practiceType = (PracticeType)(int)res.args[0];
        switch (practiceType)
        {
            case PracticeType.Critical:
                ServerPractice.Instance.data.critical_exp = feed.critical_exp;
                ServerPractice.Instance.data.critical_level = feed.critical_level;
                // Tabs 0 to 3 follow the order Critical, Tenacity, Block, Wreck.
                GameUI_Ctrl_CultivateManager.instance.ClickTabDetail(0);
                break;
            case PracticeType.Tenacity:
                ServerPractice.Instance.data.tenacity_exp = feed.tenacity_exp;
                ServerPractice.Instance.data.tenacity_level = feed.tenacity_level;
                GameUI_Ctrl_CultivateManager.instance.ClickTabDetail(1);
                break;
            case PracticeType.Block:
                ServerPractice.Instance.data.block_exp = feed.block_exp;
                ServerPractice.Instance.data.block_level = feed.block_level;
                GameUI_Ctrl_CultivateManager.instance.ClickTabDetail(2);
                break;
            case PracticeType.Wreck:
                ServerPractice.Instance.data.wreck_exp = feed.wreck_exp;
                ServerPractice.Instance.data.wreck_level = feed.wreck_level;
                GameUI_Ctrl_CultivateManager.instance.ClickTabDetail(3);
                break;
            default:
                break;
        }
    }

}
