using UnityEngine;

/// <summary>
/// An enemy walking its route; switching Enabled off stops the patrol, on resumes it. The route
/// comes with it, so the enemy managers can hand it over.
/// </summary>
internal interface IPatrol : IEnablable, IRoute<BaseRoute> {
}
