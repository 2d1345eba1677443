// The Setting scene: sound, reminder and language buttons, the language list, credits and links.
using UnityEngine;

namespace Host
{
    public static class SettingScene
    {
        /// <summary>
        /// Builds everything under one UI Root that carries SettingManager and fills that manager's
        /// fields with the labels, the CreditRoll button and both windows, so those fields refer to
        /// scene objects only after Build has run.
        /// </summary>
        public static void Build()
        {
            Transform root = Make.Obj("UI Root").transform;
            SettingManager setting = root.gameObject.AddComponent<SettingManager>();
            GameObject target = root.gameObject;
            // Sound, Reminder and Language each get a Label child under the button's transform,
            // and SettingManager keeps that label rather than the button.
            setting.soundLabel = Make.Label("Label", Make.Button("Sound", root, target, "SoundBtnClick").transform);
            setting.reminderLabel = Make.Label("Label", Make.Button("Reminder", root, target, "ReminderBtnClick").transform);
            setting.languageLabel = Make.Label("Label", Make.Button("Language", root, target, "ChangeLanguage").transform);
            // Credit, Twitter, Facebook and Back are not stored anywhere; CreditRoll is the only
            // button kept, as creditRollBtn.
            Make.Button("Credit", root, target, "ShowCredit");
            setting.creditRollBtn = Make.Button("CreditRoll", root, target, "ShowCreditRoll");
            Make.Button("Twitter", root, target, "TwitterBtnClick");
            Make.Button("Facebook", root, target, "FacebookBtnClick");
            Make.Button("Back", root, target, "BackBtnClick");

            // The list fills its scroll view from the template row (named by index) when first opened.
            GameObject languages = Make.Obj("LanguageWindow", root, false);
            // LanguageSelectManager sits on the window object, and the row and Close buttons pass
            // that object, not root, as their target.
            LanguageSelectManager select = languages.AddComponent<LanguageSelectManager>();
            GameObject scroll = Make.Obj("Languages", languages.transform);
            scroll.AddComponent<UIScrollView>();
            select.scrollTran = scroll.transform;
            select.template = Make.Button("Row", scroll.transform, languages, "SelectLanguage");
            Make.Label("Label", select.template.transform);
            Make.Button("Close", languages.transform, languages, "CloseWindow");
            setting.languageSelectWindow = languages;

            // The credit window repeats the pattern with CreditManager; its Close uses the same
            // handler name, CloseWindow, but passes credit as its target instead of languages.
            GameObject credit = Make.Obj("CreditWindow", root, false);
            credit.AddComponent<CreditManager>();
            Make.Button("Close", credit.transform, credit, "CloseWindow");
            setting.creditWindow = credit;
        }
    }
}
