using UnityEngine;

/// <summary>
/// Base of every scene, popup and panel that listens to the server: it is on Game's list from
/// Awake to OnDestroy and gets each server event and HTTP reply.
/// </summary>
public class GameStateListener : MonoBehaviour
{
    public virtual void Awake()
    {
        Game.GetInstance().handler.Add(this);
    }

    public virtual void OnDestroy()
    {
        Game.GetInstance().handler.Remove(this);
    }

    public virtual void ProcessKEvent(int eventId, byte[] data)
    {
    }

    /// <summary>
    /// An HTTP reply; text is "" when the request failed.
    /// </summary>
    public virtual void RequestHttpComplete(string key, string text)
    {
    }

    public void loadScene(string sceneName)
    {
        Game.GetInstance().mNetController.loadScene(sceneName);
    }

    public static T parse<T>(byte[] data)
    {
        return K2Socket1.parse<T>(data);
    }
}
