/*
 * Daily task kinds numbered from 1, so 0 matches no member.
 */
using UnityEngine;

public enum TaskType
{
	Daily_Gamenumber=1,  
	Daily_Gainscore=2,
	Daily_Gainstar=3,
	Daily_Sprintnumber=4,
	Daily_ViewAD=5,
	Daily_Respawn=6,// 【复活挑战】当日复活X次
}
