using UnityEngine;

/// <summary>
/// The look of an enemy unit: the class (cop or gangster) it wears.
/// </summary>
public class EnemyAnimScript : MonoBehaviour
{
	public LMC.EnemyClass eClass;
}
