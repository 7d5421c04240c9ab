/*
 * Holds the store, the sound controller and a mercenary index from Initialize, then waits for one
 * of its two buttons. Confirm closes the window and passes the index to UIStoreMenu.BuyMercenary,
 * with no balance check of its own, while close only closes. Initialize raises
 * UIStoreMenu.IsSubWindowOpen and every button lowers it through CloseWindow, so Initialize has to
 * run before either button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confirmation window for buying a mercenary. UIStoreMercenaries checks the balance before it
/// opens this window.
/// </summary>
public class UIWindowStoreMercenary : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Buttons
    // 3. Functions


    // 1. Variables

        public Text textPrice;


        private UIStoreMenu uiStoreMenu;

        private SfxUIController sfxUIController;

        private int mercenaryIndex;


    // 2. Buttons

        public void ButtonConfirm()
        {
            sfxUIController.PlaySound(SfxUI.ClickDefault);
            // Closing comes first, so IsSubWindowOpen is already false while BuyMercenary runs.
            CloseWindow();

            uiStoreMenu.BuyMercenary(mercenaryIndex);
        }

        public void ButtonClose()
        {
            sfxUIController.PlaySound(SfxUI.ClickClose);
            CloseWindow();
        }


    // 3. Functions

        public void Initialize (UIStoreMenu uiStoreMenu, SfxUIController sfxUIController, int mercenaryIndex)
        {
            this.uiStoreMenu = uiStoreMenu;
            this.sfxUIController = sfxUIController;
            this.mercenaryIndex = mercenaryIndex;

            UIStoreMenu.IsSubWindowOpen = true;
            // The format groups thousands and keeps one digit for zero: 800 shows as "800", 1200
            // as "1,200", 0 as "0"; mercenaryIndex must index storePriceMercenary.
            textPrice.text = ConfigPrefsController.storePriceMercenary[mercenaryIndex].ToString("###,###,##0");
        }

        private void CloseWindow()
        {
            UIStoreMenu.IsSubWindowOpen = false;
            Destroy(gameObject);
        }
}
