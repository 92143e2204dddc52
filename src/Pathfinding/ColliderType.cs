/*
 * Pathfinding collision shape choices: sphere, capsule or ray, with Sphere as the default.
 */
namespace Pathfinding
{
	public enum ColliderType
	{
		Sphere,
		Capsule,
		Ray,
	}
}
