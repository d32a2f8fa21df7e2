/// <summary>
/// Chat tab ids of PopupChat.
/// </summary>
public class MessageType
{
    public const int Group = 3;
}
