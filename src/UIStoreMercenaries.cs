/*
 * Shows mercenary slots in three states (owned, buyable, or locked behind empire progress), and
 * opens a purchase confirmation when a buyable one is tapped. UIStoreMenu calls Initialize with
 * itself and its sound controller, and UpdatePanel then sets each slot from
 * PlayerPrefsController.UnitsTechMercenary and the ConfigPrefsController price and requirement
 * tables. All slot arrays are indexed by mercenary index, so each must be at least as long as
 * UnitsTechMercenary.
 */
using UnityEngine;
using UnityEngine.UI;
using Tacticsoft;
using I2.Loc;

public class UIStoreMercenaries : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Buttons
    // 3. Functions


    // 1. Variables

        public Sprite spriteMercenaryLocked;

        public Image[] imageMercenaryCard;

        public Text[] textPriceMercenary;
        public Text[] textRequirementMercenary;

        public GameObject[] mercenaryTitle;
        public GameObject[] mercenaryUnlockedShow;
        public GameObject[] mercenaryUnlockedHide;


        private UIStoreMenu uiStoreMenu;

        private SfxUIController sfxUIController;


    // 2. Buttons

        public void ButtonBuyMercenary(int mercenaryIndex)
        {
            // Owned mercenaries, and those whose empire requirement is not reached yet, ignore
            // taps silently.
            if(!PlayerPrefsController.UnitsTechMercenary[mercenaryIndex] && PlayerPrefsController.GetEmpireCompleted() >= ConfigPrefsController.storeRequirementMercenary[mercenaryIndex])
            {
                sfxUIController.PlaySound(SfxUI.ClickDefault);


                // With enough gems the confirmation opens. Otherwise the menu switches to tab 0,
                // the crystal packs, and that tab switch plays its own click.
                if(PlayerPrefs.GetInt("playerGems") >= ConfigPrefsController.storePriceMercenary[mercenaryIndex])
                {
                    GameObject uiStoreConfirm = Instantiate(Resources.Load("UI/WindowStore/CanvasStoreBuyMercenary")) as GameObject;
                    UIWindowStoreMercenary uiStoreBuyMercenary = uiStoreConfirm.GetComponent<UIWindowStoreMercenary>();
                    
                    uiStoreBuyMercenary.Initialize(uiStoreMenu, uiStoreMenu.SfxUIController, mercenaryIndex);
                }
                else
                {
                    uiStoreMenu.ButtonPanel(0);
                }
            }
        }


    // 3. Functions

        public void Initialize (UIStoreMenu uiStoreMenu, SfxUIController sfxUIController)
        {
            this.uiStoreMenu = uiStoreMenu;
            this.sfxUIController = sfxUIController;

            UpdatePanel();
        }

        public void UpdatePanel()
        {
            for (int i = 0; i < PlayerPrefsController.UnitsTechMercenary.Length; i++)
            {
                // Update if mercenary is unlocked

                if(PlayerPrefsController.UnitsTechMercenary[i])
                {
                    mercenaryTitle[i].SetActive(false);
                    mercenaryUnlockedShow[i].SetActive(true);
                    mercenaryUnlockedHide[i].SetActive(false);
                    
                    textRequirementMercenary[i].gameObject.SetActive(false);
                }
                // Update if mercenary is not unlocked but accessible in levels
                else if(PlayerPrefsController.GetEmpireCompleted() >= ConfigPrefsController.storeRequirementMercenary[i])
                {
                    // Buyable state: the title and price are shown, and the requirement text is
                    // hidden. For example, a price of 15000 shows as 15,000.
                    mercenaryTitle[i].SetActive(true);
                    textPriceMercenary[i].text = ConfigPrefsController.storePriceMercenary[i].ToString("###,###,##0");
                    
                    textRequirementMercenary[i].gameObject.SetActive(false);

                    mercenaryUnlockedShow[i].SetActive(false);
                    mercenaryUnlockedHide[i].SetActive(true);
                }
                // Update if mercenary is not unlocked and NOT accessible in levels
                else
                {
                    // The locked sprite replaces the card art. This method never sets the art
                    // back, so the change lasts until the panel is rebuilt from its prefab.
                    imageMercenaryCard[i].sprite = spriteMercenaryLocked;

                    mercenaryTitle[i].SetActive(false);
                    textRequirementMercenary[i].gameObject.SetActive(true);

                    // For example, a requirement of 75 shows the localized prefix, a space, then
                    // 75%.
                    textRequirementMercenary[i].text = ScriptLocalization.Get("STORE/character_requirement") + " " + ConfigPrefsController.storeRequirementMercenary[i].ToString("###.#") + "%";

                    mercenaryUnlockedShow[i].SetActive(false);
                    mercenaryUnlockedHide[i].SetActive(false);
                }

            }
        }
}
