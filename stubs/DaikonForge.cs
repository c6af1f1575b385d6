// Stand-in for the Daikon Forge GUI controls (df*): plain controls that keep their state; the host
// reads DisplayText to print the screen and raises clicks with DoClick.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public delegate void MouseEventHandler(dfControl control, dfMouseEventArgs mouseEvent);
public delegate void PropertyChangedEventHandler<T>(dfControl control, T value);

public class dfMouseEventArgs : EventArgs
{
	public dfControl Source;
	public dfMouseEventArgs(dfControl source) { Source = source; }
}

[Serializable]
public class dfEventBinding
{
	public Component Target;
	public string Method;
}

public class dfControl : MonoBehaviour
{
	static int topZOrder;

	public bool isVisible = true;
	public bool isEnabled = true;
	public float Opacity = 1f;
	public float Width, Height;
	public int ZOrder;
	public List<dfEventBinding> ClickBindings = new List<dfEventBinding>();

	public event MouseEventHandler Click;

	// Own flag, every parent control's flag, and the object active in the hierarchy.
	public bool IsVisible
	{
		get { return isVisible && gameObject.activeInHierarchy && ParentsAllow(true); }
		set { isVisible = value; }
	}

	public bool IsEnabled
	{
		get { return isEnabled && ParentsAllow(false); }
		set { isEnabled = value; }
	}

	bool ParentsAllow(bool visible)
	{
		for (Transform p = transform.parent; p != null; p = p.parent)
		{
			dfControl c = p.GetComponent<dfControl>();
			if (c != null && !(visible ? c.isVisible : c.isEnabled)) return false;
		}
		return true;
	}

	public void Enable() { IsEnabled = true; }
	public void Disable() { IsEnabled = false; }
	public void BringToFront() { ZOrder = ++topZOrder; }

	// Host-facing: the scene's event binding of Click to a method of a component.
	public void BindClick(Component target, string method)
	{
		ClickBindings.Add(new dfEventBinding { Target = target, Method = method });
	}

	// Host-facing: a click on the control. Raises Click, then the bound methods; false when hidden or disabled.
	public bool DoClick()
	{
		if (!IsVisible || !IsEnabled) return false;
		dfMouseEventArgs args = new dfMouseEventArgs(this);
		if (Click != null)
			foreach (Delegate d in Click.GetInvocationList())
				Run(() => ((MouseEventHandler)d)(this, args));
		foreach (dfEventBinding b in ClickBindings.ToArray())
		{
			if (b.Target == null) continue;
			MethodInfo m = FindMethod(b.Target.GetType(), b.Method);
			if (m == null) { Engine.Error("[error] Click binding " + b.Target.GetType().Name + "." + b.Method + " has no such method"); continue; }
			object[] ps = m.GetParameters().Length == 0 ? null : new object[] { this, args };
			Run(() => m.Invoke(b.Target, ps));
		}
		return true;
	}

	static MethodInfo FindMethod(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name != name) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0 || (ps.Length == 2 && ps[0].ParameterType.IsAssignableFrom(typeof(dfControl))
					&& ps[1].ParameterType.IsAssignableFrom(typeof(dfMouseEventArgs))))
					return m;
			}
		return null;
	}

	// Exceptions in handlers are reported as the engine reports game callbacks ("[error] ...", ErrorCount).
	static void Run(Action call)
	{
		try { call(); }
		catch (TargetInvocationException e) { Engine.Error(e.InnerException ?? e); }
		catch (Exception e) { Engine.Error(e); }
	}

	// Host-facing: what the host prints of this control on its screen (null: nothing to show).
	public virtual string DisplayText { get { return null; } }
}

public class dfPanel : dfControl { }

public class dfLabel : dfControl
{
	public string Text = "";
	public override string DisplayText { get { return Text; } }
}

public class dfButton : dfControl
{
	public string Text = "";
	public string BackgroundSprite = "";
	public override string DisplayText { get { return Text; } }
}

public class dfSprite : dfControl
{
	public string SpriteName = "";
	public override string DisplayText { get { return SpriteName; } }
}

public class dfTextureSprite : dfControl
{
	public Texture2D Texture;
	public override string DisplayText { get { return Texture != null ? Texture.name : null; } }
}

public class dfSlider : dfControl
{
	public float Value;
	public override string DisplayText { get { return Value.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
}

public class dfProgressBar : dfControl
{
	public float Value;
	public override string DisplayText { get { return Value.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
}

// A row of child controls of which one is selected.
public class dfCoverflow : dfControl
{
	public int selectedIndexValue;
	public event PropertyChangedEventHandler<int> SelectedIndexChanged;

	// The number of child controls.
	public int count
	{
		get
		{
			int n = 0;
			for (int i = 0; i < transform.childCount; i++)
				if (transform.GetChild(i).GetComponent<dfControl>() != null) n++;
			return n;
		}
	}

	public int selectedIndex
	{
		get { return selectedIndexValue; }
		set
		{
			int v = Mathf.Clamp(value, 0, Mathf.Max(0, count - 1));
			if (v == selectedIndexValue) return;
			selectedIndexValue = v;
			if (SelectedIndexChanged != null) SelectedIndexChanged(this, v);
		}
	}

	public override string DisplayText { get { return (selectedIndexValue + 1) + "/" + count; } }
}

public class dfDropdown : dfControl
{
	public string[] Items = new string[0];
	public int selectedIndexValue;

	// -1 (nothing) up to the last item.
	public int SelectedIndex
	{
		get { return selectedIndexValue; }
		set { selectedIndexValue = Mathf.Clamp(value, -1, Items.Length - 1); }
	}

	public override string DisplayText
	{
		get { return selectedIndexValue >= 0 && selectedIndexValue < Items.Length ? Items[selectedIndexValue] : ""; }
	}
}

public enum dfLanguageCode { None, EN, RU, DE, FR, ES, IT, PT, ZH, JA, KO }

public class dfLanguageManager : MonoBehaviour
{
	public dfLanguageCode currentLanguage = dfLanguageCode.EN;
	public dfLanguageCode CurrentLanguage { get { return currentLanguage; } }

	public void LoadLanguage(dfLanguageCode language)
	{
		currentLanguage = language;
	}
}

public static class dfGUIManager
{
	// The host draws the text screen on demand from the controls' state, so nothing is cached to redraw.
	public static void RefreshAll() { }
}
