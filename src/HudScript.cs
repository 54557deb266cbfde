using UnityEngine;

public class HudScript : MonoBehaviour
{
	public TextMesh escapedText;

	/// <summary>
	/// Shows the escapes against the level's escape limit.
	/// </summary>
	public void updateHUD()
	{
		escapedText.text = "Escaped " + LMC.g_enemiesEscaped + "/" + LMC.currentLevelData.PABEscapeCount;
	}
}
