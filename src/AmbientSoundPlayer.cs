/*
 * Plays a random named clip from the shared sound gallery, then waits that clip's length plus 6 to
 * 9 seconds before playing the next; the first clip comes about 3 seconds in.
 */
using UnityEngine;

public class AmbientSoundPlayer : MonoBehaviour
{
public string[] sounds;
private float playTime;
private float playDelay=3;

void Start ()
{
}

void Update ()
{
if(Time.time>playTime+playDelay){
int n=Random.Range(0, sounds.Length);
playTime=Time.time;
playDelay=SoundGallery.MainSoundGallery.SoundList[sounds[n]].length+Random.Range(6f,9f);
audio.PlayOneShot(SoundGallery.MainSoundGallery.SoundList[sounds[n]]);
}
}
}
