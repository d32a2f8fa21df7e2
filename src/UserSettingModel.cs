// the player's in-game settings (UserModel.mSetting), kept by UserModel.saveSetting
public class UserSettingModel
{
	public const int CONTROL_JOYSTICK_MOVE = 0;
	public const int CONTROL_JOYSTICK_FIX_NEW = 1;
	public const int CONTROL_JOYSTICK_FIX_OLD = 2;
	public const int CONTROL_DPAD = 3;

	public int useJoyStick = CONTROL_JOYSTICK_MOVE;
	public int displayNameIngame = 1;
	// 0 vi, 1 en, 2 cn
	public int languageIngame;
}
