/*
 * Says when to disable after playing; the signs match Direction's Reverse and Forward values.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum DisableCondition
	{
		DoNotDisable = 0,
		DisableAfterForward = 1,
		DisableAfterReverse = -1,
	}
};
