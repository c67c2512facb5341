using UnityEngine;

/// <summary>The game's scenes, built in their plainest form: the components the code uses, wired where it uses them.</summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Menu", BuildMenu);
	}

	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	static void BuildMenu()
	{
		Add<GameLoader>("GameLoader");
		Add<DRAVATROStringKeys>("StringKeys");
		Add<LocalizedStringBuilder>("LocalizedStringBuilder");
		Add<URLLoader>("URLLoader");
		Add<MenuController>("MenuController");
		Add<Camera>("Main Camera").tag = "MainCamera";
	}
}
