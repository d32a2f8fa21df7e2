// the reply parser (K2Socket1.parse) under the name some screens use
public static class K2Socket
{
    public static T parse<T>(byte[] data)
    {
        return K2Socket1.parse<T>(data);
    }
}
