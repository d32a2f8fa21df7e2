/*
 * Turns raw left-button input on an item into click, hold and release callbacks. OnPointerDown
 * records the mouse position; each Update, holdOnMouse adds frame time while the button is down
 * and the pointer stays within MAX_DISTANCE. OnPointerUp always fires the release callback. It
 * fires the click callback only for a hold above zero and at most TIME_CLICK without drifting too
 * far, then resets both counters. Releasing after 0.15 s is a click; after 0.25 s it is neither a
 * click nor a hold.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ItemEventTrigger : BaseItemUI, IPointerDownHandler, IPointerUpHandler  {
    public delegate void ItemEventTriggerCallback();

    private ItemEventTriggerCallback m_TriggerHeldDownCB = null;//event trigger khi giữ chuột trái
    private ItemEventTriggerCallback m_TriggerClickCB = null;   //event trigger khi click chuột trái ngắn
    private ItemEventTriggerCallback m_TriggerPinterUpCB = null;
    /// <summary>
    /// Static, so the maxDistance setter changes the limit for every instance.
    /// </summary>
    private static float MAX_DISTANCE = 10;

    private const float TIME_HOLD = 0.3f;              //Thời gian giữ chuột để bắt đầu đếm
    private const float TIME_CLICK = 0.2f;             //Thời gian click trái chuột.

    private float m_TimeHold;
    private float m_Distance;

    private Vector3 m_PointMouseDown;

    public virtual void OnPointerDown(PointerEventData eventData) {

        m_PointMouseDown = Input.mousePosition;
    }

    public virtual void OnPointerUp(PointerEventData eventData) {
        if (Input.GetMouseButtonUp(0))
        {
            if(m_TriggerPinterUpCB != null) {
                m_TriggerPinterUpCB();
            }

            if(( m_Distance <= MAX_DISTANCE) && (m_TimeHold <= TIME_CLICK) && (m_TimeHold > 0) && (m_TriggerClickCB != null)) {
                m_TriggerClickCB();
                
            }
            m_Distance = 0.0f;
            m_TimeHold = 0.0f;
        }
    }

    public float maxDistance {
        set {
            MAX_DISTANCE = value;
        }
    }

    protected void holdOnMouse(float deltaTime) {
        if(Input.GetMouseButton(0)) {
            m_Distance = Vector3.Distance(m_PointMouseDown,Input.mousePosition);
            if( m_Distance <= MAX_DISTANCE) {
                m_TimeHold += deltaTime;
                // Fires on every frame once the hold reaches TIME_HOLD, not just once.
                if(( m_TimeHold >= TIME_HOLD) && (m_TriggerHeldDownCB != null)) {
                    m_TriggerHeldDownCB();
                }
            }
        }
        
    }

    public void onTriggerClickCallback(ItemEventTriggerCallback func) {
        m_TriggerClickCB = func;
    }

    public void onTriggerHeldDownCallback(ItemEventTriggerCallback func) {
        m_TriggerHeldDownCB = func;
    }

    public void onTriggerPointerUpCallback(ItemEventTriggerCallback func) {
        m_TriggerPinterUpCB = func;
    }
    
    protected override void Update() {
        base.Update();

        holdOnMouse(Time.deltaTime);
    }

}
