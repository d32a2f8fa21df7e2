/*
 * The material gates activity (reply 212). FillData lists the gates: info.aVector holds one vector
 * per gate, aNumber [level, toxic, element, level required, material ranks...]; every gate shares
 * the status's countdown and fee. Each row is a GateMaterialController. A paid skip (218, aNumber
 * [gem]) clears the countdown and redraws the gates.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupMaterialActionController : GameStateListener {
    public VerticalPoolGroup gateLayout;
    public GameObject content;

    private List<object> listGate = new List<object>();
    private com.proto.ProtoGameStatus infoAction;

    public void FillData(com.proto.ProtoGameStatus data) {
        infoAction = data;
        gateLayout.howToUseCellData(delegate(GameObject go, object model) {
            go.GetComponent<GateMaterialController>().Init((GateMaterialModel)model);
        });
        listGate.Clear();
        foreach (com.proto.CommonVector vector in data.info.aVector) {
            GateMaterialModel model = new GateMaterialModel();
            model.level = vector.aNumber[0];
            model.toxic = (int)vector.aNumber[1];
            model.typeElement = (int)vector.aNumber[2];
            model.levelRequired = (int)vector.aNumber[3];
            for (int i = 4; i < vector.aNumber.Count; i++) {
                model.idIconMaterial.Add((int)vector.aNumber[i]);
            }
            model.countDown = data.cownDown;
            model.fee = data.fee;
            listGate.Add(model);
        }
        gateLayout.setAdapter(listGate);
        StartCoroutine(Util.PopupMove(content, Vector3.zero, true));
    }

    public void CloseOnClick() {
        StartCoroutine(Util.PopupMove(content, new Vector3(0, -800, 0), false, new CallFunc(delegate {
            Destroy(gameObject);
        })));
    }

    public override void ProcessKEvent(int eventId, byte[] data) {
        base.ProcessKEvent(eventId, data);
        if (eventId == 218) {
            UserModel.getInstance().SetGem(K2Socket1.parse<com.proto.CommonVector>(data).aNumber[0]);
            infoAction.cownDown = 0;
            FillData(infoAction);
        }
    }
}
