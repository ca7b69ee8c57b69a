using UnityEngine;

// Registers every scene builder and the prefabs that src/ loads through Resources.
public static class Scenes
{
	public static void RegisterAll()
	{
		Fighters.Register();
		TitleScene.Register();
		TutorialScene.Register();
		SelectScene.Register();
		BattleScene.Register();
		GachaScene.Register();
		TreasureScene.Register();
		CollectionScene.Register();
		SettingScene.Register();
		BuyGoldScene.Register();
	}
}
