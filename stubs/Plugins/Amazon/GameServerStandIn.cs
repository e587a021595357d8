// Stand-in for the game's server (its AWS Lambda functions "<prefix>-<method>"): an in-process server that answers
// getConfig (from Amazon/config.json), saveUserData, getUserData, getLeaderboard, getGlobalLeaderboard (from the saved
// users) and validateReceipt (only receipts the billing stand-in issued for a purchase a test set to paid).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine.Purchasing;

namespace Amazon.Lambda
{
    public static class GameServerStandIn
    {
        const int LeaderboardSize = 10;

        static readonly List<SavedUser> users = new List<SavedUser>();
        static readonly Dictionary<string, JsonNode> configForTest = new Dictionary<string, JsonNode>();
        static int saves;

        // Test only: getConfig answers this value for the key (a number, bool or string) until Reset.
        public static void SetConfigForTest(string key, object value)
        {
            configForTest[key] = System.Text.Json.JsonSerializer.SerializeToNode(value);
        }

        // Forgets every saved user; the host calls it between tests.
        public static void Reset()
        {
            users.Clear();
            configForTest.Clear();
            saves = 0;
        }

        // Answers one call: null and the response JSON, or the error. The caller is the device the client runs on.
        internal static Exception Invoke(string functionName, string payload, string callerDevice, out string response)
        {
            response = null;
            string method = functionName ?? "";
            // Only the text after the last dash picks the method, so any prefix reaches the same
            // answers; AWS Lambda instead needs the full name of a deployed function.
            int dash = method.LastIndexOf('-');
            if (dash >= 0)
            {
                method = method.Substring(dash + 1);
            }
            try
            {
                JsonObject request = Parse(payload);
                switch (method)
                {
                    case "getConfig":
                        response = GetConfig();
                        break;
                    case "saveUserData":
                        response = SaveUserData(request, payload, callerDevice);
                        break;
                    case "getUserData":
                        response = GetUserData(callerDevice);
                        break;
                    case "getLeaderboard":
                        response = GetLeaderboard(Text(request["level"]), callerDevice);
                        break;
                    case "getGlobalLeaderboard":
                        response = GetGlobalLeaderboard();
                        break;
                    case "validateReceipt":
                        response = ValidateReceipt(request);
                        break;
                    default:
                        // An unknown name gives an InvalidOperationException here, while AWS
                        // Lambda answers a missing function with a ResourceNotFoundException.
                        return new InvalidOperationException("Function not found: " + functionName);
                }
            }
            catch (Exception e)
            {
                response = null;
                return e;
            }
            return null;
        }

        static JsonObject Parse(string payload)
        {
            JsonObject request = JsonNode.Parse(string.IsNullOrEmpty(payload) ? "{}" : payload) as JsonObject;
            if (request == null)
            {
                throw new ArgumentException("The payload must be a JSON object.");
            }
            return request;
        }

        // {"result":{"Items":[{"config":CONFIG}]}}
        static string GetConfig()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Amazon", "config.json");
            if (!File.Exists(path))
            {
                path = Path.Combine(Path.GetDirectoryName(typeof(GameServerStandIn).Assembly.Location) ?? "", "Amazon", "config.json");
            }
            JsonObject config = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
            if (config == null)
            {
                throw new InvalidDataException(path + " must hold a JSON object.");
            }
            foreach (KeyValuePair<string, JsonNode> pair in configForTest)
            {
                config[pair.Key] = pair.Value == null ? null : pair.Value.DeepClone();
            }
            return "{\"result\":{\"Items\":[{\"config\":" + config.ToJsonString() + "}]}}";
        }

        // Payload: the user's AWSUser JSON. Stored as sent, keyed by its facebook_id, or else by its first device id
        // (the devices are those the JSON lists, or else the caller's device).
        static string SaveUserData(JsonObject request, string payload, string callerDevice)
        {
            SavedUser user = new SavedUser();
            user.json = payload;
            user.facebookId = Text(request["facebook_id"]) ?? "";
            JsonObject facebook = request["facebook"] as JsonObject;
            if (facebook != null)
            {
                user.firstName = Text(facebook["first_name"]) ?? "";
                user.lastName = Text(facebook["last_name"]) ?? "";
            }
            foreach (JsonNode device in Items(request["devices"]))
            {
                string id = device is JsonObject ? Text(device["id"]) : null;
                if (!string.IsNullOrEmpty(id) && !user.devices.Contains(id))
                {
                    user.devices.Add(id);
                }
            }
            if (user.devices.Count == 0 && !string.IsNullOrEmpty(callerDevice))
            {
                user.devices.Add(callerDevice);
            }
            foreach (JsonNode friend in Items(request["facebook_friends"]))
            {
                string id = Text(friend);
                if (!string.IsNullOrEmpty(id))
                {
                    user.friends.Add(id);
                }
            }
            foreach (JsonNode score in Items(request["scores"]))
            {
                JsonObject entry = score as JsonObject;
                string level = entry != null ? Text(entry["level"]) : null;
                int value = entry != null ? Number(entry["score"]) : 0;
                if (!string.IsNullOrEmpty(level) && value > 0)
                {
                    user.scores[level] = Math.Max(value, user.scores.ContainsKey(level) ? user.scores[level] : 0);
                }
            }
            user.key = user.facebookId != "" ? "facebook:" + user.facebookId : "device:" + (user.devices.Count > 0 ? user.devices[0] : "");
            user.order = ++saves;

            // The same key replaces the old row; a device's anonymous row goes once the player saves as a Facebook user there.
            users.RemoveAll(old => old.key == user.key
                || (user.facebookId != "" && old.facebookId == "" && old.devices.Exists(d => user.devices.Contains(d))));
            users.Add(user);
            return "{\"result\":\"saved\"}";
        }

        // {"result":{"Items":[USER]}} with the user last saved from the caller's device, or {"result":{"Items":[]}}.
        static string GetUserData(string callerDevice)
        {
            SavedUser user = Caller(callerDevice);
            return "{\"result\":{\"Items\":[" + (user != null ? user.json : "") + "]}}";
        }

        // Payload {} (every level) or {"level":"NAME"}. The caller and their Facebook friends, best 10 per level:
        // {"result":[{"id":LEVEL,"scores":[{"level":LEVEL,"score":N,"name":FIRST_NAME,"facebook_id":ID,"thisisme":BOOL}]}]}
        static string GetLeaderboard(string level, string callerDevice)
        {
            JsonArray result = new JsonArray();
            SavedUser caller = Caller(callerDevice);
            if (caller != null)
            {
                List<SavedUser> members = users.FindAll(u => u == caller || (u.facebookId != "" && caller.friends.Contains(u.facebookId)));
                List<string> levels = level != null ? new List<string> { level } : Levels(members);
                foreach (string id in levels)
                {
                    JsonArray scores = new JsonArray();
                    foreach (SavedUser member in Best(members, id))
                    {
                        JsonObject entry = new JsonObject();
                        entry["level"] = id;
                        entry["score"] = member.scores[id];
                        entry["name"] = member.firstName != "" ? member.firstName : "Player";
                        entry["facebook_id"] = member.facebookId;
                        entry["thisisme"] = member == caller;
                        scores.Add(entry);
                    }
                    JsonObject board = new JsonObject();
                    board["id"] = id;
                    board["scores"] = scores;
                    result.Add(board);
                }
            }
            JsonObject answer = new JsonObject();
            answer["result"] = result;
            return answer.ToJsonString();
        }

        // Every saved user, best 10 per level:
        // {"result":[{"id":LEVEL,"entries":[{"score":N,"facebook_id":ID,"first_name":NAME,"surname_initial":"X"}]}]}
        static string GetGlobalLeaderboard()
        {
            JsonArray result = new JsonArray();
            foreach (string id in Levels(users))
            {
                JsonArray entries = new JsonArray();
                foreach (SavedUser user in Best(users, id))
                {
                    JsonObject entry = new JsonObject();
                    entry["score"] = user.scores[id];
                    entry["facebook_id"] = user.facebookId;
                    entry["first_name"] = user.firstName != "" ? user.firstName : "Player";
                    entry["surname_initial"] = user.lastName != "" ? user.lastName.Substring(0, 1) : "";
                    entries.Add(entry);
                }
                JsonObject board = new JsonObject();
                board["id"] = id;
                board["entries"] = entries;
                result.Add(board);
            }
            JsonObject answer = new JsonObject();
            answer["result"] = result;
            return answer.ToJsonString();
        }

        // Payload {"type":...,"transactionId":ID,"receipt":PAYLOAD}. Accepted once if the billing stand-in issued it:
        // {"message":"valid","receipt":{"packageName":"","productId":ID,"purchaseTime":UNIX_SECONDS,"purchaseState":0,
        //  "purchaseToken":TRANSACTION_ID,"status":0,"service":"StandInStore"},"response":true,"responseCode":200}
        // else {"message":"invalid receipt","response":false,"responseCode":400}.
        static string ValidateReceipt(JsonObject request)
        {
            string transactionId = Text(request["transactionId"]);
            string productId;
            long purchaseTime;
            JsonObject answer = new JsonObject();
            if (StandInStore.Redeem(transactionId, Text(request["receipt"]), out productId, out purchaseTime))
            {
                JsonObject receipt = new JsonObject();
                receipt["packageName"] = "";
                receipt["productId"] = productId;
                receipt["purchaseTime"] = purchaseTime;
                receipt["purchaseState"] = 0;
                receipt["purchaseToken"] = transactionId;
                receipt["status"] = 0;
                receipt["service"] = StandInStore.StoreName;
                answer["message"] = "valid";
                answer["receipt"] = receipt;
                answer["response"] = true;
                answer["responseCode"] = 200;
            }
            else
            {
                answer["message"] = "invalid receipt";
                answer["response"] = false;
                answer["responseCode"] = 400;
            }
            return answer.ToJsonString();
        }

        static SavedUser Caller(string callerDevice)
        {
            SavedUser found = null;
            foreach (SavedUser user in users)
            {
                if (user.devices.Contains(callerDevice ?? "") && (found == null || user.order > found.order))
                {
                    found = user;
                }
            }
            return found;
        }

        static List<string> Levels(List<SavedUser> from)
        {
            List<string> levels = new List<string>();
            foreach (SavedUser user in from)
            {
                foreach (string level in user.scores.Keys)
                {
                    if (!levels.Contains(level))
                    {
                        levels.Add(level);
                    }
                }
            }
            levels.Sort(StringComparer.Ordinal);
            return levels;
        }

        static List<SavedUser> Best(List<SavedUser> from, string level)
        {
            List<SavedUser> best = from.FindAll(u => u.scores.ContainsKey(level));
            best.Sort((a, b) => b.scores[level] != a.scores[level] ? b.scores[level].CompareTo(a.scores[level]) : a.order.CompareTo(b.order));
            if (best.Count > LeaderboardSize)
            {
                best.RemoveRange(LeaderboardSize, best.Count - LeaderboardSize);
            }
            return best;
        }

        static IEnumerable<JsonNode> Items(JsonNode node)
        {
            JsonArray array = node as JsonArray;
            if (array == null)
            {
                yield break;
            }
            foreach (JsonNode item in array)
            {
                if (item != null)
                {
                    yield return item;
                }
            }
        }

        static string Text(JsonNode node)
        {
            JsonValue value = node as JsonValue;
            string text;
            return value != null && value.TryGetValue(out text) ? text : null;
        }

        static int Number(JsonNode node)
        {
            JsonValue value = node as JsonValue;
            double number;
            return value != null && value.TryGetValue(out number) ? (int)number : 0;
        }

        class SavedUser
        {
            public string key;
            public string json;
            public int order;
            public string facebookId = "";
            public string firstName = "";
            public string lastName = "";
            public List<string> devices = new List<string>();
            public List<string> friends = new List<string>();
            public Dictionary<string, int> scores = new Dictionary<string, int>();
        }
    }
}
