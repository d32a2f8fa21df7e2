/*
 * One D-pad direction button: pressing sends its configured direction to the panel controller, and
 * releasing clears the controller's angle; drags are received but do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DPadButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public Misc.GameDirection mDirection;
    public PanelController mPanelController;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #region IDragHandler implementation

    public void OnDrag(PointerEventData eventData)
    {

    }

    #endregion

    #region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        // With no controller assigned, presses and releases do nothing.
        if (mPanelController != null)
        {
            mPanelController.ButtonDPadClick(mDirection);
        }
    }

    #endregion

    #region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventData)
    {
        if (mPanelController != null)
        {
            mPanelController.ButtonDPadRelease();
        }
    }

    #endregion
}
