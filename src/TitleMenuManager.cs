using UnityEngine;
using UnityEngine.UI;

public class TitleMenuManager : MonoBehaviour {

	public GameObject messagePanel;
	public GameObject currentScreen;
	private GameObject previousScreen;

	/// <summary>
	/// Shows the message panel with this text as the current screen; a second call while it shows only changes
	/// the text.
	/// </summary>
	public void LoadMessagePanel(string message)
	{
		messagePanel.GetComponent<Text>().text = message;
		if(currentScreen != messagePanel)
		{
			previousScreen = currentScreen;
			previousScreen.SetActive(false);
			currentScreen = messagePanel;
			messagePanel.SetActive(true);
		}
	}

	public void GoBack()
	{
		currentScreen = previousScreen;
		currentScreen.SetActive(true);
	}

	public void DisableMessagePanel()
	{
		messagePanel.SetActive(false);
	}
}
