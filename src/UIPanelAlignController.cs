/*
 * Finds UIPanelAlign components by object name on every call and forwards show or hide to the
 * first match. The static instance is the last controller to wake.
 */
using UnityEngine;

/// <summary>
/// Shows and hides the scene's UIPanelAlign panels by object name.
/// </summary>
public class UIPanelAlignController : MonoBehaviour
{
    public static UIPanelAlignController instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowPanel(string _name)
    {
        GetPanel(_name).ShowPanel();
    }

    public void HidePanel(string _name)
    {
        GetPanel(_name).HidePanel();
    }

    UIPanelAlign GetPanel(string _name)
    {
        foreach (UIPanelAlign panel in FindObjectsOfType<UIPanelAlign>())
        {
            if (panel.name == _name)
            {
                return panel;
            }
        }
        return null;
    }
}
