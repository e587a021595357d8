/*
 * Wraps the Facebook SDK's login and Graph API calls and announces each step through static
 * events. Awake initialises the SDK and, if a login survives from before, fetches the user. Login
 * reaches the same fetch through HandleLoginResult. That handler stores the FacebookUser, raises
 * OnLoginSuccess, then requests the user's picture and the friends list, and each friend's picture
 * is fetched in turn. Late replies are dropped by checking that FacebookUser is still the object
 * that started the request, so a logout or new login in between discards them.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
    #region Fields

    public static event Action OnLoginSuccess;
    public static event Action<string> OnLoginFail;
    public static event Action OnLogoutSucess;
    public static event Action<FacebookUser> OnUserRetrieveSuccess;
    public static event Action<List<FacebookFriendData>> OnFriendsRetrieveSuccess;

    private const string USER_QUERY = "/me?fields=id,first_name,name,email,gender";
    private const string FRIENDS_QUERY = "/me/friends?fields=id";
    private const string PICTURE_QUERY = "/picture?type=square&width=128&height=128";

    /// <summary>
    /// Asked for on every Login; email and user_friends feed the user and friends queries.
    /// </summary>
    private static readonly List<string> readPermissions = new List<string>() { "public_profile", "email", "user_friends" };

    #endregion

    #region Properties

    public FacebookUser FacebookUser { get; private set; }

    public List<FacebookFriendData> FacebookFriends { get; private set; }

    // Logged in once the profile of the login is known.
    public bool IsLoggedIn
    {
        // FB.IsLoggedIn alone is already true between login and the user query's answer; requiring
        // FacebookUser keeps FacebookID null until the profile arrives.
        get { return FB.IsLoggedIn && FacebookUser != null; }
    }

    public string FacebookID
    {
        get { return IsLoggedIn ? FacebookUser.Id : null; }
    }

    public string MyAccessToken
    {
        // Needs only the SDK login, unlike IsLoggedIn, so a token is available before the profile
        // has loaded.
        get { return FB.IsLoggedIn ? AccessToken.CurrentAccessToken.TokenString : null; }
    }

    #endregion

    #region Methods

    void Awake()
    {
        // Set before any callback, so FacebookFriends is not null even if no login ever happens.
        FacebookFriends = new List<FacebookFriendData>();
        if (!FB.IsInitialized)
        {
            // OnInitComplete runs once the SDK finishes initialising; an SDK already initialised
            // goes straight to it below.
            FB.Init(OnInitComplete);
        }
        else
        {
            OnInitComplete();
        }
    }

    public void Login()
    {
        FB.LogInWithReadPermissions(readPermissions, HandleLoginResult);
    }

    public void LogOut()
    {
        FB.LogOut();
        // Clearing FacebookUser makes any pending picture or friends reply see a different user
        // and ignore its result.
        FacebookUser = null;
        FacebookFriends = new List<FacebookFriendData>();
        if (OnLogoutSucess != null)
        {
            OnLogoutSucess();
        }
    }

    private void RetrieveUser()
    {
        FB.API(USER_QUERY, HttpMethod.GET, HandleUserResult);
    }

    private void LoginFailed(string error)
    {
        if (OnLoginFail != null)
        {
            OnLoginFail(error);
        }
    }

    private static string Field(IDictionary<string, object> data, string key)
    {
        object value;
        // A missing key and a non-string value both give null.
        return data.TryGetValue(key, out value) ? value as string : null;
    }

    private static Sprite ToSprite(IGraphResult result)
    {
        // A failed picture request gives null, so the user or friend keeps a null ProfilePicture
        // and the chain carries on.
        if (!String.IsNullOrEmpty(result.Error) || result.Texture == null)
        {
            return null;
        }
        // Uses the whole texture, with the pivot at its centre.
        return Sprite.Create(result.Texture, new Rect(0, 0, result.Texture.width, result.Texture.height), new Vector2(0.5f, 0.5f));
    }

    #endregion

    #region Event Handlers

    private void OnInitComplete()
    {
        // A login kept from the last session: find out whose it is.
        if (FB.IsLoggedIn)
        {
            RetrieveUser();
        }
    }

    private void HandleLoginResult(ILoginResult result)
    {
        if (!String.IsNullOrEmpty(result.Error) || !FB.IsLoggedIn)
        {
            // A result with no error while still logged out is reported as the player cancelling.
            LoginFailed(String.IsNullOrEmpty(result.Error) ? "Login cancelled" : result.Error);
            return;
        }
        RetrieveUser();
    }

    private void HandleUserResult(IGraphResult result)
    {
        if (!String.IsNullOrEmpty(result.Error) || !FB.IsLoggedIn)
        {
            // Undoes a login whose profile could not be read, so the SDK and IsLoggedIn don't
            // disagree.
            FB.LogOut();
            LoginFailed(result.Error);
            return;
        }

        FacebookUser user = new FacebookUser();
        user.Id = Field(result.ResultDictionary, "id");
        user.FirstName = Field(result.ResultDictionary, "first_name");
        user.Name = Field(result.ResultDictionary, "name");
        user.Email = Field(result.ResultDictionary, "email");
        user.Gender = Field(result.ResultDictionary, "gender");
        FacebookUser = user;
        // Friends of a previous user are dropped before the new list loads.
        FacebookFriends = new List<FacebookFriendData>();

        if (OnLoginSuccess != null)
        {
            OnLoginSuccess();
        }

        // The local user is captured so the reply can be checked against the current FacebookUser;
        // a reply for a replaced user is ignored.
        FB.API("/me" + PICTURE_QUERY, HttpMethod.GET, delegate (IGraphResult picture)
        {
            if (FacebookUser == user)
            {
                user.ProfilePicture = ToSprite(picture);
                if (OnUserRetrieveSuccess != null)
                {
                    OnUserRetrieveSuccess(user);
                }
            }
        });
        FB.API(FRIENDS_QUERY, HttpMethod.GET, delegate (IGraphResult friends) { HandleFriendsResult(user, friends); });
    }

    private void HandleFriendsResult(FacebookUser user, IGraphResult result)
    {
        if (FacebookUser != user || !String.IsNullOrEmpty(result.Error))
        {
            return;
        }

        List<FacebookFriendData> friends = new List<FacebookFriendData>();
        object data;
        if (result.ResultDictionary.TryGetValue("data", out data))
        {
            // Each entry of data is read as a dictionary holding an id.
            foreach (object entry in (List<object>)data)
            {
                friends.Add(new FacebookFriendData(Field((IDictionary<string, object>)entry, "id")));
            }
        }
        FacebookFriends = friends;

        // The friends are announced once all their pictures are in.
        int pendingPictures = friends.Count;
        // With no friends nothing would count down, so the event fires here at once with the empty
        // list.
        if (pendingPictures == 0 && OnFriendsRetrieveSuccess != null)
        {
            OnFriendsRetrieveSuccess(friends);
        }
        foreach (FacebookFriendData friend in friends)
        {
            // A copy per iteration, so each callback sets the picture of its own friend.
            FacebookFriendData current = friend;
            FB.API("/" + current.Id + PICTURE_QUERY, HttpMethod.GET, delegate (IGraphResult picture)
            {
                current.ProfilePicture = ToSprite(picture);
                // Failed pictures count down too, so one error doesn't hold the event back; with 3
                // friends it fires on the third reply, whatever that reply's result.
                pendingPictures--;
                // If the user changed while pictures loaded, the event is not raised, though
                // pictures are still set on the old list.
                if (pendingPictures == 0 && FacebookUser == user && OnFriendsRetrieveSuccess != null)
                {
                    OnFriendsRetrieveSuccess(friends);
                }
            });
        }
    }

    #endregion
}
