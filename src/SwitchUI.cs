using UnityEngine;
using UnityEngine.UI;

public class SwitchUI : MonoBehaviour {
	public Image splashImg;
	public GameObject logomyG;	// logo my

	/// <summary>
	/// Vietnamese shows its own splash and the logo; every other language, English included, gets
	/// the default splash without the logo.
	/// </summary>
	void Start () {
		if (I2.Loc.LocalizationManager.CurrentLanguage == "Vietnamese")
		{
			splashImg.sprite = Util.createSprite("Images/TeamScene/splash_vn");	// Giao diện tiếng việt
			logomyG.gameObject.SetActive(true);
		}
		else if (I2.Loc.LocalizationManager.CurrentLanguage == "English") 
		{
			splashImg.sprite = Util.createSprite("Images/TeamScene/splash");	// Giao diện tiếng anh
			logomyG.gameObject.SetActive(false);

		}
		else
		{
			splashImg.sprite = Util.createSprite("Images/TeamScene/splash");	// Giao diện tiếng anh
			logomyG.gameObject.SetActive(false);
		}
	}

	void Update () {

	}
}
