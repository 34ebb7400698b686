// Stand-in for the AdMob plug-in: no ad service. The scene holds it; it prints a line when the
// banner shows or hides.
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
	public static AdMobPlugin instance;
	bool? _visible;

	void Awake()
	{
		instance = this;
	}

	public void Show() { Set(true); }
	public void Hide() { Set(false); }

	void Set(bool pVisible)
	{
		if (_visible == pVisible)
			return;
		_visible = pVisible;
		System.Console.WriteLine(pVisible ? "Ad banner shown" : "Ad banner hidden");
	}
}
