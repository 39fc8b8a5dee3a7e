using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the percent of the mission's time used as the fill of its Image.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public float progress;

    Image bar;

    void Start()
    {
        bar = GetComponent<Image>();
    }

    void Update()
    {
        bar.fillAmount = progress / 100f;
    }
}
