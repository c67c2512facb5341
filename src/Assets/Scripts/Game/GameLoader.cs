/*
 * Keeps one loader alive across scene changes and loads scenes asynchronously, reporting progress.
 * LoadGame first fills GameScenario from the selected carrier stage when in carrier mode. At
 * midnight it swaps in the night version of the level, and both it and LoadMenu then load their
 * scene through LevelCoroutine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System;

public class GameLoader : DRAVATROSingleManager<GameLoader>{
	public GameObject Managers;

	static GameLoader thisRef;

	void Awake() {
		// A later instance destroys itself, so only the first loader persists.
		if (thisRef != null) {
			DestroyImmediate (gameObject);
		} else {
			thisRef = this;
			DontDestroyOnLoad (gameObject);
		}
	}
	void Start(){
	}

	void OnDestroy() {
	}


	public void LoadGame(Action<float> aOnProgress) {


		if(DRAVATROSingletone<GameScenario>.Instance.ModeType == GameScenario.EModeType.eCARRIER){
			var info = PlayerData.CarrierInfo.GetCarrierInfoByName(DRAVATROSingletone<PlayerData>.Instance.SelectedCarrierStage);
			// Overtake stages use 13. Other stages get smaller densities as their index grows. For
			// example, index 30 fails the tests for 12 and 25 and passes the test for 38, which
			// gives 13, while index 80 gets 9.
			if(info.Type == PlayerData.CarrierInfo.ECarrierInfoType.eOvertake) { 
				DRAVATROSingletone<GameScenario>.Instance.TrafficDensity = 13.0f;
			}
			else
			{
				var idx = info.Index;
				if(idx <12) { 
					DRAVATROSingletone<GameScenario>.Instance.TrafficDensity = 15.0f;
				}
				else if(idx < 25) {
					DRAVATROSingletone<GameScenario>.Instance.TrafficDensity = 14.0f;
				}
				else if(idx < 38) {
					DRAVATROSingletone<GameScenario>.Instance.TrafficDensity = 13.0f;
				}
				else if(idx < 51) {
					DRAVATROSingletone<GameScenario>.Instance.TrafficDensity = 12.0f;
				}
				else if(idx < 67) {
					DRAVATROSingletone<GameScenario>.Instance.TrafficDensity = 11.0f;
				}
				else if(idx < 76) {
					DRAVATROSingletone<GameScenario>.Instance.TrafficDensity = 10.0f;
				}
				else {
					DRAVATROSingletone<GameScenario>.Instance.TrafficDensity = 9.0f;
				}
			}

			DRAVATROSingletone<GameScenario>.Instance.WayType = (GameScenario.EWayType)info.WayType;
			DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType = (GameScenario.ETimeOfDayType)info.TimeOfDayType;
			DRAVATROSingletone<GameScenario>.Instance.Level =  info.LevelType;
		}

		var level = DRAVATROSingletone<GameScenario>.Instance.Level;
        // At midnight, City, Highway and Desert load their Night scenes; any other level name
        // loads unchanged.
        if (DRAVATROSingletone<GameScenario>.Instance.TimeOfDayType == GameScenario.ETimeOfDayType.eMIDNIGHT)
        {
            if (level == "City")
                level = "CityNight";
            else if (level == "Highway")
                level = "HighwayNight";
            else if(level == "Desert")
			level = "DesertNight";
        }

        StartCoroutine (LevelCoroutine (level, aOnProgress));
	}

    public void LoadMenu(Action<float> aOnProgress, bool aLoadCarrierMenu = false) {
		Config.Menu.LoadCarrierMenu = aLoadCarrierMenu;
        StartCoroutine(LevelCoroutine("Menu", aOnProgress));
    }

    IEnumerator LevelCoroutine(string levelName, Action<float> aOnProgress)
	{
		// Because scene activation is allowed, the scene activates as soon as it finishes loading.
		AsyncOperation async = SceneManager.LoadSceneAsync (levelName);
		async.allowSceneActivation = true;
		while (!async.isDone) {
			if(aOnProgress != null) {
				// Unity's async load progress stops at 0.9 before activation, so dividing by 0.9
				// rescales it to 0–1. For example, 0.45 is reported as 0.5.
				aOnProgress(async.progress/0.9f);
			}
			yield return null;
		}
	}
}
