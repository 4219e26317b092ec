/*
 * Sizes and places a bar at the fraction Value / MaxValue of its parent's width.
 */
using UnityEngine;

public class SimpleProgressBar : MonoBehaviour
{
    [SerializeField]
    private RectTransform bar;

    private RectTransform parent;

    private float value;

    public float Value
    {
        get { return value; }
        set
        {
            this.value = value;
            // MaxValue must be nonzero and Awake must have run first. Example: with a parent width
            // of 200 and Value 1 of 4, the width is 50 and x is Lerp(0, 200, 0.25) - 25 = 25.
            bar.sizeDelta = new Vector2((this.value / MaxValue)*parent.sizeDelta.x, bar.sizeDelta.y);
            bar.anchoredPosition = new Vector2(
                Mathf.Lerp(0, parent.sizeDelta.x, this.value / MaxValue) - bar.sizeDelta.x / 2,
                bar.anchoredPosition.y);
        }
    }

    public float MaxValue { get; set; }

    private void Awake()
    {
        parent = bar.parent.GetComponent<RectTransform>();
    }

	void Update ()
    {
	}
}
