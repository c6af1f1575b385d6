/*
 * On wake it takes the level name from MainController. After a two second pause it loads that
 * level asynchronously and shows the progress as a percent on a label and a progress bar.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {
	public dfLabel Label;
    string TextLabel;
    int loadProgress = 0;
    public string levelToLoad;
	
	public dfProgressBar ProgressBar;
	public dfLabel progressText;
	
	
	void Awake () 
    {
        TextLabel = Label.Text;
        levelToLoad = MainController.Instance.LevelName;
		
		StartCoroutine(DisplayLoadingScreen(levelToLoad));
				
	}
	// Update is called once per frame
	void Update () 
    {
        
    }
	
	IEnumerator DisplayLoadingScreen(string level) 
	{
		yield return new WaitForSeconds(2);
		progressText.Text = "" + loadProgress + " %";
		ProgressBar.Value = loadProgress;
		
		
		AsyncOperation async = Application.LoadLevelAsync(level);
		
		while (!async.isDone) 
		{
			// Progress runs from 0 to 1, so 0.457 becomes 45; the cast truncates.
			loadProgress = (int)(async.progress*100);
			progressText.Text = "" + loadProgress + " %";
			ProgressBar.Value = loadProgress;
			yield return null;
			
		}
	}



	
	
}
