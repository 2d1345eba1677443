/*
 * Plays music and sound effects on AudioSources that Init, run from Awake, adds to this
 * GameObject: one looping source for BGM and a pool of eight for effects. Both play methods do
 * nothing unless PlayerData's Sound is exactly 1, and both load the clip by name from Resources on
 * each call.
 */
using UnityEngine;

public class SoundManager : ManagerBase<SoundManager>
{

    //instance
    private static SoundManager instance;

    // BGM再生用AudioSource
    private AudioSource bgmSource; // BGM再生用
    // SE再生用AudioSource
    private AudioSource[] seSource; // SE再生用

    public SoundManager()
    {
    }

    private void Awake() {
        Init();
    }

    public override void Init() {
        this.bgmSource = this.gameObject.AddComponent<AudioSource>();
        this.bgmSource.loop = true;
        // A pool of eight effect sources lets up to eight effects play at once.
        this.seSource = new AudioSource[8];
        for (int i = 0; i < this.seSource.Length; i++)
        {
            this.seSource[i] = this.gameObject.AddComponent<AudioSource>();
        }

        //終了処理
        InitFinished();
    }

    public override void InitFinished() {

    }

    public void StopBgm() {
        bgmSource.Stop();
    }

    public void PlayBgm(string bgmName) {
        if (PlayerData.Instance.Sound != 1) {
            return;
        } else {
            //鳴らす曲が違う時のみリソースセット
            if (this.bgmSource.clip != null && (this.bgmSource.clip).name == bgmName && this.bgmSource.isPlaying) {
                return;
            } else {
                //リソース読み込み
                AudioClip ac = Resources.Load("Sounds/Bgm/" + bgmName) as AudioClip;
                bgmSource.clip = ac;
                bgmSource.Play();
            }
        }
    }

    public void PlaySe(string seName, float pich = 1.0f, float volume = 1.0f) {
        if (PlayerData.Instance.Sound != 1) {
            return;
        } else {
            //リソース読み込み
            AudioClip ac = Resources.Load("Sounds/Se/" + seName) as AudioClip;
            // Uses the first idle source. When all eight are busy, the effect is not played.
            foreach (AudioSource source in this.seSource) {
                if (!source.isPlaying) {
                    source.clip = ac;
                    source.pitch = pich;
                    source.volume = volume;
                    source.Play();
                    break;
                }
            }
        }
    }
}
