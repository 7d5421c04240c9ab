using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MapScene's interface, on the object tagged GameController: the gems counter and the
/// notification badge of the characters owned. It loads the saved characters when it wakes.
/// </summary>
public class UIMapController : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Functions


    // 1. Variables

        public static UIMapController _instance;

        public Text textGems;
        public Text textNotifications;


    // 2. Functions

        void Awake()
        {
            _instance = this;
            PlayerPrefsController.LoadJustCharacters();
        }

        public void UpdateUIGems(bool isAnimated)
        {
            textGems.text = PlayerPrefs.GetInt("playerGems").ToString("###,###,##0");
        }

        public void UpdateNotifications()
        {
            int charactersOwned = 0;

            foreach(int heroLvl in PlayerPrefsController.heroeLvl)
            {
                if(heroLvl > 0)
                    charactersOwned++;
            }

            foreach(bool mercenaryOwned in PlayerPrefsController.UnitsTechMercenary)
            {
                if(mercenaryOwned)
                    charactersOwned++;
            }

            textNotifications.text = charactersOwned.ToString();
        }
}
