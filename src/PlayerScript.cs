/*
 * Player health starts at 100; the player is dead once damage brings it to zero or below.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
	public float health = 100;

	public void setDamage(float pDamage)
	{
		health -= pDamage;
	}

	public bool isPlayerDead()
	{
		return health <= 0;
	}
}
