/*
 * Runs a settings panel for language, sound effects and music, each a toggle shown through tabs
 * and a language label. Changes go into SettingData at once and are saved only when the panel is
 * disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionUI : DCAnimateClose
{

    public Text langaugeNameText;

    public DCTab soundStateTab;
    public DCTab musicStateTab;

    public GameObject lanOption;

    void OnEnable()
    {
        if (SettingData.Instance == null) return;

        lanOption.SetActive(true);

        UpdateUI();
    }

    void OnDisable()
    {
        if (SettingData.Instance == null) return;

        SettingData.Instance.SaveSetting();
    }

    void UpdateUI()
    {
        // Tab 0 means on and tab 1 means off.
        soundStateTab.TabSelect(SettingData.Instance.effectVolume > 0f ? 0 : 1);
        musicStateTab.TabSelect(SettingData.Instance.musicVolume > 0f ? 0 : 1);

        langaugeNameText.text = Localization.Get(SettingData.Instance.language);
    }

    public void ButtonAct_Langugage()
    {
        switch (SettingData.Instance.language)
        {
            // Korean switches to English; any other value, including English, switches to Korean.
            case "korean": SettingData.Instance.language = "english"; break;
            default: SettingData.Instance.language = "korean"; break;
        }
        Localization.language = SettingData.Instance.language;

        UpdateUI();
    }

    public void ButtonAct_Effect()
    {
        if (SettingData.Instance.effectVolume > 0f) SettingData.Instance.effectVolume = 0f;
        else SettingData.Instance.effectVolume = 1f;

        UpdateUI();

        // Effect volume is only announced through OnSettingChange with "effect", while music
        // volume is applied directly through MusicManager below.
        SettingData.Instance.OnSettingChange.doAction("effect");   
    }

    public void ButtonAct_Music()
    {
        if (SettingData.Instance.musicVolume > 0f) SettingData.Instance.musicVolume = 0f;
        else SettingData.Instance.musicVolume = 1f;
        
        MusicManager.setVolume(SettingData.Instance.musicVolume == 0f ? 0f : 1f,0f);
        UpdateUI();
    }
}
