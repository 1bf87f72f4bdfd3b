// Stands in for the Camera Filter Pack's movie blur effect: nothing is drawn, the game only looks it up.
using UnityEngine;

public class CameraFilterPack_Blur_Movie : MonoBehaviour
{
}
