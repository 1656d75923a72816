// Stand-in for Stan's Assets SA.Common.Pattern.Singleton<T>: one shared instance of a service class.
namespace SA.Common.Pattern
{
	public static class Singleton<T> where T : class, new()
	{
		static T _instance;
		public static T Instance { get { if (_instance == null) { _instance = new T(); } return _instance; } }
	}
}
