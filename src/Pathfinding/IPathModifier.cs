namespace Pathfinding
{
	/// <summary>
	/// A path modifier which modifies the paths of agents.
	/// See: <see cref="Pathfinding.Path"/>
	/// </summary>
	public interface IPathModifier
	{
		/// <summary>
		/// Order in which the Apply function is called.
		/// 
		/// Higher values means that the modifier is applied later.
		/// </summary>
		int Order {
			// Modifiers are applied by this value, so return a fixed number to keep the sequence
			// the same from path to path.
			get;
		}

		/// <summary>
		/// Called before the path modifier is applied
		/// </summary>
		void PreProcess (Path p);

		/// <summary>
		/// Applies the modifier to the path
		/// </summary>
		void Apply (Path p);
	}
}
