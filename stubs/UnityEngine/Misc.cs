// Stand-in for Unity's particles, animation, WWW, SystemInfo and Java bridge: values only, no simulation, network or Java.
using System.Collections;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying { get; private set; } = true;
		public int particleCount { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Emit(int count) { particleCount += count; }
	}

	public class Animator : Behaviour { }

	public class AnimationState
	{
		public float time;
		public float speed = 1f;
	}

	// No clips are loaded here, so an Animation has no states and Play finds nothing to play (false, as Unity without a clip).
	public class Animation : Behaviour, IEnumerable
	{
		public bool Play() => false;
		public void Stop() { }
		public IEnumerator GetEnumerator() => new AnimationState[0].GetEnumerator();
	}

	// There is no network here: a request is done at once with an error and no text.
	public class WWW : CustomYieldInstruction
	{
		public readonly string url;
		public readonly string text = "";
		public readonly string error = "Cannot connect to destination host";
		public WWW(string url) { this.url = url; }
		public override bool keepWaiting => false;
	}

	public static class SystemInfo
	{
		public static string deviceModel => "PC";
	}

	// No Java VM runs here, so creating a Java object fails as Unity does off Android.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { throw new System.NotSupportedException("No Java VM: " + className + " is only reachable on Android."); }
		public T Call<T>(string methodName, params object[] args) => default(T);
		public T GetStatic<T>(string fieldName) => default(T);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
