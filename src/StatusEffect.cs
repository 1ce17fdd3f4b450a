/*
 * Timed status visual: on each enable, a poison or life effect starts a coroutine that turns the
 * object off after TimeToLive seconds, while ResetBurn turns it off at once.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class StatusEffect : MonoBehaviour
{
    public float TimeToLive;
    public Boolean Poison, Burn, Life;

    /// <summary>
    /// This runs on every enable, so turning the object back on restarts the timer; with both flags
    /// set, two timers run.
    /// </summary>
    void OnEnable()
    {
        if (Poison)
            StartCoroutine(ResetPoison());
        if (Life)
            StartCoroutine(ResetLife());
    }

    IEnumerator ResetPoison()
    {
        yield return new WaitForSeconds(TimeToLive);
        gameObject.SetActive(false);
    }

    void ResetBurn()
    {
        gameObject.SetActive(false);
    }

    IEnumerator ResetLife()
    {
        yield return new WaitForSeconds(TimeToLive);
        gameObject.SetActive(false);
    }
}
