/*
 * Drives a one-shot Facebook share through Soomla Profile for as long as the component is enabled.
 * OnEnable shows a loading message and marks the social dialog open. With internet, it also
 * subscribes to ProfileEvents and initializes SoomlaProfile. Update then works as a small state
 * machine: it requests login once, and once the provider reports logged in it performs the single
 * action chosen by GameManager.Instance.FACEBOOK_ACTION_STATE. Login, logout and social-action
 * callbacks end the flow by setting enabled to false, and OnDisable then returns the menu, hides
 * the panel, unsubscribes and clears IsSocialDialogOpen. Without internet the component waits out
 * a two-second timeout and disables itself the same way.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Profile;

public class LanneroFacebookConnect : MonoBehaviour {

	/// <summary>
	/// Seconds the no-internet message stays up before Update disables the component; Update checks
	/// it only when startTime is nonzero.
	/// </summary>
	private const float timeout = 2;
	protected string lastResponse = string.Empty;
	private GameObject messagePanel;
	private TitleMenuManager titleMenuManager;
	/// <summary>
	/// Cleared right after the chosen action is sent, so Update performs it only once per enable.
	/// </summary>
	public bool displayStatusWindowFlag = true;
	/// <summary>
	/// Cleared right after Login is requested, so Update does not reopen the login dialog every
	/// frame while the provider still reports logged out.
	/// </summary>
	public bool displayLoginWindowFlag = true;
	/// <summary>
	/// Zero means no timeout is pending; OnEnable sets it to Time.time only on the no-internet
	/// path.
	/// </summary>
	private float startTime;

	public void OnEnable()
	{
		titleMenuManager = FindObjectOfType(typeof(TitleMenuManager)) as TitleMenuManager;

		if(titleMenuManager != null) 
		{
			titleMenuManager.LoadMessagePanel("Loading Facebook...");
		}

		GameManager.Instance.IsSocialDialogOpen = true;

		// Each subscription here has a matching removal in OnDisable, which runs even on the
		// no-internet path; removing a handler that was never added leaves a C# event unchanged.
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
			ProfileEvents.OnSoomlaProfileInitialized += OnSoomlaProfileInitialized;

			// Init SoomlaProfile
			SoomlaProfile.Initialize();

			displayStatusWindowFlag = true;
			displayLoginWindowFlag = true;
			startTime = 0;
		}
		else
		{
			if(titleMenuManager != null) 
			{
				titleMenuManager.LoadMessagePanel("No Internet Available");
			}
			// Blocking the login branch leaves only the timeout or Escape to end this path. For
			// example, enabled at Time.time 10, it disables on the first frame after 12.
			displayLoginWindowFlag = false;
			startTime = Time.time;
		}
	}

	void OnSoomlaProfileInitialized()
	{
		Debug.Log("OnSoomlaProfileInitialized");
	}

	/// <summary>
	/// Does nothing, so the component stays enabled and Update moves on to the action branch once
	/// IsLoggedIn reports true.
	/// </summary>
	void OnLoginFinished(UserProfile profile, string message)
	{
	}

	void OnLoginCancelled(Provider provider, string message)
	{
		this.enabled = false;
	}
	
	void OnLoginFailed(Provider provider, string errorMsg, string message)
	{
		this.enabled = false;
	}

	void OnLogoutFinished(Provider provider)
	{
		this.enabled = false;
	}

	void OnSocialActionStarted(Provider provider, SocialActionType action, string message)
	{
	}

	/// <summary>
	/// Finishing or cancelling the action ends the flow; setting enabled to false runs OnDisable
	/// for the teardown.
	/// </summary>
	void OnSocialActionFinished(Provider provider, SocialActionType action, string message)
	{
		this.enabled = false;
		GameManager.Instance.IsSocialDialogOpen = false;
	}

	void OnSocialActionCancelled(Provider provider, SocialActionType action, string message)
	{
		this.enabled = false;
		GameManager.Instance.IsSocialDialogOpen = false;
	}

	/// <summary>
	/// Runs however the flow ends (callback, timeout or Escape), so all teardown is gathered here.
	/// </summary>
	private void OnDisable()
	{
		if(titleMenuManager != null)
		{
			titleMenuManager.GoBack();
			titleMenuManager.DisableMessagePanel();
		}

		// Remove callbacks
		ProfileEvents.OnLoginFinished -= OnLoginFinished;
		ProfileEvents.OnLoginCancelled -= OnLoginCancelled;
		ProfileEvents.OnLoginFailed -= OnLoginFailed;
		ProfileEvents.OnLogoutFinished -= OnLogoutFinished;
		ProfileEvents.OnSocialActionStarted -= OnSocialActionStarted;
		ProfileEvents.OnSocialActionFinished -= OnSocialActionFinished;
		ProfileEvents.OnSocialActionCancelled -= OnSocialActionCancelled;
		ProfileEvents.OnSoomlaProfileInitialized -= OnSoomlaProfileInitialized;

		GameManager.Instance.IsSocialDialogOpen = false;
	}

	/// <summary>
	/// Branch order matters. The timeout wins over everything, and login is requested before any
	/// action, so the action branch fires only on a frame where the provider already reports logged
	/// in.
	/// </summary>
	private void Update() {

		if (startTime > 0 && (Time.time - startTime) > timeout)
		{
			this.enabled = false;
		}
		else if (!SoomlaProfile.IsLoggedIn(Provider.FACEBOOK) && displayLoginWindowFlag)
		{
			SoomlaProfile.Login(Provider.FACEBOOK);
			GameManager.Instance.IsSocialDialogOpen = true;
			displayLoginWindowFlag = false;
		}
		else if(SoomlaProfile.IsLoggedIn(Provider.FACEBOOK) && displayStatusWindowFlag)
		{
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
					LikeFacebookPage();
					break;
				}
				case FACEBOOK_ACTION_FSM.INVITE:
				{
					Invite();
					break;
				}
				case FACEBOOK_ACTION_FSM.UPDATE_SCREENSHOT:
				{
					UploadCurrentScreenShotOnFacebook();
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
		else if(Input.GetKeyDown(KeyCode.Escape) && !SoomlaProfile.IsLoggedIn(Provider.FACEBOOK))
		{
			this.enabled = false;
		}
	}

	void UpdateStory()
	{
		SoomlaProfile.UpdateStory(Provider.FACEBOOK,
		                          "Puppies are nature's remedy for feeling unloved,plus numerous other ailments of life.",//message
		                          "Cute Pups",//name
		                          "Cutestes Puppies",//caption
		                          "This is one of the best puppies pic app with loads of pictures of different and varied cute puppies",//description
		                          "https://play.google.com/store/apps/details?id=com.example.birdsavior",
		                          "http://www.studio.example/images/GameIcons/Icon_BirdSavior.png",//picture
		                          "",
		                          null //Reward Object.
		                          );
	}

	void UpdateStatus()
	{
		SoomlaProfile.UpdateStatus(Provider.FACEBOOK, "My New Status", "", null, false);
	}

	void LikeFacebookPage()
	{
		SoomlaProfile.Like(Provider.FACEBOOK, "examplestudio.page"); // working page name
	}

	void Invite()
	{
		SoomlaProfile.Invite (Provider.FACEBOOK, "Welcome to Example Studio", null, "", null);
	}

	void UploadCurrentScreenShotOnFacebook()
	{
		SoomlaProfile.UploadCurrentScreenShot(this, Provider.FACEBOOK, "Title Screen Shot", "Message it", "", null);
	}

	void UploadImage()
	{
		// Uploads the sprite texture of CURR_OBJECT, which SnapScrollRect sets when a drag settles
		// on a new item, and names the file after that object with a .png suffix.
		GameObject picture = GameManager.Instance.CURR_OBJECT;
		SoomlaProfile.UploadImage(Provider.FACEBOOK, picture.GetComponent<Image>().sprite.texture, picture.name + ".png", "Message it", "", null);
	}
}
