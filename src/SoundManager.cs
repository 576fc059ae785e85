/*
 * Plays the game music on the AudioSource wired into gamePlay.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioSource gamePlay;

    public void PlayGamePlay()
    {
        gamePlay.Play();
    }
}
