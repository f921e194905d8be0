/*
 * A plain singleton, created on first use, loads a clip from Resources/Audios by name on every
 * call and plays it once at the Main Camera's position.
 */
using UnityEngine;

public class SoundManager  {

    private Vector3 pos;
    private static SoundManager instance;
    private AudioClip ac;

    public static SoundManager GetInstance() {
        if (instance == null) {
            instance = new SoundManager();
        }
        return instance;
    }
    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="_fileName"></param>
    public void PlaySound(string _fileName) {
        pos = GameObject.Find("Main Camera").transform.position;
        ac = Resources.Load("Audios/"+_fileName) as AudioClip;
        AudioSource.PlayClipAtPoint(ac, pos);
    }

    public void PlaySoundValue(float _value){
    }
}
