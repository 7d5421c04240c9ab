/*
 * Fills the crystal-pack slots with store prices and reward amounts, and passes a tapped slot to
 * the purchase engine. Initialize must run first, because it fetches the StationEngineIAP instance
 * from StationInjector that both UpdatePanel and ButtonBuyIAP use.
 */
using UnityEngine;
using UnityEngine.UI;
using Tacticsoft;

public class UIStoreIAPs : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Buttons
    // 3. Functions


    // 1. Variables

        public Text[] textPriceIAP;
        public Text[] textRewardIAP;


        private SfxUIController sfxUIController;
        private StationEngineIAP stationEngineIAP;


    // 2. Buttons

        public void ButtonBuyIAP(int iapIndex)
        {
            sfxUIController.PlaySound(SfxUI.ClickDefault);
            stationEngineIAP.PurchaseIAP(iapIndex);
        }


    // 3. Functions

        public void Initialize (SfxUIController sfxUIController)
        {
            stationEngineIAP = StationInjector.the.InjectInstance<StationEngineIAP>();
            this.sfxUIController = sfxUIController;

            UpdatePanel();
        }

        public void UpdatePanel()
        {
            // Update price and reward of IAPs
            for (int i = 0; i < textPriceIAP.Length; i++)
            {
                // Slot i shows product i. The reward array must be at least as long as the price
                // array, which sets the loop count.
                textPriceIAP[i].text = stationEngineIAP.GetPrice(i, false);
                
                // For example, a reward of 12500 is shown as 12,500, and 0 is shown as 0.
                textRewardIAP[i].text = ConfigPrefsController.iapReward[i].ToString("###,###,##0");
            }
        }
}
