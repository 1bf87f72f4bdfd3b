/*
 * Five video outcome kinds with implicit values 0 through 4 in declaration order.
 */
using UnityEngine;

public enum VideoCallBack 
{
	Start,
    End,
    Fail,
    Reward,
	Close
}
