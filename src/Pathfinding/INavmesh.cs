namespace Pathfinding
{
	/// <summary>
	/// The delegate's bool result, not an index the caller controls, drives this loop.
	/// </summary>
	public interface INavmesh
	{
		/// <summary>
		/// Calls delegate for all nodes.
		/// The delegate returns if the loop should continue.
		/// </summary>
		void GetNodes (GraphNodeDelegateCancelable del);
	}
}
