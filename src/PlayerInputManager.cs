/*
 * Controls one fighter. SetSausage or SetTutorialLog spawns the models and loads the stats.
 * OnPress marks a hold. While the battle is in PLAY, Update counts down the current attack window
 * and charges power during the hold, and every frame for an NPC PLAYER2. Releasing calls Action,
 * which picks a quick or charged attack from the hold time, pushes the tail rigidbody, triggers
 * animations and sets the state. Damage and Heal keep hp in range, and Damage writes the match
 * outcome to BattleManager when hp runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerInputManager : MonoBehaviour {

  /// <summary>
  /// Any state other than WAIT lasts for nowAttackTime seconds and then drops back to WAIT. ATTACK1
  /// is the quick attack, ATTACK2 a charged attack below full power, and FULL_ATTACK a charged
  /// attack at MaxPower.
  /// </summary>
  public enum State
  {
    WAIT,
    ATTACK1,
    ATTACK2,
    FULL_ATTACK,
    STOP,
  }

  public GameObject player;
  public PlayerKind playerKind;
  public Vector3 playerPosition;
  public Vector3 attackDir;
  public Animation tutorialAnim;

  [SerializeField]
  private SausageData sausageData;

  [Header("現在のソーセージのデータ")]
  private float maxHp;
  [SerializeField]
  private float hp;
  [SerializeField]
  private float power;
  private float attack;
  private float powerChargeSpeed;
  private float swingPitchValue;
  private int destroyCount;
  private GameObject brenda;

  public float MaxHp
  {
    get
    {
      return maxHp;
    }
  }
  public float Hp
  {
    get
    {
      return hp;
    }
    set
    {
      hp = value;
    }
  }
  /// <summary>
  /// Fixed at 100. Update clamps power to exactly this value, which is what lets Action compare
  /// power == MaxPower.
  /// </summary>
  public float MaxPower
  {
    get
    {
      return 100;
    }
  }
  public float SwingPitch
  {
    get
    {
      return sausageData.SwingPitch;
    }
  }
  public int DestroyCount
  {
    get
    {
      return sausageData.DestroyCount;
    }
  }
  public int SausageNo
  {
    get
    {
      return sausageData.No;
    }
  }
  public int ShowType
  {
    get
    {
      return sausageData.ShowType;
    }
  }

  /// <summary>
  /// The setter floors power at 0 but does not cap it. Update applies the upper clamp itself.
  /// </summary>
  public float Power
  {
    get
    {
      return power;
    }
    set
    {
      power = value;
      if (power < 0) power = 0;
    }
  }

  public float Attack
  {
    get
    {
      return attack;
    }
  }

  public float PowerChargeSpeed
  {
    get
    {
      return powerChargeSpeed;
    }
  }

  /// <summary>
  /// The power held at the moment of the last Action, kept because Action resets power to 0 right
  /// after.
  /// </summary>
  public float PrevPower
  {
    get
    {
      return prevPower;
    }
  }

  private float prevPower;
  /// <summary>
  /// Seconds since the current press began. Action treats 0.5 seconds (FAKE_TIME) or less as a
  /// quick attack.
  /// </summary>
  private float tapTime;
  private bool isTapDown;

  /// <summary>
  /// How long, in seconds, a non-WAIT state lasts. Sausage number 37 uses 1.5 instead.
  /// </summary>
  private const float ATTACKTIME = 0.3f;
  private float nowAttackTime;

  private GameObject playerObj;
  private Rigidbody tailRigid;
  private Animator hand;
  private TrailManager trailManager;
  private GameObject sausage;
  private bool isShowSkill = false;

  private const float FAKE_TIME = 0.5f;

  public Animator Hand
  {
    get
    {
      return hand;
    }
  }

  public Rigidbody TailRigid
  {
    get
    {
      return tailRigid;
    }
  }

  void Awake()
  {
    _state = State.WAIT;
    tapTime = 0;
    isTapDown = false;
  }

  private State _state;
  public State state
  {
    get
    {
      return _state;
    }
  }

  /// <summary>
  /// Only entering a non-WAIT state restarts the countdown. Update then ends it.
  /// </summary>
  void ChangeState(State value)
  {
    _state = value;
    if (_state != State.WAIT)
    {
      if (SausageNo == 37)
      {
        nowAttackTime = 1.5f;
      }
      else
      {
        nowAttackTime = ATTACKTIME;
      }
    }
  }

  public GameObject Sausage
  {
    get
    {
      return sausage;
    }
  }

  /// <summary>
  /// Adds the amount and caps hp at MaxHp. Example: hp 90, MaxHp 100, Heal(20) gives 100.
  /// </summary>
  public void Heal(int value)
  {
    hp += value;
    if (hp > MaxHp)
    {
      hp = MaxHp;
    }
  }

  public bool IsDead()
  {
    if (hp <= 0)
    {
      return true;
    }
    
    return false;
  }

  /// <summary>
  /// Subtracts the damage. If hp ends at or below 0, it clamps hp to 0 and sets the result: PLAYER1
  /// dying gives RESULT_LOSE in single or collabo mode and PLAYER_2_WIN otherwise. PLAYER2 dying
  /// gives RESULT_WIN, TUTORIAL_WIN or PLAYER_1_WIN by mode. It returns true whenever hp ends at or
  /// below 0.
  /// </summary>
  public bool Damage(int damage)
  {
    bool isDestroy = false;

    hp -= damage;

    if (GameMain.playMode == PlayMode.TUTORIAL && playerKind == PlayerKind.PLAYER2)
    {
      tutorialAnim.Play("LogHit");
    }

    if (hp <= 0)
    {
      hp = 0;

      if (playerKind == PlayerKind.PLAYER1)
      {
      
        if(GameMain.playMode == PlayMode.SINGLE_MODE ||
          GameMain.playMode == PlayMode.COLLABO_MODE)
        {
          ManagerBase<BattleManager>.Instance.gameState = BattleManager.GameState.RESULT_LOSE;
        }
        else
        {
          ManagerBase<BattleManager>.Instance.gameState = BattleManager.GameState.PLAYER_2_WIN;
        }
      }
      else
      {
        if (GameMain.playMode == PlayMode.SINGLE_MODE ||
        GameMain.playMode == PlayMode.COLLABO_MODE)
        {
          ManagerBase<BattleManager>.Instance.gameState = BattleManager.GameState.RESULT_WIN;
        }
        else if (GameMain.playMode == PlayMode.TUTORIAL)
        {
          ManagerBase<BattleManager>.Instance.gameState = BattleManager.GameState.TUTORIAL_WIN;
        }
        else
        {
          ManagerBase<BattleManager>.Instance.gameState = BattleManager.GameState.PLAYER_1_WIN;
        }
      }
      isDestroy = true;
    }

    return isDestroy;
  }

  // Use this for initialization
  void Start ()
  {
    
  }

  // Update is called once per frame
  void Update ()
  {
    // Outside PLAY nothing here runs, so the attack timer and the power charge both freeze.
    if (ManagerBase<BattleManager>.Instance.gameState == BattleManager.GameState.PLAY)
    {
      //攻撃の経過時間を減らす
      if (nowAttackTime > 0)
      {
        nowAttackTime -= Time.deltaTime;

        if (nowAttackTime <= 0)
        {
          // This sets _state directly rather than through ChangeState, so the timer stays at or
          // below 0 until the next attack.
          _state = State.WAIT;
        }
      }

      //パワーゲージを貯める
      float value = 0;
      if (isTapDown)
      {
        tapTime += Time.deltaTime;

        // The cue fires only on the frame that crosses the cap. Example: power 98 plus a charge of
        // 3 reaches 101, so it plays once. On later frames power is already 100 and power <
        // MaxPower fails.
        if (power < MaxPower && power + Time.deltaTime * PowerChargeSpeed >= MaxPower)
        {
          ManagerBase<SoundManager>.Instance.PlaySe("MAGIC SPELL Distinct Thrust Bright Pad Subtle (stereo)", 1f, 1f);
        }
        value = Time.deltaTime * PowerChargeSpeed;

        //残りHpが一定以下のパワーチャージアップ
        if (sausageData.ConditionType == SkillConditionType.GOING_HP &&
          sausageData.SkillType == (int)CommonConst.SkillType.Charge)
        {
          // Example: hp 25 and maxHp 80 give 0.3125, which rounds to 31. The boost applies if
          // ConditionValue is 31 or more. If the skill value is 50, this frame's charge becomes
          // 1.5 times as large.
          float hpRate = hp / maxHp;
          if (Mathf.RoundToInt( hpRate * 100) <= sausageData.ConditionValue)
          {
            // In single mode with gameMode UPDATE, the NPC's skill value is computed from the
            // battle's NPC level. Every other case uses CalcSkillValue(true, 0).
            if (playerKind == PlayerKind.PLAYER2 && GameMain.playMode == PlayMode.SINGLE_MODE && GameMain.gameMode == GameMode.UPDATE)
            {
              // Bonus is a percentage of this frame's charge, kept fractional like the charge.
              value += value * sausageData.CalcSkillValue(false, ManagerBase<BattleManager>.Instance.NpcLv) / 100;
            }
            else
            {
              value += value * sausageData.CalcSkillValue(true, 0) / 100;
            }
            // isShowSkill is never cleared in this class, so the skill text appears only once for
            // this component.
            if (!isShowSkill)
            {
              ManagerBase<BattleManager>.Instance.ShowSkillText(playerKind,
                CommonFunc.GetLocalizeText(sausageData.SausageSkillName));
              isShowSkill = true;
              ManagerBase<BattleManager>.Instance.ShowDebugLog(playerKind + " 残りHpが一定以下のパワーチャージアップ");
            }
          }
        }

        power += value;
        // Clamping to exactly MaxPower keeps Action's equality checks working.
        if (power > MaxPower) power = MaxPower;
      }


      // In single-player and collabo modes PLAYER2 is the NPC and charges every frame without a tap. This
      // block adds on top of the tap charge above, so a held tap would charge twice.
      if (playerKind == PlayerKind.PLAYER2)
      {
        if (GameMain.playMode == PlayMode.SINGLE_MODE ||
          GameMain.playMode == PlayMode.COLLABO_MODE)
        {
          tapTime += Time.deltaTime;
          value = Time.deltaTime * PowerChargeSpeed;

          //残りHpが一定以下のパワーチャージアップ
          if (sausageData.ConditionType == SkillConditionType.GOING_HP &&
            sausageData.SkillType == (int)CommonConst.SkillType.Charge)
          {
            float hpRate = hp / maxHp;
            if (Mathf.RoundToInt(hpRate * 100) <= sausageData.ConditionValue)
            {
              if (playerKind == PlayerKind.PLAYER2 && GameMain.playMode == PlayMode.SINGLE_MODE && GameMain.gameMode == GameMode.UPDATE)
              {
                value += value * sausageData.CalcSkillValue(false, ManagerBase<BattleManager>.Instance.NpcLv) / 100;
              }
              else
              {
                value += value * sausageData.CalcSkillValue(true, 0) / 100;
              }
              if (!isShowSkill)
              {
                ManagerBase<BattleManager>.Instance.ShowSkillText(playerKind,
                  CommonFunc.GetLocalizeText(sausageData.SausageSkillName));
                isShowSkill = true;
                ManagerBase<BattleManager>.Instance.ShowDebugLog(playerKind + " 残りHpが一定以下のパワーチャージアップ");
              }
            }
          }

          power += value;
          if (power > MaxPower) power = MaxPower;
        }
      }
    }
  }

  /// <summary>
  /// Loads the fixed tutorial data instead of a selected sausage. maxHp and attack come from the
  /// raw MaxHp and Attack values, while hp starts at CalcMaxHp.
  /// </summary>
  public void SetTutorialLog()
  {
    sausageData = CommonConst.TUTORIAL_LOG;
    maxHp = sausageData.MaxHp;
    attack = sausageData.Attack;
    gameObject.GetComponent<UISprite>().rightAnchor.absolute = 960;
    hp = sausageData.CalcMaxHp;
    power = 0;
  }

  public void SetSausage()
  {
    // A second call, such as between rounds, only resets power. The spawned objects, stats and hp
    // are kept.
    if (playerObj != null)
    {
      power = 0;
      return;
    }
    //プレイヤープレファブ設定
    playerObj = Instantiate(player, playerPosition, player.transform.rotation);
    if (playerKind == PlayerKind.PLAYER1)
    {
      playerObj.name = "player1";
    }
    else
    {
      playerObj.name = "player2";
    }
    // Action fires its attack triggers on this Animator, so the player prefab's first child must
    // carry one.
    hand = (playerObj.transform.GetChild(0)).GetComponent<Animator>();

    //ソーセージプレファブ設定

    sausage = null;
    if (playerKind == PlayerKind.PLAYER1)
    {
      //データ
      sausageData = CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage];
      maxHp = sausageData.CalcMaxHp;
      attack = sausageData.CalcAttack;
      powerChargeSpeed = sausageData.CalcPowerChargeSpeed;
      
      //傾き
      playerObj.transform.SetEulerAnglesY(180);

      //ヘッド
      if (GameMain.player1Sausage == 14)
      {
        sausage  = Instantiate(ManagerBase<BattleManager>.Instance.lapchon);
      }
      else
      {
        sausage = Instantiate(Resources.Load(CommonConst.SAUSAGE_DATA_LIST[GameMain.player1Sausage].PrefabName)) as GameObject;
      }
      tailRigid = sausage.GetComponent<SausageSetting>().tailRigid;
      // The tag and the HitAttack component mark which side the hit body belongs to.
      sausage.GetComponent<SausageSetting>().hitRigid.tag = "Player";
      sausage.GetComponent<SausageSetting>().hitRigid.gameObject.AddComponent<HitAttack>();

      //ストーリーの1Pパワーマックスにする
      if (GameMain.playMode == PlayMode.SINGLE_MODE ||
        GameMain.playMode == PlayMode.COLLABO_MODE)
      {
        gameObject.GetComponent<UISprite>().rightAnchor.absolute = 960;
      }
    }
    else
    {
      //データ
      sausageData = CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage];

      //傾き
      playerObj.transform.SetEulerAnglesY(0);

      //ヘッド
      if (GameMain.player2Sausage == 14)
      {
        sausage = Instantiate(ManagerBase<BattleManager>.Instance.lapchon);
      }
      else
      {
        sausage = Instantiate(Resources.Load(CommonConst.SAUSAGE_DATA_LIST[GameMain.player2Sausage].PrefabName)) as GameObject;
      }
      // On PLAYER2 a missing tail leaves tailRigid unset, and the trail below is then skipped as
      // well.
      if (sausage.GetComponent<SausageSetting>().tailRigid != null)
      {
        tailRigid = sausage.GetComponent<SausageSetting>().tailRigid.GetComponent<Rigidbody>();
        sausage.GetComponent<SausageSetting>().hitRigid.tag = "Player2";
        sausage.GetComponent<SausageSetting>().hitRigid.gameObject.AddComponent<HitAttack>();
      }

      if (GameMain.playMode == PlayMode.SINGLE_MODE ||
        GameMain.playMode == PlayMode.COLLABO_MODE)
      {
        // The NPC side loses touch input through its collider and is driven by NpcManager. Its
        // stats scale with the battle's NPC level times the sausage's NPC rates.
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<NpcManager>().enabled = true;

        //HPを変更
        maxHp = sausageData.CalcNpcMaxHp(ManagerBase<BattleManager>.Instance.NpcLv) * sausageData.NpcHpRate;
        attack = sausageData.CalcNpcAttack(ManagerBase<BattleManager>.Instance.NpcLv) * sausageData.NpcAttackRate;
        powerChargeSpeed = sausageData.CalcNpcPowerChargeSpeed(ManagerBase<BattleManager>.Instance.NpcLv);
      }
      else
      {
        maxHp = sausageData.CalcMaxHp;
        attack = sausageData.CalcAttack;
        powerChargeSpeed = sausageData.CalcPowerChargeSpeed;
      }
    }
    
    //トレイルイフェクト設定
    if (tailRigid != null)
    {
      GameObject trail = Instantiate(ManagerBase<BattleManager>.Instance.trail);
      trail.transform.parent = tailRigid.transform;
      trail.transform.localPosition = Vector3.zero;
      trail.transform.localScale = Vector3.one;
      trail.SetActive(true);
      trailManager = trail.GetComponent<TrailManager>();
    }

    //ソーセージのパラメータを決める
    if (playerKind != PlayerKind.PLAYER1 || GameMain.playMode != PlayMode.SINGLE_MODE || ManagerBase<BattleManager>.Instance.WinCount == 0)
    {
      hp = maxHp;
    }
    power = 0;

    //ソーセージを配置
    sausage.transform.parent = playerObj.transform.Find("PlayerSausage");
    sausage.transform.localEulerAngles = Vector3.zero;
    sausage.transform.localScale = Vector3.one;
    sausage.transform.localPosition = Vector3.zero;


    // Sausages 33, 40 and 41 swap the fork for the kushi object. Sausage 38 hides the fork and is
    // moved to the player root. Sausage 37 hides the fork and is mounted on a joint of an extra
    // prefab.
    if (sausage.GetComponent<SausageSetting>().sausageNo == 33 ||
       sausage.GetComponent<SausageSetting>().sausageNo == 40 ||
      sausage.GetComponent<SausageSetting>().sausageNo == 41)
    {
      sausage.transform.parent.Find("ForkTopPivot/fork").gameObject.SetActive(false);
      sausage.transform.parent.Find("ForkTopPivot/kushi").gameObject.SetActive(true);
    }
    else if (sausage.GetComponent<SausageSetting>().sausageNo == 38)
    {
      sausage.transform.parent.Find("ForkTopPivot/fork").gameObject.SetActive(false);
      sausage.transform.parent = playerObj.transform;
      sausage.transform.SetLocalEulerAnglesX(0);
    }
    else if (sausage.GetComponent<SausageSetting>().sausageNo == 37)
    {
      sausage.transform.parent.Find("ForkTopPivot/fork").gameObject.SetActive(false);

      // brenda is placed under the player object. Action fires its "attack" trigger for sausage
      // 37, so this must have run first.
      brenda = Instantiate(Resources.Load("Prefabs/Sausage/party3")) as GameObject;
      brenda.transform.parent = sausage.transform.parent.parent;
      brenda.transform.localPosition = Vector3.zero;
      brenda.transform.localScale = Vector3.one;
      brenda.transform.localEulerAngles = Vector3.zero;

      sausage.transform.parent = brenda.transform.Find("brenda_frank/Frank_Brenda_Global_Pos/Frank_Ctrl_Main/Frank_Joint_05");
      sausage.transform.localPosition = Vector3.zero;
      sausage.transform.localScale = Vector3.one;
      sausage.transform.localEulerAngles = Vector3.zero;

      // Outside collabo mode, sausage 37 moves the whole player object to fixed spots at x -4 or x
      // 4, with y -2.
      if (GameMain.playMode != PlayMode.COLLABO_MODE)
      {
        if (playerKind == PlayerKind.PLAYER1)
        {
          //プレイヤー1
          playerObj.transform.position = new Vector3(-4, -2, 0);
        }
        else
        {
          //プレイヤー2
          playerObj.transform.position = new Vector3(4, -2, 0);
          sausage.transform.Find("party1").SetLocalPosition(-2, -0.4f, -0.9f);
          sausage.transform.Find("party1").SetLocalEulerAngles(59, -0.4f, 120);
        }
      }
    }

    sausage.gameObject.SetActive(true);
  }

  /// <summary>
  /// A press restarts the hold timer. A release fires Action and then zeroes power. Presses outside
  /// PLAY are ignored.
  /// </summary>
  public void OnPress(bool isPressed)
  {
    if (ManagerBase<BattleManager>.Instance.gameState != BattleManager.GameState.PLAY)
    {
      return;
    }


    if (isPressed)
    {
      tapTime = 0;
      isTapDown = true;
    }
    else
    {
      isTapDown = false;
      Action();
      power = 0;
    }
  }

  /// <summary>
  /// The volume parameter is ignored; the sound plays at SwingPitch pitch.
  /// </summary>
  IEnumerator PlayDelaySound(string seName, float volume, float delay)
  {
    yield return new WaitForSeconds(delay);

    ManagerBase<SoundManager>.Instance.PlaySe(seName, SwingPitch, 1.0f);
  }

  /// <summary>
  /// Sausage 38 always plays a random punch animation and sets ATTACK2 or FULL_ATTACK, with no
  /// impulse. Otherwise a hold of 0.5 seconds or less makes a quick attack with a fixed impulse of
  /// half of attackDir. A longer hold scales the impulse by power/MaxPower: power 60 gives 0.6
  /// times attackDir, and full power also shows the trail. Every branch ends by clearing tapTime,
  /// recording prevPower and zeroing power.
  /// </summary>
  public void Action()
  {
    if (ManagerBase<BattleManager>.Instance.gameState != BattleManager.GameState.PLAY)
    {
      return;
    }

    //ダウチェ用
    if (sausageData.No == 38)
    {
      string[] animes =
      {
        "right_punch",
        "left_punch",
        "head_attack",
      };
      sausage.transform.Find("douche").GetComponent<Animator>().SetTrigger(animes[UnityEngine.Random.Range(0, animes.Length)]);

      // Random.Range with int arguments excludes the upper bound, so this is a 1-in-3 chance.
      if (UnityEngine.Random.Range(0, 3) == 0)
      {
        StartCoroutine(PlayDelaySound("Douche", 1.0f, 0.7f));
      }
      else
      {
        StartCoroutine(PlayDelaySound("Swing01@16", SwingPitch, 0.7f));
      }

      if (power == MaxPower)
      {
        ChangeState(State.FULL_ATTACK);
      }
      else
      {
        ChangeState(State.ATTACK2);
      }      
    }
    else if (tapTime <= FAKE_TIME)
    {
      if (sausageData.No == 37)
      {
        brenda.transform.Find("brenda_frank").GetComponent<Animator>().SetTrigger("attack");
      }

      tailRigid.AddForce(attackDir * 0.5f, ForceMode.Impulse);
      hand.SetTrigger(sausageData.AttackAction1);
      if (sausageData.Attack1MoveValue != 0)
      {
        // The lunge is mirrored for the other side. Example: playerPosition.x -3 with a move of 1
        // tweens to -2 and then back to -3 after 0.2 seconds. iTween.Stop cancels any earlier
        // lunge first so two tweens don't compete.
        float moveValue = sausageData.Attack1MoveValue;
        if (playerKind != PlayerKind.PLAYER1)
        {
          moveValue *= -1;
        }
        iTween.Stop(playerObj);
        iTween.MoveTo(playerObj, iTween.Hash("x", playerPosition.x + moveValue, "easetype", "easeOutQuad", "time", 0.2f));
        iTween.MoveTo(playerObj, iTween.Hash("x", playerPosition.x, "easetype", "easeOutQuad", "time", 0.2f, "delay", 0.2f));
      }

      ChangeState(State.ATTACK1);
    }
    else
    {
      if (sausageData.No == 37)
      {
        brenda.transform.Find("brenda_frank").GetComponent<Animator>().SetTrigger("attack");

        if (UnityEngine.Random.Range(0, 3) == 0)
        {
          ManagerBase<SoundManager>.Instance.PlaySe("Frank", 1.0f, 1.0f);
        }
        else if (power == MaxPower)
        {
          ManagerBase<SoundManager>.Instance.PlaySe("Swing01@16", SwingPitch, 1.0f);
        }
        else
        {
          ManagerBase<SoundManager>.Instance.PlaySe("SwordAttack_01", SwingPitch, 1.0f);
        }
      }
      else if (power == MaxPower)
      {
        ManagerBase<SoundManager>.Instance.PlaySe("Swing01@16", SwingPitch, 1.0f);
      }
      else
      {
        ManagerBase<SoundManager>.Instance.PlaySe("SwordAttack_01", SwingPitch, 1.0f);
      }

      tailRigid.AddForce(attackDir * (power / MaxPower), ForceMode.Impulse);
      hand.SetTrigger(sausageData.AttackAction2);
      if (sausageData.Attack2MoveValue != 0)
      {
        float moveValue = sausageData.Attack2MoveValue;
        if (playerKind != PlayerKind.PLAYER1)
        {
          moveValue *= -1;
        }
        iTween.Stop(playerObj);
        iTween.MoveTo(playerObj, iTween.Hash("x", playerPosition.x + moveValue, "easeType", "easeOutQuad", "time", 0.2f));
        iTween.MoveTo(playerObj, iTween.Hash("x", playerPosition.x, "easeType", "easeOutQuad", "time", 0.2f, "delay", 0.2f));
      }
      if (power == MaxPower)
      {
        ChangeState(State.FULL_ATTACK);

        trailManager.ShowTrail();
      }
      else
      {
        ChangeState(State.ATTACK2);
      }
    }
    tapTime = 0;
    prevPower = power;
    power = 0;
  }

  /// <summary>
  /// The sausage and brenda objects sit under playerObj, so destroying it removes them too.
  /// </summary>
  public void DestroyPlayer()
  {
    if (playerObj != null)
    {
      Destroy(playerObj);
    }
  }
}
