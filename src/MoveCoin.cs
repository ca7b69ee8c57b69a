/*
 * After a 1.5-second pause, tweens this coin toward movePointTran's position as mapped through
 * camera2d and spins it to 180° on z. The move and the spin each get their own random 0–1 second
 * delay.
 */
using UnityEngine;
using System.Collections;

public class MoveCoin : MonoBehaviour
{
  //移動させるオブジェクトのトランスフォーム
  public Transform movePointTran;
  public Camera camera3d;
  public Camera camera2d;

  // Use this for initialization
  void Start()
  {
    MoveStart();
  }

  public void MoveStart()
  {
    StartCoroutine(CoinMove());
  }

  IEnumerator CoinMove()
  {
    //演出のためのコイン出現からの待ち時間
    yield return new WaitForSeconds(1.5f);

    //コインを演出の継ぎ目を無くすために、普通のカメラに直す
    Vector3 mainPos = camera2d.WorldToScreenPoint(movePointTran.position);
    mainPos = camera2d.ScreenToWorldPoint(mainPos);
    // The depth from the screen-point round trip is replaced with a fixed z of 0.2.
    mainPos.z = 0.2f;
    iTween.MoveTo(this.gameObject, iTween.Hash("position", mainPos, "easeType", "easeOutQuad", "time", 1.0f, "delay", UnityEngine.Random.Range(0f, 1f)));
    iTween.RotateTo(this.gameObject, iTween.Hash("x", 0, "y", 0, "z", 180, "easeType", "easeOutQuad", "delay", UnityEngine.Random.Range(0f, 1f)));
  }
}
