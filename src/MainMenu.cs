using UnityEngine;

public class MainMenu : MonoBehaviour
{
	// True while the store screen is shown over the menu.
	public bool isIAPView;
}
