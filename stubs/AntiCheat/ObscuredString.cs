// Stand-in for CodeStage Anti-Cheat's ObscuredString: a string kept XOR-ed with a random key, so the plain
// text is not in memory; converts to and from string implicitly.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public sealed class ObscuredString
	{
		readonly char key;
		readonly char[] hiddenValue;

		ObscuredString(string value)
		{
			key = (char)System.Random.Shared.Next(1, char.MaxValue);
			hiddenValue = value.ToCharArray();
			for (int i = 0; i < hiddenValue.Length; i++)
				hiddenValue[i] ^= key;
		}

		public static implicit operator ObscuredString(string value)
		{
			return new ObscuredString(value);
		}

		public static implicit operator string(ObscuredString value)
		{
			return value.ToString();
		}

		public override string ToString()
		{
			char[] plain = new char[hiddenValue.Length];
			for (int i = 0; i < plain.Length; i++)
				plain[i] = (char)(hiddenValue[i] ^ key);
			return new string(plain);
		}
	}
}
