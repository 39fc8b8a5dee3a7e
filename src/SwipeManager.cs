using UnityEngine;

public enum Swipe
{
    Up,
    Down,
    Left,
    Right
}

/// <summary>
/// Watches the pointer and reports a swipe on release after a move longer than minSwipeLength,
/// along the longer axis (y grows upward).
/// </summary>
public class SwipeManager : MonoBehaviour
{
    public delegate void OnSwipeDelegate(Swipe direction, Vector2 swipeVelocity);
    public static event OnSwipeDelegate OnSwipeDetected;

    public float minSwipeLength = 50f;

    Vector2 startPosition;
    float startTime;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startPosition = Input.mousePosition;
            startTime = Time.time;
        }
        if (Input.GetMouseButtonUp(0))
        {
            Vector2 swipe = (Vector2)Input.mousePosition - startPosition;
            if (swipe.magnitude < minSwipeLength || OnSwipeDetected == null)
            {
                return;
            }
            Swipe direction;
            if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
            {
                direction = swipe.x > 0 ? Swipe.Right : Swipe.Left;
            }
            else
            {
                direction = swipe.y > 0 ? Swipe.Up : Swipe.Down;
            }
            OnSwipeDetected(direction, swipe / (Time.time - startTime));
        }
    }
}
