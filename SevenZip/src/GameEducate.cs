/*
 * Manages the four pet training slots. Init creates the slot arrays and the list of pets in
 * training, and subscribes to ServerEducate. InitGameData fills each slot from
 * ServerEducate.trainers, leaving null for slots the server does not report as open. Each request
 * method calls ServerEducate directly. The matching private handlers update lastEdt where relevant
 * and re-raise the result through this class's events for the UI.
 */
using System.Collections.Generic;

public class GameEducate : GameBase
{
    static GameEducate instance;

    /// <summary>
    /// Four entries, one per slot; a null entry means the slot is not open.
    /// </summary>
    public GameEducateCtrl[] ctrls;
    public GameEducateCtrl[] toAddExpCtrls;
    /// <summary>
    /// 上次教育值
    /// </summary>
    public int lastEdt;
    public int lastAddTime;

    public event GameCallEducateOKCallBack gameCallEducateOKCallBack;
    public event GameCallEducateErrorCallBack gameCallEducateErrorCallBack;
    public event GameStartEducateOKCallBack gameStartEducateOKCallBack;
    public event GameStartEducateErrorCallBack gameStartEducateErrorCallBack;
    public event GameEndEducateOKCallBack gameEndEducateOKCallBack;
    public event GameAccelerateTrainOkCallBack gameAccelerateTrainOkCallBack;
    public event GameOpenEducateTrenchOkCallBack gameOpenEducateTrenchOkCallBack;

    /// <summary>
    /// Holds card entity ids as strings, each at most once and only for ids above 0. InitGameData
    /// adds to it but never clears it; only Init replaces it.
    /// </summary>
    public List<string> trainingPetsList;

    public static GameEducate Instance
    {
        get
        {
            if (instance == null)
                instance = new GameEducate();
            return instance;
        }
    }

    private GameEducate()
    {

    }

    public override void Init()
    {
        base.Init();       
        InitCallBack();
        ctrls = new GameEducateCtrl[4];
        toAddExpCtrls = new GameEducateCtrl[4];
        trainingPetsList = new List<string>();
    }

    public override void InitGameData()
    {
        this.lastEdt = ServerEducate.Instance.lastEdu;
        for (int i = 0; i < ctrls.Length; i++)
        {
            bool isOpen = false;
            // A slot at 0-based position i counts as open when any trainer reports the 1-based idx
            // i + 1.
            for (int j = 0; j < ServerEducate.Instance.trainers.Length; j++)
            {
                ServerCardTrainerCtrl scCtrl = ServerEducate.Instance.trainers[j];
                if (scCtrl != null)
                {
                    if (scCtrl.idx == (i + 1))
                    {
                        isOpen = true;
                    }
                }
            }
            if (isOpen)
            {
                // The slot is built from the trainer entry at the same array position i, so
                // trainers must have at least four entries when all slots are open.
                ServerCardTrainerCtrl scCtrl = ServerEducate.Instance.trainers[i];
                GameEducateCtrl gameCtrl = new GameEducateCtrl();
                gameCtrl.Init(scCtrl); 
                if (!trainingPetsList.Contains(scCtrl.cardEntityId.ToString()) && scCtrl.cardEntityId > 0)
                trainingPetsList.Add(scCtrl.cardEntityId.ToString());

                instance.ctrls[i] = gameCtrl;
            }
            else
            {
                instance.ctrls[i] = null;
            }
        }

        LoginCtrl.nowProgress = "初始化训练...";
    }

    /// <summary>
    /// Handlers are attached only on first login, so repeated Init calls do not raise each event
    /// more than once.
    /// </summary>
    public void InitCallBack()
    {
        if (!InitData.Instance.firstLogin)
            return;
        ServerEducate.Instance.serverCallEducateOKCallBack += CallEdtOKCallBack;
        ServerEducate.Instance.serverCallEducateErrorCallBack += CallEdtErrorCallBack;
        ServerEducate.Instance.serverStartEducateOKCallBack += StartEducateOKCallBack;
        ServerEducate.Instance.serverEndEducateOKCallBack += EndEducateOKCallBack;
        ServerEducate.Instance.serverOpenTrenchOkCallBack += Instance_serverOpenTrenchOkCallBack;
    }

    public void CallEdt()
    {
        ServerEducate.Instance.RefreshPetTrainer();       
    }
    /// <summary>
    /// Stores the refreshed education value before notifying listeners, so handlers can read
    /// lastEdt.
    /// </summary>
    void CallEdtOKCallBack(int edt)
    {
        this.lastEdt = edt;
        if (this.gameCallEducateOKCallBack != null)
            this.gameCallEducateOKCallBack(edt);
    }
    void CallEdtErrorCallBack(GameErrorType _type)
    {
        if (this.gameCallEducateErrorCallBack != null)
            this.gameCallEducateErrorCallBack(_type);
    }

    /// <summary>
    /// 开始训练
    /// </summary>
    public void StartEducate(int index, string petId,int hour)
    {
        ServerEducate.Instance.StartEducate(index, petId, hour);
    }
    void StartEducateOKCallBack(int index)
    {
        // A started training sets lastEdt to 1 before the start event fires.
        this.lastEdt = 1;
        if (this.gameStartEducateOKCallBack != null)
        {
            this.gameStartEducateOKCallBack(index);    
        }
    }


    /// <summary>
    /// 结束训练
    /// </summary>
    public void EndEducate(int index)
    {
        ServerEducate.Instance.EndEducate(index);
    }
    void EndEducateOKCallBack(int index)
    {
        if (this.gameEndEducateOKCallBack != null)
            this.gameEndEducateOKCallBack(index);
    }

    /// <summary>
    /// Asks the server to accelerate the training in this slot.
    /// </summary>
    public void FinishTrain(int index)
    {
        ServerEducate.Instance.AccelerateTrain(index);
    }

    void Instance_serverOpenTrenchOkCallBack(int index)
    {
        if (this.gameOpenEducateTrenchOkCallBack != null)
            this.gameOpenEducateTrenchOkCallBack(index);
    }

    /// <summary>
    /// Asks the server to open the given training slot.
    /// </summary>
    public void CostGemToOpenTrench(int index)
    {
        ServerEducate.Instance.OpenTrainTrench(index);
    }

    public delegate void GameCallEducateOKCallBack(int eduValue);
    public delegate void GameCallEducateErrorCallBack(GameErrorType _type);
    public delegate void GameStartEducateOKCallBack(int index);
    public delegate void GameStartEducateErrorCallBack(GameErrorType _type);
    public delegate void GameEndEducateOKCallBack(int index);
    public delegate void GameAccelerateTrainOkCallBack(int index);
    public delegate void GameOpenEducateTrenchOkCallBack(int index);
}
