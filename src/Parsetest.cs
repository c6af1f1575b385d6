/*
 * Fetches ad settings from Parse Config and shows them on debug labels. While level is 0, which it
 * is until a scene load is reported, it finds three labels by name. It starts an async fetch that
 * fills the three ad fields. Three seconds later it copies ad_end_game into ADManager and writes
 * the labels.
 */
using Parse;
using UnityEngine;

public class Parsetest : MonoBehaviour
{
    public static Parsetest Instance;
    int level;
    ParseConfig config;
    public int ad_end_game;
    public int ad_start_game;
    public int ad_start_level;
    public dfLabel ad_end_gameLabel;
    public dfLabel ad_start_gameLabel;
    public dfLabel ad_start_levelLabel;
    void Awake()
    {
        if (Instance)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }
   
    void OnLevelWasLoaded(int _level)
    {
        level = _level;
        Get();
        Invoke("SetValue", 3);
    }
    void Start()
    {       
        Get();
        Invoke("SetValue", 3);
    }
    public void Get()
    {
        if (level == 0)
        {
            ad_end_gameLabel = GameObject.Find("ad_end_gameLabel").GetComponent<dfLabel>();
            ad_start_gameLabel = GameObject.Find("ad_start_gameLabel").GetComponent<dfLabel>();
            ad_start_levelLabel = GameObject.Find("ad_start_levelLabel").GetComponent<dfLabel>();
        }
        // Start and OnLevelWasLoaded also schedule SetValue, so each queues two calls three
        // seconds out.
        Invoke("SetValue", 3);
      
        // The continuation can finish after Get returns, so the fields change whenever the fetch
        // completes. A failed fetch is only logged.
        ParseConfig.GetAsync().ContinueWith(t =>
        {
            if (t.IsFaulted)
            {
                Debug.Log(t.Exception);
                return;
            }
            else
            {
                config = t.Result;
            }
            bool found = config.TryGetValue<int>("ad_start_game", out ad_start_game);
            if (!found)
            {
                Debug.Log("item " + ad_start_game + "not found");
            }
            config.TryGetValue<int>("ad_end_game", out ad_end_game);
            config.TryGetValue<int>("ad_start_level", out ad_start_level);
        });

    }

    public void SetDebugParams()
    {
        // SetValue calls this and Get schedules SetValue again, so while level is 0 the fetch and
        // label refresh repeat every three seconds.
        Instance.Get();
        ad_end_gameLabel.Text = "ad_end_game " + Instance.ad_end_game;
        ad_start_gameLabel.Text = "ad_start_game " + Instance.ad_start_game;
        ad_start_levelLabel.Text = "ad_start_level " + Instance.ad_start_level;
    }
    void SetValue()
    {
        if (level == 0)
        {
            if (ad_start_levelLabel.Text != "0" || ad_end_gameLabel.Text != "0" || ad_start_gameLabel.Text != "0")
            {
                
                ADManager.Instance.ad_placement_game_end = ad_end_game;
            }
            SetDebugParams();
        }
    }
   
}
