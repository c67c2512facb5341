using UnityEngine;

/// <summary>The game's scenes, built in their plainest form: the components the code uses, wired where it uses them.</summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Menu", BuildMenu);
	}

	/// <summary>A new object holding T, its unassigned NGUI widget fields filled with blank widgets.</summary>
	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		var c = go.AddComponent<T>();
		Widgets.Fill(c);
		return c;
	}

	/// <summary>Puts the widgets under root, as the editor scene nests them.</summary>
	static void Under(Component root, params Component[] widgets)
	{
		foreach (var w in widgets) w.transform.SetParent(root.transform, false);
	}

	static void BuildMenu()
	{
		Add<GameLoader>("GameLoader");
		Add<DRAVATROStringKeys>("StringKeys");
		Add<LocalizedStringBuilder>("LocalizedStringBuilder");
		Add<URLLoader>("URLLoader");
		Add<MenuController>("MenuController");

		var sound = Add<SoundController>("SoundController");
		foreach (var f in typeof(SoundController).GetFields())
			if (f.FieldType == typeof(AudioSource)) f.SetValue(sound, sound.gameObject.AddComponent<AudioSource>());
		Add<PrivacyDialog>("PrivacyDialog").SoundController = sound.transform;
		Add<UILoadingScene>("LoadingScene");
		Add<UIKMtoMIL>("UnitsLabel");
		Add<UISliderMinMax>("EngineLevel");

		var tabs = Add<UITabControl>("Tabs");
		tabs.SoundController = sound.transform;
		tabs.Widgets = new UIWidget[] { Add<UILabel>("Tab1", tabs.transform), Add<UILabel>("Tab2", tabs.transform) };
		tabs.ButtonTransforms = new[] { Add<UIButton>("Tab1Button", tabs.transform).transform, Add<UIButton>("Tab2Button", tabs.transform).transform };
		((UILabel)tabs.Widgets[0]).text = "TAB 1";
		((UILabel)tabs.Widgets[1]).text = "TAB 2";

		Add<ToggleAnimation>("TimeOfDay").ToggleSprite.transform.localPosition = new Vector3(-50f, 0f, 0f);
		Add<ToggleOnOff>("NitroOnOff").ToggleSprite.spriteName = "nitro_on";

		// The race's popups, until the levels hold them; their widgets start hidden.
		var nitro = Add<UIBuyNitro>("BuyNitro");
		Under(nitro.BuyNitroWidget, nitro.TimeOutAnimationSprite);
		var extraLife = Add<UIExtraLife>("ExtraLife");
		Under(extraLife.ExtraLifeWidget, extraLife.TimeOutAnimationSprite);
		var gameOver = Add<UIGameOverContinue>("GameOverContinue");
		Under(gameOver.GameOverContinueWidget, gameOver.TimeOutAnimationSprite, gameOver.CoinPriceLabel);
		Under(gameOver.GameOverContinueVideoWidget, gameOver.TimeOutAnimationSpriteWatchVideo);
		foreach (var w in new UIWidget[] { nitro.BuyNitroWidget, extraLife.ExtraLifeWidget, gameOver.GameOverContinueWidget, gameOver.GameOverContinueVideoWidget })
			w.gameObject.SetActive(false);
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
	}
}
