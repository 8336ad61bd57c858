// Small working replacement of the EZ GUI asset: the panels (UIPanel, UIPanelManager, UIBtnChangePanel).
using System;
using System.Collections.Generic;
using UnityEngine;

// A panel moves between two local positions; transitions happen at once.
public class UIPanel : MonoBehaviour
{
	public Vector3 inPosition;
	public Vector3 outPosition;

	public static event Action<UIPanel, string> Transitioned;

	// "Bring In Forward"/"Bring In Back" move the panel to inPosition, "Dismiss Forward"/"Dismiss Back" to
	// outPosition; any other name does nothing.
	public void StartTransition(string transition)
	{
		switch (transition)
		{
		case "Bring In Forward":
		case "Bring In Back":
			transform.localPosition = inPosition;
			break;
		case "Dismiss Forward":
		case "Dismiss Back":
			transform.localPosition = outPosition;
			break;
		default:
			return;
		}
		if (Transitioned != null)
			Transitioned(this, transition);
	}
}

// Holds panels as its children and shows one of them at a time.
public class UIPanelManager : MonoBehaviour
{
	// Brings in the child panel whose GameObject has that name and dismisses the other child panels that are
	// not out already. Without such a child nothing happens.
	public void BringIn(string panelName)
	{
		List<UIPanel> panels = new List<UIPanel>();
		foreach (GameObject go in Engine.Objects)
			if (go.transform.parent == transform && go.GetComponent<UIPanel>() != null)
				panels.Add(go.GetComponent<UIPanel>());
		UIPanel target = panels.Find(p => p.gameObject.name == panelName);
		if (target == null)
			return;
		foreach (UIPanel panel in panels)
			if (panel != target && panel.transform.localPosition != panel.outPosition)
				panel.StartTransition("Dismiss Forward");
		target.StartTransition("Bring In Forward");
	}

	// Dismisses the child panels that are in.
	public void Dismiss()
	{
		foreach (GameObject go in Engine.Objects)
		{
			UIPanel panel = go.transform.parent == transform ? go.GetComponent<UIPanel>() : null;
			if (panel != null && panel.transform.localPosition != panel.outPosition)
				panel.StartTransition("Dismiss Back");
		}
	}
}

// A button that changes its panel manager's panel when tapped (BringIn: brings in the panel named `panel`;
// Dismiss: dismisses the panel that is in), then calls its method as any button does.
public class UIBtnChangePanel : UIButton
{
	public enum ChangeType { BringIn, Dismiss }

	public ChangeType changeType;
	public UIPanelManager panelManager;
	public string panel;

	public override void Tap()
	{
		if (!controlIsEnabled)
			return;
		if (changeType == ChangeType.BringIn)
			panelManager.BringIn(panel);
		else
			panelManager.Dismiss();
		OnChanged();
	}
}
