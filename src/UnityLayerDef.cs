/*
 * Layer indices as ints; 3 is skipped, so Water is 4 and UI is 5.
 */
using UnityEngine;
public enum UnityLayerDef
{
    Default = 0,
    TransparentFX=1,
    IgnoreRaycast=2,
    Water=4,
    UI=5,  
}
