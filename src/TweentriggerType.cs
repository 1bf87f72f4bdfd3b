/*
 * Tween trigger kinds; NON is 0, the default value, and the rest count up.
 */
using UnityEngine;

public enum TweentriggerType
{
	NON,
	_selected,
	_unSelect,
	_onClick,
	_onOpen,
	_onRefresh,
}
