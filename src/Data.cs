/*
 * Stores levels in a list that is also a chain: each added level becomes the next of the previous
 * last one, and Get takes a 1-based level number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Data : MonoBehaviour {
    public List<LevelData> data;

    public Data() {
        data = new List<LevelData>();
    }

    public void Add(LevelData levelData) {
        if (Count() >= 1) {
            data[Count() - 1].next = levelData;
        }
        data.Add(levelData);
    }

    public LevelData Get(int level) {
        if (data.Count < level) {
            return null;
        }
        // Level 1 maps to data[0].
        return data[level - 1];
    }

    public int Count() {
        return data.Count;
    }
}
