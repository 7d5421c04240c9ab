using System;
using UnityEngine;

/// <summary>
/// Hero data asset (Resources/Data/ConfigHeroesData.json), one entry per hero index.
/// </summary>
public class ConfigHeroesData : ScriptableObject
{

    // TABLE OF CONTENTS

    // 1. Variables


    // 1. Variables

        public HeroUnitData[] heroes;
}

[Serializable]
public class HeroUnitData
{
    // 1. Variables

        public int heroIndex;
        public bool pucharseable;
        public int purchasePrice;

        // Follows the saved level, so a bought hero shows as unlocked
        public int currentLevel { get { return PlayerPrefsController.heroeLvl[heroIndex]; } }
}
