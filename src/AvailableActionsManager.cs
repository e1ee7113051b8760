/*
 * Keeps a table of which rituals may be used right now, keyed by ritual name and recomputed every
 * frame from the number of living adepts. Sacrifice needs at least three adepts, and fertility
 * needs fewer than ten and at least its ritual's difficulty. Rain, fire and divine each need at
 * least their own difficulty. Start runs the same checks once so the table is current before the
 * first frame update.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvailableActionsManager : MonoBehaviour {

    public Dictionary<string, bool> allowedRituals;

    public AvailableActionsManager()
    {
        // Built in the constructor so every key exists before any check writes to it; all rituals
        // start allowed.
        allowedRituals = new Dictionary<string, bool>()
        {
            {"SACRIFICE", true },
            {"FERTILITY", true },
            {"RAIN", true },
            {"FIRE", true },
            {"DIVINE", true }
        };
    }

    private static AvailableActionsManager _instance;
    public static AvailableActionsManager instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        Update();
    }

    void Update()
    {
        CanUseSacrifice();
        CanUseFertility();
        CanUseRain();
        CanUseFire();
        CanUseDivine();
    }

    private void CanUseSacrifice()
    {
        // Two or fewer living adepts blocks it: 2 gives false, 3 gives true.
        if (AdeptFactory.instance.GetAliveAdepts() <= 2)
        {
            allowedRituals["SACRIFICE"] = false;
        }
        else
        {
            allowedRituals["SACRIFICE"] = true;
        }
    }

    private void CanUseFertility()
    {
        // For example, with difficulty 4, 3 adepts give false, 4 to 9 give true, and 10 gives
        // false.
        if (AdeptFactory.instance.GetAliveAdepts() >= 10 || AdeptFactory.instance.GetAliveAdepts() < RitualManager.instance.fertRitual.difficulty)
        {
            allowedRituals["FERTILITY"] = false;
        }
        else
        {
            allowedRituals["FERTILITY"] = true;
        }
    }

    private void CanUseRain()
    {
        if (AdeptFactory.instance.GetAliveAdepts() < RitualManager.instance.rainRitual.difficulty)
        {
            allowedRituals["RAIN"] = false;
        }
        else
        {
            allowedRituals["RAIN"] = true;
        }
    }

    private void CanUseFire()
    {
        if (AdeptFactory.instance.GetAliveAdepts() < RitualManager.instance.fireRitual.difficulty)
        {
            allowedRituals["FIRE"] = false;
        }
        else
        {
            allowedRituals["FIRE"] = true;
        }
    }

    private void CanUseDivine()
    {
        if (AdeptFactory.instance.GetAliveAdepts() < RitualManager.instance.divineRitual.difficulty)
        {
            allowedRituals["DIVINE"] = false;
        }
        else
        {
            allowedRituals["DIVINE"] = true;
        }
    }

    private void PrintDict()
    {
        foreach (KeyValuePair<string, bool> pair in allowedRituals)
        {
            Debug.Log(pair.Key.ToString() + "," + pair.Value.ToString());
        }
        Debug.Log("==================");
    }



}
