using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chest tab. It shows each chest's price and buys through UIStoreMenu.BuyChest, which does not
/// check the balance.
/// </summary>
public class UIStoreChests : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Buttons
    // 3. Functions


    // 1. Variables

        public Text[] textPriceChest;


        private UIStoreMenu uiStoreMenu;

        private SfxUIController sfxUIController;


    // 2. Buttons

        public void ButtonBuyChest(int chestIndex)
        {
            sfxUIController.PlaySound(SfxUI.ClickDefault);

            if(PlayerPrefs.GetInt("playerGems") >= ConfigPrefsController.storePriceChest[chestIndex])
            {
                uiStoreMenu.BuyChest(chestIndex);
            }
            else
            {
                // When the player lacks gems, the store switches to the crystals tab
                uiStoreMenu.ButtonPanel(0);
            }
        }


    // 3. Functions

        public void Initialize (UIStoreMenu uiStoreMenu, SfxUIController sfxUIController)
        {
            this.uiStoreMenu = uiStoreMenu;
            this.sfxUIController = sfxUIController;

            for (int i = 0; i < textPriceChest.Length; i++)
            {
                textPriceChest[i].text = ConfigPrefsController.storePriceChest[i].ToString("###,###,##0");
            }
        }
}
