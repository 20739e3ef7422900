using System.Collections.Generic;
using UnityEngine;

namespace JalbeLix
{
    /// <summary>
    /// What each fish is worth, looked up by the name that the fish gives.
    /// </summary>
    [CreateAssetMenu]
    public class FishInfoTable : ScriptableObject
    {
        [System.Serializable]
        public struct FishInfo
        {
            public string name;
            public string displayName;
            public int points;
            public Texture image;
        }

        public List<FishInfo> fishInfos = new List<FishInfo>();

        public FishInfo? GetFishInfo(string fishName)
        {
            foreach (FishInfo fishInfo in fishInfos)
            {
                if (fishInfo.name == fishName)
                    return fishInfo;
            }
            return null;
        }
    }
}
