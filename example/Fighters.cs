/*
 * Registers objects with Host: one per distinct PrefabName in SAUSAGE_DATA_LIST, a Kushi object,
 * and a party3 object with a nested joint path. Create builds a fighter from its number by looking
 * up its prefab name at index no - 1. It wires a SausageSetting and a SausageEffectController to
 * the same body and effect objects, and a few numbers get extra named children.
 */
using System.Collections.Generic;
using UnityEngine;

// Blank placeholder fighters (the art is missing): every SAUSAGE_DATA_LIST prefab, the skewer and the party3 rig.
public static class Fighters
{
	public static void Register()
	{
		// HashSet.Add returns false for a name already seen. Only the first data entry with a
		// given PrefabName registers, and its No is the one built.
		HashSet<string> done = new HashSet<string>();
		foreach (SausageData data in CommonConst.SAUSAGE_DATA_LIST)
			if (done.Add(data.PrefabName)) Host.RegisterPrefab(data.PrefabName, Create(data.No));
		Host.RegisterPrefab("Prefabs/Kushi", new GameObject("Kushi"));
		GameObject party3 = new GameObject("party3");
		Build.Add<Animator>(Build.Child(party3, "brenda_frank"));
		Build.Child(party3, "brenda_frank/Frank_Brenda_Global_Pos/Frank_Ctrl_Main/Frank_Joint_05");
		Host.RegisterPrefab("Prefabs/Sausage/party3", party3);
	}

	/// <summary>A new scene placeholder of fighter No: [0] Armature/tail (Rigidbody), body (struck), effect (inactive,
	/// its particles shrunk by SausageEffectController in Select and Collection).</summary>
	public static GameObject Create(int no)
	{
		// no is 1-based: no 1 reads SAUSAGE_DATA_LIST[0], and 0 or a number past the list's count
		// throws.
		string path = CommonConst.SAUSAGE_DATA_LIST[no - 1].PrefabName;
		// The name is the last path segment, so "Prefabs/Sausage/party3" gives party3. With no
		// slash, LastIndexOf returns -1 and the whole path is kept.
		GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		Rigidbody tail = Build.Comp<Rigidbody>(root, "Armature/tail");
		GameObject body = Build.Child(root, "body");
		Build.Add<MeshRenderer>(body);
		GameObject effect = Build.Child(root, "effect", false);
		Build.Add<ParticleSystem>(effect);
		Build.Add<ParticleScaler>(effect);
		SausageSetting setting = root.AddComponent<SausageSetting>();
		setting.sausageNo = no;
		setting.mesh = new GameObject[] { body };
		setting.particle = new GameObject[] { effect };
		setting.tailRigid = tail;
		// One Rigidbody serves as both tailRigid and hitRigid.
		setting.hitRigid = tail;
		SausageEffectController effects = root.AddComponent<SausageEffectController>();
		effects.particleList = new GameObject[] { effect };
		effects.collectionParticleList = new GameObject[0];
		// Fighters 26, 33, 37, 38, 40 and 41 get extra children at fixed paths. Only 26 gets a
		// ParticleSystem and only 38 gets an Animator.
		if (no == 26) Build.Comp<ParticleSystem>(root, "BurningSalami/joint3/WFXMR_Fire Natural Circle (No Smoke)");
		if (no == 33) Build.Child(root, "Americandog/americandog/kushi", false);
		if (no == 40) Build.Child(root, "kiritanpo");
		if (no == 41) Build.Child(root, "Potato");
		if (no == 37) Build.Child(root, "party1");
		if (no == 38) Build.Comp<Animator>(root, "douche");
		return root;
	}
}
