/*
 * Passes the inspector-set help and status text to the sample UI; base.Start reads the help text
 * through GetHelpText.
 */
using UnityEngine;

using Parse;

public class BasicSample : SampleBase
{
	public string helpText = "Help text here";
	public string statusText = string.Empty;

	
	protected override string GetHelpText()
	{
		return this.helpText;
	}

	protected override void Start()
	{
		base.Start();
		this.UI.StatusText = this.statusText;
	}
}
