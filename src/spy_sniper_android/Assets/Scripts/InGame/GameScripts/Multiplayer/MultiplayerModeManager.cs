using UnityEngine;
using System;

/// <summary>
/// 멀티 모드를 통제하는 클래스.
/// </summary>
public class MultiplayerModeManager : MonoBehaviour
{
	public event Action OnCompletedEvent;

	private UICarrierMultiplayerGauge mGauge;
	private DRAVATROTimer mRaceTimer;

	private IVehicleControlInterface mVehicle;
	private OpponentVehicleController mOpponentVehicle;

	private bool mPausedState;

	/// <summary>
	/// 엔진 초기화.
	/// </summary>
	public void Init(UICarrierMultiplayerGauge aGauge, DRAVATROTimer aRaceTimer,
		IVehicleControlInterface aVehicle, OpponentVehicleController aOpponentVehicle)
	{
		// Init must run before the first Tick.
		mGauge = aGauge;
		mRaceTimer = aRaceTimer;

		mVehicle = aVehicle;
		mOpponentVehicle = aOpponentVehicle;

		mGauge
			.SetGaugeMode(
				true,
				PlayerData.CarrierInfo.ECarrierInfoType.eCheckPoint, //자유모드 라면 Distance
				DRAVATROSingleManager<LocalizedStringBuilder>.Instance.WinTheRace(),
				DRAVATROSingletone<GameScenario>.Instance.Vehicle,
				Config.Game.Multiplayer.RaceDistance, 100, //레이스 거리
				10 //트랙에 표시되는 지점 개수
			)
			;
	}

	private void Start()
	{
	}

	/// <summary>
	/// Pause this instance.
	/// </summary>
	public void Pause()
	{
		mPausedState = true;
	}

	/// <summary>
	/// Resume this instance.
	/// </summary>
	public void Resume()
	{
		mPausedState = false;
	}

	/// <summary>
	/// 매 프레임 마다 호출되는 엔진 컨트롤 메소드.
	/// </summary>
	public void Tick()
	{
		// While paused, the gauge is not updated either.
		if (mPausedState)
		{
			return;
		}

		var tPlayerDistance = mVehicle.GetDistanceMeters();
		var tOpponentDistance = mOpponentVehicle.GetDistanceMeters();

		// Each gauge point packs the distance travelled as x and the transform's world x as y.
		Vector2 tPlayerPos = new Vector2( tPlayerDistance,		mVehicle.GetTrasnform().position.x );
		Vector2 tOpponantPos = new Vector2( tOpponentDistance,	mOpponentVehicle.GetTransform().position.x );

		mGauge.UpdateMultiplayerRace( tPlayerPos, tOpponantPos );

		// The race ends only once the player's distance strictly exceeds RaceDistance; being
		// exactly at it does not count.
		if (Config.Game.Multiplayer.RaceDistance - tPlayerDistance < 0)
		{
			if ( OnCompletedEvent != null )
			{
				OnCompletedEvent();
			}

			// Pausing here stops later ticks, so OnCompletedEvent fires only once unless Resume is
			// called.
			mPausedState = true;
		}

	}
}
