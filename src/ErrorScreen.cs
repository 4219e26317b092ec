/*
 * Shows an error message, either as given with "<br>" turned into line breaks, or loaded from a
 * per-language text resource named by the error text. Whenever the screen is enabled, it plays an
 * attached AC sound if one exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;


public class ErrorScreen : UIScreen {

    public Text lblMessage;

    public bool useLocalizedText;

    private void OnEnable() {
        AC.Sound sound = GetComponent<AC.Sound>();
        if (sound) {
            sound.Play();
        }
    }

    public void ShowError(string errorText) {
        if (!useLocalizedText) {
            lblMessage.text = errorText.Replace("<br>", "\n");
            Open();
        }
        else {

            // Falls back to "ru" when no GameSettings is current.
            string lang = GameSettings.current ? GameSettings.current.MapLanguage(GameSettings.current.language) : "ru";

            // If the mapped language were "en" and errorText "timeout", this would load
            // InetrcomTexts/en/timeout.
            string path = "InetrcomTexts/" + lang + "/" + errorText;
            var txtFile = Resources.Load<TextAsset>(path);
            if (txtFile) {
                lblMessage.text = txtFile.text;
                Open();
            } else {
                // A missing resource is only logged, and the screen is not opened.
                Debug.LogError("No text ap path: " + path);
            }

           
        }
    }

}
