// Stand-in for the UniClipboard plugin (device clipboard): no clipboard here, the text is dropped.
public class UniClipboard
{
    public static void SetText(string str) { }
}
