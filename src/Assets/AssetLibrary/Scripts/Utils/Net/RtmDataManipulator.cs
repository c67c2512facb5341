using System;
using System.IO;
using System.Reflection;

public delegate void BoolParameterHandler(bool value);
public delegate void FloatParameterHandler(float value);
public delegate void StringListParameterHandler(string[] values);
public delegate void ParticipantParameterHandler(RtmParticipant participant);
public delegate void BoolStringMessageParameterHandler(bool isReliable, string senderId, RtmMessages.Message message);

/// <summary>
/// Packs a message as: target view id, message id, then the message's fields in their declared order.
/// </summary>
public static class RtmDataManipulator
{
	private static readonly Type[] mTypes =
	{
		null, typeof(RtmMessages.RoomSetup), typeof(RtmMessages.PlayerState), typeof(RtmMessages.ReadyInfo),
		typeof(RtmMessages.RaceAgain), typeof(RtmMessages.FinishInfo), typeof(RtmMessages.StartInfo), typeof(RtmMessages.VersionInfo)
	};

	public static byte[] SerializeMessage(RtmMessages.Message message, byte viewId)
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(viewId);
		writer.Write(message.MessageId);
		foreach (FieldInfo field in message.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			object value = field.GetValue(message);
			if (value is float) writer.Write((float)value);
			else if (value is int) writer.Write((int)value);
			else if (value is byte) writer.Write((byte)value);
			else writer.Write((string)value ?? string.Empty);
		}
		return stream.ToArray();
	}

	public static RtmMessages.Message DeserializeMessage(byte[] data, ref byte viewId)
	{
		try
		{
			BinaryReader reader = new BinaryReader(new MemoryStream(data));
			byte id = reader.ReadByte();
			byte messageId = reader.ReadByte();
			if (messageId == 0 || messageId >= mTypes.Length)
			{
				return null;
			}

			object message = Activator.CreateInstance(mTypes[messageId]);
			foreach (FieldInfo field in message.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.FieldType == typeof(float)) field.SetValue(message, reader.ReadSingle());
				else if (field.FieldType == typeof(int)) field.SetValue(message, reader.ReadInt32());
				else if (field.FieldType == typeof(byte)) field.SetValue(message, reader.ReadByte());
				else field.SetValue(message, reader.ReadString());
			}

			if (reader.BaseStream.Position != data.Length)
			{
				return null;
			}

			viewId = id;
			return (RtmMessages.Message)message;
		}
		catch (Exception)
		{
			return null;
		}
	}
}
