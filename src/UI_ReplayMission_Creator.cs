/*
 * Finds or builds the replay-mission panel under this object, then passes show, hide, button and
 * state calls on to it. Init reuses a child whose name matches the prefab name, and loads the
 * panel from the UIPrefab folder only when no such child exists.
 */
using UnityEngine;

public class UI_ReplayMission_Creator : MonoBehaviour, UIBase
{
	public UICreator creator = new UICreator();
	
	private string prefabName = "UI_ReplayMission";
	
	
	private static System.Object _lock = new System.Object ();
	
	public void Init()
	{
		lock (_lock) {
			gameObject.active = true;
			
			// Reusing a child with the prefab's name keeps repeated Init calls from stacking
			// copies of the panel.
			if (UI_ReplayMission.instance == null)
			{
				int childCount = transform.childCount;
				bool find = false;			
				for (int i=0; i<childCount; i++)
				{
					if (transform.GetChild(i).name.Equals(prefabName))
					{
						find = true;
						UI_ReplayMission.instance = transform.GetChild(i).GetComponent<UI_ReplayMission>();	
						break;			
					}
				}	
				if (!find)
				{
					creator.createUI(
                        this.transform, "UIPrefab/" + prefabName);
				}	
			}
		}
	}
	
	public void Show(object param)
	{
		Init();
		
		UI_ReplayMission.instance.Show(param);
	}

	public void Hide(object param)
	{
		if (UI_ReplayMission.instance != null)
		{
			UI_ReplayMission.instance.Hide(param);
		}
		
		// With willDestroy set, the panel is switched off at once rather than waiting for its hide
		// animation's callback, and is then destroyed.
		if (creator.willDestroy)
		{
			if (UI_ReplayMission.instance != null)
			{
				UI_ReplayMission.instance.AnimationOutFinished();
			}
			
			creator.destroyUI();
		}
		
		// The creator stays active whether or not the panel was destroyed.
		gameObject.active = true;
	}
	
	
	public void EnableButtons()
	{
		if (UI_ReplayMission.instance != null)
		{
			UI_ReplayMission.instance.EnableButtons();
		}
	}
	
	public void DisableButtons()
	{
		if (UI_ReplayMission.instance != null)
		{
			UI_ReplayMission.instance.DisableButtons();
		}
	}
	
	public void UpdateState()
	{
		if (UI_ReplayMission.instance != null)
		{
			UI_ReplayMission.instance.UpdateState();
		}
	}
}
