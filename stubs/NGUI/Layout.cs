// Stand-in for the NGUI UI toolkit: grid layout, scroll view, centering carousel and button messages.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;

    // Lays the active children out row by row (one row when maxPerLine is 0).
    public virtual void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int column = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, child.localPosition.z);
            i++;
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    Vector3 mStartPosition;

    void Awake()
    {
        mStartPosition = transform.localPosition;
    }

    // Scrolls back to where the view started.
    public void ResetPosition()
    {
        transform.localPosition = mStartPosition;
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    [System.NonSerialized] public OnCenterCallback onCenter;

    // The carousel is vertical: moves so that the child sits at world y 0, then reports it.
    public void CenterOn(Transform child)
    {
        transform.position = transform.position + new Vector3(0f, -child.position.y, 0f);
        if (onCenter != null) onCenter(child.gameObject);
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    public void OnClick()
    {
        GameObject receiver = target != null ? target : gameObject;
        receiver.SendMessage(functionName, gameObject);
    }
}
