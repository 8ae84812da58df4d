/*
 * Performs the same one-shot share flow directly on the Facebook SDK's FB API rather than through
 * Soomla Profile. OnEnable initializes FB if needed and arms the login and feed flags. Update
 * requests login once FB is initialized, then posts a fixed feed story through
 * onUpdateStatusClicked once logged in. Results arrive in LoginCallback or Callback, which write a
 * text into lastResponse and disable the component on failure or completion, so OnDisable can
 * restore the menu and clear IsSocialDialogOpen.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanneroFacebookConnectOld : MonoBehaviour {
	
	
	private	const float timeout = 2;
	protected string lastResponse = string.Empty;
	private GameObject messagePanel;
	private TitleMenuManager titleMenuManager;
	private bool IncludeFeedProperties;
	private bool displayStatusWindowFlag = true;
	private bool displayLoginWindowFlag = true;
	private string FeedToId = string.Empty;
	private string FeedLink = string.Empty;
	private string FeedLinkName = string.Empty;
	private string FeedLinkCaption = string.Empty;
	private string FeedLinkDescription = string.Empty; 
	private string FeedPicture = string.Empty;
	private string FeedMediaSource = string.Empty;
	private string FeedActionName = string.Empty;
	private string FeedActionLink = string.Empty;
	private string FeedReference = string.Empty;
	private float startTime;
	
	private Dictionary<string,string[]> FeedProperties = new Dictionary<string,string[]>();
	
	/// <summary>
	/// Checks Error, then Text, then Texture, so an error wins even if text is also present. Any
	/// result, including an empty one, closes the dialog and disables the component.
	/// </summary>
	protected void Callback(FBResult result) {
		
		if (!string.IsNullOrEmpty(result.Error))
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if (!string.IsNullOrEmpty(result.Text))
		{
			lastResponse = "Success Response:\n" + result.Text;
		}
		else if (result.Texture != null)
		{
			lastResponse = "Success Response: texture\n";
		}
		else
		{
			lastResponse = "Empty Response\n";
		}
		GameManager.Instance.IsSocialDialogOpen = false;
		this.enabled = false;
	}
	
	private void CallFBInit()
	{
		FB.Init(OnInitComplete, OnHideUnity);
	}
	
	private void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
	}
	
	private void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}
	
	private void CallFBLogin()
	{
		FB.Login("email,publish_actions", LoginCallback);
	}
	
	/// <summary>
	/// A null Error while FB.IsLoggedIn is still false is treated as a player cancel. Only a
	/// successful login leaves the component enabled, so Update can post the feed.
	/// </summary>
	private void LoginCallback(FBResult result)
	{
		if (result.Error != null){
			lastResponse = "Error Response:\n" + result.Error;
            this.enabled = false;
		}
		else if (!FB.IsLoggedIn)
		{
			lastResponse = "Login cancelled by Player";
            this.enabled = false;
		}
		else
		{
			lastResponse = "Login was successful!";
		}
	}
	
	private void CallFBLogout()
	{
		FB.Logout();
        this.enabled = false;
	}
	
	/// <summary>
	/// The properties dictionary is forwarded only when IncludeFeedProperties is true; otherwise
	/// FB.Feed receives null.
	/// </summary>
	private void CallFBFeed()
	{
		Dictionary<string,string[]> pps = null;
		if (IncludeFeedProperties)
		{
			pps = FeedProperties;
		}
		
		FB.Feed(
			FeedToId, FeedLink,
			FeedLinkName, FeedLinkCaption, FeedLinkDescription,
			FeedPicture, FeedMediaSource,
			FeedActionName, FeedActionLink, FeedReference,
			pps,
			Callback
			);
	}
	
	public void OnEnable()
	{
		titleMenuManager = FindObjectOfType(typeof(TitleMenuManager)) as TitleMenuManager;

		GameManager.Instance.IsSocialDialogOpen = true;
		
		if(titleMenuManager != null) 
		{
			titleMenuManager.LoadMessagePanel("Loading Facebook...");
		}

		if(Util.IsInternetAvailable())
		{
			// Init is skipped if FB already reports initialized. The login branch in Update waits
			// for FB.IsInitialized, so it stays idle until init completes.
			if (!FB.IsInitialized)
			{
				CallFBInit();
			}
			//enabling login and update panel save screen.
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
			// Starts the two-second timeout, which Update checks before any other branch.
			startTime = Time.time;
		}
	}

	/// <summary>
	/// There are no event subscriptions to remove here, because results come through the callbacks
	/// passed to each FB call.
	/// </summary>
	private void OnDisable()
	{
		if(titleMenuManager != null)
		{
			titleMenuManager.GoBack();
			titleMenuManager.DisableMessagePanel();
		}
		GameManager.Instance.IsSocialDialogOpen = false;
	}
	
	private void Update()
	{
		
		if (startTime > 0 && (Time.time - startTime) > timeout)
		{
			this.enabled = false;
		}
		else if (FB.IsInitialized && !FB.IsLoggedIn && displayLoginWindowFlag)
		{
			// Hides the loading panel just before the login dialog is requested.
			if(titleMenuManager != null)
			{
				titleMenuManager.DisableMessagePanel();
			}
			FB.Login("email,publish_actions", LoginCallback);
			GameManager.Instance.IsSocialDialogOpen = true;
			displayLoginWindowFlag = false;
		}
		else if(FB.IsLoggedIn && displayStatusWindowFlag)
		{
			onUpdateStatusClicked();
			displayStatusWindowFlag = false;
			GameManager.Instance.IsSocialDialogOpen = true;
		}
		else if(Input.GetKeyDown(KeyCode.Escape) && !FB.IsLoggedIn)
		{
			this.enabled = false;
		}
	}
	
	private void onUpdateStatusClicked()
	{
		FbDebug.Log("onUpdateStatusClicked");

        // Sends an empty recipient id and null properties with the fixed link, texts and picture;
        // the result goes to Callback.
        FB.Feed(
            string.Empty,
            "https://play.google.com/store/apps/details?id=com.example.abcd4kids", //application play store link
			"A very easy and a perfect way to learn ABCD for your little masters.",
			"ABCD 4 Kids.", //game app name.
			"A very easy and a perfect way to learn ABCD for your little masters",
			"http://www.studio.example/images/GameIcons/Icon_ABCD4Kids.png", 
			string.Empty,
			string.Empty, string.Empty, string.Empty,
			null,
			Callback
			);
	}
}
