using UnityEngine;

// The Tutorial scene: the battle scene with a TutorialManager, tap hints and a log as player 2's target.
public static class TutorialScene
{
	public static void Register()
	{
		Host.RegisterScene("Tutorial", Make);
	}

	static void Make()
	{
		TutorialManager tm = Build.Obj("BattleManager").AddComponent<TutorialManager>();
		// Fill builds the usual battle scene around this manager and returns the object the hints
		// below are parented to.
		GameObject ui = BattleScene.Fill(tm);
		GameObject log = Build.Obj("Log");
		log.transform.position = new Vector3(2, 0, 0);
		Build.Add<MeshRenderer>(log);
		// Fill must already have set player2InputManager, or this line throws.
		tm.player2InputManager.tutorialAnim = log.AddComponent<Animation>();

		GameObject tap = Build.Obj("TutorialTap", ui, false);
		Build.Add<TweenScale>(BattleScene.Spr(tap, "Hand", "hand").gameObject);
		// Four ripples share one sprite, each with its own scale and alpha tween.
		foreach (string ripple in new string[] { "Ripple", "Ripple1", "Ripple2", "Ripple3" })
		{
			GameObject r = BattleScene.Spr(tap, ripple, "ripple").gameObject;
			Build.Add<TweenScale>(r);
			Build.Add<TweenAlpha>(r);
		}
		GameObject hold = BattleScene.Spr(ui, "TutorialHold", "tutorial_hold", false).gameObject;
		tm.tutorialObjList = new GameObject[] { tap, hold };
	}
}
