// The helicopter-truck-excavator game's build list and scenes.
using UnityEngine;

public static class Hte
{
	public static void Register()
	{
	}
}
