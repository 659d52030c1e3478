// Stand-in for CodeStage Anti-Cheat's ObscuredInt: an int kept XOR-ed with its own random key, so the plain
// number is not in memory; converts to and from int implicitly, so it compares and counts like an int.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt : IFormattable
	{
		readonly int key;
		readonly int hiddenValue;

		ObscuredInt(int value)
		{
			key = System.Random.Shared.Next();
			hiddenValue = value ^ key;
		}

		int Value { get { return hiddenValue ^ key; } }

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.Value;
		}

		public override string ToString()
		{
			return Value.ToString();
		}

		public string ToString(string format, IFormatProvider formatProvider)
		{
			return Value.ToString(format, formatProvider);
		}
	}
}
