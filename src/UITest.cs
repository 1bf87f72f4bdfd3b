/*
 * Test driver for ScrollGrid: it fills a grid with 20 items at start and on U, and jumps to index
 * 5 on I.
 */
using UnityEngine;


public class UITest : MonoBehaviour
{
    public ScrollGrid sg;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.U))
        {
            sg.SetGrid(20, setItem);
        }
        else if (Input.GetKeyDown(KeyCode.I))
        {
            sg.GotoIndex(5);
        }
    }

    void Start()
    {
        sg.SetGrid(20, setItem);


    }

    void setItem(Transform[] t, int start, int end)
    {
        for (int i = 0; i < t.Length; i++)
        {
            // Names each item by its absolute index; for example, start 6 and i 2 give "item 8".
            t[i].name = "item " + (start + i);
        }
    }
}
