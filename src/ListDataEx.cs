/*
 * Pairs an NGUI widget with its index in a scrollable list.
 */
using UnityEngine;
using System;

[Serializable]
public class ScrollItemEx
{
    public UIWidget widget;

	// 只有添加到可滚动列表才有定义，其它地方不用理会
    public int dataIndex = -1;
}

public class ScrollItemDataEx
{
}
