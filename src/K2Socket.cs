/// <summary>
/// Older name of the reply parser, kept for its callers.
/// </summary>
public static class K2Socket
{
    public static T parse<T>(byte[] data)
    {
        return K2Socket1.parse<T>(data);
    }
}
