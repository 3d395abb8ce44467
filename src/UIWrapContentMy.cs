using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 循环列表（由 NGUI 的 UIWrapContent 改来）：子对象按 itemSize 排成一行，离面板中心超过半个列表长的
/// 子对象搬到另一头，再通过 onInitializeItem 让使用者重新填写。
/// </summary>
public class UIWrapContentMy : MonoBehaviour
{
	/// <summary>
	/// wrapIndex: the child's place among this object's children; realIndex: its position in item-size units.
	/// </summary>
	public delegate void OnInitializeItem (GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;

	public OnInitializeItem onInitializeItem;

	Transform mTrans;
	UIPanel mPanel;
	UIScrollView mScroll;
	bool mHorizontal = false;
	List<Transform> mChildren = new List<Transform> ();

	void Start ()
	{
		// 面板一移动就重新排
		if (CacheScrollView ())
		{
			mPanel.onClipMove = OnMove;
		}
	}

	void OnMove (UIPanel panel)
	{
		WrapContent ();
	}

	bool CacheScrollView ()
	{
		mTrans = transform;
		mPanel = NGUITools.FindInParents<UIPanel> (gameObject);
		mScroll = mPanel.GetComponent<UIScrollView> ();
		if (mScroll == null) return false;
		mHorizontal = (mScroll.movement == UIScrollView.Movement.Horizontal);
		return true;
	}

	/// <summary>
	/// Sorts the children by position (left to right, or top to bottom) and lays them out again from
	/// 0, one itemSize apart.
	/// </summary>
	public void SortBasedOnScrollMovement ()
	{
		if (!CacheScrollView ()) return;

		mChildren.Clear ();
		for (int i = 0; i < mTrans.childCount; i++)
		{
			mChildren.Add (mTrans.GetChild (i));
		}
		if (mHorizontal)
			mChildren.Sort ((a, b) => a.localPosition.x.CompareTo (b.localPosition.x));
		else
			mChildren.Sort ((a, b) => b.localPosition.y.CompareTo (a.localPosition.y));

		for (int i = 0; i < mChildren.Count; i++)
		{
			mChildren[i].localPosition = mHorizontal ? new Vector3 (i * itemSize, 0f, 0f) : new Vector3 (0f, -i * itemSize, 0f);
			UpdateItem (mChildren[i]);
		}
	}

	/// <summary>
	/// A child farther than half the list's length from the panel's centre jumps by the whole length
	/// to the other end. Example: 5 items of 100 with the centre at 0 move the ones at 300 and 400 to
	/// -200 and -100.
	/// </summary>
	public void WrapContent ()
	{
		float extents = itemSize * mChildren.Count * 0.5f;
		// 面板裁剪区域的中心，换到本地坐标
		Vector3 center = mTrans.InverseTransformPoint (mPanel.cachedTransform.TransformPoint (mPanel.clipOffset));

		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			Vector3 pos = t.localPosition;
			float distance = mHorizontal ? pos.x - center.x : pos.y - center.y;

			if (distance < -extents || distance > extents)
			{
				float move = (distance < 0) ? extents * 2f : -extents * 2f;
				if (mHorizontal) pos.x += move;
				else pos.y += move;
				t.localPosition = pos;
				UpdateItem (t);
			}
		}
	}

	void UpdateItem (Transform item)
	{
		if (onInitializeItem != null)
		{
			int wrapIndex = 0;
			while (mTrans.GetChild (wrapIndex) != item) wrapIndex++;
			int realIndex = mHorizontal ? Mathf.RoundToInt (item.localPosition.x / itemSize) :
				Mathf.RoundToInt (item.localPosition.y / itemSize);
			onInitializeItem (item.gameObject, wrapIndex, realIndex);
		}
	}
}
