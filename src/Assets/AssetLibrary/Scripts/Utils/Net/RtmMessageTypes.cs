namespace RtmMessages
{
	public interface Message
	{
		byte MessageId { get; }
	}

	public enum MessageId
	{
		ROOM_SETUP = 1,
		PLAYER_STATE = 2,
		READY_INFORMATION = 3,
		RACE_AGAIN = 4,
		FINISH_INFORMATION = 5,
		START_INFORMATION = 6,
		VERSION_INFORMATION = 7
	}

	public struct RoomSetup : Message
	{
		public const byte MESSAGEID = 1;
		public string CarSelection;
		public int MultiplayerRaceWins;
		public int VehiclePerformanceIndex;
		public int DriverScore;
		public byte BodyColorRed, BodyColorGreen, BodyColorBlue;
		public byte RimColorRed, RimColorGreen, RimColorBlue;
		public int RandomSeed;

		public byte MessageId { get { return MESSAGEID; } }
	}

	public struct PlayerState : Message
	{
		public const byte MESSAGEID = 2;
		public float PositionX, LateralPositionY, PositionZ;
		public float LongitudalRotationX, SteeringRotationY, LateralRotationZ;
		public float SpeedMs, LateralSpeedMs;
		public byte _0_0_Brake_HasNitro_UseNitro_Exhaust_Horn_Explode;

		public byte MessageId { get { return MESSAGEID; } }
	}

	public struct ReadyInfo : Message
	{
		public const byte MESSAGEID = 3;
		public byte Ready;

		public byte MessageId { get { return MESSAGEID; } }
	}

	public struct RaceAgain : Message
	{
		public const byte MESSAGEID = 4;

		public byte MessageId { get { return MESSAGEID; } }
	}

	public struct FinishInfo : Message
	{
		public const byte MESSAGEID = 5;
		public float Time;

		public byte MessageId { get { return MESSAGEID; } }
	}

	public struct VersionInfo : Message
	{
		public const byte MESSAGEID = 7;
		public int Version;

		public byte MessageId { get { return MESSAGEID; } }
	}
}
