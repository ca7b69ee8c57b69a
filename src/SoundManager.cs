using UnityEngine;

/// <summary>
/// BGMとSEの再生．クリップは Resources から名前で読む．サウンド設定がオフ（Sound が 1 以外）の間は鳴らさない．
/// </summary>
public class SoundManager : ManagerBase<SoundManager> {

	private AudioSource bgmSource;
	private AudioSource seSource;

	void Awake() {
		Init();
	}

	public override void Init() {
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		seSource = gameObject.AddComponent<AudioSource>();
		InitFinished();
	}

	public override void InitFinished() {
	}

	public void PlayBgm(string name) {
		// With sound off, the BGM request is dropped, not remembered, and any BGM already playing
		// keeps playing.
		if(PlayerData.Instance.Sound != 1) {
			return;
		}
		// 同じ曲が流れていれば最初からにしない
		if(bgmSource.isPlaying && bgmSource.clip != null && bgmSource.clip.name == name) {
			return;
		}
		bgmSource.clip = Resources.Load<AudioClip>(name);
		bgmSource.Play();
	}

	public void StopBgm() {
		bgmSource.Stop();
	}

	public void PlaySe(string name, float pitch = 1f, float volume = 1f) {
		if(PlayerData.Instance.Sound != 1) {
			return;
		}
		// Pitch belongs to the shared source, so it also changes SEs still playing.
		seSource.pitch = pitch;
		seSource.PlayOneShot(Resources.Load<AudioClip>(name), volume);
	}
}
