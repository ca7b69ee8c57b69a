/*
 * While the battle is in PLAY, counts a timer down and calls Action on this GameObject's
 * PlayerInputManager each time the timer expires. The first action comes on the first PLAY frame.
 */
using UnityEngine;

public class NpcManager : MonoBehaviour {

    public PlayerInputManager playerInputManager;

    float nextAttackTime;

	// Use this for initialization
	void Awake () {
        nextAttackTime = 0.0f;
	}
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if(ManagerBase<BattleManager>.Instance.gameState == BattleManager.GameState.PLAY)
        {
            nextAttackTime -= Time.deltaTime;

            if(nextAttackTime <=0 )
            {
                // Each later action waits a random 2 to 4 seconds.
                nextAttackTime = Random.Range(2.0f, 4);

                GetComponent<PlayerInputManager>().Action();
            }
        }
	}
}
