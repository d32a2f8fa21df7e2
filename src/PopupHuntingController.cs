/*
 * Hunting popup. FillData takes the server status, draws the enemy avatars from the first vector,
 * turns each later vector into a GateHuntingModel shown in a pooled vertical list, and slides the
 * content in. The remaining attack count is written to the shared user model and redrawn from
 * there every frame. After event 217 the popup updates the gem count, clears the stored countdown
 * and refills from the kept status, so every gate shows its join label.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupHuntingController : GameStateListener
{
    public Transform       enemyPanel;
    public VerticalPoolGroup gateLayout;
    public Text            timesWar;
    public GameObject      content;

    private Object         monsterAvaPre;
    private bool           opened;
    /// <summary>
    /// Last status passed to FillData, kept so the skip reply can refill from it.
    /// </summary>
    private com.proto.ProtoGameStatus infoAction;
    private List<object>   listGate        = new List<object>();

    void Awake()
    {
        // Cells are bound once here; each gate gets its model and an ItemClick callback carrying
        // that model.
        base.Awake();
        gateLayout.howToUseCellData(delegate (GameObject go, object data)
        {
            GateHuntingController gate = go.GetComponent<GateHuntingController>();
            GateHuntingModel model = (GateHuntingModel) data;
            gate.Init(model, new CallFunc(ItemClick, model));
        });
    }

    public void FillData(com.proto.ProtoGameStatus data)
    {
        this.infoAction = data;

        listGate.Clear();
        
        monsterAvaPre            = Util.createPrefab("Prefabs/RoomScene/ItemAvaMonster");

        // Status 1 marks the activity as open; any other value marks it closed.
        if (data.status == 1)
        {
            opened = true;
        }
        else
        {
            opened = false;
        }

        // Stored on the shared model rather than in this popup, so Update always shows the latest
        // value.
        UserModel.getInstance().actionSceneModel.actionGoldHunting.timesAttack  = data.numberAtk;

        foreach (Transform child in enemyPanel)
        {
            Destroy(child.gameObject);
        }
        // Vector 0 holds one enemy id per number, and each id is drawn with an ItemAvaMonster
        // prefab.
        for (int i = 0; i < data.info.aVector[0].aNumber.Count; i++)
        {
            GameObject item        = Instantiate(monsterAvaPre) as GameObject;
            item.GetComponent<ItemAvarEnemyController>().InitItem((int)data.info.aVector[0].aNumber[i]);
            item.transform.parent  = enemyPanel;
            item.transform.localScale = Vector3.one;
        }
        
        for (int i = 1; i < data.info.aVector.Count; i++)
        {
            GateHuntingModel model = new GateHuntingModel();
            // Each vector holds level, gold reward and required level in that order. Because j is
            // also advanced inside the body, [3, 5000, 10] reads as level 3, gold 5000 and
            // required level 10, after which the loop ends at j = 3. Longer vectors overwrite
            // these fields with later triples.
            for (int j = 0; j < data.info.aVector[i].aNumber.Count; j++)
            {
                model.level                  = data.info.aVector[i].aNumber[j++];
                model.goldReward             = data.info.aVector[i].aNumber[j++];
                model.levelRequired          = (int)data.info.aVector[i].aNumber[j];
                // Every gate gets the same countdown and skip fee.
                model.countDown              = data.cownDown;
                model.fee                    = data.fee;
            }
            listGate.Add(model);
        }
        gateLayout.setAdapter(listGate);
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true));
    }

    public void ItemClick(object model)
    {
        GateHuntingModel gate = (GateHuntingModel)model;
    }

    public void CloseOnClick()
    {
        // Unlike the gift popup, this one is destroyed after it slides out.
        StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(delegate()
        {
            Destroy(gameObject);
        })));
    }

    public void AddTimesWar()
    {
        Game.GetInstance().session.GetInfoExchange(4);
    }

    void Update()
    {
        string content = I2.Loc.ScriptLocalization.Soluotdanhcon;
        this.timesWar.text = content + UserModel.getInstance().actionSceneModel.actionGoldHunting.timesAttack;
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        if(eventId == 217)
        {
            Debug.Log("Skip hunting");
            com.proto.CommonVector  pCommonVector = K2Socket1.parse<com.proto.CommonVector>(data);
            {
                // Number 0 of the reply is passed to SetGem as the new gem total.
                UserModel.getInstance().SetGem(pCommonVector.aNumber[0]);
            }
            // With the stored countdown zeroed, the refill rebuilds every gate without a wait.
            infoAction.cownDown = 0;
            FillData(infoAction);
        }
    }
}

/// <summary>
/// One hunting gate row as read from the status reply.
/// </summary>
public class GateHuntingModel
{
    public long                 level;
    public long                 goldReward;
    public int                  levelRequired;
    public int                  countDown;
    public int                  fee;
    public List<long>           listIdEnemy       = new List<long>();
}
