using UnityEngine;

/// <summary>
/// Loads the menu scene as soon as it is enabled.
/// </summary>
public class loading_auto : loading_button {
	void OnEnable () {
		loading_start("menu");
	}
}
