namespace Pathfinding.Util {
    /// <summary>
    /// Interface for pooled objects.
	/// </summary>
	public interface IAstarPooledObject {
		/** Called when the object is put into the pool. */
		void OnEnterPool ();
	}
}
