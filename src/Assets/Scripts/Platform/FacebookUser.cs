/*
 * Holds a Facebook user's profile details and picture as settable properties, with no logic.
 */
using UnityEngine;

public class FacebookUser
{
    public string Id { get; set; }
    public string FirstName { get; set; }
    public string Name { get; set; }
    public string Email { get; set; }
    public string Gender { get; set; }
    public Sprite ProfilePicture { get; set; }
}
