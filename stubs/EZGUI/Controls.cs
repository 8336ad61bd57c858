// Small working replacement of the EZ GUI asset: the controls (UIButton, UIStateToggleBtn, UISlider, UIScrollList).
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public interface IUIObject
{
}

public delegate void EZValueChangedDelegate(IUIObject obj);

// What buttons, toggles and sliders share: text, data, the enabled flag and what a change calls.
public abstract class UIControl : SpriteRoot, IUIObject
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public bool controlIsEnabled = true;
	public object Data;
	public string text = "";
	EZValueChangedDelegate changeDelegate;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegate = del;
	}

	// What EZ GUI's input calls on a press; a disabled control ignores it.
	public virtual void Tap()
	{
		if (controlIsEnabled)
			OnChanged();
	}

	// Calls the value-changed delegate, then methodToInvoke on scriptWithMethodToInvoke (public or private,
	// no arguments; a coroutine is started).
	public void OnChanged()
	{
		if (changeDelegate != null)
			changeDelegate(this);
		if (scriptWithMethodToInvoke == null || string.IsNullOrEmpty(methodToInvoke))
			return;
		MethodInfo method = null;
		for (Type t = scriptWithMethodToInvoke.GetType(); t != null && method == null; t = t.BaseType)
			method = t.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		if (method == null)
		{
			Debug.Log("Trying to Invoke method: " + scriptWithMethodToInvoke.GetType().Name + "." + methodToInvoke + " couldn't be called.");
			return;
		}
		object result;
		try
		{
			result = method.Invoke(scriptWithMethodToInvoke, null);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			throw;
		}
		IEnumerator routine = result as IEnumerator;
		if (routine != null)
			scriptWithMethodToInvoke.StartCoroutine(routine);
	}
}

public class UIButton : UIControl
{
}

// A button with named states; a tap advances to the next state, wrapping round.
public class UIStateToggleBtn : UIControl
{
	public string[] states = new string[] { "0", "1" };
	int state;

	public int StateNum
	{
		get { return state; }
	}

	// States outside 0..count-1 wrap round, as ToggleState does.
	public void SetToggleState(int s)
	{
		int n = states.Length;
		state = n > 0 ? ((s % n) + n) % n : 0;
	}

	// A name not among the states changes nothing.
	public void SetToggleState(string stateName)
	{
		int index = Array.IndexOf(states, stateName);
		if (index >= 0)
			state = index;
	}

	public void ToggleState()
	{
		SetToggleState(state + 1);
	}

	public override void Tap()
	{
		if (!controlIsEnabled)
			return;
		ToggleState();
		OnChanged();
	}
}

public class UISlider : UIControl
{
	float value;

	// 0..1
	public float Value
	{
		get { return value; }
		set { this.value = Math.Min(1f, Math.Max(0f, value)); }
	}
}

public class UIScrollList : MonoBehaviour
{
	float scrollPosition;

	// 0 (top) .. 1 (bottom)
	public float ScrollPosition
	{
		get { return scrollPosition; }
		set { scrollPosition = Math.Min(1f, Math.Max(0f, value)); }
	}
}
