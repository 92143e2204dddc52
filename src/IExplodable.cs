using UnityEngine;

/// <summary>
/// Something that explodes; canMurderNinja says whether the blast may kill a ninja.
/// </summary>
public interface IExplodable {
	bool IsExploding { get; }

	void Explode(bool canMurderNinja);
}
