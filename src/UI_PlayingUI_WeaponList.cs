/*
 * Runs a wrapping, center-snapping carousel that shows the player's pistol, long gun and knife,
 * and makes whichever slot settles in the middle the active weapon. InitItems must run first. It
 * resets the panel and caches the parent panel and falloff distance through UpdateParas. It then
 * fills the parallel weaponIDs/weaponTypes lists and paints every slot relative to the weapon in
 * use. After that, Update rescales and fades the slots by their distance from center as the clip
 * offset moves. Every half second it calls UpdateWeaponModel, which either slides past a slot with
 * a negative ID or reports a new weapon to uiPlayingWeaponCtrl.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_PlayingUI_WeaponList : MonoBehaviour
{
	public UI_PlayingUI_WeaponCtrl	 uiPlayingWeaponCtrl;
	
	public UIWrapContentMy 			uiWrapConent;
    public UICenterOnChild 			uiCenterOnChild;
	public UIScrollView 			uiScrollView;
	public UIPanel 					uiScrollPanel;

	private FlexibleRealTimeRegulator	m_TimeRegulator = new FlexibleRealTimeRegulator ();		// 回调控制
	
	public List<UI_PlayingUI_WeaponItem>	weaponList = new List<UI_PlayingUI_WeaponItem> (); // 需要的对象list

	/// <summary>
	/// Kept index-aligned with weaponTypes in a fixed order: 0 pistol, 1 long gun, 2 knife.
	/// WeaponIDIndex and the wrap arithmetic rely on this order.
	/// </summary>
	public List<int> weaponIDs =  new List<int>();
	public List<WeaponType> weaponTypes = new List<WeaponType>();
	
	/// <summary>
	/// currentID and weaponType hold the weapon last reported to uiPlayingWeaponCtrl.
	/// UpdateWeaponModel compares against both, so the same ID with a different type still counts
	/// as a change.
	/// </summary>
	int currentID = -1; // 当前枪械种类
    WeaponType weaponType = WeaponType.Knife;
	int WeaponIDIndex; // loader返过来的武器顺序起始点
	/// <summary>
	/// Position of the centered slot in item-size units at the time of the last full repaint.
	/// InitializeItem subtracts it to map recycled slots back onto weapons.
	/// </summary>
	int centerRealIndex;
	
	enum ScrolViewMoveDir
	{
		Left = 0,
		Right = 1,
	}
	
	// 放大缩小的参数
	public Vector3	scaleCenter = Vector3.one;
	public Vector3	scaleMin = new Vector3 (0.3f, 0.3f, 0.3f);

	// 透明度参数
	public float alphaCenter = 1.0f;
	public float alphaMin = 0.3f;

	private float lastPos = 0;
	
	ScrolViewMoveDir scrollViewMoving;
	
	float maxOffset;
	
	/// <summary>
	/// Together with itemSize this sets maxOffset, the distance from center at which a slot reaches
	/// scaleMin and alphaMin.
	/// </summary>
	public int	childsInvolved = 2;											// 中央之前之后放大缩小的模块数
	bool scrollViewIsHorizontal;									// true-横向，false-竖向

	
	public void InitItems ()
	{
		// 强制设置为默认
		uiScrollPanel.clipOffset = Vector2.zero;
		uiScrollPanel.transform.localPosition = Vector3.zero;
		
		UpdateParas ();	// uiScrollPanel参数更新

		uiWrapConent.SortBasedOnScrollMovement ();
		uiWrapConent.WrapContent ();
        // Set after the first WrapContent. From then on, every slot the wrap content recycles is
        // repainted through InitializeItem.
        uiWrapConent.onInitializeItem = InitializeItem;
		// 记录武器
		weaponIDs.Clear ();
		weaponTypes.Clear ();
		// The 0.5 s period sets how often Update checks the centered slot for a weapon change.
		m_TimeRegulator.ResetPeriodTime(0.5f);

		MyPlayerRealtimeData myPlayerRealDt = MyPlayerLoader.GetMyPlayerRealtimeData ();
		List<int> gunIDs = GunLoader.GetGunKindIDs ();

		// pistol
		weaponIDs.Add (myPlayerRealDt.pistol_ID);
		weaponTypes.Add (WeaponType.Gun_Short);
		// long gun
		weaponIDs.Add (myPlayerRealDt.long_gun_ID);
		weaponTypes.Add (WeaponType.Gun_Long);
		// knife
		weaponIDs.Add (myPlayerRealDt.knife_ID);
		weaponTypes.Add (WeaponType.Knife);
		// currentID
		if (myPlayerRealDt.isUsingGun)
		{
			currentID = myPlayerRealDt.gun_kind_ID;
			// Long gun only when gun_kind_ID equals long_gun_ID. Any other gun ID is treated as a
			// short gun.
			if (myPlayerRealDt.gun_kind_ID == myPlayerRealDt.long_gun_ID) {
				weaponType = WeaponType.Gun_Long;}
			else {
				weaponType = WeaponType.Gun_Short;}
		}
		else
		{
			currentID = myPlayerRealDt.knife_ID;
            weaponType = WeaponType.Knife;
        }
		
		for (int i = 0; i < weaponList.Count; i++)
		{
			weaponList[i].SetOnClickListener (uiPlayingWeaponCtrl.uiPlayingUI.ButtonWeaponClicked);
		}
        // Recenter runs first so that centeredObject is set when UpdateAllItems searches for it.
        uiCenterOnChild.Recenter();
		UpdateAllItems();
	}
	
	private void UpdateAllItems ()
	{
        MyPlayerRealtimeData myPlayerRealDt = MyPlayerLoader.GetMyPlayerRealtimeData();
        int localGunKindID = myPlayerRealDt.gun_kind_ID;
        if (myPlayerRealDt.isUsingGun)
        {
            // Maps the weapon in use to its weaponIDs index: 0 if the gun matches the pistol
            // entry, 1 for any other gun, 2 for the knife.
            if (weaponIDs[0] == localGunKindID)
            {
                WeaponIDIndex = 0;
            }
            else
            {
                WeaponIDIndex = 1;
            }
        }
        else
        {
            WeaponIDIndex = 2;
        }

        int count = weaponIDs.Count;
        int centerIndex = 0;


        // 找到中央摄像的对象的index
        for (int i = 0; i < weaponList.Count; i++)
        {
            // If no slot is centered, centerIndex stays 0 and centerRealIndex keeps its previous value.
            if (weaponList[i].gameObject == uiCenterOnChild.centeredObject)
            {
                // 找到了对应的对象
                centerIndex = i;
                // Example: itemSize 200 and a centered slot at local x -400 give centerRealIndex -2.
                centerRealIndex = (uiScrollView.movement == UIScrollView.Movement.Vertical) ? Mathf.RoundToInt(weaponList[i].transform.localPosition.y / uiWrapConent.itemSize) :
                    Mathf.RoundToInt(weaponList[i].transform.localPosition.x / uiWrapConent.itemSize);
                break;
            }
        }

        // 循环所有项目，把该武器类型的图片写进去
        int halfListCount = (weaponList.Count - 1) / 2;
        for (int i = halfListCount; i >= 0; i--)
        {
            int index = (weaponList.Count + centerIndex - (halfListCount - i)) % weaponList.Count;
            int wIndex = (count + WeaponIDIndex - (halfListCount - i)) % count;
            weaponList[index].SetSprite(weaponIDs[wIndex], weaponTypes[wIndex]);
        }
        // 右方归中
        for (int i = halfListCount + 1; i < weaponList.Count; i++)
        {
            int index = (weaponList.Count + centerIndex + (i - halfListCount)) % weaponList.Count;
            int wIndex = (i - halfListCount + WeaponIDIndex) % count;
            weaponList[index].SetSprite(weaponIDs[wIndex], weaponTypes[wIndex]);
        }
        SetPositionAndScale();
	}
	
	
	void InitializeItem (GameObject objectItem,int wrapIndex,int realIndex)
	{
		// 显示对应item对象.
        int updateIndex = realIndex - centerRealIndex + WeaponIDIndex;
        while (updateIndex < 0)
        {
            // C# % keeps the sign of the dividend, so a multiple of the count is added first to
            // make the value non-negative without changing the remainder.
            updateIndex += weaponIDs.Count * 10;
        }
       
        updateIndex = updateIndex % weaponIDs.Count;
        weaponList[wrapIndex].SetSprite(weaponIDs[updateIndex], weaponTypes[updateIndex]);
		
	}

    void Update()
    {
        float dt = uiScrollPanel.clipOffset.x - lastPos;
		
		// A rising clip offset x is recorded as Left and a falling one as Right. Scale and alpha
		// are only recomputed on frames where the panel actually moved.
		if (dt > float.Epsilon)
		{
			scrollViewMoving = ScrolViewMoveDir.Left;
			SetPositionAndScale();
		}
		else if (dt < -float.Epsilon)
		{
			scrollViewMoving = ScrolViewMoveDir.Right;
			SetPositionAndScale();
		}
        lastPos = uiScrollPanel.clipOffset.x;

		// 检查时间与更新提示条
		if (m_TimeRegulator.IsTimeEnd())
		{
			m_TimeRegulator.ReEnableRegulator();
			
			// Also runs while dragging, so a slot passing through center can trigger a switch.
			UpdateWeaponModel();
		}
    }
	
	public void EnableButtons ()
	{
		for (int i = 0; i < weaponList.Count; i++)
		{
			weaponList[i].MyOnclick.enabled = true;
		}
		uiScrollView.enabled = true;
	}
	
	public void DisableButtons ()
	{
		for (int i = 0; i < weaponList.Count; i++)
		{
			weaponList[i].MyOnclick.enabled = false;
		}
		uiScrollView.enabled = false;
	}
	
	void UpdateWeaponModel ()
	{
		for (int i = 0; i < weaponList.Count; i++)
		{
			if (weaponList[i].gameObject == uiCenterOnChild.centeredObject)
			{
				// A slot with a negative ID holds no weapon. It is skipped in the current scroll
				// direction: leftward motion seeks the next slot to the right of center, and
				// rightward motion seeks the next one to the left.
				if (weaponList[i].ID < 0)
				{
					switch (scrollViewMoving)
					{
						case ScrolViewMoveDir.Left:
							int nextIndex = GetNextValidItem(false);
							uiCenterOnChild.CenterOn(weaponList[nextIndex].transform);
							break;
						case ScrolViewMoveDir.Right:
							nextIndex = GetNextValidItem(true);
							uiCenterOnChild.CenterOn(weaponList[nextIndex].transform);
							break;
					}
				}
				else
				{
					// 判断武器是否发生变化
					if (currentID != weaponList[i].ID || weaponType != weaponList[i].weaponType)
					{
                        // 武器确认更新状态
                        if (weaponList[i].ID >= 0)
                        {
                            currentID = weaponList[i].ID;
                            weaponType = weaponList[i].weaponType;
                            // The second argument is true for either gun type and false only for
                            // the knife.
                            uiPlayingWeaponCtrl.ChangedWeapon(currentID, weaponType != WeaponType.Knife);
                        }
					}
				}
				break;
			}
		}
	}
	
	
	public void ButtonLeftClicked ()
	{
		int nextIndex = GetNextValidItem (true);
		// Because the list wraps, the previous valid slot can sit to the right of center in world
		// space. In that case the click does nothing.
		if (weaponList[nextIndex].transform.position.x < uiCenterOnChild.centeredObject.transform.position.x)
		{
			uiCenterOnChild.CenterOn (weaponList[nextIndex].transform);
		}
	}

	/// <summary>
	/// Walks from the center slot, wrapping around the list, until it finds a slot with ID &gt;= 0.
	/// That slot may be the center itself after a full cycle. The loop ends only if such a slot
	/// exists.
	/// </summary>
	public int GetNextValidItem (bool fromLeft)
	{
		int centerIndex = GetCenterItemIndex ();
		
		int index = 0;
		if (fromLeft)
		{
			index = (centerIndex - 1 + weaponList.Count) % weaponList.Count;
			while (true)
			{
				if (weaponList[index].ID < 0)
				{
					index = (index - 1 + weaponList.Count) % weaponList.Count;
				}
				else
				{
					break;
				}
			}
		}
		else
		{
			index = (centerIndex + 1) % weaponList.Count;
			while (true)
			{
				if (weaponList[index].ID < 0)
				{
					index = (index + 1) % weaponList.Count;
				}
				else
				{
					break;
				}
			}
		}
		return index;
	}
	
	public void ButtonRightClicked ()
	{
		int nextIndex = GetNextValidItem (false);
		if (weaponList[nextIndex].transform.position.x > uiCenterOnChild.centeredObject.transform.position.x)
		{
			uiCenterOnChild.CenterOn (weaponList[nextIndex].transform);
		}
	}
	
	int GetCenterItemIndex ()
	{
		int centeredItemIndex = -1;
		
		// 找到当前中央的Child并尝试向左滚动
		for (int i = 0; i < weaponList.Count; i++)
		{
			if (uiCenterOnChild.centeredObject == weaponList[i].gameObject)
			{
				// 找到了对应的对象
				centeredItemIndex = i;
				break;
			}
		}
		
		// 找不到对应的对象窗口显示有问题
		if (centeredItemIndex < 0)
		{
			Debug.LogError ("CurrentCenterChild is not exist!");
			// Falls back to slot 0 so callers can still index weaponList.
			return 0;
		}
		
		return centeredItemIndex;
	}
	
	// 设置scale与alpha值
	void SetPositionAndScale ()
	{
		float offset;
		float wSca;
		Vector3 tmp;
		float alphaWid = (alphaCenter - alphaMin);
		Vector3 scaleWid = scaleCenter - scaleMin;
		// Reads mPanel, so UpdateParas must have run. The clip offset is divided by this object's
		// scale to bring it into the slots' local space.
		Vector3 myTransformPos = new Vector3(mPanel.clipOffset.x / transform.localScale.x, 
		                              		mPanel.clipOffset.y / transform.localScale.y, 0f);

		
        for (int i = 0, imax = weaponList.Count; i < imax; ++i)
		{
			tmp = weaponList[i].transform.localPosition;
			if (scrollViewIsHorizontal)
				offset = Mathf.Abs (myTransformPos.x - tmp.x);
			else
				offset = Mathf.Abs (myTransformPos.y - tmp.y);
			
			// Example: itemSize 200 and childsInvolved 2 give maxOffset 400. A slot 100 away gets
			// wSca 0.75, so alpha = 0.3 + 0.7 × 0.75 = 0.825. At 400 or more it is clamped to the
			// minimum.
			wSca = 1.0f - offset / maxOffset;
			
			if (wSca > .0f)
			{
				weaponList[i].transform.localScale = 
					new Vector3(scaleMin.x + scaleWid.x * wSca, 
								scaleMin.y + scaleWid.y * wSca,
								scaleMin.z + scaleWid.z * wSca);
				
				weaponList[i].uiSprite.alpha = alphaMin + alphaWid * wSca;
			}
			else
			{
				// 达到最小值
				weaponList[i].transform.localScale = scaleMin;
				weaponList[i].uiSprite.alpha = alphaMin;
			}
		}
	}
	
	public void UpdateParas ()
	{
		// 更新参数
		Vector3 tmp = uiScrollPanel.transform.localPosition;
		// Pins the scroll panel to y 0 before the offsets are measured.
		tmp.y = 0.0f;
		uiScrollPanel.transform.localPosition = tmp;
		
		if (mPanel == null)
		{
			mPanel = NGUITools.FindInParents<UIPanel> (gameObject);
		}
		
		// Without a parent UIPanel the component removes itself, because SetPositionAndScale
		// cannot work.
		if (mPanel == null)
		{
			
			Debug.LogWarning (GetType() + " requires " + typeof(UIPanel) + " on a parent object in order to work", this);
			Destroy(this);
		}
		
		// Save the dt
		if (mPanel != null)
		{
			dt = mPanel.cachedTransform;
		}
		
		if (uiScrollView.movement == UIScrollView.Movement.Horizontal)
		{
			// maxOffset and scrollViewIsHorizontal are only assigned for horizontal movement.
			maxOffset = uiWrapConent.itemSize * childsInvolved;
			scrollViewIsHorizontal = true;
		}
    }
	
	// 移动中的PanelRect
	UIPanel mPanel;
	
	// 一些引用
	Transform dt;
}
