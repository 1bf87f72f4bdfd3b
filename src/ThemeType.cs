/*
 * Two theme kinds numbered 1 and 2; the default value 0 names neither.
 */
using UnityEngine;

public enum ThemeType
{
	Point=1,
	Point1=2,
}
