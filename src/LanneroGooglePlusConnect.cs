/*
 * Runs the same one-shot share flow as the Soomla Facebook component, but against Provider.GOOGLE
 * and without the title menu message panel. OnEnable marks the social dialog open and, when
 * internet is available, subscribes to ProfileEvents and initializes SoomlaProfile. Update logs in
 * once, then performs the action chosen by GameManager.Instance.FACEBOOK_ACTION_STATE once the
 * provider reports logged in. Each login-failure, logout and action-end callback sets enabled to
 * false, and OnDisable removes the subscriptions and clears IsSocialDialogOpen. Without internet
 * it only waits out the two-second timeout.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla;
using Soomla.Profile;

public class LanneroGooglePlusConnect : MonoBehaviour {
	
	private const float timeout = 2;
	protected string lastResponse = string.Empty;
	public bool displayStatusWindowFlag = true;
	public bool displayLoginWindowFlag = true;
	/// <summary>
	/// Zero switches off the timeout branch in Update; it becomes nonzero only after OnEnable finds
	/// no internet.
	/// </summary>
	private float startTime;

	public void OnEnable()
	{
		GameManager.Instance.IsSocialDialogOpen = true;

		if(Util.IsInternetAvailable())
		{
			// Init callbacks functions listeners
			ProfileEvents.OnLoginFinished += OnLoginFinished;
			ProfileEvents.OnLoginCancelled += OnLoginCancelled;
			ProfileEvents.OnLoginFailed += OnLoginFailed;
			ProfileEvents.OnLogoutFinished += OnLogoutFinished;
			ProfileEvents.OnSocialActionStarted += OnSocialActionStarted;
			ProfileEvents.OnSocialActionFinished += OnSocialActionFinished;
			ProfileEvents.OnSocialActionCancelled += OnSocialActionCancelled;

			// Init SoomlaProfile
			SoomlaProfile.Initialize();

			displayStatusWindowFlag = true;
			displayLoginWindowFlag = true;
			startTime = 0;
		}
		else
		{
			// With login blocked and no Escape branch in Update, the timeout ends this path. For
			// example, enabled at Time.time 5, it disables on the first frame after 7.
			displayLoginWindowFlag = false;
			startTime = Time.time;
		}
	}
	
	void OnLoginFinished(UserProfile profile, string message)
	{
		print("OnLoginFinished");
	}
	
	/// <summary>
	/// Cancel and failure both end the flow without attempting the action; disabling then runs
	/// OnDisable.
	/// </summary>
	void OnLoginCancelled(Provider provider, string message)
	{
		GameManager.Instance.IsSocialDialogOpen = false;
		print("OnLoginCancelled");
		this.enabled = false;
	}
	
	void OnLoginFailed(Provider provider, string errorMsg, string message)
	{
		GameManager.Instance.IsSocialDialogOpen = false;
		print("OnLoginFailed");
		this.enabled = false;
	}
	
	void OnLogoutFinished(Provider provider)
	{
		print("OnLogoutFinished");
		this.enabled = false;
		GameManager.Instance.IsSocialDialogOpen = false;
	}

	/// <summary>
	/// Only logs; the component stays enabled until the action finishes or is cancelled.
	/// </summary>
	void OnSocialActionStarted(Provider provider, SocialActionType action, string message)
	{
		print("OnSocialActionStarted");
	}
	
	void OnSocialActionFinished(Provider provider, SocialActionType action, string message)
	{
		print("OnSocialActionFinished");
		this.enabled = false;
		GameManager.Instance.IsSocialDialogOpen = false;
	}
	
	void OnSocialActionCancelled(Provider provider, SocialActionType action, string message)
	{
		print("OnSocialActionCancelled");
		this.enabled = false;
		GameManager.Instance.IsSocialDialogOpen = false;
	}

	/// <summary>
	/// There is no title menu handling here, so teardown is just unsubscribing and clearing the
	/// dialog flag.
	/// </summary>
	private void OnDisable()
	{
		// Remove callbacks
		ProfileEvents.OnLoginFinished -= OnLoginFinished;
		ProfileEvents.OnLoginCancelled -= OnLoginCancelled;
		ProfileEvents.OnLoginFailed -= OnLoginFailed;
		ProfileEvents.OnLogoutFinished -= OnLogoutFinished;
		ProfileEvents.OnSocialActionStarted -= OnSocialActionStarted;
		ProfileEvents.OnSocialActionFinished -= OnSocialActionFinished;
		ProfileEvents.OnSocialActionCancelled -= OnSocialActionCancelled;
		GameManager.Instance.IsSocialDialogOpen = false;
	}

	/// <summary>
	/// Same branch order as the Facebook component: timeout first, then a single login request,
	/// then a single action. With no Escape branch, a logged-out flow ends only through the login
	/// callbacks or the timeout.
	/// </summary>
	private void Update() {

		if (startTime > 0 && (Time.time - startTime) > timeout)
		{
			this.enabled = false;
		}
		else if (!SoomlaProfile.IsLoggedIn(Provider.GOOGLE) && displayLoginWindowFlag)
		{
			SoomlaProfile.Login(Provider.GOOGLE);
			GameManager.Instance.IsSocialDialogOpen = true;
			displayLoginWindowFlag = false;
		}
		else if(SoomlaProfile.IsLoggedIn(Provider.GOOGLE) && displayStatusWindowFlag)
		{
			// Reads the same FACEBOOK_ACTION_STATE value as the Facebook component. A value
			// outside the six cases sends nothing but still clears the flag.
			switch(GameManager.Instance.FACEBOOK_ACTION_STATE)
			{
			case FACEBOOK_ACTION_FSM.UPDATE_STORY:
			{
				UpdateStory();
				break;
			}
			case FACEBOOK_ACTION_FSM.UPDATE_STATUS:
			{
				UpdateStatus();
				break;
			}
			case FACEBOOK_ACTION_FSM.LIKE_PAGE:
			{
				LikeGooglePlusPage();
				break;
			}
			case FACEBOOK_ACTION_FSM.INVITE:
			{
				Invite();
				break;
			}
			case FACEBOOK_ACTION_FSM.UPDATE_SCREENSHOT:
			{
				UploadCurrentScreenShotOnGooglePlus();
				break;
			}
			case FACEBOOK_ACTION_FSM.UPLOAD_IMAGE:
			{
				UploadImage();
				break;
			}
			}
			displayStatusWindowFlag = false;
			GameManager.Instance.IsSocialDialogOpen = true;
		}
	}
	
	void UpdateStory()
	{
        SoomlaProfile.UpdateStory(Provider.GOOGLE,
		                          "Rescue Birds from cages and be a 'BIRD SAVIOR'",
		                          "BIRD SAVIOR HAS ARRIVED",
		                          "Create Social Awareness against caging Birds.",
		                          "I saved 100 Birds.",
		                          "https://play.google.com/store/apps/details?id=com.example.birdsavior",
		                          "http://www.studio.example/images/GameIcons/Icon_BirdSavior.png",
		                          "",
		                          null
		                          );
	}
	
	void UpdateStatus()
	{
		SoomlaProfile.UpdateStatus(Provider.GOOGLE, "My New Status", "", null, false);
	}
	
	void LikeGooglePlusPage()
	{
		SoomlaProfile.Like(Provider.GOOGLE, "examplestudio.page"); // working page name
	}
	
	void Invite()
	{
		SoomlaProfile.Invite (Provider.GOOGLE, "Welcome to Example Studio", null, "", null);
	}
	
	void UploadCurrentScreenShotOnGooglePlus()
	{
		SoomlaProfile.UploadCurrentScreenShot(this, Provider.GOOGLE, "Title Screen Shot", "Message it", "", null);
	}
	
	void UploadImage()
	{
		// CURR_OBJECT is the item SnapScrollRect last centered; its sprite texture is uploaded
		// under its own name plus .png.
		GameObject picture = GameManager.Instance.CURR_OBJECT;
		SoomlaProfile.UploadImage(Provider.GOOGLE, picture.GetComponent<Image>().sprite.texture, picture.name + ".png", "Message it", "", null);
	}
}
