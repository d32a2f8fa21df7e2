/*
 * Lists inventory gadgets in a pooled grid so the player can pick one. The static showYourSelf
 * creates the popup, fills it with one of two filters, and stores the selection callback. Awake
 * places the content off screen at v2_target, and Start slides it to the centre. A cell click
 * passes the model to the callback and closes the popup. Without a callback, clicks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupGadgetAll : MonoBehaviour
{
    #region Content Inspector
    [SerializeField]
    GameObject                        m_GoContent;
    [SerializeField]
    GridPoolGroup                     m_GridPool;
    #endregion

    #region Content Delegate
    public delegate void              PopupGadgetAllDelegate(ItemGadgetModel model);
    #endregion

    #region Private member
    private PopupGadgetAllDelegate    m_SelectSuccessCB;
    /// <summary>
    /// The same offset serves as both the off-screen starting position and the target of the
    /// closing slide.
    /// </summary>
    private Vector2                   v2_target = new Vector2(0, 640);
    /// <summary>
    /// Ensures the cell renderer is registered only once, even when fillData runs more than once.
    /// </summary>
    private bool                      isInitPool = false;
    #endregion

    #region Support function
    public void onSelectSuccessCallback(PopupGadgetAllDelegate func)
    {
        m_SelectSuccessCB = func;
    }

    public void onClose()
    {
        StartCoroutine(Util.PopupMove(m_GoContent, v2_target, false, new CallFunc (() => {
            Destroy(this.gameObject);
        })));
    }

    public void fillData(bool ignoreUsed)
    {
        initPool();
        
        List<object> source = UserModel.getInstance().inventory.getListItemPool(20, ignoreUsed);
        m_GridPool.setAdapter(source);
    }

    public void fillData(List<int> ignoreIds)
    {
        initPool();
        // Keeps only items whose idItem is not in ignoreIds. For example, ids [3, 5, 8] with
        // ignoreIds [5] give [3, 8]. An empty ignoreIds keeps every item, and a null one throws
        // NullReferenceException as soon as the list has an entry.
        List<ItemModel> source = UserModel.getInstance().inventory.getListItem(20);
        List<object> newSource = new List<object>();
        for(int i = 0; i < source.Count; i++)
        {
            if(!ignoreIds.Contains(source[i].idItem))
            {
                newSource.Add(source[i]);
            }
        }

        m_GridPool.setAdapter(newSource);
    }
    #endregion

    #region Private function
    void initPool()
    {
        if(!isInitPool)
        {
            m_GridPool.howToUseCellData((_go, data) => {
                var cither = _go.GetComponent<GadgetItem>();
                // Every entry in the source must be an ItemGadgetModel at runtime, including those
                // from the ItemModel list, or this cast throws InvalidCastException.
                cither.fillData((ItemGadgetModel) data);
                cither.onClickCallback((ItemGadgetModel model) => {
                    // Without a callback, a click is ignored and the popup stays open.
                    if(m_SelectSuccessCB != null)
                    {
                        m_SelectSuccessCB(model);
                        onClose();
                    }
                });
            });

            isInitPool = true;
        }
    }
    #endregion

    #region Create static
    private static PopupGadgetAll create()
    {
        GameObject go = Instantiate(Util.createPrefab("Prefabs/Common/PopupGadgetAll")) as GameObject;
        go.transform.SetParent(Util.CanvasPopupPanel);

        return go.GetComponent<PopupGadgetAll>();
    }

    public static void showYourSelf(bool ignoreUsed = true, PopupGadgetAllDelegate selectSuccessCallback = null)
    {
        PopupGadgetAll popupGadgetAll = create();
        popupGadgetAll.fillData(ignoreUsed);
        // The callback is set after fillData. This works because it is read only when a cell is
        // clicked.
        popupGadgetAll.onSelectSuccessCallback(selectSuccessCallback);
    }

    public static void showYourSelf(List<int> ignoreIds, PopupGadgetAllDelegate selectSuccessCallback = null)
    {
        PopupGadgetAll popupGadgetAll = create();
        popupGadgetAll.fillData(ignoreIds);
        popupGadgetAll.onSelectSuccessCallback(selectSuccessCallback);
    }

    #endregion

    #region Overiding function
    void Awake()
    {
        // Awake runs before Start, so the content already sits off screen when Start begins its
        // slide toward the centre.
        m_GoContent.GetComponent<RectTransform>().anchoredPosition = v2_target;
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Util.PopupMove(this.m_GoContent, Vector3.zero, true, null));
    }

    // Update is called once per frame
    void Update()
    {

    }

}
#endregion
