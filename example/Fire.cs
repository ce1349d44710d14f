// The helicopter fire-fighting game's build list and scenes.
using UnityEngine;

public static class Fire
{
	public static void Register()
	{
	}
}
