using UnityEngine;

/// <summary>
/// A panel that waits off screen, above its placed position, and slides there when shown.
/// </summary>
public class UIPanelAlign : MonoBehaviour
{
    static readonly Vector3 hiddenOffset = new Vector3(0, 2000, 0);

    Vector3 shownPos;
    Vector3 targetPos;

    void Awake()
    {
        shownPos = transform.localPosition;
        targetPos = shownPos + hiddenOffset;
        transform.localPosition = targetPos;
    }

    public void ShowPanel()
    {
        targetPos = shownPos;
    }

    public void HidePanel()
    {
        targetPos = shownPos + hiddenOffset;
    }

    void Update()
    {
        // Unscaled, so the panel still moves during slow motion and pause.
        transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, Mathf.Min(1f, Time.unscaledDeltaTime * 10f));
    }
}
