// Stand-in for the Facebook SDK for Unity (Facebook.Unity), a sign-in stand-in: it never authenticates, so login answers
// with an error on a later frame, unless a test's own call (StandInFacebook.SetUserForTest) gave it a user and friends;
// then login succeeds for that user, and the Graph API calls the game makes (/me, /me/friends, /{id}/picture) answer
// for that user and those friends on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public interface IResult
    {
        string Error { get; }

        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public class AccessToken
    {
        internal AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
        {
            TokenString = tokenString;
            UserId = userId;
            Permissions = new List<string>(permissions ?? new string[0]);
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }

        public string UserId { get; private set; }

        public IEnumerable<string> Permissions { get; private set; }
    }

    public static class FB
    {
        const int PictureSize = 128;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                StandInFrames.Later(delegate { onInitComplete(); });
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            CheckInitialized();
            Result result = new Result();
            StandInFacebook.TestUser user = StandInFacebook.user;
            if (user == null)
            {
                result.Error = "Facebook login failed: no Facebook account is signed in on this device.";
            }
            else
            {
                // Unlike the real SDK, which opens a login dialog and gets a token from Facebook,
                // this stub makes the token string itself and grants every requested permission
                // without asking.
                AccessToken.CurrentAccessToken = new AccessToken("stand-in-token-" + user.id + "-" + Guid.NewGuid().ToString("N"), user.id, permissions);
                result.AccessToken = AccessToken.CurrentAccessToken;
            }
            Answer(callback, result);
        }

        public static void LogOut()
        {
            CheckInitialized();
            AccessToken.CurrentAccessToken = null;
        }

        // Answers GET /me, /me/friends and /{id}/picture (the query string is ignored).
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            CheckInitialized();
            Result result = new Result();
            StandInFacebook.TestUser user = StandInFacebook.user;
            // The query string is dropped, so any fields or picture size asked for are ignored,
            // unlike the real Graph API.
            string path = (query ?? "").Split('?')[0].Trim('/');
            if (!IsLoggedIn || user == null || AccessToken.CurrentAccessToken.UserId != user.id)
            {
                result.Error = "An active access token must be used to query information about the current user.";
            }
            else if (method == HttpMethod.GET && path == "me")
            {
                result.ResultDictionary["id"] = user.id;
                result.ResultDictionary["first_name"] = user.firstName;
                result.ResultDictionary["name"] = user.name;
                result.ResultDictionary["email"] = user.email;
                result.ResultDictionary["gender"] = user.gender;
            }
            else if (method == HttpMethod.GET && path == "me/friends")
            {
                List<object> data = new List<object>();
                foreach (string friendId in user.friendIds)
                {
                    Dictionary<string, object> friend = new Dictionary<string, object>();
                    friend["id"] = friendId;
                    data.Add(friend);
                }
                result.ResultDictionary["data"] = data;
            }
            else if (method == HttpMethod.GET && path.EndsWith("/picture", StringComparison.Ordinal)
                && (path == user.id + "/picture" || path == "me/picture" || user.friendIds.Contains(path.Substring(0, path.Length - 8))))
            {
                // The real call returns the user's profile picture; this stub gives a new 128 by
                // 128 texture whatever size is asked for.
                result.Texture = new Texture2D(PictureSize, PictureSize);
            }
            else
            {
                result.Error = "Unsupported request: " + method + " " + query;
            }
            Answer(callback, result);
        }

        static void CheckInitialized()
        {
            if (!IsInitialized)
            {
                // This stub throws InvalidOperationException, where the real SDK throws
                // NullReferenceException with this message.
                throw new InvalidOperationException("Facebook object is not yet loaded. Did you call FB.Init()?");
            }
        }

        static void Answer<T>(FacebookDelegate<T> callback, T result) where T : IResult
        {
            if (callback != null)
            {
                StandInFrames.Later(delegate { callback(result); });
            }
        }

        class Result : ILoginResult, IGraphResult
        {
            readonly Dictionary<string, object> resultDictionary = new Dictionary<string, object>();

            public string Error { get; set; }

            public IDictionary<string, object> ResultDictionary
            {
                get { return resultDictionary; }
            }

            public AccessToken AccessToken { get; set; }

            public Texture2D Texture { get; set; }
        }
    }

    // Test only: the Facebook account signed in on this device, which the next login picks.
    public static class StandInFacebook
    {
        internal static TestUser user;

        // Test only: a login after this call succeeds as this user, whose friends are the given Facebook ids.
        public static void SetUserForTest(string id, string firstName, string name, string email, string gender, params string[] friendIds)
        {
            user = new TestUser();
            user.id = id;
            user.firstName = firstName;
            user.name = name;
            user.email = email;
            user.gender = gender;
            user.friendIds = new List<string>(friendIds ?? new string[0]);
        }

        // Test only: no account on the device again, and logged out.
        public static void ResetForTest()
        {
            user = null;
            AccessToken.CurrentAccessToken = null;
        }

        internal class TestUser
        {
            public string id;
            public string firstName;
            public string name;
            public string email;
            public string gender;
            public List<string> friendIds;
        }
    }
}
