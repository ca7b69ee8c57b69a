/*
 * Builds the Select scene when the host loads it by name. A PlayerSelectManager on the root gets
 * the coin label, two scroll views built by View, and an inactive fighter from
 * Fighters.Create(15), while the start and back buttons name its click handlers. Each view holds a
 * centring component and an inactive template entry with status labels, gauges and an animated
 * holder.
 */
using UnityEngine;

// The Select scene: a scroll list of owned fighters per player (child 0 is the template PlayerSelectManager copies).
public static class SelectScene
{
	public static void Register()
	{
		// RegisterScene stores the builder by key, so registering again replaces it.
		Host.RegisterScene("Select", Make);
	}

	static void Make()
	{
		GameObject root = Build.Obj("Select");
		PlayerSelectManager psm = root.AddComponent<PlayerSelectManager>();
		psm.coinLabel = Build.Label(root, "Coin/Label");
		psm.player1SelectView = View(root, "Player1/Player1Select");
		psm.player2SelectView = View(root, "Player2/Player2Select");
		psm.lapchon = Fighters.Create(15);
		psm.lapchon.name = "lapchon";
		psm.lapchon.SetActive(false);
		BattleScene.Btn(root, "StartBtn", "start_btn", "PlayerSelectManager.BtnStartClick");
		BattleScene.Btn(root, "BackBtn", "back_btn", "PlayerSelectManager.BtnBackClick");
	}

	/// <summary>The scroll view with its inactive template entry, parked off centre (y 2) until a `center`.</summary>
	static GameObject View(GameObject root, string path)
	{
		GameObject view = Build.Child(root, path);
		view.AddComponent<UICenterOnChild>();
		// Build.Child applies the active flag only to the last path part, so only the template is
		// deactivated here.
		GameObject item = Build.Child(view, "Template", false);
		item.transform.localPosition = new Vector3(0, 2, 0);
		GameObject status = Build.Child(item, "Status", false);
		Build.Label(status, "NameLabel");
		foreach (string gauge in new string[] { "Bar", "LifeGauge", "SpeedGauge", "PowerGauge" })
			BattleScene.Spr(status, gauge, "gauge");
		foreach (string label in new string[] { "LifeValue", "SpeedValue", "PowerValue", "SkillName", "SkillLabel" })
			Build.Label(status, label);
		GameObject holder = Build.Child(item, "Sausage/PlayerSausage/PlayerSausage");
		holder.AddComponent<Animator>();
		Build.Child(holder, "fork");
		// Under the holder, "fork" starts active and "kushi" starts inactive.
		Build.Child(holder, "kushi", false);
		item.AddComponent<SelectItem>();
		return view;
	}
}
