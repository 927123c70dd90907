/*
 * Shapes engine sound from the car's forward velocity. Update eases audioSource1's pitch and
 * volume toward values that rise with speed, and raises pitch while the player is 6 or more above
 * ground. It mutes output when timeScale is 0.1 or less and scales it by the FXManager volume.
 * StartEngine plays a voice line, then the start clip, starts the loop, and adds pitch and volume
 * boosts that Update slowly fades.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Car_EngineAudio : MonoBehaviour
{
    public Car_Motor motor;
    private float offset1;
    public float baseVolume;
    public AudioClip startAudio;
    private float pitchAdder;
    private float volumeAdder;
    public AudioSource audioSource1;
    public AudioSource audioSource2;
    private float audioSource1Volume;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // offset1 eases toward 0.5 while the player is at least 6 above ground, and toward 0
        // otherwise.
        offset1 = Mathf.Lerp(offset1, CarPlayer.P.GetDisFromGround() >= 6 ? 0.5f : 0, Time.deltaTime * 10f);
        audioSource1.pitch = Mathf.Lerp(audioSource1.pitch, 0.5f + motor.GetForwardVelosity() * 2.1f + offset1 + pitchAdder, Time.deltaTime * 9f);
        audioSource1Volume = Mathf.Lerp(audioSource1Volume, baseVolume + motor.GetForwardVelosity() * 0.2f + volumeAdder, Time.deltaTime * 9f);
        // Example: smoothed volume 0.8 and FXManager volume 0.5 give 0.4, or 0 while timeScale is
        // 0.1 or below.
        audioSource1.volume = audioSource1Volume * (Time.timeScale <= 0.1f ? 0 : 1) * FXManager.P.volume;
        // A rate of 0.3 per second fades the 0.8 boost from StartEngine over several seconds.
        pitchAdder = Mathf.Lerp(pitchAdder, 0, Time.deltaTime * 0.3f);
        volumeAdder = Mathf.Lerp(volumeAdder, 0, Time.deltaTime * 0.3f);
    }

    public virtual IEnumerator StartEngine()
    {
        yield return new WaitForSeconds(1);
        VocalManager.P.Play("RahOftadan", "All");
        yield return new WaitForSeconds(1);
        audioSource2.PlayOneShot(startAudio);
        audioSource1.Play();
        yield return new WaitForSeconds(0.1f);
        pitchAdder = 0.8f;
        volumeAdder = 0.8f;
    }

    /// <summary>
    /// Starts the loop only, without the voice line, start clip or boost.
    /// </summary>
    public virtual void StartEngine2()
    {
        audioSource1.Play();
    }

    public virtual void Main()
    {
    }
}
