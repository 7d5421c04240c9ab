using UnityEngine;

/// <summary>
/// The characters of the saved game (hero levels, mercenaries owned) and the empire's progress.
/// </summary>
public class PlayerPrefsController : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Functions


    // 1. Variables

        public static int[] heroeLvl = new int[ConfigPrefsController.storePriceHero.Length];
        public static bool[] UnitsTechMercenary = new bool[ConfigPrefsController.storePriceMercenary.Length];

        // Levels of the map that make up the whole empire
        private const int empireLevels = 40;


    // 2. Functions

        public static void LoadJustCharacters()
        {
            for(int i = 0; i < heroeLvl.Length; i++)
            {
                // Hero 0 is owned from the start
                heroeLvl[i] = PlayerPrefs.GetInt("heroeLvl" + i, i == 0 ? 1 : 0);
            }

            for(int i = 0; i < UnitsTechMercenary.Length; i++)
            {
                UnitsTechMercenary[i] = PlayerPrefs.GetInt("mercenary" + i) == 1;
            }
        }

        public static void SaveJustCharacters()
        {
            for(int i = 0; i < heroeLvl.Length; i++)
            {
                PlayerPrefs.SetInt("heroeLvl" + i, heroeLvl[i]);
            }

            for(int i = 0; i < UnitsTechMercenary.Length; i++)
            {
                PlayerPrefs.SetInt("mercenary" + i, UnitsTechMercenary[i] ? 1 : 0);
            }

            PlayerPrefs.Save();
        }

        // Percentage (0-100) of the empire's map levels completed
        public static float GetEmpireCompleted()
        {
            return PlayerPrefs.GetInt("levelsCompleted") * 100f / empireLevels;
        }
}
