using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MainScene's interface: the gems counter and the upgrade screen's heroes.
/// </summary>
public class UIController : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Functions


    // 1. Variables

        public Text textGems;
        public Text textUpgradeHeroes;


    // 2. Functions

        public void UpdateUIGems(bool isAnimated)
        {
            textGems.text = PlayerPrefs.GetInt("playerGems").ToString("###,###,##0");
        }

        // Shows the hero list cached by UpgradesController.SetHeroes
        public void UpdateUIUpgrade()
        {
            textUpgradeHeroes.text = string.Join(" ", GetComponent<UpgradesController>().heroesOwned);
        }
}
