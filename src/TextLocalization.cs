/*
 * Fills the attached Text with the localized string for key at start and again on each language
 * change, then unsubscribes on destroy.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class TextLocalization : MonoBehaviour {

    public string key;

    Text text;

    void Start() {
        text = GetComponent<Text>();

        // Subscribes even when no Text is found, in which case the handler does nothing.
        LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
        if (text) {
            text.text = LanguageManager.Instance.GetTextValue(key);
        }
    }

    void OnChangeLanguage(LanguageManager thislanguagemanager) {
        if (text) {
            text.text = LanguageManager.Instance.GetTextValue(key);
        }
    }

    void OnDestroy() {
        if (LanguageManager.HasInstance) {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

}
