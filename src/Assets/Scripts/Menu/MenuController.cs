using UnityEngine;

/// <summary>
/// Drives the Menu scene as GameManager drives a level: prepares the game's data for the menus.
/// </summary>
public class MenuController : MonoBehaviour
{
	void Awake()
	{
		DRAVATROSingletone<GameScenario>.Instance.Init();
	}
}
