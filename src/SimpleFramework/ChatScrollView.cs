/*
 * Keeps a small set of NGUI widget rows laid out over a list of data objects. Update runs Validate
 * every frame: while an end row is visible and more data exists beyond it, one row is added at
 * that end, and once the two outermost rows at an end are both hidden, the outer one is recycled.
 * The list therefore grows or shrinks by at most one row per end per frame. Recycled rows wait
 * hidden in a queue of up to three, and any beyond that are destroyed. Row content is filled
 * through OnItemInit, which InitDataList sets to OnItemInitOk.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace SimpleFramework
{
	public class ChatScrollView : MonoBehaviour
	{
		public GameObject itemPrefab;//窗体显示的项和存储的项
		/// <summary>
		/// Ordered by ascending dataIndex; itemsList[0] is always firstItem and the last element is
		/// lastItem, because rows are only inserted at index 0 or appended.
		/// </summary>
		public List<LoopItemObject> itemsList;
		public List<object> datasList;

		public UIScrollView scrollView;//聊天列表的拖动
		public GameObject itemParent;//子节点创建后存放的父节点

		public enum ArrangeDirection
		{
			Left_to_Right,
			Right_to_Left,
			Up_to_Down,
			Down_to_Up
		}

		public ArrangeDirection arrangeDirection = ArrangeDirection.Up_to_Down;//子节点统一布局的方向
		public Vector3 itemStartPos = Vector3.zero;//中心子节点的位置
		                                    
		private LoopItemObject firstItem;//列表第一个子节点
		private LoopItemObject lastItem;//最后一个子节点
		/// <summary>
		/// Holds inactive rows with dataIndex -1, reused before any new prefab instance is created.
		/// </summary>
		private Queue<LoopItemObject> itemLoop = new Queue<LoopItemObject>();//子节点队列
		
		public delegate void DelegateHandler(LoopItemObject item, object data);
		public DelegateHandler OnItemInit;
		
		public float gapDis = 0;//子节点间距
		
		/// <summary>
		/// Baseline height that InitItem subtracts from each row's height; it starts as the
		/// prefab's height.
		/// </summary>
		private int minHeight = 0;

		void Awake()
		{
			if (itemPrefab == null || scrollView == null || itemParent == null)
			{
				Debug.LogError("ChatScrollView.Awake() 有属性没有在inspector中赋值");
			}

			// The prefab root must carry a UIWidget, or this line throws.
			minHeight = itemPrefab.transform.GetComponent<UIWidget>().height;

			// Later layout code branches on movement, so Left_to_Right and Right_to_Left share the
			// horizontal path and differ only in the sign of the offset.
			if (arrangeDirection == ArrangeDirection.Up_to_Down || arrangeDirection == ArrangeDirection.Down_to_Up)
			{
				scrollView.movement = UIScrollView.Movement.Vertical;
			}
			else
			{
				scrollView.movement = UIScrollView.Movement.Horizontal;
			}
		}

		//检查子节点个数是否合理
		void Update()
		{
			Validate();
		}

		//检查子节点添加情况
		private void Validate()
		{
			if (datasList == null || datasList.Count <= 0)
			{
				return;
			}
			
			// Seeds the list with a single row for datasList[0]; every other row is grown outward
			// from it on later passes.
			if (itemsList == null || itemsList.Count <= 0)
			{
				itemsList = new List<LoopItemObject>();
				var newItem = GetItemFromLoop();
				InitItem(newItem, 0, datasList[0]);
				firstItem = lastItem = newItem;
				itemsList.Add(newItem);
			}
			
			// If no row is visible, for example when the whole list is clipped away, nothing is
			// added or recycled.
			bool showen = false;
			foreach (var item in itemsList)
			{
				if (item.widget.isVisible)
				{
					showen = true;
				}
			}
			if (showen == false)//没有一个可见的时候不处理
			{
				return;
			}

			// Only one neighbour is added per frame; a row for dataIndex 0 stops growth at the
			// front.
			if (firstItem.widget.isVisible)
			{
				if (firstItem.dataIndex > 0)
				{
					var priorItem = GetItemFromLoop();
					int newIndex = firstItem.dataIndex - 1;
					AddToFront(firstItem, priorItem, newIndex, datasList[newIndex]);
					firstItem = priorItem;
					itemsList.Insert(0, priorItem);
				}
			}
			else if(itemsList.Count >= 2 && !itemsList[0].widget.isVisible && !itemsList[1].widget.isVisible )
			{
				itemsList.Remove(firstItem);
				PutItemToLoop(firstItem);
				firstItem = itemsList[0];
			}

			if (lastItem.widget.isVisible)
			{
				// With 10 data items, a last row at index 9 adds nothing.
				if (lastItem.dataIndex < datasList.Count - 1)
				{
					var backItem = GetItemFromLoop();
					int newIndex = lastItem.dataIndex + 1;
					AddToBack(lastItem, backItem, newIndex, datasList[newIndex]);
					lastItem = backItem;
					itemsList.Add(backItem);
				}
			}
			else if(itemsList.Count >= 2 && !itemsList[(itemsList.Count - 1)].widget.isVisible && !itemsList[(itemsList.Count - 2)].widget.isVisible)
			{
				itemsList.Remove(lastItem);
				PutItemToLoop(lastItem);
				lastItem = itemsList[itemsList.Count - 1];
			}
		}
		
		//初始化列表
		public void Init(List<object> datas, DelegateHandler onItemInitCallback)
		{
			datasList = datas;
			OnItemInit = onItemInitCallback;

			Validate();
		}

		/// <summary>
		/// Instantiates the prefab under itemParent and wraps its UIWidget in a LoopItemObject.
		/// </summary>
		private LoopItemObject CreateItem()
		{
			var go = NGUITools.AddChild(itemParent, itemPrefab);
			var widget = go.GetComponent<UIWidget>();
			LoopItemObject item = new LoopItemObject();
			item.widget = widget;
			go.SetActive(true);
			return item;
		}
		
		//初始化子节点
		private void InitItem(LoopItemObject item, int dataIndex, object data)
		{
			// The callback runs before positioning, so the height read below reflects whatever
			// content the callback set.
			item.dataIndex = dataIndex;

			//记录子节点的最小高度
			if (minHeight == 0)
			{
				minHeight = item.widget.height;
			}

			if (OnItemInit != null)
			{
				OnItemInit(item, data);
			}
			
			// With minHeight 60 and a row height of 100, the row sits 40 above itemStartPos.y.
			// AddToFront and AddToBack then overwrite this position, so it holds only for the seed
			// row.
			item.widget.transform.localPosition = new Vector3(itemStartPos.x, itemStartPos.y + (item.widget.height - minHeight), itemStartPos.z);
		}
		
		//向前添加子节点
		private void AddToFront(LoopItemObject priorItem, LoopItemObject newItem, int newIndex, object newData)
		{
			//initialize
			InitItem(newItem, newIndex, newData);

			if (scrollView.movement == UIScrollView.Movement.Vertical)
			{
				// Lower indices go downward: a prior row at y 0 with height 80 and gapDis 10 puts
				// the new row at -90.
				float y = priorItem.widget.transform.localPosition.y - priorItem.widget.height - gapDis;
				newItem.widget.transform.localPosition = new Vector3(itemStartPos.x, y, itemStartPos.z);
			}
			else
			{
				// Centre-to-centre distance: widths 100 and 60 with gap 10 give 90, moving the new
				// row left, or right for Right_to_Left.
				float x = priorItem.widget.width * 0.5f + gapDis + newItem.widget.width * 0.5f;
				if (arrangeDirection == ArrangeDirection.Right_to_Left)
				{
					x *= -1;
				}

				newItem.widget.transform.localPosition = priorItem.widget.cachedTransform.localPosition - new Vector3(x, 0, 0);
			}
		}
		
		private void AddToBack(LoopItemObject backItem, LoopItemObject newItem, int newIndex, object newData)
		{
			//initialize
			InitItem(newItem, newIndex, newData);
			
			if (scrollView.movement == UIScrollView.Movement.Vertical)
			{
				// Higher indices stack upward by the new row's height: a back row at y 0, a new
				// height of 60 and gap 10 give 70.
				float y = backItem.widget.transform.localPosition.y + newItem.widget.height + gapDis;
				newItem.widget.transform.localPosition = new Vector3(itemStartPos.x, y, itemStartPos.z);
			}
			else
			{
				float x = backItem.widget.width * 0.5f + gapDis + newItem.widget.width * 0.5f;
				if (arrangeDirection == ArrangeDirection.Right_to_Left)
				{
					x *= -1;
				}
				
				// Mirrors AddToFront's horizontal step with the opposite sign.
				newItem.widget.transform.localPosition = backItem.widget.cachedTransform.localPosition + new Vector3(x, 0, 0);
			}
			
		}
		
		private LoopItemObject GetItemFromLoop()
		{
			LoopItemObject item;
			if (itemLoop.Count <=0)
			{
				item = CreateItem();
			} 
			else
			{
				item = itemLoop.Dequeue();
			}
			// Pooled rows come back inactive, so every fetched row is reactivated here.
			item.widget.gameObject.SetActive(true);
			return item;
		}
		
		private void PutItemToLoop(LoopItemObject item)
		{
			if (itemLoop.Count >= 3)//队列中最多缓存3个子节点，多余的销毁
			{
				Destroy(item.widget.gameObject);
				return;
			}
			//放入队列时将dataIndex置为负值
			item.dataIndex = -1;
			item.widget.gameObject.SetActive(false);//在队列中的子节点隐藏
			itemLoop.Enqueue(item);
		}

		/// <summary>
		/// Setting itemsList to null makes the next Validate seed a fresh row from datasList[0].
		/// </summary>
		private void ClearItemList()
		{
			if (itemsList != null)
			{
				foreach (LoopItemObject itemObject in itemsList)
				{
					Destroy(itemObject.widget.gameObject);
				}
				itemsList.Clear();
			}
			itemsList = null;

			while (itemLoop.Count > 0)
			{
				var obj = itemLoop.Dequeue();
				Destroy(obj.widget.gameObject);
			}
			itemLoop.Clear();
		}

		// 聊天的刷新
		public void InitDataList(List<object> datas, bool isupdate)
		{
			// Full rebuild: all rows are destroyed and regrown from index 0 over the following
			// frames.
			if (isupdate)
			{
				ClearItemList();

				Init(datas, OnItemInitOk);
			}
			else
			{

				datasList = datas;
				
				// Without isupdate, rows are kept and re-laid out from index 0 against the new
				// data.
				if (itemsList == null || itemsList.Count < 1)
				{
					OnItemInit = new DelegateHandler(OnItemInitOk);
					itemsList = new List<LoopItemObject>();
				}
				
				// Adds at most one row per call, and stops at 7 rows.
				if (itemsList.Count <7 )
				{
					var newItem = GetItemFromLoop();
					itemsList.Add(newItem);
				}
				
				int i = 0;
				// With 3 rows and 5 data items, a fourth row is added and rows take indices 0 to
				// 3, each stacked above the previous one.
				if (datasList != null && datasList.Count >= itemsList.Count)
				{
					foreach (var item in itemsList)
					{
						
						if (i == 0)
						{
							InitItem(item, 0, datasList[0]);
							firstItem = lastItem = item;
						}
						else
						{
							AddToBack(lastItem, item, i, datasList[i]);
							lastItem = item;
						}
						i ++;
					}
				}
				else
				{ 
					ClearItemList();
					Init(datas, OnItemInitOk);
				}
			}
		}

		private void OnItemInitOk(LoopItemObject item, object data)
		{
			// Every row prefab used with this callback must carry a WrapContentRow.
			var row = item.widget.GetComponent<WrapContentRow>();
			row.InitData(data);
		}
		
	}
}
