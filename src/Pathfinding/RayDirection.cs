/*
 * Ray cast direction choices: up, down or both, with Up as the zero default.
 */
namespace Pathfinding
{
	public enum RayDirection
	{
		Up,
		Down,
		Both,
	}
}
