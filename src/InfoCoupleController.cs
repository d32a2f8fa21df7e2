/*
 * The partner panel of a player profile: the partner's avatar, name and level.
 */
using UnityEngine;
using UnityEngine.UI;
using com.proto;

public class InfoCoupleController : MonoBehaviour {
    [SerializeField] private Image m_ImgAvatar;
    [SerializeField] private Text m_TxtName;
    [SerializeField] private Text m_TxtLevel;

    public void SetInfo(ProtoUser couple) {
        if (couple.avatar.Count > PlayerAvatar.USER_AVATAR) {
            m_ImgAvatar.sprite = Util.createUserAvatar(couple.avatar[PlayerAvatar.USER_AVATAR]);
        }
        m_TxtName.text = couple.name;
        m_TxtLevel.text = couple.lvl + "";
    }
}
