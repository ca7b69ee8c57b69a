using UnityEngine;

/// <summary>
/// ソーセージのプレハブに付ける設定．最大レベルになると particle を表示する．
/// </summary>
public class SausageSetting : MonoBehaviour {

	public GameObject[] mesh;
	public GameObject[] particle;
	/// <summary>しっぽの剛体（攻撃で力を加える）</summary>
	public Rigidbody tailRigid;
	/// <summary>当たり判定の剛体</summary>
	public Rigidbody hitRigid;
	public int sausageNo;

	/// <summary>
	/// 最大レベルの見た目にする（最大でなければ戻す）．
	/// </summary>
	public void UpdateObj() {
		// sausageNo is 1-based; reaching UpdateCount or more counts as max.
		bool isMax = PlayerData.Instance.GetSausageLevel(sausageNo) >= CommonConst.SAUSAGE_DATA_LIST[sausageNo - 1].UpdateCount;
		for(int i = 0; i < particle.Length; i++) {
			particle[i].SetActive(isMax);
		}
	}
}
