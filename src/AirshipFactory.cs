/*
 * Maps airship model ids to inspector-configured entries, building a lookup table on Awake and
 * serving static queries through the AirshipFactory found under SingletonHub.
 */
using System.Collections.Generic;
using UnityEngine;

public class AirshipFactory:MonoBehaviour {

  public static AirshipFactory Instance { get; private set; }

  public string defaultModelId;
  public AirshipEntry[] aireships;
  
  Dictionary<string, AirshipEntry> airshipMap;

  void Awake()
  {
    if (Instance != null) {
      Destroy(gameObject);
    } else {
      Instance = this;
    }
    // Add throws ArgumentException if two entries share a modelId.
    airshipMap = new Dictionary<string, AirshipEntry>(aireships.Length);
    foreach (AirshipEntry e in aireships)
    {
      airshipMap.Add(e.modelId, e);
    }
  }

  void OnDestroy()
  {
    // Only the registered instance clears the static, so a destroyed duplicate leaves it intact.
    if (Instance == this)
    {
      Instance = null;
    }
  }

  public static AirshipEntry getAirshipEntry(string modelId) {
    AirshipFactory factory = SingletonHub.Instance.GetComponentInChildren<AirshipFactory>();
    if (factory.airshipMap.ContainsKey(modelId)) {
      return factory.airshipMap[modelId];
    } else {
      return null;
    }
  }

  public static AirshipEntry getDefaultAirshipEntry() {
    AirshipFactory factory = SingletonHub.Instance.GetComponentInChildren<AirshipFactory>();
    // Throws KeyNotFoundException when defaultModelId has no entry, unlike the null returned by
    // getAirshipEntry.
    return factory.airshipMap[factory.defaultModelId];
  }

  [System.Serializable]
  public class AirshipEntry {
    public string modelId;
    public GameObject prefab;
  }
}
