using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps the scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The share panels and the snap list in the title scene as the example builds it, a new scene for each test, with
/// what the stand-ins log read back.
/// </summary>
public class TitleSceneTests {

	private readonly TitleScene scene = new TitleScene();
	private readonly StringWriter log = new StringWriter();

	public TitleSceneTests()
	{
		Console.SetOut(log);
		// Three frames run Start on the scripts and anything queued for later while the scene was
		// built.
		scene.Run(3, () => false);
	}

	/// <summary>
	/// Closed means the panel disabled itself, the title screen is current and active again, and no
	/// social dialog is flagged open.
	/// </summary>
	private void AssertClosedOnTitle(string panel)
	{
		Assert.False(scene.PanelNamed(panel).enabled);
		Assert.Equal("TitleScreen", scene.menu.currentScreen.name);
		Assert.True(scene.menu.currentScreen.activeSelf);
		Assert.False(scene.game.IsSocialDialogOpen);
	}

	private int Count(string pattern)
	{
		return Regex.Matches(log.ToString(), pattern).Count;
	}

	[Theory]
	[InlineData("facebook", "Soomla FACEBOOK UPDATE_STORY: Puppies are nature's remedy")]
	[InlineData("google", "Soomla GOOGLE UPDATE_STORY: Rescue Birds from cages")]
	public void Panel_signs_in_posts_a_story_and_closes(string panel, string story)
	{
		scene.Open(panel);
		Assert.Contains(story, log.ToString());
		AssertClosedOnTitle(panel);
	}

	[Fact]
	public void Old_panel_signs_in_posts_its_feed_and_closes()
	{
		scene.Open("facebook-old");
		Assert.Contains("Facebook feed:  | https://play.google.com/store/apps/details?id=com.example.abcd4kids", log.ToString());
		AssertClosedOnTitle("facebook-old");
		Assert.Equal("Loading Facebook...", scene.menu.messagePanel.GetComponent<Text>().text);
		Assert.False(scene.menu.messagePanel.activeSelf);
	}

	[Theory]
	[InlineData("facebook", "No Internet Available")]
	[InlineData("google", null)]
	[InlineData("facebook-old", "No Internet Available")]
	public void Offline_shows_its_message_asks_for_no_sign_in_and_closes_after_two_seconds(string panel, string message)
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		Behaviour script = scene.PanelNamed(panel);
		script.enabled = true;
		Assert.Equal(message, scene.menu.messagePanel.GetComponent<Text>().text);
		// About 57 frames at 30 a second, just short of two seconds, after which the panel must
		// still be enabled.
		scene.Run((int)(1.9f / Time.deltaTime), () => false);
		Assert.True(script.enabled);
		// The Google panel sets no message, so its expected text is null and the message panel
		// stays hidden.
		Assert.Equal(message != null, scene.menu.messagePanel.activeSelf);
		scene.Run(5, () => !script.enabled);
		AssertClosedOnTitle(panel);
		// This pattern also catches Soomla's sign-in log, so it checks that no sign-in was asked
		// for, not only that nothing was posted.
		Assert.Equal(0, Count("Soomla |Facebook feed"));
	}

	[Theory]
	[InlineData("facebook", "Soomla FACEBOOK UPDATE_STORY")]
	[InlineData("google", "Soomla GOOGLE UPDATE_STORY")]
	[InlineData("facebook-old", "Facebook feed")]
	public void After_an_offline_try_the_next_online_try_signs_in_and_posts(string panel, string posted)
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		scene.Open(panel);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		scene.Open(panel);
		Assert.Contains(posted, log.ToString());
		AssertClosedOnTitle(panel);
	}

	[Theory]
	[InlineData("facebook", SignIn.Cancel)]
	[InlineData("google", SignIn.Cancel)]
	[InlineData("facebook-old", SignIn.Cancel)]
	[InlineData("facebook", SignIn.Fail)]
	[InlineData("google", SignIn.Fail)]
	[InlineData("facebook-old", SignIn.Fail)]
	public void Cancelled_or_failed_sign_in_closes_the_panel_without_posting(string panel, SignIn answer)
	{
		Engine.signIn = answer;
		scene.Open(panel);
		AssertClosedOnTitle(panel);
		// Only social-action logs count here: the uppercase provider after Soomla skips the
		// sign-in line, which a cancelled or failed sign-in still writes.
		Assert.Equal(0, Count("Soomla [A-Z]+ |Facebook feed"));
	}

	[Theory]
	[InlineData("facebook")]
	[InlineData("facebook-old")]
	public void Escape_while_the_sign_in_dialog_waits_closes_the_panel(string panel)
	{
		Engine.signIn = SignIn.Wait;
		scene.PanelNamed(panel).enabled = true;
		scene.Run(10, () => false);
		Assert.True(scene.PanelNamed(panel).enabled);
		Input.Press(KeyCode.Escape);
		scene.Run(1, () => false);
		AssertClosedOnTitle(panel);
	}

	[Theory]
	[InlineData("facebook", "Soomla FACEBOOK UPLOAD_IMAGE: Picture3 texture | Picture3.png | Message it")]
	[InlineData("google", "Soomla GOOGLE UPLOAD_IMAGE: Picture3 texture | Picture3.png | Message it")]
	public void Upload_image_posts_the_picture_centred_in_the_list(string panel, string posted)
	{
		// Dragging to 0.3 centres the third picture, so the upload should carry Picture3's texture
		// and file name.
		scene.Drag(0.3f);
		scene.game.FACEBOOK_ACTION_STATE = FACEBOOK_ACTION_FSM.UPLOAD_IMAGE;
		scene.Open(panel);
		Assert.Contains(posted, log.ToString());
		AssertClosedOnTitle(panel);
	}

	[Fact]
	public void Snap_list_snaps_forward_and_back_to_the_item_it_centres()
	{
		Assert.False(scene.snap.leftArrow.activeSelf);
		scene.Drag(0.3f);
		// The centred positions step by 0.25 per picture; a drag from 0 to 0.3 is expected to snap
		// forward to 0.5, checked to four decimal places.
		Assert.Equal(0.5f, scene.list.horizontalNormalizedPosition, 4);
		Assert.Equal(2, scene.game.CURR_ITEM_INDEX);
		Assert.Equal("Picture3", scene.game.CURR_OBJECT.name);
		Assert.True(scene.snap.leftArrow.activeSelf);
		scene.Drag(0.45f);
		Assert.Equal(0.25f, scene.list.horizontalNormalizedPosition, 4);
		Assert.Equal(1, scene.game.CURR_ITEM_INDEX);
		scene.Drag(0.9f);
		Assert.Equal(4, scene.game.CURR_ITEM_INDEX);
		Assert.False(scene.snap.rightArrow.activeSelf);
	}

	[Fact]
	public void Ad_shows_only_when_the_centred_item_changes()
	{
		scene.Drag(0f);
		Assert.Equal(0, Count("AdMob interstitial"));
		scene.Drag(0.1f);
		scene.Drag(0.25f);
		Assert.Equal(1, scene.game.CURR_ITEM_INDEX);
		// 0.1 is expected to snap back to the first picture and 0.25 to the second, so one change
		// and one ad.
		Assert.Equal(1, Count("AdMob interstitial"));
	}
}
