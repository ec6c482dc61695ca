// Hud Script

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD script.
/// </summary>
public class HudScript : MonoBehaviour 
{
	/// <summary>
	/// Each Awake overwrites Instance, so the most recently loaded HUD receives the IAP show and
	/// hide calls.
	/// </summary>
	public static HudScript Instance;

	public GameObject HudPanel;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Huds the activated.
	/// </summary>
	public void HudActivated()
	{
		HudPanel.SetActive(true);
	}

	/// <summary>
	/// Huds the deactivated.
	/// </summary>
	public void HudDeactivated()
	{
		HudPanel.SetActive(false);
	}
}
