/*
 * Four init modes numbered from 1; an unset field's 0 names none of them.
 */
using UnityEngine;

public enum TweenElementInitType 
{
    Stop=1,
    Play=2,
    Reset=3,
    PlayForward=4,
}
