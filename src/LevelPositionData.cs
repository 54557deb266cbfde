using UnityEngine;

/// <summary>
/// The spawn point parents of one level position.
/// </summary>
public class LevelPositionData
{
	public GameObject SoldierSpawnPointParent;
	public GameObject TankSpawnPointParent;
	public GameObject CopterSpawnPointParent;
}
