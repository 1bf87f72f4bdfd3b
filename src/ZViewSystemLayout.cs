using UnityEngine;

/// <summary>
/// 模块系统枚举
/// </summary>
public enum ZViewSystemLayout
{
	VL_BOTTOM,		//最底层
	VL_NORMAL,		//中间,默认值
	VL_FORWARD,		//最前,但不能强制所有看不见 
}
