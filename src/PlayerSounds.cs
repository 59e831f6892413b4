using System;
using UnityEngine;

/// <summary>
/// The player's clips, played by name through SoundManager.PlayAudio.
/// </summary>
[Serializable]
public class PlayerSounds
{
    public AudioClip[] clips;
}
