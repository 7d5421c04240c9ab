using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirmation window for buying a hero. UIStoreMenu.BuyHero does not check the balance, so
/// confirm does.
/// </summary>
public class UIWindowStoreHero : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Buttons
    // 3. Functions


    // 1. Variables

        public Text textPrice;


        private UIStoreMenu uiStoreMenu;

        private SfxUIController sfxUIController;

        private int heroIndex;


    // 2. Buttons

        public void ButtonConfirm()
        {
            sfxUIController.PlaySound(SfxUI.ClickDefault);
            CloseWindow();

            if(PlayerPrefs.GetInt("playerGems") >= ConfigPrefsController.storePriceHero[heroIndex])
            {
                // The tutorial ends before the purchase, so the store rebuilds opened up
                UIStoreHeroes.IsUnlockingTutorial = false;
                uiStoreMenu.BuyHero(heroIndex);
            }
            else
            {
                uiStoreMenu.ButtonPanel(0);
            }
        }

        public void ButtonClose()
        {
            sfxUIController.PlaySound(SfxUI.ClickClose);
            CloseWindow();
        }


    // 3. Functions

        public void Initialize (UIStoreMenu uiStoreMenu, SfxUIController sfxUIController, int heroIndex)
        {
            this.uiStoreMenu = uiStoreMenu;
            this.sfxUIController = sfxUIController;
            this.heroIndex = heroIndex;

            UIStoreMenu.IsSubWindowOpen = true;
            textPrice.text = ConfigPrefsController.storePriceHero[heroIndex].ToString("###,###,##0");
        }

        private void CloseWindow()
        {
            UIStoreMenu.IsSubWindowOpen = false;
            Destroy(gameObject);
        }
}
