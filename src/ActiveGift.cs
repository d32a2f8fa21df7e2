/*
 * Shows a countdown for a gift kept in the shared model. fillData decides whether the widget is
 * visible, and Update takes elapsed time off timeRemain each frame. checkIn switches the widget
 * between a counting state and a claimable state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ActiveGift : MonoBehaviour
{
    [SerializeField]
    Text m_TxtTime;
    [SerializeField]
    Button m_Button;
    [SerializeField]
    GameObject m_GoCount;
    [SerializeField]
    GameObject m_GoNotify;

    public void fillData()
    {
        // A negative remainder hides the widget; zero and positive values go on to checkIn.
        if (MiniModel.Instance.activeGiftModel.timeRemain < 0)
        {
            Util.hide(gameObject);
            return;
        }
        Util.show(gameObject);
        checkIn();
    }

    void checkIn()
    {
        long remain = MiniModel.Instance.activeGiftModel.timeRemain;

        // Zero means the gift is ready, so the notify marker replaces the countdown. A negative
        // value matches neither branch and leaves the widget as it was.
        if (remain == 0)
        {
            m_Button.enabled = true;
            Util.hide(m_GoCount);
            Util.show(m_GoNotify);
            m_TxtTime.text = string.Empty;
        }
        else if (remain > 0)
        {
            m_Button.enabled = false;
            Util.show(m_GoCount);
            Util.hide(m_GoNotify);
            m_TxtTime.text = Timer.calculatingTimeDisplay(remain, "hh/mm/ss", string.Empty, string.Empty, string.Empty);
        }
    }

    public void onClick()
    {
        Game.GetInstance().session.getActiveGift(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (MiniModel.Instance.activeGiftModel.timeRemain > 0)
        {
            long timePass = Timer.calculatingTimePass(MiniModel.Instance.activeGiftModel.timeNow);
            if (timePass > 0)
            {
                MiniModel.Instance.activeGiftModel.timeRemain -= timePass;
                // Moving the reference point after subtracting stops the next frame from counting
                // the same interval again.
                MiniModel.Instance.activeGiftModel.timeNow = DateTime.Now.Ticks;
                if (MiniModel.Instance.activeGiftModel.timeRemain <= 0)
                {
                    // Clamping at zero keeps the value out of the negative range that fillData
                    // treats as hidden, and lets checkIn reach its ready branch.
                    MiniModel.Instance.activeGiftModel.timeRemain = 0;
                }
                checkIn();
            }
        }
    }
}
