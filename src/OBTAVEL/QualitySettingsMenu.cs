/*
 * Picks a quality level with increase and decrease buttons, from 0 to the last QualitySettings
 * index. Each step updates a fill bar and label and saves to PlayerPrefs. The level is applied
 * only when the menu is disabled. A static awake hook re-applies the saved level at startup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace OBTAVEL
{
    [AddComponentMenu("UI/OBTAVEL/Quality Settings Menu")]
    [DisallowMultipleComponent]
    public class QualitySettingsMenu : MonoBehaviour
    {
        private const string settingLevelPref = "QualitySettingsLevel";
        [AwakeStatic]
        public static void StaticAwake()
        {
            AwakeStatic.Done(typeof(QualitySettingsMenu));
            // load current level and reset it. Required because some windows devices reset their Settings after specified time.
            var currentLevel = QualitySettings.GetQualityLevel();
            // Defaults to the current level, so a missing pref changes nothing.
            var levelPref = PlayerPrefs.GetInt(settingLevelPref, currentLevel);
            // if level setting was changed
            if (levelPref != currentLevel)
            {
                QualitySettings.SetQualityLevel(levelPref, false); // set level setting from preferences
            }
        }

        public Text levelName;
        public RectTransform fillProgress;
        public PointerClickHandler increaseLevel;
        public PointerClickHandler decreaseLevel;
        protected int levelCount;
        public int targetLevel { get; set; }

        protected void Awake ()
        {
            // Holds the highest index, not the count. With 6 names it is 5, so level 3 fills 3/5 =
            // 0.6 of the bar.
            levelCount = QualitySettings.names.Length - 1;
            increaseLevel.click += IncreaseLevel;
            decreaseLevel.click += DecreseLevel;
        }

        protected void OnEnable()
        {
            SetLevel(QualitySettings.GetQualityLevel());
        }

        protected void OnDisable()
        {
            // The chosen level reaches QualitySettings only here. While the menu is open, steps
            // are only shown and saved.
            QualitySettings.SetQualityLevel(targetLevel);
        }

        public virtual string GetLevelName(int level)
        {
            return QualitySettings.names[level];
        }

        public void SetLevel(int level)
        {
            targetLevel = level;
            fillProgress.anchorMax = new Vector2((float)targetLevel / levelCount, 1);
            levelName.text = GetLevelName(targetLevel);
            // Saved on every step, so StaticAwake applies it next launch even if the menu was
            // never disabled.
            PlayerPrefs.SetInt(settingLevelPref, targetLevel);
        }

        public void IncreaseLevel(PointerEventData data = null)
        {
            if (targetLevel < levelCount)
            {
                SetLevel(targetLevel + 1);
            }
        }

        public void DecreseLevel(PointerEventData data = null)
        {
            if (targetLevel > 0)
            {
                SetLevel(targetLevel - 1);
            }
        }
    }
}
