// Replacement for the iOS Native plugin's SA.Common.Pattern.Singleton: one shared instance of T, made
// on first use.
namespace SA.Common.Pattern {
	public abstract class Singleton<T> where T : class, new() {
		private static T instance;

		/// <summary>
		/// The one T, created the first time it is asked for.
		/// </summary>
		public static T Instance {
			get {
				if (instance == null) {
					instance = new T();
				}
				return instance;
			}
		}
	}
}
