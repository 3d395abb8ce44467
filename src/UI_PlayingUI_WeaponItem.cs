/*
 * Shows one weapon icon on the wheel and attaches a click handler to its button. A negative ID
 * hides the icon and skips the gun table lookup.
 */
using UnityEngine;

/// <summary>
/// 武器轮盘上的一格：显示一把武器的图。ID 为负表示这一格没有武器。
/// </summary>
public class UI_PlayingUI_WeaponItem : MonoBehaviour
{
	public UISprite uiSprite;
	public UIButton MyOnclick;

	public int ID;
	public WeaponType weaponType;

	public void SetOnClickListener (UIEventListener.VoidDelegate onClick)
	{
		UIEventListener.Get (MyOnclick.gameObject).onClick = onClick;
	}

	public void SetSprite (int id, WeaponType type)
	{
		ID = id;
		weaponType = type;
		// 空格子不显示图
		uiSprite.enabled = (id >= 0);
		if (id >= 0)
		{
			uiSprite.spriteName = GunLoader.GetGunOriData (id).sprite;
		}
	}
}
