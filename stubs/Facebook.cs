// Stand-in for the Facebook SDK: FB plays Facebook's part in memory. The host or a test sets the
// user's friends and whether the user accepts or cancels a dialog; every answer comes on a later
// frame, never inside the call, and is computed from the request and that state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public delegate void InitDelegate();
public delegate void FacebookDelegate(FBResult result);
public enum HttpMethod { GET, POST }

public class FBResult
{
	public FBResult(string text, string error = null) { Text = text; Error = error; }
	public string Text { get; private set; }
	public string Error { get; private set; }
}

public class FBAppRequestsFilterGroup
{
	public string Name;
	public List<string> ExcludedIds;
	public FBAppRequestsFilterGroup(string name, List<string> excludedIds) { Name = name; ExcludedIds = excludedIds; }
}

public static class FB
{
	/// <summary>The user's friends' names; a friend's id is "friend" and its index.</summary>
	public static List<string> friends = new List<string>();
	/// <summary>The user's answer to every login, permission and request dialog.</summary>
	public static bool userAccepts = true;
	public static List<string> permissions = new List<string>();
	/// <summary>The ids that each app request the user sent went to.</summary>
	public static List<string[]> requestsSent = new List<string[]>();
	static int lastId;

	public static bool IsLoggedIn { get; private set; }

	internal static void Reset()
	{
		friends.Clear();
		permissions.Clear();
		requestsSent.Clear();
		userAccepts = true;
		IsLoggedIn = false;
	}

	static void Later(Action answer)
	{
		Engine.At(Engine.now, answer);
	}

	static FBResult Answer(object json)
	{
		return new FBResult(JsonSerializer.Serialize(json));
	}

	static FBResult Refuse(string message)
	{
		return new FBResult(JsonSerializer.Serialize(new { error = new { message } }), message);
	}

	static string NewId()
	{
		return "" + ++lastId;
	}

	public static void Init(InitDelegate onInitComplete)
	{
		Later(() => onInitComplete());
	}

	/// <summary>Accepted, it logs in and grants public_profile, user_friends and the scope asked.</summary>
	public static void Login(string scope, FacebookDelegate callback)
	{
		Later(() =>
		{
			if (!userAccepts) { callback(new FBResult("{\"cancelled\":true}")); return; }
			IsLoggedIn = true;
			foreach (string p in new[] { "public_profile", "user_friends" }.Concat(scope.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)))
				if (!permissions.Contains(p)) permissions.Add(p);
			callback(Answer(new { access_token = "token" + NewId(), granted_permissions = permissions }));
		});
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm formData = null)
	{
		Later(() => callback(Graph(query, method)));
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formDictionary)
	{
		Later(() => callback(Graph(query, method)));
	}

	static FBResult Graph(string query, HttpMethod method)
	{
		if (!IsLoggedIn) return Refuse("An active access token must be used");
		string path = query.Replace("/v2.0/", "/");
		if (method == HttpMethod.GET && path == "/me/permissions")
			return Answer(new { data = permissions.Select(p => new { permission = p, status = "granted" }) });
		if (method == HttpMethod.GET && path == "/me/invitable_friends")
		{
			if (!permissions.Contains("user_friends")) return Refuse("(#200) user_friends is needed");
			return Answer(new { data = friends.Select((name, i) => new { id = "friend" + i, name, picture = new { data = new { url = "/friend" + i + "/picture" } } }) });
		}
		if (method == HttpMethod.POST && (path == "/me/photos" || path == "/me/feed"))
		{
			if (!permissions.Contains("publish_actions")) return Refuse("(#200) publish_actions is needed");
			return path == "/me/photos" ? Answer(new { id = NewId(), post_id = NewId() }) : Answer(new { id = NewId() });
		}
		return Refuse("Unknown path " + query);
	}

	/// <summary>Sent, it goes to the ids given, or else to the friends the user picks (all but the
	/// excluded, up to maxRecipients); cancelled, it answers {"cancelled":true}.</summary>
	public static void AppRequest(string message, string[] to, List<object> filters, string[] excludeIds, int? maxRecipients, string data, string title, FacebookDelegate callback)
	{
		Later(() =>
		{
			if (!IsLoggedIn) { callback(Refuse("An active access token must be used")); return; }
			if (!userAccepts) { callback(new FBResult("{\"cancelled\":true}")); return; }
			string[] ids = to ?? friends.Select((name, i) => "friend" + i).Except(excludeIds ?? new string[0]).Take(maxRecipients ?? 50).ToArray();
			requestsSent.Add(ids);
			callback(Answer(new { request = NewId(), to = ids }));
		});
	}
}

namespace Facebook.MiniJSON
{
	/// <summary>Hands on to System.Text.Json: objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;.</summary>
	public static class Json
	{
		public static object Deserialize(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json)) return Convert(document.RootElement);
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
			case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}
	}
}
