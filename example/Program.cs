// The start: does the engine's part for the title scene on the Unity stand-in. It builds the scene from the game's
// classes, runs frames, does what its arguments say and prints what came of it.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TitleScene {

	public readonly GameManager game;
	public readonly TitleMenuManager menu;
	public readonly SnapScrollRect snap;
	public readonly ScrollRect list;
	private readonly Behaviour[] panels;
	public int frames;

	/// <summary>
	/// A new scene: the game manager, the title menu, the three share panels saved disabled and a list of five
	/// pictures with its arrows, the first picture centred.
	/// </summary>
	public TitleScene()
	{
		Engine.Clear();
		game = new GameObject("GameManager").AddComponent<GameManager>();
		menu = new GameObject("TitleMenu").AddComponent<TitleMenuManager>();
		menu.currentScreen = new GameObject("TitleScreen");
		menu.messagePanel = new GameObject("MessagePanel");
		menu.messagePanel.AddComponent<Text>();
		menu.messagePanel.SetActive(false);
		panels = new Behaviour[] { Panel<LanneroFacebookConnect>(), Panel<LanneroGooglePlusConnect>(), Panel<LanneroFacebookConnectOld>() };

		snap = new GameObject("PictureList").AddComponent<SnapScrollRect>();
		snap.leftArrow = new GameObject("LeftArrow");
		snap.rightArrow = new GameObject("RightArrow");
		list = snap.GetComponent<ScrollRect>();
		list.content = new GameObject("Content").transform;
		for(int i = 1; i <= 5; i++)
		{
			GameObject picture = new GameObject("Picture" + i);
			picture.AddComponent<Image>().sprite = new Sprite { texture = new Texture2D { name = "Picture" + i + " texture" } };
			picture.transform.SetParent(list.content);
		}
		game.CURR_OBJECT = list.content.GetChild(0).gameObject;
	}

	private static T Panel<T>() where T : Behaviour
	{
		GameObject panel = new GameObject(typeof(T).Name);
		panel.SetActive(false);
		T script = panel.AddComponent<T>();
		script.enabled = false;
		panel.SetActive(true);
		return script;
	}

	/// <summary>
	/// "facebook", "google" or "facebook-old".
	/// </summary>
	public Behaviour PanelNamed(string name)
	{
		return panels[Array.IndexOf(new[] { "facebook", "google", "facebook-old" }, name)];
	}

	public void Run(int bound, Func<bool> done)
	{
		for(int i = 0; i < bound && !done(); i++)
		{
			Engine.Frame();
			frames++;
		}
	}

	/// <summary>
	/// Enables the panel as the menu's button does and runs frames until it has closed, ten seconds at most.
	/// </summary>
	public void Open(string name)
	{
		Behaviour panel = PanelNamed(name);
		panel.enabled = true;
		Run(300, () => !panel.enabled);
	}

	/// <summary>
	/// One drag: the finger leaves the list at this position, then frames run until the snap has ended.
	/// </summary>
	public void Drag(float position)
	{
		snap.OnBeginDrag(new PointerEventData());
		list.horizontalNormalizedPosition = position;
		snap.OnEndDrag(new PointerEventData());
		Run((int)(snap.time / Time.deltaTime) + 2, () => false);
	}

	static void Main(string[] args)
	{
		TitleScene scene = new TitleScene();
		if(args.Contains("--offline")) Application.internetReachability = NetworkReachability.NotReachable;
		if(args.Contains("--cancel")) Engine.signIn = SignIn.Cancel;
		scene.Run(3, () => false);
		switch(args.FirstOrDefault())
		{
			case "facebook":
			case "google":
				scene.game.FACEBOOK_ACTION_STATE = Enum.Parse<FACEBOOK_ACTION_FSM>(args[1]);
				scene.Open(args[0]);
				break;
			case "facebook-old":
				scene.Open(args[0]);
				break;
			case "scroll":
				foreach(string position in args.Skip(1))
				{
					scene.Drag(float.Parse(position, CultureInfo.InvariantCulture));
					Console.WriteLine("drag to " + position + ": CURR_ITEM_INDEX " + scene.game.CURR_ITEM_INDEX
						+ ", position " + scene.list.horizontalNormalizedPosition.ToString(CultureInfo.InvariantCulture)
						+ ", arrows shown: " + (scene.snap.leftArrow.activeSelf ? "left " : "") + (scene.snap.rightArrow.activeSelf ? "right" : ""));
				}
				break;
			default:
				Console.WriteLine("usage: facebook ACTION | google ACTION | facebook-old [--offline] [--cancel] | scroll POSITION...");
				return;
		}
		Console.WriteLine("Title menu on " + scene.menu.currentScreen.name + ", message \"" + scene.menu.messagePanel.GetComponent<Text>().text
			+ "\"; IsSocialDialogOpen " + scene.game.IsSocialDialogOpen + "; " + scene.frames + " frames run");
	}
}
