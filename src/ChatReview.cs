/*
 * Builds a preview of up to two recent world or clan chat messages from lists in the shared model,
 * and refreshes it on a timer. Update counts down refreshChatReview, reloads it with
 * TIME_REFRESH_REVIEW when it runs out, and asks the session for chat history only while the chat
 * popup is hidden. A separate updateReviewChat flag is consumed once per set and triggers
 * fillData. fillData chooses the messages, and build turns each one into a line clipped to
 * MAX_LENGTH characters before colouring its parts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ChatReview : MonoBehaviour {
    public static long TIME_REFRESH_REVIEW = 60L;
    static int MAX_LENGTH = 33;

    [SerializeField]
    Text m_TxtChat;

    public void fillData()
    {
        if (MiniModel.Instance.lstChatWorldReview.Count <= 0 && MiniModel.Instance.lstChatClanReview.Count <= 0)
        {
            m_TxtChat.text = string.Empty;
            return;
        }

        ChatModel chat1 = null;
        ChatModel chat2 = null;

        int lenWorld = MiniModel.Instance.lstChatWorldReview.Count;
        int lenClan = MiniModel.Instance.lstChatClanReview.Count;

        //Nếu cả 2 đều có tin => chọn ra cái cũ hơn và mới nhất
        if (lenWorld > 0 && lenClan > 0)
        {
            chat1 = MiniModel.Instance.lstChatWorldReview[lenWorld - 1];
            chat2 = MiniModel.Instance.lstChatClanReview[lenClan - 1];
            // chat1 is printed first, so the swap puts the older of the two newest messages on
            // top. For example, a world message at time 200 and a clan message at 150 print as the
            // clan line, then the world line.
            if (chat1.timeCreated > chat2.timeCreated)
            {
                ChatModel swap = chat1;
                chat1 = chat2;
                chat2 = swap;
            }
        }
        else{

            //Nếu World Chat có tin
            if (lenWorld > 0)
            {
                chat2 = MiniModel.Instance.lstChatWorldReview[lenWorld - 1];
                if (lenWorld > 1)
                {
                    chat1 = MiniModel.Instance.lstChatWorldReview[lenWorld - 2];

                    //Loại trừ việc lặp lại
                    if (chat1.userId == chat2.userId && chat1.timeCreated == chat2.timeCreated)
                    {
                        chat1 = null;
                    }
                }
            }

            //Nếu Clan Chat có tin
            if (lenClan > 0)
            {
                // This branch is only reached when at most one list has entries, so this block
                // never overwrites picks made from the world list.
                chat2 = MiniModel.Instance.lstChatClanReview[lenClan - 1];
                if (lenClan > 1)
                {
                    chat1 = MiniModel.Instance.lstChatClanReview[lenClan - 2];

                    //Loại trừ việc lặp lại
                    if (chat1.userId == chat2.userId && chat1.timeCreated == chat2.timeCreated)
                    {
                        chat1 = null;
                    }
                }
            }
        }

        string messReview = string.Empty;
        if (chat1 != null)
        {
            messReview = build(chat1.channel, chat1.vip, chat1.name, chat1.message);
        }
        if (chat2 != null)
        {
            string str = build(chat2.channel, chat2.vip, chat2.name, chat2.message);
            if (!string.IsNullOrEmpty(messReview))
            {
                messReview = messReview + "\n" + str;
            }
            else
            {
                messReview = str;
            }
        }
        m_TxtChat.text = messReview;
    }

    string build(int channel, int vip, string name, string message)
    {
        string chnel = getLabelChannel(channel);
        string viptag = getLabelVip(vip);
        string str = chnel + name + " " + viptag + " " + message;
        string endstring = string.Empty;
        int l = str.Length;
        // The budget is measured on the uncoloured text, and "..." is added only when something
        // had to be cut.
        if (l > MAX_LENGTH)
        {
            l = MAX_LENGTH;
            endstring = "...";
        }

        // The budget is used up in order: channel label, name, VIP tag, then message. Take an
        // unlabelled channel, a 10-character name, "V3:" and a 30-character message. That gives 45
        // characters, so l becomes 33. The name keeps 10 and the tag 3, and the message keeps its
        // first 20.
        chnel = subString(chnel, l);
        l -= chnel.Length;
        name = subString(name, l);
        l -= name.Length;
        viptag = subString(viptag, l);
        l -= viptag.Length;
        message = subString(message, l);

        // Colouring comes after clipping, so whatever Util.StringColor adds does not count against
        // MAX_LENGTH.
        if (channel == 0)
        {
            chnel = Util.StringColor(chnel, "#20FF1B");
        }
        else if (channel == 1)
        {
            chnel = Util.StringColor(chnel, "#FF611B");
        }
        name = Util.StringColor(name, "#0BB7FE");
        viptag = Util.StringColor(viptag, "#FFEA00");
        return chnel + name + " " + viptag + " " + message + endstring;
    }

    public string getLabelChannel(int channel)
    {
        // Channels other than 0 and 1 get an empty label, which takes nothing from the budget in
        // build.
        string urlimg = string.Empty;
        if (channel == 0)
        {
            string str = I2.Loc.ScriptLocalization.TG;
            urlimg = str;
        }
        else if (channel == 1)
        {
            string str = I2.Loc.ScriptLocalization.BH;
            urlimg = str;
        }
        return urlimg;
    }
    string getLabelVip(int vip)
    {
        // Levels of zero or below give just ":", so the separator is always present; level 3 gives
        // "V3:".
        string str = ":";
        if (vip > 0)
        {
            str = "V" + vip + ":";
        }
        return str;
    }
    string subString(string source, int maxLength)
    {
        // Each part in build takes at most the budget that remains, so maxLength never goes below
        // zero and Substring stays in range.
        int l = Mathf.Min(source.Length, maxLength);
        return source.Substring(0, l);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (MiniModel.Instance.refreshChatReview > 0)
        {
            long timePass = Timer.calculatingTimePass(MiniModel.Instance.refreshChatReview.timeNow);
            if (timePass > 0)
            {
                MiniModel.Instance.refreshChatReview -= timePass;
                if (MiniModel.Instance.refreshChatReview <= 0)
                {
                    // The countdown restarts even when the request is skipped because the popup is
                    // showing.
                    MiniModel.Instance.refreshChatReview = (TimeStruct)TIME_REFRESH_REVIEW;
                    if (PopupChat.isShow == false)
                    {
                        Game.GetInstance().session.HomeChatHistory();
                    }
                }
            }
        }

        if (MiniModel.Instance.updateReviewChat)
        {
            // Clearing the flag before fillData makes each set of it cause exactly one rebuild.
            MiniModel.Instance.updateReviewChat = false;
            fillData();
        }
    }
}
