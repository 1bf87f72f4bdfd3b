/*
 * Inspector-filled icon, name and number labels for a gift item.
 */
using UnityEngine;

public class ToolsGfitItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel nameL;
    public UILabel numL;
}
