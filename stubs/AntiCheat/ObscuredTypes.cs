// Stand-in for Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): plain values, the hiding is not rebuilt.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredInt
	{
		/// <summary>
		/// A private field without SerializeField, so Unity does not save it; the library's struct
		/// serializes its hidden value and key.
		/// </summary>
		int value;

		public static implicit operator ObscuredInt(int v) { return new ObscuredInt { value = v }; }
		public static implicit operator int(ObscuredInt o) { return o.value; }
		public static ObscuredInt operator ++(ObscuredInt o) { return o.value + 1; }
		public static ObscuredInt operator --(ObscuredInt o) { return o.value - 1; }

		public override string ToString() { return value.ToString(); }
		public override bool Equals(object obj) { return obj is ObscuredInt && ((ObscuredInt)obj).value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
	}

	[System.Serializable]
	public struct ObscuredBool
	{
		bool value;

		public static implicit operator ObscuredBool(bool v) { return new ObscuredBool { value = v }; }
		public static implicit operator bool(ObscuredBool o) { return o.value; }

		public override string ToString() { return value.ToString(); }
		public override bool Equals(object obj) { return obj is ObscuredBool && ((ObscuredBool)obj).value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
	}
}
