// a message shown after login (push 78)
public class InformModel
{
	public const int MSG_TYPE_TEXT = 1;
	public const int MSG_TYPE_IMAGE = 2;

	public int id;
	public int msgType;
	public int actionType;
	public string title;
	public string content;
	public string actionData;
}
