// help in boss rooms (UserModel.mSupportBoss)
public class SupportBossModel
{
	// 0 can invite, 1 waiting, 2 used up
	public int supportStatus;
	public long feeBuySupport;
	public long feeSkipTimeSupport;
	public TimeStruct timeRefresh;
}
