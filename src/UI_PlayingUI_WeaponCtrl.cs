/*
 * Writes the weapon picked on the wheel into the player's realtime data: the gun flag always, and
 * the gun ID only for guns. It then logs the gun table's name for that ID.
 */
using UnityEngine;

/// <summary>
/// 武器轮盘和玩家之间：轮盘选定的武器交给玩家。
/// </summary>
public class UI_PlayingUI_WeaponCtrl : MonoBehaviour
{
	public UI_PlayingUI uiPlayingUI;

	// 换武器：isGun 为 false 时换成刀
	public void ChangedWeapon (int id, bool isGun)
	{
		MyPlayerRealtimeData myPlayerRealDt = MyPlayerLoader.GetMyPlayerRealtimeData ();
		myPlayerRealDt.isUsingGun = isGun;
		if (isGun)
		{
			myPlayerRealDt.gun_kind_ID = id;
		}
		Debug.Log ("player: weapon " + GunLoader.GetGunOriData (id).name);
	}
}
