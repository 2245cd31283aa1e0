// Plain stand-in for the Facebook SDK: a local user signs in and out, the profile and picture
// requests are answered from that user, and the feed posts only when signed in. The host sets
// how the next login ends.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public delegate void FacebookDelegate (FBResult result);
public delegate void InitDelegate ();
public delegate void HideUnityDelegate (bool isUnityShown);

public enum HttpMethod { GET }

public class FBResult
{
	public string Error, Text;
	public Texture Texture;
}

public static class FB
{
	public enum LoginOutcome { Success, Error, Cancel }

	/// <summary>Host settings: how the next login ends, and the local user's profile.</summary>
	public static LoginOutcome nextLogin = LoginOutcome.Success;
	public static Dictionary<string, string> localUser = new Dictionary<string, string> { { "id", "1" }, { "first_name", "Player" } };

	public static bool IsLoggedIn { get; private set; }

	public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity) { onInitComplete(); }

	public static void Login (string scope, FacebookDelegate callback)
	{
		LoginOutcome outcome = nextLogin;
		nextLogin = LoginOutcome.Success;
		IsLoggedIn = outcome == LoginOutcome.Success;
		callback(new FBResult { Error = outcome == LoginOutcome.Error ? "login failed" : null });
	}

	public static void Logout () { IsLoggedIn = false; }

	public static void API (string query, HttpMethod method, FacebookDelegate callback)
	{
		if (!IsLoggedIn) callback(new FBResult { Error = "not signed in" });
		else if (query.Contains("/picture")) callback(new FBResult { Texture = new Texture() });
		else callback(new FBResult { Text = JsonSerializer.Serialize(localUser) });
	}

	public static void Feed (string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		callback(new FBResult { Error = IsLoggedIn ? null : "not signed in" });
	}
}

public static class Util
{
	public static string GetPictureURL (string facebookID, int width, int height)
	{
		return "/" + facebookID + "/picture?width=" + width + "&height=" + height;
	}

	/// <summary>The profile's top-level text fields, by name.</summary>
	public static Dictionary<string, string> DeserializeJSONProfile (string response)
	{
		var profile = new Dictionary<string, string>();
		foreach (JsonProperty p in JsonDocument.Parse(response).RootElement.EnumerateObject())
			if (p.Value.ValueKind == JsonValueKind.String) profile[p.Name] = p.Value.GetString();
		return profile;
	}
}
