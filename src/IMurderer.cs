using UnityEngine;

/// <summary>
/// Something that kills on contact; these setters decide whom a kill is blamed on and whether it
/// may kill ninjas.
/// </summary>
public interface IMurderer {
	Transform Murderer { set; }
	bool CanMurderNinja { set; }
	IIdentificable MurdererIdentificable { set; }
}
