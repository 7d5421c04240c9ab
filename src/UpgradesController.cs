using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Upgrade screens of MainScene (Attack, Defend). They keep the owned heroes in a cached list.
/// </summary>
public class UpgradesController : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Functions


    // 1. Variables

        public List<int> heroesOwned = new List<int>();


    // 2. Functions

        public void SetHeroes()
        {
            heroesOwned.Clear();

            for(int i = 0; i < PlayerPrefsController.heroeLvl.Length; i++)
            {
                if(PlayerPrefsController.heroeLvl[i] > 0)
                {
                    heroesOwned.Add(i);
                }
            }
        }
}
