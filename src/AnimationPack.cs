/*
 * Adds every clip in Clips to the given Animation, keyed by the clip's own name.
 */
using UnityEngine;

public class AnimationPack : MonoBehaviour
{
public AnimationClip[] Clips;

public void CopyClips(Animation anim){
for(int i=0; i<Clips.Length; i++){
	anim.AddClip(Clips[i], Clips[i].name);
		}
	}
}
