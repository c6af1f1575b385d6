using UnityEngine;

/// <summary>
/// A bot's head or torso collider. The gun's hit (GetDamage) and a grenade's blast reach the bot
/// from here as DamageFrom(zone) and then SetDamage, for EnemyController, BossBot and HelyBot.
/// </summary>
public class DamageZone : MonoBehaviour
{
	public GameObject Bot;
	public string Zone = "torso";

	void GetDamage(int damage)
	{
		Hit(Zone, damage);
	}

	// Sent by the grenade's Detonator to everything within its radius.
	void OnDetonatorForceHit()
	{
		Hit("explosive", 0);
	}

	void Hit(string from, int damage)
	{
		Bot.SendMessage("DamageFrom", from, SendMessageOptions.DontRequireReceiver);
		Bot.SendMessage("SetDamage", damage);
	}
}
