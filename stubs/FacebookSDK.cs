// Stand-in for the Facebook SDK for Unity (FB, FBResult, FbDebug), a sign-in service: not the SDK, only the members
// LanneroFacebookConnectOld calls. Login signs a stand-in user in as the device's user answers (Engine.signIn); Feed
// logs what it would post and answers with a post id. Every callback comes on a later frame, as the SDK's answers
// come back from the device.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FBResult
{
	public FBResult(string error, string text)
	{
		Error = error;
		Text = text;
	}

	public string Error { get; private set; }
	public string Text { get; private set; }
	public Texture2D Texture { get; private set; }
}

public static class FB
{
	private static int posts;

	static FB()
	{
		Engine.Cleared += () => IsInitialized = IsLoggedIn = false;
	}

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity)
	{
		Engine.Later(() =>
		{
			IsInitialized = true;
			onInitComplete();
		});
	}

	/// <summary>Answers with the granted scope, with nobody signed in on a cancel, or with Error on a failure.</summary>
	public static void Login(string scope, Action<FBResult> callback)
	{
		Engine.Later(() =>
		{
			SignIn answer = Engine.SignInAnswer;
			if (answer == SignIn.Wait) return;
			IsLoggedIn = answer == SignIn.Accept;
			callback(new FBResult(answer == SignIn.Fail ? "Sign-in failed" : null, IsLoggedIn ? scope : ""));
		});
	}

	public static void Logout()
	{
		IsLoggedIn = false;
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
	                        string picture, string mediaSource, string actionName, string actionLink, string reference,
	                        Dictionary<string, string[]> properties, Action<FBResult> callback)
	{
		Debug.Log("Facebook feed: " + string.Join(" | ", toId, link, linkName, linkCaption, linkDescription, picture,
		                                          mediaSource, actionName, actionLink, reference));
		int post = ++posts;
		Engine.Later(() => callback(new FBResult(null, "{\"id\":\"" + post + "\"}")));
	}
}

public static class FbDebug
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
