/*
 * A friend's Facebook id, fixed at construction, plus a picture set later.
 */
using UnityEngine;

public class FacebookFriendData
{
    public FacebookFriendData(string id)
    {
        Id = id;
    }

    public string Id { get; private set; }
    public Sprite ProfilePicture { get; set; }
}
