// Stand-in for the UniClipboard plugin (device clipboard): the text is kept in memory.
public class UniClipboard
{
    static string text = "";

    public static void SetText(string str) { text = str ?? ""; }
    public static string GetText() => text;
}
