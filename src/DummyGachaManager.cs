/*
 * Holds scene references for a gacha setup; its Init, InitFinished, Start and Update hooks are all
 * empty.
 */
using UnityEngine;

public class DummyGachaManager : ManagerBase<DummyGachaManager>
{
	public GameObject SausageGachaCamera;

	public CameraShake cameraShake;

	public Animator fallingSausage;
	public GameObject smokeParticle;

	public override void Init ()
	{
	}

	public override void InitFinished ()
	{
	}

	void Start () 
	{
	}

	void Update ()
	{
	}
}
