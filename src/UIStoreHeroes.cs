/*
 * Shows the purchasable heroes as store slots ordered by price, and opens a purchase confirmation
 * window when a locked hero is tapped. UIStoreMenu builds this panel and calls Initialize, which
 * stores the menu and the sound controller, reads the localized free label and then fills the
 * slots through UpdatePanel. While the static IsUnlockingTutorial flag is set, the glow image
 * pulses and only hero index 2 can open the confirmation window. UIStoreMenu reads the same flag
 * to hide its other tabs and to ignore Escape.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Tacticsoft;
using I2.Loc;

public class UIStoreHeroes : MonoBehaviour
{

    ///////////////////
    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Buttons
    // 3. Functions

    // 1. Variables

        public static bool IsUnlockingTutorial;

        /// <summary>
        /// Its heroes list is read by position up to the length of PlayerPrefsController.heroeLvl,
        /// so it must hold at least that many entries.
        /// </summary>
        public ConfigHeroesData configHeroesData;

        public Image imageGlowHero;

        /// <summary>
        /// These slot arrays are indexed by position in the price-sorted list, not by hero index,
        /// so slot 0 holds the cheapest purchasable hero.
        /// </summary>
        public Text[] textPriceHero;

        public GameObject[] heroTitle;
        public GameObject[] heroUnlockedShow;
        public GameObject[] heroUnlockedHide;


        // Other
        private string priceHeroFree;

   
        private UIStoreMenu uiStoreMenu;

        private SfxUIController sfxUIController;

    // 2. Buttons

        public void ButtonBuyHero(int heroIndex)
        {
            // Only heroes whose saved level is 0 or below are still locked. Taps on owned heroes
            // do nothing, not even a click sound.
            if (PlayerPrefsController.heroeLvl[heroIndex] <= 0)
            {
                sfxUIController.PlaySound(SfxUI.ClickDefault);

                if (IsUnlockingTutorial)
                {
                    // During the tutorial only hero index 2 responds. Other locked heroes play the
                    // click but open nothing.
                    if (heroIndex == 2)
                    {
                        GameObject uiStoreConfirm = Instantiate(Resources.Load("UI/WindowStore/CanvasStoreBuyHero")) as GameObject;
                        UIWindowStoreHero uiStoreBuyHero = uiStoreConfirm.GetComponent<UIWindowStoreHero>();
                    
                        // The window gets the owning menu, the menu's sound controller and the
                        // tapped hero index.
                        uiStoreBuyHero.Initialize(uiStoreMenu,uiStoreMenu.SfxUIController, heroIndex);
                    }
                }
                else
                {
                    GameObject uiStoreConfirm = Instantiate(Resources.Load("UI/WindowStore/CanvasStoreBuyHero")) as GameObject;
                    UIWindowStoreHero uiStoreBuyHero = uiStoreConfirm.GetComponent<UIWindowStoreHero>();

                    uiStoreBuyHero.Initialize(uiStoreMenu,uiStoreMenu.SfxUIController, heroIndex);
                }
            }
        }

    // 3. Functions

        public void Initialize (UIStoreMenu uiStoreMenu, SfxUIController sfxUIController)
        {
            this.uiStoreMenu = uiStoreMenu;
            this.sfxUIController = sfxUIController;
            priceHeroFree = ScriptLocalization.Get("BANK/free");

            UpdatePanel();
        }

        public void UpdatePanel()
        {
            // Highlight shop item
            if(IsUnlockingTutorial)
            {
                var fadeMin = new Color(1,1,1,0.1f);
                var fadeMax = new Color(1,1,1,0.5f);

                // Pulses the glow alpha from 0.1 to 0.5 over one second and back, repeating.
                // Because time scale is ignored, the tween keeps running even when Time.timeScale
                // is 0.
                LeanTween.value(gameObject, fadeMin, fadeMax, 1).setOnUpdate( (Color val) =>
                {
                    imageGlowHero.color = val;
                }).setEase(LeanTweenType.easeInOutSine).setLoopPingPong().setIgnoreTimeScale(true);
            }
            else
            {
                // Outside the tutorial the glow is simply hidden, and no tween is started.
                imageGlowHero.enabled = false;
            }

            List<HeroUnitData> heroAux = new List<HeroUnitData>();

            // The loop count comes from the saved hero levels, but each entry is taken from the
            // config at the same position.
            for(int i = 0; i < PlayerPrefsController.heroeLvl.Length; i++)
            {
                HeroUnitData heroData = configHeroesData.heroes[i];
                if(heroData.pucharseable)
                {
                    heroAux.Add(heroData);
                }
            }

            // Sorts ascending by price, so prices 500, 0 and 200 fill slots in the order free,
            // 200, 500. List.Sort is not stable, so heroes with equal prices may land in either
            // order.
            heroAux.Sort((x, y) => x.purchasePrice.CompareTo(y.purchasePrice));

            for(int i = 0; i < heroAux.Count; i++)
            {
                HeroUnitData heroData = heroAux[i];

                if(heroData.pucharseable)
                {
                    // Unlock state comes from the config entry's currentLevel, not from the
                    // heroeLvl array that ButtonBuyHero checks.
                    bool isUnlocked = heroData.currentLevel > 0;

                    heroTitle[i].SetActive(!isUnlocked);
                    heroUnlockedShow[i].SetActive(isUnlocked);
                    heroUnlockedHide[i].SetActive(!isUnlocked);

                    // A price of 0 or below shows the localized free label read in Initialize
                    // instead of a number.
                    if(heroData.purchasePrice > 0)
                    {
                        textPriceHero[i].text = StationFormatter.FormatNumber(heroData.purchasePrice, "##0");
                    }
                    else
                    {
                        textPriceHero[i].text = priceHeroFree;
                    }
                }
            }
        }
}
