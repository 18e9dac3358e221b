/*
 * Extends NGUI's UIWrapContent to bind a fixed set of child rows to a list of data objects. A
 * child's position divided by itemSize gives i, and the child shows datas[-i]. insertItem,
 * removeItem and SetDataObjs edit the list, set minIndex to -(Count-1), and raise a flag.
 * LateUpdate consumes that flag once by re-laying out every child from index 0. Start pads the
 * child count to fill the panel and hides every child until that re-layout shows them, and
 * updateing falls back to refresh when fewer than two children stay active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SimpleFramework
{
	public class UtilWrapContent : UIWrapContent
	{	
		private List<object> datas;
		/// <summary>
		/// Several edits in one frame collapse into a single re-layout in LateUpdate.
		/// </summary>
		private bool hasUpdate = false;
		public void addItem(object obj)
		{
			this.insertItem(obj, -1);
		}
		
		/// <summary>
		/// With 5 items, index 2 inserts before the current third item, while index 5, 6 or -1
		/// appends; minIndex becomes -5 either way.
		/// </summary>
		public void insertItem(object obj, int index)
		{
			if (obj == null) {
				return;
			}
			
			if (datas == null) {
				datas = new List<object>();
			}
			
			if (index < 0 || index > datas.Count) {
				datas.Add(obj);
			} else {
				datas.Insert(index, obj);
			}
			hasUpdate = true;//强制调用一次刷新
			
			//暂时解决当最下面一行显示不全时上滑的问题
			minIndex = -datas.Count + 1;
		}
		
		public void removeItem(object obj, bool refresh = true)
		{
			if (datas != null) {
				// Only a successful removal touches state; with refresh false, minIndex still
				// changes but children keep their old data until the next re-layout.
				if (datas.Remove(obj)) {
					if (refresh) {
						hasUpdate = true;//强制调用一次刷新
					}
					minIndex = -datas.Count + 1;
				}
			}
		}
		
		public void SetDataObjs(List<object> data, bool refresh = true)
		{
			// Keeps the caller's list itself, so later changes to that list show up at the next
			// re-layout; null data gives minIndex 1.
			datas = data;
			if (refresh) {
				hasUpdate = true;//强制调用一次刷新
			}
			//暂时解决当最下面一行显示不全时上滑的问题
			minIndex = datas == null ? 1 : -datas.Count + 1;
		}
		
		void LateUpdate()
		{
			if (hasUpdate) {
				ResetChildPositions2();
				hasUpdate = false;
			}
		}
		
		private Transform mTrans2;
		private UIPanel mPanel2;
		private UIScrollView mScroll2;
		private bool mHorizontal2 = false;
		
		//和模板一起使用
		private bool CacheScrollView2() 
		{
			mTrans2 = transform;
			mPanel2 = NGUITools.FindInParents<UIPanel>(gameObject);
			mScroll2 = mPanel2.GetComponent<UIScrollView>();
			
			// Returning false makes Start skip all setup, including base.Start.
			if(mScroll2 == null)
			{
				return false;
			}
			
			if(mScroll2.movement == UIScrollView.Movement.Horizontal)
			{
				mHorizontal2 = true;
			}
			else if (mScroll2.movement == UIScrollView.Movement.Vertical)
			{
				mHorizontal2 = false;
			}
			else
			{
				return false;
			}
			
			return true;
		}
		
		public void refresh()
		{
			// Re-lays out the children first, then lets the scroll view snap back within bounds
			// and refresh its scroll state.
			this.ResetChildPositions2();//这个重新定位一下子物体位置，并且激活
			if (mScroll2) 
			{
				mScroll2.ResetPosition();//判断滚动是否超过列表，超过会自动滚回来
				mScroll2.UpdatePosition();//刚开始的时候要刷新一下momentum 和  scroll

			}
		}
		
		//当滑动时刷新子节点列表
		public void updateing()
		{
			// Does nothing until Start has cached the transform.
			if (!mTrans2)
				return;
			
			int activitySize = 0;
			for (int i = 0, imax = mTrans2.childCount; i < imax; ++i)
			{
				Transform t = mTrans2.GetChild(i);
				if (t.gameObject.activeSelf)
				{
					// Inactive children are skipped; an active child whose position maps outside
					// minIndex..maxIndex is hidden.
					bool activity = this.UpdateItem2(t, 0);
					t.gameObject.SetActive(activity);
					if (activity)
						activitySize ++;
				}
			}
			
			// Fewer than two children showing means the layout has drifted from the data, so
			// everything is re-laid out from index 0.
			if (activitySize < 2)
				this.refresh();
		}
	
		//按数据重新定位子节点并激活
		private void ResetChildPositions2()
		{
			if (!mTrans2)
				return;
			
			// Children beyond the data count are hidden, so 3 items with 7 children leave 4
			// hidden.
			int count = datas != null ? datas.Count : 0;
			for (int i = 0, imax = mTrans2.childCount; i < imax; ++i)
			{
				Transform t = mTrans2.GetChild(i);
				
				if (i < count)
				{//将子节点重新定位，刷新数据
					this.UpdateItemData(t, datas[i]);
					// Rows run downward, or leftward in a horizontal list. With itemSize 100, row 3
					// sits at y (or x) -300, which UpdateItem reads back as datas[3].
					t.localPosition = mHorizontal2 ? new Vector3(-i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
					t.gameObject.SetActive(true);
				}
				else
				{
					t.gameObject.SetActive(false);
				}
			}
		}	
		
		protected override void Start()
		{
			if (!CacheScrollView2())
			{
				return;
			}
			
			//自己定义一部分，因为子节点的数量固定了
			this.initMinItem();
			
			// Runs after padding so that the base class sets itself up with the added copies
			// included.
			base.Start();
			
			//先隐藏所有子节点
			for (int i = 0, imax = mTrans2.childCount; i < imax; ++i) 
			{
				Transform t = mTrans2.GetChild(i);
				t.gameObject.SetActive(false);
			}
			
			// Child visibility is set by ResetChildPositions2 and updateing, not by the base
			// class's culling.
			cullContent = false;
		}
		
		//把子节点个数补全
		private void initMinItem()
		{
			// A panel height of 500 with itemSize 100 needs 7 children; with 4 children, 3 copies
			// are made.
			int minSize = (int)(mPanel2.height / itemSize) + 2;
			int reserve = minSize - mTrans2.childCount;
			if (reserve > 0)
			{
				// Copies a child named "item" if present, otherwise the first child.
				GameObject item = mTrans2.Find("item") ? mTrans2.Find("item").gameObject : null;
				if (!item)
				{
					item = mTrans2.GetChild(0).gameObject;
				}
				Transform itemTrans = item.transform;
				for (; reserve > 0; --reserve) 
				{
					Transform copyItem = GameObject.Instantiate(item).transform;
					copyItem.parent = itemTrans.parent;
					copyItem.localScale = itemTrans.localScale;
					copyItem.localRotation = itemTrans.localRotation;
				}
			}
		}
		
		protected override void UpdateItem(Transform item, int index)
		{
			// Skipped when there are fewer data items than children, since ResetChildPositions2
			// already shows each item in its own child without wrapping.
			if (datas == null || datas.Count < mTrans2.childCount)
				return;
			if (!mScroll2)
				return;
			// A vertical child at y -300 with itemSize 100 gives i = -3 and shows datas[3].
			int i = (mScroll2.movement == UIScrollView.Movement.Vertical ? Mathf.RoundToInt(item.localPosition.y / itemSize) : Mathf.RoundToInt(item.localPosition.x / itemSize));
			if (datas != null && minIndex <= i && i <= maxIndex)//索引在列表范围内时刷新数据
			{
				UpdateItemData(item, datas[-i]);
				
				// itemEnd fires each time the row at minIndex (the last entry) is refilled, so it
				// can fire more than once.
				if (minIndex == i && itemEnd != null)
					itemEnd();
			}
		}

		/// <summary>
		/// Same mapping as UpdateItem, without the child-count check, and reports whether the child
		/// received data so updateing can hide the rest.
		/// </summary>
		protected bool UpdateItem2(Transform item, int index)
		{
			if (datas == null)
				return false;
			if (!mScroll2)
				return false;
			int i = ( mScroll2.movement == UIScrollView.Movement.Vertical ? Mathf.RoundToInt(item.localPosition.y / itemSize) : Mathf.RoundToInt(item.localPosition.x / itemSize) );
			if (datas != null && minIndex <= i && i <= maxIndex)
			{
				UpdateItemData(item, datas[-i]);
				
				if (minIndex == i && itemEnd != null)
					itemEnd();
				return true;
			}
			return false;
		}

		protected void UpdateItemData(Transform item, object param)
		{
			// Children without an IWrapChild component keep their content unchanged.
			IWrapChild widgetContainer = item.gameObject.GetComponent<IWrapChild>();
			if (widgetContainer)
			{
				widgetContainer.InitData(param);
			}
		}

		public Action itemEnd;//添加回调，利于lua中判断向下滑动到了列表底部

		public void OnDestroy()
		{
			// Drops references so the data and the callback target can be released with this
			// component.
			datas = null;
			mTrans2 = null;
			mPanel2 = null;
			mScroll2 = null;
			itemEnd = null;
		}
	}
	
	/// <summary>
	/// Row component that forwards its data to Util.CallMethod together with its configured
	/// luaFile, luaFunName and its own gameObject.
	/// </summary>
	public class WrapContentRow : IWrapChild
	{
		public string luaFile = string.Empty;
		public string luaFunName = string.Empty;
		
		public override void InitData(object data)
		{
			Util.CallMethod(luaFile, luaFunName, gameObject, data);
		}
	}

}
