/*
 * Hooks child buttons named ButtonMenu, inactive ones included, to load the main menu, and shows
 * one arrow image at a time.
 */
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;



public class MapButtons : MonoBehaviour
{
  Image _selectedArrow;

  void Awake()
  {
    foreach (var t in GetComponentsInChildren<Transform>(true))
    {
      if (t.name == "ButtonMenu")
      {
        t.GetComponent<Button>().onClick.AddListener(() =>
          {
            SceneLoader.SwitchToScene(Scenes.MainMenu);
          });
      }
    }
  }

  /// <summary>
  /// Passing null only hides the current arrow.
  /// </summary>
  public void SetSelectedArrow(Image selectedArrow = null)
  {
    if (_selectedArrow)
      _selectedArrow.enabled = false;

    if (selectedArrow)
      selectedArrow.enabled = true;

    _selectedArrow = selectedArrow;
  }
}
