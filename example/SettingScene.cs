using UnityEngine;

// The Setting scene: sound, reminder and language buttons, the language picker and the credits on "UI Root".
public static class SettingScene
{
	public static void Register() { Host.RegisterScene("Setting", Make); }

	static void Make()
	{
		// The language picker finds "UI Root" by name and sends it "UpdateBtn".
		GameObject ui = Build.Obj("UI Root");
		SettingManager sm = ui.AddComponent<SettingManager>();
		sm.soundLabel = Build.Label(ui, "SoundBtn/Label");
		sm.reminderLabel = Build.Label(ui, "ReminderBtn/Label");
		sm.languageLabel = Build.Label(ui, "LanguageBtn/Label");
		string[] buttons = { "SoundBtn", "ReminderBtn", "LanguageBtn", "CreditBtn", "BackBtn", "CreditRollBtn" };
		string[] handlers = { "SoundBtnClick", "ReminderBtnClick", "ChangeLanguage", "ShowCredit", "BackBtnClick", "ShowCreditRoll" };
		for (int i = 0; i < buttons.Length; i++)
			Build.Button(ui, buttons[i], "SettingManager." + handlers[i]).spriteName = "btn";
		sm.creditRollBtn = ui.transform.Find("CreditRollBtn").gameObject;

		// Language picker: a row template under the scroll view, copied once per language on first show
		GameObject lang = sm.languageSelectWindow = Build.Child(ui, "LanguageSelectWindow", false);
		GameObject scroll = Build.Child(lang, "Scroll");
		scroll.AddComponent<UIScrollView>();
		GameObject row = Build.Button(scroll, "Row", "LanguageSelectManager.SelectLanguage").gameObject;
		Build.Label(row, "Label");
		LanguageSelectManager lm = lang.AddComponent<LanguageSelectManager>();
		lm.scrollTran = scroll.transform;
		lm.template = row;

		sm.creditWindow = Build.Child(ui, "CreditWindow", false);
		sm.creditWindow.AddComponent<CreditManager>();
		Build.Label(sm.creditWindow, "Label").text = "Sausage Fighters";
	}
}
