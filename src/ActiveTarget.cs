using UnityEngine;

public class ActiveTarget : MonoBehaviour {

    private Animator ownAnimator;
    public GameObject Root;
    public int exp = 1;

    void Start()
    {
        ownAnimator = gameObject.GetComponent<Animator>();
    }

    void Update() {
	
    }

    /// <summary>
    /// GameRegimes raises (true) or lowers (false) the target; only a raised target counts hits.
    /// </summary>
    public void Activate(bool on)
    {
        ownAnimator.SetBool("Activate", on);
    }

    public void GetDamage(int damage)
    {
        // Only an active target takes a hit; clearing the flag first means a second hit before
        // reactivation passes no damage and awards no experience.
        if(ownAnimator.GetBool("Activate") == true)
        {
            ownAnimator.SetBool("Activate",false);
            Root.SendMessage("GetDamage", damage);
			MainController.Instance.AddExp(exp);
        }
    }
}
