/*
 * Tracks a boss's health, which SetDamage lowers using the hit source last stored by DamageFrom;
 * at zero it counts the kill once, awards stars and experience, plays the death sound and ends the
 * mission.
 */
using UnityEngine;

public class BossBot : MonoBehaviour {

    public AudioClip EnemyDeathSound;
    public string damageFrom;

    public int expiriencePointFromKill = 100;
    public Animator BossAnim;
    public bool death = false;
    public int Heals = 40;
    public float BonusXPCoef = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void DamageFrom(string from)
    {
        damageFrom = from;
    }

    void SetDamage(int damage)
    {
        if (damageFrom == "explosive")
        {
            // An explosive hit subtracts all remaining health, so it kills whatever the damage
            // value.
            Heals -= Heals;
        }
        else
        {
            Heals -= damage;
        }
        if (Heals <= 0)
        {
            // The death flag stops later hits from counting the kill twice.
            if (!death)
            {
                death = true;
                EnemyCollector.Instance.enemyDeath++;
                MainController.Instance.SetStars(3);
                BossAnim.SetTrigger("Killed");
                EnemyCollector.Instance.SetEnemyDie();
                // Head kills scale the reward, for example 100 points with coefficient 1.5 gives
                // 150.
                if (damageFrom == "head")
                {
                    MainController.Instance.AddExp(Mathf.FloorToInt(expiriencePointFromKill * BonusXPCoef));
                }
                else
                {
                    MainController.Instance.AddExp(expiriencePointFromKill);
                }
                audio.PlayOneShot(EnemyDeathSound);
                // The mission ends once the boss's experience is in, so the results count it.
                MainGuiController.Instance.EndGameState(true);
            }
        }
    }
}
