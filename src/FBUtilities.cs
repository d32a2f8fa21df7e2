/*
 * Holds the signed-in player in the static facebook instance. Login first initialises the SDK if
 * needed and asks for read permissions. It then stores the user id and token and queries the Graph
 * API for the name and friends before calling back. Reset signs out and replaces the instance, so
 * anything holding the old object still sees its values.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// The game's wrapper of Facebook sign-in: facebook holds the signed-in player (Id, Token, Name, Friends).
/// </summary>
public class FBUtilities
{
    public delegate void FBUtilitiesDelegate(object data);

    public class Friend
    {
        public string Id;
    }

    public static FBUtilities facebook = new FBUtilities();

    public string Id;
    public string Token;
    public string Name;
    public IList<Friend> Friends = new List<Friend>();

    // signs out and forgets the player
    public static void Reset()
    {
        if (FB.IsInitialized)
        {
            FB.LogOut();
        }
        facebook = new FBUtilities();
    }

    // cb runs once signed in, with the profile read; a failed or cancelled sign-in only logs
    public void Login(FBUtilitiesDelegate cb)
    {
        if (!FB.IsInitialized)
        {
            // Login calls itself again once initialisation completes, so callers do not need to
            // initialise the SDK themselves.
            FB.Init(() => Login(cb));
            return;
        }
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, (LoginResult result) =>
        {
            if (!string.IsNullOrEmpty(result.Error) || result.Cancelled || result.AccessToken == null)
            {
                Debug.Log("Facebook login failed: " + result.Error);
                return;
            }
            Id = result.AccessToken.UserId;
            Token = result.AccessToken.TokenString;
            FB.API("/me?fields=id,name,friends", (GraphResult me) =>
            {
                if (string.IsNullOrEmpty(me.Error))
                {
                    readProfile(me.ResultDictionary);
                }
                // cb receives the login result even when the profile query fails, and in that case
                // Name and Friends keep their earlier values.
                if (cb != null)
                {
                    cb(result);
                }
            });
        });
    }

    void readProfile(IDictionary<string, object> me)
    {
        object value;
        if (me.TryGetValue("name", out value))
        {
            Name = value as string;
        }
        // Friends is replaced before parsing, so a response without a friends list leaves it
        // empty.
        Friends = new List<Friend>();
        IDictionary<string, object> friends = me.TryGetValue("friends", out value) ? value as IDictionary<string, object> : null;
        IList<object> data = friends != null && friends.TryGetValue("data", out value) ? value as IList<object> : null;
        if (data == null)
        {
            return;
        }
        for (int i = 0; i < data.Count; i++)
        {
            IDictionary<string, object> friend = data[i] as IDictionary<string, object>;
            // Entries that are not objects or that lack an id are skipped.
            if (friend != null && friend.TryGetValue("id", out value))
            {
                Friends.Add(new Friend { Id = value as string });
            }
        }
    }
}
