// Stand-in for the Soomla Profile SDK (Soomla, Soomla.Profile), a sign-in and social service: not the SDK, only the
// members the share panels call. Login logs the sign-in asked for and signs a stand-in user in as the device's user
// answers (Engine.signIn); each social action logs the provider and what it would post. Every answer comes as an
// event on a later frame, as the SDK's answers come back from the device.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
	public class Reward
	{
	}
}

namespace Soomla.Profile
{
	public enum Provider { FACEBOOK, GOOGLE }

	public enum SocialActionType { UPDATE_STATUS, UPDATE_STORY, UPLOAD_IMAGE, INVITE, LIKE }

	public class UserProfile
	{
	}

	public static class ProfileEvents
	{
		public static Action OnSoomlaProfileInitialized = delegate { };
		public static Action<UserProfile, string> OnLoginFinished = delegate { };
		public static Action<Provider, string> OnLoginCancelled = delegate { };
		public static Action<Provider, string, string> OnLoginFailed = delegate { };
		public static Action<Provider> OnLogoutFinished = delegate { };
		public static Action<Provider, SocialActionType, string> OnSocialActionStarted = delegate { };
		public static Action<Provider, SocialActionType, string> OnSocialActionFinished = delegate { };
		public static Action<Provider, SocialActionType, string> OnSocialActionCancelled = delegate { };
	}

	public static class SoomlaProfile
	{
		private static readonly HashSet<Provider> loggedIn = new HashSet<Provider>();

		static SoomlaProfile()
		{
			Engine.Cleared += loggedIn.Clear;
		}

		public static void Initialize()
		{
			Engine.Later(() => ProfileEvents.OnSoomlaProfileInitialized());
		}

		public static bool IsLoggedIn(Provider provider)
		{
			return loggedIn.Contains(provider);
		}

		public static void Login(Provider provider)
		{
			Debug.Log("Soomla sign-in to " + provider);
			Engine.Later(() =>
			{
				switch (Engine.SignInAnswer)
				{
					case SignIn.Accept:
						loggedIn.Add(provider);
						// An accepted sign-in here hands back an empty UserProfile, while Soomla
						// fills it with the signed-in user's details.
						ProfileEvents.OnLoginFinished(new UserProfile(), "");
						break;
					case SignIn.Cancel:
						ProfileEvents.OnLoginCancelled(provider, "");
						break;
					case SignIn.Fail:
						ProfileEvents.OnLoginFailed(provider, "Sign-in failed", "");
						break;
				}
			});
		}

		public static void UpdateStory(Provider provider, string message, string name, string caption, string description,
		                               string link, string pictureUrl, string payload, Reward reward)
		{
			Post(provider, SocialActionType.UPDATE_STORY, payload, message, name, caption, description, link, pictureUrl);
		}

		public static void UpdateStatus(Provider provider, string status, string payload, Reward reward, bool showConfirmation)
		{
			Post(provider, SocialActionType.UPDATE_STATUS, payload, status);
		}

		public static void Like(Provider provider, string pageId)
		{
			Post(provider, SocialActionType.LIKE, "", pageId);
		}

		public static void Invite(Provider provider, string inviteMessage, string dialogTitle, string payload, Reward reward)
		{
			Post(provider, SocialActionType.INVITE, payload, inviteMessage, dialogTitle);
		}

		public static void UploadCurrentScreenShot(MonoBehaviour mb, Provider provider, string title, string message, string payload, Reward reward)
		{
			Post(provider, SocialActionType.UPLOAD_IMAGE, payload, "current screen", title, message);
		}

		public static void UploadImage(Provider provider, Texture2D texture, string fileName, string message, string payload, Reward reward)
		{
			Post(provider, SocialActionType.UPLOAD_IMAGE, payload, texture.name, fileName, message);
		}

		/// <summary>
		/// Every social action in this stub only logs and then raises Started and Finished together
		/// on the next frame, and it ignores the reward argument; the Soomla SDK posts through the
		/// provider and gives a passed reward once the action finishes.
		/// </summary>
		private static void Post(Provider provider, SocialActionType action, string payload, params string[] posted)
		{
			Debug.Log("Soomla " + provider + " " + action + ": " + string.Join(" | ", posted));
			Engine.Later(() =>
			{
				ProfileEvents.OnSocialActionStarted(provider, action, payload);
				ProfileEvents.OnSocialActionFinished(provider, action, payload);
			});
		}
	}
}
