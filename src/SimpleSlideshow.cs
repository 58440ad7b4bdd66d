using UnityEngine;

/// <summary>
/// Shows one child at a time; Next and Prev step through the children and wrap around. The count
/// is read on every step, so children added or removed later are taken into account.
/// </summary>
public class SimpleSlideshow : MonoBehaviour
{
    private int current;

    void Start()
    {
        Show(current);
    }

    public void Next()
    {
        Show(current + 1);
    }

    public void Prev()
    {
        Show(current - 1);
    }

    private void Show(int index)
    {
        int count = transform.childCount;
        if (count == 0)
        {
            return;
        }
        current = (index % count + count) % count;
        for (int i = 0; i < count; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == current);
        }
    }
}
