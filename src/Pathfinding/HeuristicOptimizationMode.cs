/*
 * Heuristic optimization modes: none, random, spread-out random or custom, with None as the
 * default.
 */
namespace Pathfinding
{
	public enum HeuristicOptimizationMode
	{
		None,
		Random,
		RandomSpreadOut,
		Custom,
	}
}
