/*
 * Turns a collision of a tagged player body into a hit. It first checks the battle state, a shared
 * cooldown, both players' death state and the impact speed, then works out damage for the side
 * that struck. The attacker's power ratio times its attack is raised by the attacker's attack-up
 * skill, lowered by the defender's damage-down skill, and passed to the defender's
 * PlayerInputManager, which reports whether the defender died. The defender's Power is then
 * drained, a pooled effect is shown through EffectPoolManager and the struck rigidbody is knocked
 * back. A fatal hit runs DeadAnim, which slows time and, for most sausage entries, explodes the
 * loser's meshes.
 */
using UnityEngine;

public class HitAttack : MonoBehaviour
{

    /// <summary>
    /// Static, so one cooldown is shared by every HitAttack instance; a hit from either player
    /// blocks hits from both until it runs out. Only player 1's instance, present in every
    /// battle, counts it down, so it drops once a frame however many instances run.
    /// </summary>
    static float nextHitTime;

    bool		isDead;

    /// <summary>
    /// The shared cooldown is set to this many seconds after a hit lands. It can differ per
    /// instance, and whichever instance hits last decides the wait.
    /// </summary>
    public float hitIntervalTime = 1.0f;

    void Awake()
    {
        // Every instance's Awake zeroes the shared cooldown, so a battle begins with hits allowed.
        nextHitTime = 0.0f;
    }
    void Start()
    {
    }

    void Update()
    {
        if(nextHitTime > 0 && this.gameObject.tag == "Player") nextHitTime -= Time.deltaTime;
    }
    void OnCollisionEnter(Collision collision)
    {
		if( ManagerBase<BattleManager>.Instance.gameState != BattleManager.GameState.PLAY ) return;

        // Contacts only count while the battle is in its PLAY state. Contacts within the shared
        // cooldown of the last hit by either side are ignored.
        if (nextHitTime > 0) return;

        // Once either side is dead, no further damage is dealt.
        if (ManagerBase<BattleManager>.Instance.player1InputManager.IsDead() ||ManagerBase<BattleManager>.Instance.player2InputManager.IsDead() ) return;

        bool fullAttackFlg = false;

        // A body with a Rigidbody must move at 3 units per second or faster. Slower touches return
        // before the cooldown is set, so they do not use it up.
        if(GetComponent<Rigidbody>() !=  null)
        {
            if (GetComponent<Rigidbody>().velocity.magnitude < 3.0f) return;
        }

        int damage = 0;
        int	skillDamage = 0;
        int	skillDown = 0;
        // The tag picks the attacker. A collider tagged neither Player nor Player2 deals no damage
        // but still shows the effect, applies knockback and starts the cooldown.
        if (this.gameObject.tag == "Player")
        {
            // Player 1 cannot hit from the STOP state. A FULL_ATTACK state marks a full attack,
            // which changes the skill checks and the gauge drain below.
            if (ManagerBase<BattleManager>.Instance.player1InputManager.state == PlayerInputManager.State.STOP) return;
            if (ManagerBase<BattleManager>.Instance.player1InputManager.state == PlayerInputManager.State.FULL_ATTACK) fullAttackFlg = true;

            //ダメージを決める
            damage = Mathf.RoundToInt(ManagerBase<BattleManager>.Instance.player1InputManager.PrevPower / ManagerBase<BattleManager>.Instance.player1InputManager.MaxPower * ManagerBase<BattleManager>.Instance.player1InputManager.Attack);

			// The sound comes from the defender's sausage data and uses the damage before any
			// skill change. The 40 above is over 30, so HitSe2 plays.
			if( damage <= 30 ) {
				ManagerBase<SoundManager>.Instance.PlaySe( CommonConst.SAUSAGE_DATA_LIST[ GameMain.player2Sausage ].HitSe1 );
			}
			else {
				ManagerBase<SoundManager>.Instance.PlaySe( CommonConst.SAUSAGE_DATA_LIST[ GameMain.player2Sausage ].HitSe2 );
			}

            //スキル考慮
            if (CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].SkillType == (int)CommonConst.SkillType.AttackUp)
            {
                skillDamage = DamageUpSkillCheck(CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage], ManagerBase<BattleManager>.Instance.player1InputManager, damage, fullAttackFlg, true);
            }

            damage += skillDamage;

            if (CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].SkillType == (int)CommonConst.SkillType.DamageDown)
            {
                skillDown = DamageDownSkillCheck(CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage], ManagerBase<BattleManager>.Instance.player2InputManager, damage, fullAttackFlg, false);
            }

            damage -= skillDown;

            //ダメージを与える
            isDead = ManagerBase<BattleManager>.Instance.player2InputManager.Damage(damage);
            ManagerBase<BattleManager>.Instance.ShowDebugLog("Player1の攻撃 " + damage);

            // A normal hit drains the defender's Power by half the attacker's PrevPower, rounded
            // up and floored at 0, so PrevPower 7 takes 4. A full attack empties it.
            if (!fullAttackFlg)
            {
                ManagerBase<BattleManager>.Instance.player2InputManager.Power -= Mathf.CeilToInt(ManagerBase<BattleManager>.Instance.player1InputManager.PrevPower / 2.0f);
                if (ManagerBase<BattleManager>.Instance.player2InputManager.Power < 0) ManagerBase<BattleManager>.Instance.player2InputManager.Power = 0;
            }
            else
            {
                ManagerBase<BattleManager>.Instance.player2InputManager.Power = 0;
            }
        }
        else if (this.gameObject.tag == "Player2")
        {
            // Player 2 may hit from the STOP state only when its sausage entry has No 38.
            if (CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].No != 38 && ManagerBase<BattleManager>.Instance.player2InputManager.state == PlayerInputManager.State.STOP) return;
            if (ManagerBase<BattleManager>.Instance.player2InputManager.state == PlayerInputManager.State.FULL_ATTACK) fullAttackFlg = true;
			damage = Mathf.RoundToInt(ManagerBase<BattleManager>.Instance.player2InputManager.PrevPower / ManagerBase<BattleManager>.Instance.player2InputManager.MaxPower * ManagerBase<BattleManager>.Instance.player2InputManager.Attack);

			if( damage <= 30 ) {
				ManagerBase<SoundManager>.Instance.PlaySe( CommonConst.SAUSAGE_DATA_LIST[ GameMain.player1Sausage ].HitSe1 );
			}
			else {
				ManagerBase<SoundManager>.Instance.PlaySe( CommonConst.SAUSAGE_DATA_LIST[ GameMain.player1Sausage ].HitSe2 );
			}

            // The same steps as player 1 with the roles swapped. The isPlayer1 arguments pick the
            // side whose skill text is shown and decide whether the NPC level applies.
            if (CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].SkillType == (int)CommonConst.SkillType.AttackUp)
            {
                skillDamage = DamageUpSkillCheck(CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage], ManagerBase<BattleManager>.Instance.player2InputManager, damage, fullAttackFlg, false);
            }

            damage += skillDamage;

            if (CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].SkillType == (int)CommonConst.SkillType.DamageDown)
            {
                skillDown = DamageDownSkillCheck(CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage], ManagerBase<BattleManager>.Instance.player1InputManager, damage, fullAttackFlg, true);
            }

            damage -= skillDown;
            
            //ダメージを与える
            isDead = ManagerBase<BattleManager>.Instance.player1InputManager.Damage(damage);

            ManagerBase<BattleManager>.Instance.ShowDebugLog("Player2の攻撃 " + damage);

            if (!fullAttackFlg)
            {
                ManagerBase<BattleManager>.Instance.player1InputManager.Power -= Mathf.CeilToInt(ManagerBase<BattleManager>.Instance.player2InputManager.PrevPower / 2.0f);
                if (ManagerBase<BattleManager>.Instance.player1InputManager.Power < 0) ManagerBase<BattleManager>.Instance.player1InputManager.Power = 0;
            }
            else
            {
                ManagerBase<BattleManager>.Instance.player1InputManager.Power = 0;
            }
        }

        if (GetComponent<Rigidbody>() != null)
        {
            // Knockback is twice the attacker's velocity. The same vector, negated, is used as
            // Euler angles to turn the effect.
            Vector3 buttpow = GetComponent<Rigidbody>().velocity * 2.0f;

            // When every pooled effect is active, this returns null and the hit lands without an
            // effect.
            GameObject instance = ManagerBase<EffectPoolManager>.Instance.GetEffectObject(EffectPoolManager.EffectKind.HIT_EFFECT);
            if (instance != null)
            {
                instance.transform.position = collision.transform.position;
                instance.transform.rotation = Quaternion.Euler(-buttpow);
                instance.SetActive(true);
            }

            if (collision.rigidbody != null)
            {
                // The struck body gets an impulse of six times the attacker's velocity, so a
                // velocity of (0, 0, 5) pushes it by (0, 0, 30).
                collision.rigidbody.AddForce(buttpow * 3.0f, ForceMode.Impulse);
            }
        }
        else
        {
            // Without a Rigidbody, only the effect is shown, with no knockback.
            GameObject instance = ManagerBase<EffectPoolManager>.Instance.GetEffectObject(EffectPoolManager.EffectKind.HIT_EFFECT);
            if (instance != null)
            {
                instance.transform.position = collision.transform.position;
                instance.SetActive(true);
            }
        }

        nextHitTime = hitIntervalTime;
        // When player 2's sausage entry has No 38, the cooldown is 2 seconds no matter which side
        // hit.
        if (CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].No == 38) nextHitTime = 2.0f;

        if (isDead) DeadAnim(collision.gameObject);
    }

    /// <summary>
    /// Returns the amount to take off the damage for the defender's damage-down skill, or 0. It
    /// fires on a full attack when ConditionType is 4, or under GOING_HP when the defender's
    /// rounded HP percentage is at or below ConditionValue. The cut is damage times CalcSkillValue
    /// over 100, rounded, so 40 damage at value 25 gives 10.
    /// </summary>
    public int DamageDownSkillCheck(SausageData sausageData,PlayerInputManager inputManager,int damage, bool fullAttackFlg, bool isPlayer1)
    {
        int		result = 0;
        if (fullAttackFlg == true && sausageData.ConditionType == 4)
        {
            // Player 2's skill is scaled by the NPC level in single-player UPDATE mode. Every
            // other case calls CalcSkillValue(true, 0).
            if (isPlayer1 == false && GameMain.playMode == PlayMode.SINGLE_MODE && GameMain.gameMode == GameMode.UPDATE)
            {
                result = Mathf.RoundToInt(damage * sausageData.CalcSkillValue(false,ManagerBase<BattleManager>.Instance.NpcLv) / 100.0f);
            }
            else
            {
                result = Mathf.RoundToInt(damage * sausageData.CalcSkillValue(true,0) / 100.0f);
            }
            ManagerBase<BattleManager>.Instance.ShowDebugLog(isPlayer1 + "クリティカルヒットのダメージ軽減スキルにより-" + result);
			if (isPlayer1) ManagerBase<BattleManager>.Instance.ShowSkillText(PlayerKind.PLAYER1,CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
			else ManagerBase<BattleManager>.Instance.ShowSkillText(PlayerKind.PLAYER2,CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
        }
        else if (sausageData.ConditionType == SkillConditionType.GOING_HP)
        {
            // inputManager is the defender here, so the defender's own HP decides the condition.
            float hpRate = inputManager.Hp / inputManager.MaxHp;

            if (Mathf.RoundToInt(hpRate * 100) <= sausageData.ConditionValue)
            {
                if (isPlayer1 == false && GameMain.playMode == PlayMode.SINGLE_MODE && GameMain.gameMode == GameMode.UPDATE)
                {
                    result =Mathf.RoundToInt(damage * sausageData.CalcSkillValue(false,ManagerBase<BattleManager>.Instance.NpcLv) / 100.0f);
                }
                else
                {
                    result =Mathf.RoundToInt(damage * sausageData.CalcSkillValue(true,0) / 100.0f);
                }
                ManagerBase<BattleManager>.Instance.ShowDebugLog(isPlayer1 + " 残りHpが一定以下のダメージ軽減スキルにより-" + result);
				if (isPlayer1) ManagerBase<BattleManager>.Instance.ShowSkillText(PlayerKind.PLAYER1,CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
				else ManagerBase<BattleManager>.Instance.ShowSkillText(PlayerKind.PLAYER2,CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
            }
        }

        return result;
    }

    /// <summary>
    /// Mirrors DamageDownSkillCheck for the attacker. The bonus fires on a full attack when
    /// ConditionType is 1, or when the attacker's own HP percentage is low enough. It is damage
    /// times CalcSkillValue over 100, rounded. Each time it fires, it logs the bonus and shows the
    /// skill name for the attacker's side.
    /// </summary>
    public int DamageUpSkillCheck(SausageData sausageData, PlayerInputManager inputManager, int damage, bool fullAttackFlg, bool isPlayer1)
    {
        int		result = 0;

        if (fullAttackFlg == true && sausageData.ConditionType == 1)
        {
            if (isPlayer1 == false && GameMain.playMode == PlayMode.SINGLE_MODE && GameMain.gameMode == GameMode.UPDATE)
            {
                result = Mathf.RoundToInt(damage * sausageData.CalcSkillValue(false,ManagerBase<BattleManager>.Instance.NpcLv) / 100.0f);
            }
            else
            {
                result = Mathf.RoundToInt(damage * sausageData.CalcSkillValue(true,0) / 100.0f);
            }
            ManagerBase<BattleManager>.Instance.ShowDebugLog(isPlayer1 + " パワーゲージMaxによる攻撃力アップで追加ダメージ" + result);
			if (isPlayer1) ManagerBase<BattleManager>.Instance.ShowSkillText(PlayerKind.PLAYER1,CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
			else ManagerBase<BattleManager>.Instance.ShowSkillText(PlayerKind.PLAYER2,CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
        }
        else if (sausageData.ConditionType == SkillConditionType.GOING_HP)
        {
            float hpRate = inputManager.Hp / inputManager.MaxHp;

            if (Mathf.RoundToInt(hpRate * 100) <= sausageData.ConditionValue)
            {
                if (isPlayer1 == false && GameMain.playMode == PlayMode.SINGLE_MODE && GameMain.gameMode == GameMode.UPDATE)
                {
                    result = Mathf.RoundToInt(damage * sausageData.CalcSkillValue(false,ManagerBase<BattleManager>.Instance.NpcLv) / 100.0f);
                }
                else
                {
                    result = Mathf.RoundToInt(damage * sausageData.CalcSkillValue(true,0) / 100.0f);
                }
                ManagerBase<BattleManager>.Instance.ShowDebugLog(isPlayer1 + " 残りHpが一定以下による攻撃力アップで追加ダメージ" + result);
				if (isPlayer1) ManagerBase<BattleManager>.Instance.ShowSkillText(PlayerKind.PLAYER1,CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
				else ManagerBase<BattleManager>.Instance.ShowSkillText(PlayerKind.PLAYER2,CommonFunc.GetLocalizeText( sausageData.SausageSkillName ));
            }
        }

		return result;
    }

    /// <summary>
    /// Plays the death sequence for the side this instance's owner struck, where obj is the
    /// collided object. From here on, time runs at 0.3 speed, and the Exploder singleton is
    /// switched on before a target is chosen.
    /// </summary>
    public void DeadAnim(GameObject obj)
    {
        Time.timeScale = 0.3f;
        Exploder.ExploderUtils.SetActive(Exploder.Utils.ExploderSingleton.ExploderInstance.gameObject, true);

        Exploder.ExploderObject exploderObject = ManagerBase<BattleManager>.Instance.exploderObj;

        GameObject explodeObject = null;

        if (this.gameObject.tag == "Player")
        {
            // For No 37, ko is triggered on an Animator four parents up, and the sausage still
            // explodes. For No 38, ko is triggered on its douche child and the method returns, so
            // that sausage neither explodes nor sets Lose.
            if (CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].No == 37)
            {
                ManagerBase<BattleManager>.Instance.player2InputManager.Sausage.
                    transform.parent.parent.parent.parent.GetComponent<Animator>().SetTrigger("ko");
            }

            if (CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].No == 38)
            {
                ManagerBase<BattleManager>.Instance.player2InputManager.Sausage.
                    transform.Find("douche").GetComponent<Animator>().SetTrigger("ko");
                return;
            }

            // In the tutorial, the collided object itself is exploded. Otherwise every mesh of the
            // defender's SausageSetting is tagged, and the first mesh becomes the explosion
            // centre.
            if (GameMain.playMode == PlayMode.TUTORIAL)
            {
                explodeObject = obj;
                explodeObject.tag = "Exploder";
            }
            else
            {
				GameObject[] meshObj = ManagerBase<BattleManager>.Instance.player2InputManager.Sausage.GetComponent<SausageSetting>().mesh;
				for( int i = 0; i < meshObj.Length; i++ ) {
					meshObj[i].tag = "Exploder";
				}
				explodeObject = ManagerBase<BattleManager>.Instance.player2InputManager.Sausage.GetComponent<SausageSetting>().mesh[0].gameObject;
            }

            // The fragment count comes from the winning side's DestroyCount.
            exploderObject.TargetFragments = CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].DestroyCount;
        }
        else
        {
            if (CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].No == 37)
            {
                ManagerBase<BattleManager>.Instance.player1InputManager.Sausage.
                    transform.parent.parent.parent.parent.GetComponent<Animator>().SetTrigger("ko");
            }

			GameObject[] meshObj = ManagerBase<BattleManager>.Instance.player1InputManager.Sausage.GetComponent<SausageSetting>().mesh;
			for( int i = 0; i < meshObj.Length; i++ ) {
				meshObj[i].tag = "Exploder";
			}
			explodeObject = ManagerBase<BattleManager>.Instance.player1InputManager.Sausage.GetComponent<SausageSetting>().mesh[0].gameObject;

            exploderObject.TargetFragments = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].DestroyCount;
        }

        // This checks the sausage of the side that fell, which sits three levels below an Animator
        // unless it is No 37 on its own rig.
        if (GameMain.playMode != PlayMode.TUTORIAL && CommonConst.SAUSAGE_DATA_LIST[this.gameObject.tag == "Player" ? GameMain.player2Sausage : GameMain.player1Sausage].No != 37)
        {
            obj.transform.parent.parent.parent.GetComponent<Animator>().SetBool("Lose", true);
        }

        // Explode runs only after the targets are tagged and TargetFragments is set, centred on
        // the chosen object with a fixed radius of 1.5.
        exploderObject.transform.position = Exploder.ExploderUtils.GetCentroid(explodeObject);
        exploderObject.Radius = 1.5f;
        exploderObject.Explode();

    }


}
