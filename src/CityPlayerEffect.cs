/*
 * Shows and hides a list of effect objects by index, with all of them hidden on Awake. Play
 * activates one and restarts its particle systems, and Stop deactivates it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CityPlayerEffect : MonoBehaviour
{
    public List<GameObject> effects = new List<GameObject>();

	void Awake()
    {
        HideAllEffect();
    }

    public void Play(int i)
    {
        // Indices at or past the count do nothing.
        if (i >= effects.Count)
        {
            return;
        }

        effects[i].SetActive(true);
        ParticleSystem[] pss = effects[i].GetComponentsInChildren<ParticleSystem>();
        for (int j = 0; j < pss.Length; ++j)
        {
            // Stopping before playing restarts particles from the beginning even when they are
            // already running.
            pss[j].Stop();
            pss[j].Play();
        }
    }

    public void Stop(int i)
    {
        if (i >= effects.Count)
        {
            return;
        }
        effects[i].SetActive(false);
    }

    public void HideAllEffect()
    {
        for (int i = 0; i < effects.Count; ++i)
        {
            effects[i].SetActive(false);
        }
    }
}
