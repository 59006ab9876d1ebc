using UnityEngine;

/// <summary>
/// Holds the one ad plugin object that every scene calls; made before the first scene starts.
/// </summary>
public class Menu {
	public static AdMobPlugin admobObj = new AdMobPlugin();
}
