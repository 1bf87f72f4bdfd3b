/*
 * Turntable state: idle is 0, the default value, and turnning is 1.
 */
using UnityEngine;

public enum TurntableState
{
    idle,
    turnning,
}
