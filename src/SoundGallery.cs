using UnityEngine;
using System.Collections.Generic;

//keeps every sound of the game by its name and plays the menu sounds
public class SoundGallery : MonoBehaviour
{
    public static SoundGallery MainSoundGallery;

    public AudioClip[] Sounds;

    [HideInInspector]
    public Dictionary<string, AudioClip> SoundList;

    void Awake()
    {
        MainSoundGallery = this;
        SoundList = new Dictionary<string, AudioClip>();
        for (int i = 0; i < Sounds.Length; i++)
        {
            SoundList[Sounds[i].name] = Sounds[i];
        }
    }

    public static void PlaySound(string name)
    {
        MainSoundGallery.audio.PlayOneShot(MainSoundGallery.SoundList[name]);
    }
}
