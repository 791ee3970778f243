/*
 * Awake records the instance, and ShowLoadingScreen makes the assigned panel visible.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public static LoadingScreen Instance;
	public dfControl panel;

	void Awake()
	{
		Instance = this;
	}

	public void ShowLoadingScreen()
	{
		panel.IsVisible = true;
	}
}
