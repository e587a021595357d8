/*
 * Builds a per-scene friends leaderboard from stored leaderboard entries and adds profile pictures
 * to the rows once the player's and friends' data are available. When the user is logged in, Open
 * reads the cached data, spawns one UITopEntry row per entry and applies any pictures the facebook
 * object already holds. If the user was not logged in when the object was enabled, it subscribes
 * to manager events so that leaderboards, friends and user data arriving later are applied then.
 * Init must set gameManager before the object is enabled or opened, since OnEnable and Open both
 * read it.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendsLeaderboard : MonoBehaviour
{
 
    public UITopEntry prefab;
    public FacebookPosterButton facebookButton;
    public RectTransform content;

    private string sceneName;
    private GameManager gameManager;

    /// <summary>
    /// Rows spawned by SpawnEntry. The picture handlers search this list by FacebookID, and Close
    /// destroys every row and clears it.
    /// </summary>
    private List<UITopEntry> UiLeaderboardEntries = new List<UITopEntry>();
 
    /// <summary>
    /// Subscriptions are made only if the user is logged out at enable time. OnDisable removes all
    /// four in every case, which has no effect for a handler that was never added.
    /// </summary>
    private void OnEnable()
    {
        if(!gameManager.facebook.IsLoggedIn)
        {
            FacebookManager.OnUserRetrieveSuccess += FacebookUserRecieved;
            FacebookManager.OnFriendsRetrieveSuccess += FriendsRecieved;
            FacebookManager.OnLoginSuccess += FacebookManager_Event_LoginSuccessful;
            gameManager.amazonManager.roundsFacebookLeaderboards.OnLeaderboardsRecieved += LeaderBoardRecieved;
        }
    }

    private void OnDisable()
    {
        FacebookManager.OnUserRetrieveSuccess -= FacebookUserRecieved;
        FacebookManager.OnFriendsRetrieveSuccess -= FriendsRecieved;
        FacebookManager.OnLoginSuccess -= FacebookManager_Event_LoginSuccessful;
        gameManager.amazonManager.roundsFacebookLeaderboards.OnLeaderboardsRecieved -= LeaderBoardRecieved;

    }

    public void Init(GameManager gameManager)
    {
        this.gameManager = gameManager;
    }

    /// <summary>
    /// The Facebook button is shown first and hidden only when logged-in data is used, so a
    /// logged-out user still sees it.
    /// </summary>
    public void Open(string sceneName)
    {
       
        this.sceneName = sceneName;
        facebookButton.Init(gameManager, sceneName);
        facebookButton.Activate(true);

        if(gameManager.facebook.IsLoggedIn)
        {
            var data = gameManager.leaderboardsLoader.FacebookLeaderboard();
         
            // The data comes from leaderboardsLoader, but this check is on
            // roundsFacebookLeaderboards. When that is null, no rows are built and the button
            // stays visible. A missing scene key gives an empty list, so no rows spawn but the
            // picture step still runs.
            if (gameManager.amazonManager.roundsFacebookLeaderboards != null)
            {
                List<LeaderboardFBEntry> list = new List<LeaderboardFBEntry>();
                if (data.ContainsKey(sceneName))
                {
                    list = data[sceneName];
                }
                facebookButton.Activate(false);
                InitializeLeaderBoard(list);
            }
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Destroy removes the objects at the end of the frame, but the list is cleared at once so the
    /// next Open starts from zero rows.
    /// </summary>
    public void Close()
    {
        for (int i = 0; i < UiLeaderboardEntries.Count; i++)
        {
            Destroy(UiLeaderboardEntries[i].gameObject);
        }
        UiLeaderboardEntries.Clear();
        facebookButton.Activate(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Index i becomes the rank passed to UpdateEntry, so the list must already be in rank order.
    /// Pictures already held are applied right away, so the rows need not wait for the friend or
    /// user events.
    /// </summary>
    private void InitializeLeaderBoard(List<LeaderboardFBEntry> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            SpawnEntry(i, list[i]);
        }

        FriendsRecieved(gameManager.facebook.FacebookFriends);
        FacebookUserRecieved(gameManager.facebook.FacebookUser);
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the prefab's local layout under content, and
    /// SetAsLastSibling keeps the rows in spawn order. The frame component is optional here and is
    /// set up only if the prefab has one.
    /// </summary>
    private void SpawnEntry(int index, LeaderboardFBEntry entry)
    {
        UITopEntry spawnedEntry = Instantiate<UITopEntry>(prefab);
        spawnedEntry.transform.SetParent(content, false);

        RectTransform rect = spawnedEntry.transform as RectTransform;
        rect.SetAsLastSibling();

        spawnedEntry.UpdateEntry(index, entry);
        if (!UiLeaderboardEntries.Contains(spawnedEntry))
            UiLeaderboardEntries.Add(spawnedEntry);

        UIRoundLeaderBoardFrame frame = spawnedEntry.GetComponent<UIRoundLeaderBoardFrame>();
        if (frame != null)
            frame.Init(sceneName);
    }

    /// <summary>
    /// Events for other scenes, and null or empty lists, are ignored. After the first matching
    /// list, the handler unsubscribes, so later lists for this scene are ignored until the panel is
    /// enabled again.
    /// </summary>
    private void LeaderBoardRecieved(string scene, List<LeaderboardFBEntry> list)
    {
        if (string.Equals(scene, sceneName) && list != null && list.Count > 0)
        {
            facebookButton.Activate(false);
            InitializeLeaderBoard(list);

            //Reiterate over leaderboards and set those pictures from the previous friends pictures recieved maybe it has them
            FriendsRecieved(gameManager.facebook.FacebookFriends);
            FacebookUserRecieved(gameManager.facebook.FacebookUser);

            gameManager.amazonManager.roundsFacebookLeaderboards.OnLeaderboardsRecieved -= LeaderBoardRecieved;
        }
    }

    /// <summary>
    /// The handler unsubscribes only after a row matches the user's id, so it keeps listening while
    /// no row matches. The user passed in must not be null.
    /// </summary>
    private void FacebookUserRecieved(FacebookUser user)
    {
        //Just updating my own fb pic AFTER leaderboard is created
        foreach (var item in UiLeaderboardEntries)
        {
            if (item.Entry.FacebookID == user.Id)
            {
                item.SetPicture(user.ProfilePicture);
                FacebookManager.OnUserRetrieveSuccess -= FacebookUserRecieved;

            }
        }
    }

    /// <summary>
    /// A null or empty friends list leaves the subscription in place. A non-empty list unsubscribes
    /// even if no row matched. Every friend is checked against every row.
    /// </summary>
    private void FriendsRecieved(
        List<FacebookFriendData> friends)
    {
        if (friends != null)
        {
            if (friends.Count > 0)
            {
                foreach (var friend in friends)
                {
                    if (UiLeaderboardEntries != null && UiLeaderboardEntries.Count > 0)
                    {
                        foreach (var entry in UiLeaderboardEntries)
                        {
                            if (entry.Entry.FacebookID == friend.Id)
                                entry.SetPicture(friend.ProfilePicture);
                        }
                    }
                }
                FacebookManager.OnFriendsRetrieveSuccess -= FriendsRecieved;
            }
        }
    }

    void FacebookManager_Event_LoginSuccessful()
    {
        facebookButton.gameObject.SetActive(false);
    }
}
