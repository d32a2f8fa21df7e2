using System;
using System.Collections.Generic;

/// <summary>
/// One input of the local player, kept for prediction and sent on the battle channel (svc 31).
/// Wire form, big-endian: seq (int32), speed (float32), then the keys one byte each:
/// 10 bytes [seq, speed, key, arg] for a plain input (arg only for INPUT.USE_ITEM: the item id);
/// 13 bytes [seq, speed, PUT_BOMB|PUT_BOMB_AND_MOVE, x, y (signed), move key, key count] for a bomb.
/// time is local only.
/// </summary>
public class GameInput
{
	public float time;
	public int seq;
	public List<int> inputKeys = new List<int>();
	public float speed;

	public bool isBomb()
	{
		return inputKeys.Count > 0 && (inputKeys[0] == INPUT.PUT_BOMB || inputKeys[0] == INPUT.PUT_BOMB_AND_MOVE);
	}

	public byte[] toBytes()
	{
		bool bomb = isBomb();
		byte[] data = new byte[bomb ? GameScene.INPUT_DATA_SIZE2 : GameScene.INPUT_DATA_SIZE];
		putInt(data, 0, seq);
		putInt(data, 4, BitConverter.ToInt32(BitConverter.GetBytes(speed), 0));
		int max = bomb ? 4 : 2;
		for (int i = 0; i < inputKeys.Count && i < max; i++)
		{
			data[8 + i] = (byte)inputKeys[i];
		}
		if (bomb)
		{
			data[12] = (byte)Math.Min(inputKeys.Count, max);
		}
		return data;
	}

	public static GameInput fromBytes(byte[] data)
	{
		GameInput input = new GameInput();
		input.seq = getInt(data, 0);
		input.speed = BitConverter.ToSingle(BitConverter.GetBytes(getInt(data, 4)), 0);
		if (data.Length >= GameScene.INPUT_DATA_SIZE2)
		{
			int n = data[12];
			for (int i = 0; i < n && i < 4; i++)
			{
				input.inputKeys.Add(i == 1 || i == 2 ? (int)(sbyte)data[8 + i] : data[8 + i]);
			}
		}
		else
		{
			input.inputKeys.Add(data[8]);
			if (data[8] == INPUT.USE_ITEM)
			{
				input.inputKeys.Add(data[9]);
			}
		}
		return input;
	}

	static void putInt(byte[] b, int at, int v)
	{
		b[at] = (byte)(v >> 24);
		b[at + 1] = (byte)(v >> 16);
		b[at + 2] = (byte)(v >> 8);
		b[at + 3] = (byte)v;
	}

	static int getInt(byte[] b, int at)
	{
		return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
	}
}
