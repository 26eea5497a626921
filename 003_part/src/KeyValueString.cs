/*
 * Stores string pairs in a public list that Unity can serialize, and looks them up by key with
 * linear scans. It offers a dictionary-like indexer plus Add, Remove and containment checks.
 * Lookups use the first pair whose key matches. The indexer setter and Add update a matching pair
 * in place or append a new one, so neither one creates a duplicate key.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class KeyValuePairString
{
    public string key;
    public string value;

    public KeyValuePairString(string newKey, string newValue)
    {
        key = newKey;
        value = newValue;
    }
}

[System.Serializable]
public class KeyValueString
{
    public List<KeyValuePairString> keyValuePairs = new List<KeyValuePairString>();

    /// <summary>
    /// Reading a missing key returns null and logs a warning. Writing a missing key appends a pair
    /// and also logs a warning, unlike Add, which appends silently.
    /// </summary>
    public string this[string keyName]
    {
        get
        {
            string value = null;

            for (int i = 0; i < keyValuePairs.Count; i++)
            {
                if (keyValuePairs[i].key == keyName)
                {
                    value = keyValuePairs[i].value;
                    break;
                }
            }

            if(value == null)
            {
                Debug.LogWarning("Key not found, returning default(string)");
            }

            return value;
        }
        set
        {
            for (int i = 0; i < keyValuePairs.Count; i++)
            {
                if (keyValuePairs[i].key == keyName)
                {
                    keyValuePairs[i].value = value;
                    return;
                }
            }

            keyValuePairs.Add(new KeyValuePairString(keyName, value));
            Debug.LogWarning("Key not found, new KeyValuePair added");
        }
    }

    public bool ContainsKey(string keyName)
    {
        for (int i = 0; i < keyValuePairs.Count; i++)
        {
            if (keyValuePairs[i].key == keyName)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Scans values rather than keys. Like the key checks, it compares with string ==, which is
    /// ordinal and case-sensitive, so "a" and "A" differ.
    /// </summary>
    public bool ContainsValue(string valueName)
    {
        for(int i = 0; i<keyValuePairs.Count; i++)
        {
            if(keyValuePairs[i].value == valueName)
            {
                return true;
            }
        }

        return false;
    }

    public void Add(string keyName, string valueName)
    {
        bool isKeyAlreadyAdded = false;

        for (int i = 0; i < keyValuePairs.Count; i++)
        {
            if (keyValuePairs[i].key == keyName)
            {
                keyValuePairs[i].value = valueName;
                isKeyAlreadyAdded = true;
                break;
            }
        }

        if(!isKeyAlreadyAdded)
        {
            keyValuePairs.Add(new KeyValuePairString(keyName, valueName));
        }
    }

    public void Remove(string keyName)
    {
        KeyValuePairString pairToRemove = null;

        // The loop does not stop at a match, so if the list holds the same key twice, for example
        // after editing in the inspector, the last such pair is removed while the indexer reads
        // the first.
        for (int i = 0; i < keyValuePairs.Count; i++)
        {
            if (keyValuePairs[i].key == keyName)
            {
                pairToRemove = keyValuePairs[i];
            }
        }

        if(pairToRemove != null)
        {
            keyValuePairs.Remove(pairToRemove);
            return;
        }

        Debug.Log("Key not found, therefore did not remove");
    }

    public void Clear()
    {
        keyValuePairs.Clear();
    }
}
