using UnityEngine;

public enum SfxUI {ClickDefault, ClickClose}

/// <summary>
/// Plays the UI sounds. The clips are blank placeholders named after the sound.
/// </summary>
public class SfxUIController : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Functions


    // 1. Variables

        private AudioSource audioSource;


    // 2. Functions

        void Awake()
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        public void PlaySound(SfxUI sfxUI)
        {
            audioSource.PlayOneShot(new AudioClip { name = sfxUI.ToString() });
        }
}
