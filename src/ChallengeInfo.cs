using UnityEngine;

//text, goal and reward of one challenge
public class ChallengeInfo : MonoBehaviour
{
    public int Reward;
    public int MaxCount;
    public string Text;
}
