using System;
using System.Collections.Generic;
using System.Threading;

public class GameThread
{
    private int addExpTime = 600;
    private int petEduTime = 8 * 60 * 60;
    private bool ifPreGachaRemind = false;
    private bool ifPrePetEducateRemind = false;

    public static int count;


    private GameThread() { }
    private static GameThread instance = null;

    public static GameThread Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameThread();
            }
            return instance;
        }
    }

    public static Thread thread;
    /// <summary>
    /// 唯一线程
    /// </summary>
    public void CreateAConstantThread()
    {
        if (thread == null)
        {
            thread = new Thread(new ThreadStart(DoWork));
            thread.Start();
        }
        else
        {
#if DEBUG
            Log.InfoLog("游戏进度线程已创建...");
#endif
        }
    }

    /// <summary>
    /// 线程工作
    /// </summary>
    private void DoWork()
    {
        while (InitData.Instance.isPlaying)
        {
            try
            {
                #region checkStart
                ///------------------------------宠物教育检测
                PetEducate();
                ///------------------------------宠物抽卡检测
                PetGaCha();
                ///------------------------------装备上的体力回复倒计时
                StCoolDown();
                ///------------------------------哈希星球体力回复倒计时
                SpCoolDown();
                ///------------------------------猜宠物吃的东西的冷却检测
                EatTimeCheck();
                //--------------------------------转盘倒计时
                SlotCheck();
                //--------------------------------勋章倒计时
                MedalCheck();
                ///-------------------------------商店倒计时
                MysteryCoolDown();

                CheckNowTime();
                // 每分钟校验时间
                CheckRefTime();
                #endregion

                #region 线程休息
                Thread.Sleep(1000);
                #endregion
            }
            catch
            {
                Thread.Sleep(1000);
            }

            count++;
        }
    }

    #region 宠物教育
    private void PetEducate()
    {
        if (GamePlayer.Instance.data.playerLevel < ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Cultivate_PetEducate))
        {
            return;
        }
        if (GameEducate.Instance.ctrls != null)
        {
            bool ifNeedRemind = false;
            for (int i = 0;i<GameEducate.Instance.ctrls.Length;i++)
            {
                GameEducateCtrl eCtrl = GameEducate.Instance.ctrls[i];
                if (eCtrl!=null && eCtrl.card!=null)
                {
                    int leftTime = eCtrl.leftTime;
                    if ( leftTime <= petEduTime && leftTime > 0)
                    {
                        UpdatePetsDatas(i);
                    }
                }
                else
                {
                    if (ClientBaseConfig.Instance.IfCanOpen(i) && ClientBaseConfig.Instance.IfHasOpen(i))
                        ifNeedRemind = true;
                }
            }

            if (ifNeedRemind != ifPrePetEducateRemind)
            {
                SetPetEducateReminderState(ifNeedRemind);
                ifPrePetEducateRemind = ifNeedRemind;
            }
        }
    }

    private void AddPetExp(int index)
    {
        GameEducate.Instance.ctrls[index].card.allExp += (int)GameEducate.Instance.ctrls[index].expptm;
    }

    private void UpdatePetsDatas(int index)
    {
        GameEducate.Instance.ctrls[index].leftTime--;
    }

    private void SetPetEducateReminderState(bool ifReminder)
    {
        GameUI_MainManager.SetRemindState(RemindType.PetEducate, RemindCtrlType.PetEducate, ifReminder);
    }
    #endregion

    #region 宠物抽卡
    private void PetGaCha()
    {
        bool ifReminder = false;
        if (GameGacha.Instance.datas != null)
        {
            if (GameGacha.Instance.datas[GachaType.NORMAL].leftTime > 0)
                UpdateGachaDatas(GachaType.NORMAL);
            else
            {
                ifReminder |= GetReminderState(GachaType.NORMAL);
            }

            if (GameGacha.Instance.datas[GachaType.GOOD].leftTime > 0)
                UpdateGachaDatas(GachaType.GOOD);
            else
            {
                ifReminder |= GetReminderState(GachaType.GOOD);
            }

            if (GameGacha.Instance.datas[GachaType.GREAT].leftTime > 0)
                UpdateGachaDatas(GachaType.GREAT);
            else
            {
                ifReminder |= GetReminderState(GachaType.GREAT);
            }
        }

        if (ifReminder != ifPreGachaRemind)
        {
            SetRemindState(ifReminder);
        }
    }

    private bool GetReminderState(GachaType type)
    {
        if (!GameGacha.Instance.IfNeedGemsToGacha(type))
        {
            return true;
        }
        return false;
    }

    private void UpdateGachaDatas(GachaType gType)
    {
        GameGacha.Instance.datas[gType].leftTime--;
    }

    private void SetRemindState(bool ifReminder)
    {
        int mallOpenLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Mall);
        if (GamePlayer.Instance.data.playerLevel >= mallOpenLevel)
        {
            GameUI_MainManager.SetRemindState(RemindType.Mall, RemindCtrlType.PetGacha, ifReminder);
            this.ifPreGachaRemind = ifReminder;
        }
    }
    #endregion

    #region 倒计时线程
    /// <summary>
    /// 装备冷却时间
    /// </summary>
    private void EquipCoolDown()
    {
        if (GamePlayer.Instance.data == null)
        {
            return;
        }
        if (GamePlayer.Instance.data.equipmentCoolDown > 0)
            GamePlayer.Instance.data.equipmentCoolDown--;
    }

    /// <summary>
    /// 体力倒计时
    /// </summary>
    private void StCoolDown()
    {
        if (GamePlayer.Instance.data == null)
        {
            return;
        }
        if (GamePlayer.Instance.data.staminaRecoverTime > 0)
        {
            ServerPlayer.Instance.data.staminaRecoverTime--;
            GamePlayer.Instance.data.staminaRecoverTime--;
            if (GamePlayer.Instance.data.staminaRecoverTime == 0)
            {
                GamePlayer.Instance.data.st++;
                ServerPlayer.Instance.data.stamina++;
                if (GamePlayer.Instance.data.st < 30)
                {
                    ServerPlayer.Instance.data.staminaRecoverTime = 1800;
                    GamePlayer.Instance.data.staminaRecoverTime = 1800;
                }
            }
        }
    }

    /// <summary>
    /// 转盘时间
    /// </summary>
    private void CheckNowTime()
    {
        GameActivities.Instance.nowTime = GameActivities.Instance.nowTime.AddSeconds(1);

    }

    /// <summary>
    /// 参考比值
    /// </summary>
    private void CheckRefTime()
    {
        if (GameRefTime.Ins != null && count % 60 == 0)
        {
            GameRefTime.Ins.Check();
        }
    }
    /// <summary>
    /// 小喇叭体力倒计时
    /// </summary>
    private void SpCoolDown()
    {
        if (GamePlayer.Instance.data == null)
        {
            return;
        }
        if (GamePlayer.Instance.data.spRecoverTime > 0)
        {
            ServerPlayer.Instance.data.spRecoverTime--;
            GamePlayer.Instance.data.spRecoverTime--;
            if (GamePlayer.Instance.data.spRecoverTime == 0)
            {
                GamePlayer.Instance.data.sp++;
                ServerPlayer.Instance.data.sp++;
                if (GamePlayer.Instance.data.sp < 12)
                {
                    ServerPlayer.Instance.data.spRecoverTime = 1800;
                    GamePlayer.Instance.data.spRecoverTime = 1800;
                }
            }
        }
    }
    /// <summary>
    /// 吃东西时间倒计时
    /// </summary>
    private void EatTimeCoolDown()
    {
        if (GameEat.Instance.morning == null)
            return;

        if (!GameEat.Instance.morning.canEat && !GameEat.Instance.morning.HaveEat && GameTools.GetTime()[0] == 12)
        {
            GameEat.Instance.InitGameData();
        }
        if (!GameEat.Instance.night.canEat && !GameEat.Instance.night.HaveEat && GameTools.GetTime()[0] == 18)
        {
            GameEat.Instance.InitGameData();
        }
    }
    /// <summary>
    /// 吃东西时间段检测
    /// </summary>
    private void EatTimeCheck()
    {
        if (count % 10 == 2)
        {
            if (!GameEat.Instance.morning.lastCanEatState && GameEat.Instance.morning.canEat && !GameEat.Instance.morning.HaveEat)
            {
                //添加特效
                GameEat.Instance.AddEatEff();
            }
            else if (!GameEat.Instance.night.lastCanEatState && GameEat.Instance.night.canEat && !GameEat.Instance.night.HaveEat)
            {
                //添加特效
                GameEat.Instance.AddEatEff();
            }
            else if (GameEat.Instance.morning.lastCanEatState && !GameEat.Instance.morning.canEat && !GameEat.Instance.morning.HaveEat)
            {
                GameEat.Instance.CancelEatEff();
            }
            else if (GameEat.Instance.night.lastCanEatState && !GameEat.Instance.night.canEat && !GameEat.Instance.night.HaveEat)
            {
                GameEat.Instance.CancelEatEff();
            }
        }
    }

    private void SlotCheck()
    {
        if (count % 10 == 0)
        {
            if (GameActivities.Instance == null) return;
            if (GameActivities.Instance.CanSlot)
            {
                GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.Slot, true);
            }
            else
            {
                GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.Slot, false);
            }
        }
    }

    /// <summary>
    /// 招财猫招财冷却时间
    /// </summary>
    public void LuckyCatCoolDown()
    {
        if (GameLuckyCat.Instance.beckonCDTime > 0)
            GameLuckyCat.Instance.beckonCDTime--;
    }

    /// <summary>
    /// 获取招财猫招财的几率值
    /// </summary>
    public void LuckyCatWealthPercent()
    {
        int hour = DateTime.Now.Hour;
        int minute = DateTime.Now.Minute;
        int time = hour * 60 * 60;
        int timeCount = hour * 2;
        if (minute > 30)
        {
            time += 30 * 60;
            timeCount += 1;
        }
        if (timeCount != GameLuckyCat.Instance.preTimeCount)
        {
            GameLuckyCat.Instance.preTimeCount = timeCount;
            int[] temp = ClientLuckyCat.Instance.wealthDatas[time.ToString()];
            System.Random rd = new System.Random();
            int randTemp = rd.Next(temp[0], temp[1]);
            GameLuckyCat.Instance.prePercent = randTemp;
        }
    }

    /// <summary>
    /// 神秘商店倒计时
    /// </summary>
    private void MysteryCoolDown()
    {
        if (ServerActivities.Instance != null && ServerActivities.Instance.shopCD != -1 && ServerActivities.Instance.shopCD > 0)
        {
            ServerActivities.Instance.shopCD--;
        }
    }

    /// <summary>
    /// 勋章倒计时
    /// </summary>
    public void MedalCheck()
    {
        foreach (KeyValuePair<string, GameMedalCtrl> t in GameMedal.Instance.datas)
        {
            GameMedalCtrl g = t.Value;
            if (g != null && g.leftTime > 0)
            {
                g.leftTime--;
            }
        }
        if (GameMedal.Instance.protectLeftTime > 0)
        {
            GameMedal.Instance.protectLeftTime--;
        }
    }

    #endregion
}
