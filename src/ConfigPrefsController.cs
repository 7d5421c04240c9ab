using UnityEngine;

/// <summary>
/// Store prices and requirements, by chest, hero, mercenary and crystal pack index.
/// </summary>
public class ConfigPrefsController : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables


    // 1. Variables

        // Bronze, silver, gold
        public static int[] storePriceChest = {100, 250, 500};

        // Hero 0 is owned from the start; the others agree with ConfigHeroesData
        public static int[] storePriceHero = {0, 300, 0, 150};

        public static int[] storePriceMercenary = {200, 400, 800};

        // Percentage of the empire completed that unlocks each mercenary
        public static float[] storeRequirementMercenary = {12.5f, 37.5f, 75f};

        public static int[] iapReward = {50, 240, 500, 860, 2600, 5500};
}
