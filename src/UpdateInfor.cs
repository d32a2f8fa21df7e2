/*
 * Every frame, writes the player's gold or gem count into the label, depending on type.
 */
using UnityEngine;

public class UpdateInfor : MonoBehaviour
{
		public enum TYPE_INFOR
		{
				GOLD ,GEM
		}

		public UnityEngine.UI.Text labelInfor;
		public TYPE_INFOR type;

		void Start ()
		{
		
		}
	
		void Update ()
		{
				if (type == TYPE_INFOR.GOLD) {
						labelInfor.text = "" + UserModel.getInstance ().getGold ();
				}
				if (type == TYPE_INFOR.GEM) {
						labelInfor.text = "" + UserModel.getInstance ().getGem ();
				}
		}
}
