/*
 * Spawns pickups at free spawn points after random delays. Start pairs each prefab with a
 * percentage, builds a free/taken flag per point and starts one countdown for each allowed
 * simultaneous bonus. When a countdown expires in Update it spawns one weighted-random prefab at a
 * random free point and is dropped. When a pickup reports its point index through RemoveBonus, the
 * point is freed and one dropped countdown restarts, so spawned pickups plus running countdowns
 * stay at numOfActiveBonusAtSameTime.
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusManager : MonoSingleton<BonusManager>
{
    [SerializeField] int numOfActiveBonusAtSameTime = 2;
    [SerializeField] float bonusColdownUp   = 2.0f;
    [SerializeField] float bonusColdownDown = 1.0f;

    /// <summary>
    /// One countdown per key from 0 to numOfActiveBonusAtSameTime - 1; a key is absent while its
    /// pickup is on the field.
    /// </summary>
    private Dictionary<int, float> bonusSpawn;

    [SerializeField] private List<Transform>         spawnPoints;
    /// <summary>
    /// A point's index is its position in this dictionary's key list. Bonus.Index stores that index
    /// and RemoveBonus resolves it back, so entries must not be added or removed after Start.
    /// </summary>
    [SerializeField] private Dictionary<Transform, bool> spawnPlaceholder; 

    [SerializeField] private List<float> probabilityOfEach;
    [SerializeField] private List<Bonus> bonusAvailaiblePrefab;
    private Dictionary<Bonus, float> bonusList;



    // Use this for initialization
    void Start ()
    {
        // If either check below fails, this stays empty, PickRandomBonus returns null, and each
        // spawn attempt logs an error and keeps its timer.
        bonusList = new Dictionary<Bonus, float>();

        if (probabilityOfEach.Count != bonusAvailaiblePrefab.Count)
        {
            Debug.LogError("Probability and bonuses not set correctly (" + probabilityOfEach.Count + "-" + bonusAvailaiblePrefab.Count + ")");
        }
        else
        {
            if (CheckProbabilities() == false)
            {
                Debug.LogError("Probabilities sum of Bonus superior/inferior to 100..");
            }
            else
            {
                for (int i = 0; i < bonusAvailaiblePrefab.Count; ++i)
                {
                    bonusList.Add(bonusAvailaiblePrefab[i], probabilityOfEach[i]);
                }
            }
        }
        
        spawnPlaceholder = new Dictionary<Transform, bool>();

        foreach (Transform pos in spawnPoints)
            spawnPlaceholder.Add(pos, false);

        bonusSpawn = new Dictionary<int, float>();

        for (int i = 0; i < numOfActiveBonusAtSameTime; ++i)
            bonusSpawn.Add(i, Random.Range(bonusColdownDown, bonusColdownUp));
    }


    private bool CheckProbabilities()
    {
        float sum = 0.0f;
        foreach (var proba in probabilityOfEach)
        {
            sum += proba;
        }

        // Requires an exact total of 100: weights of 60 and 40 pass, 60 and 30 fail.
        if (sum > 100 || sum < 100)
        {
            return false;
        }

        return true;
    }

    // Update is called once per frame
    void Update ()
    {
        if (Player.paused == true) return;

        UpdateSpawnTimers();
    }

    void UpdateSpawnTimers()
    {
        // Keys are copied first because the loop changes and removes entries of the dictionary it
        // would otherwise be enumerating.
        List<int> keys = new List<int>(bonusSpawn.Keys);
        foreach (int index in keys)
        {
            bonusSpawn[index] -= Time.deltaTime;
            if (bonusSpawn[index] <= 0.0f)
            {
                // A timer that spawned nothing starts again with a new delay instead of being lost.
                if (SpawnBonus())
                    bonusSpawn.Remove(index);
                else
                    bonusSpawn[index] = Random.Range(bonusColdownDown, bonusColdownUp);
            }
        }
    }

    private bool CheckSpawnFull()
    {
        foreach(var spawn in spawnPlaceholder)
        {
            if (spawn.Value == false)
            {
                return false;
            }
        }

        return true;
    }

    bool SpawnBonus()
    {
        bool done = false;
        // With no spawn points at all, or every point taken, this returns false so the timer
        // restarts; otherwise at least one point is free and the random search below ends.
        if (CheckSpawnFull() == true) return false;

        while (done == false)
        {
            List<Transform> keys = new List<Transform>(spawnPlaceholder.Keys);
            // Points are drawn at random until a free one turns up; the drawn index is what
            // Bonus.Index records.
            int spawnPoint = Random.Range(0, keys.Count);
            if (spawnPlaceholder[keys[spawnPoint]] == false)
            {
                Bonus toSpawn = PickRandomBonus();
                if (toSpawn == null)
                {
                    Debug.LogError("Prefab Null -- BONUS_PICKING");
                    return false;
                }
                spawnPlaceholder[keys[spawnPoint]] = true;
                Bonus bonus = GameObject.Instantiate(toSpawn);
                // Parenting without keeping world position and then zeroing the local position
                // puts the pickup exactly on the spawn point.
                bonus.transform.SetParent(keys[spawnPoint], false);
                bonus.transform.localPosition = Vector3.zero;
                bonus.Index = spawnPoint;
                done = true;
            }
        }
        return true;
    }

    Bonus PickRandomBonus()
    {
        // Walks cumulative ranges: with weights 60 and 40, a pick of 30 falls in 0 to 60 and
        // returns the first prefab, and a pick of 75 falls in 60 to 100 and returns the second. An
        // empty bonusList yields null.
        float randomPick = Random.value * 100.0f;
        float minRange = 0.0f;
        foreach (var bonus in bonusList)
        {
            if (randomPick > minRange && randomPick < minRange + bonus.Value)
            {
                return bonus.Key;
            }
            minRange += bonus.Value;
        }
        return null;
    }

    public void RemoveBonus(int index)
    {
        List<Transform> keys = new List<Transform>(spawnPlaceholder.Keys);
        // Marks the point free so SpawnBonus can use it again.
        spawnPlaceholder[keys[index]] = false;
        // index is a spawn point, not a timer key: restarts a timer that UpdateSpawnTimers removed,
        // with a new random delay. The timers differ only in their delay, so any removed key will do.
        for (int i = 0; i < numOfActiveBonusAtSameTime; ++i)
        {
            if (bonusSpawn.ContainsKey(i) == false)
            {
                bonusSpawn[i] = Random.Range(bonusColdownDown, bonusColdownUp);
                break;
            }
        }
    }
}
