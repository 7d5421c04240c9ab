/*
 * Runs the store window. A tab bar switches between four panels (crystal packs, chests, heroes,
 * mercenaries), and each panel is loaded from Resources as a prefab and rebuilt from scratch
 * whenever the tab changes or a hero or mercenary is bought. Each sub-panel controller is
 * initialized with the sound controller, and all except the crystal panel also get this menu.
 * BuyChest, BuyHero and BuyMercenary deduct gems in PlayerPrefs, save, show an animation and
 * refresh the gem counters. Closing clears the battle and map window flags and destroys the
 * window. The static IsSubWindowOpen flag and UIStoreHeroes.IsUnlockingTutorial both block closing
 * with Escape.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using I2.Loc;

public class UIStoreMenu : MonoBehaviour
{

    // TABLE OF CONTENTS
    
    // 1. Variables
    // 2. Buttons
    // 3. Functions


    // 1. Variables

        public static bool IsSubWindowOpen;
        
        // Panel accesor
        private enum WindowPanel{Crystals, Chests, Heroes, Mercenaries}

        /// <summary>
        /// Hidden while the hero-unlock tutorial runs, so the window cannot be closed by tapping.
        /// </summary>
        public Button buttonClose;
        /// <summary>
        /// Indexed in WindowPanel order: 0 crystals, 1 chests, 2 heroes, 3 mercenaries. ButtonPanel
        /// and Initialize take the same indexes.
        /// </summary>
        public Button[] buttonPanel;

        public Text textTitle;
        public Text textSubtitle;

        public Text textCrystals;

        /// <summary>
        /// The loaded panel is parented here and placed at its origin.
        /// </summary>
        public RectTransform transformPanelsBin;


        // Glow
        public Image imageGlowSubtitle;


        // Other
        private MainController mainController;
        private SfxUIController sfxUIController;

        /// <summary>
        /// At most one of these four panels is alive at a time, because UpdatePanel destroys any
        /// that exist before it loads the selected one.
        /// </summary>
        private GameObject panelIAP;
        private GameObject panelChest;
        private GameObject panelHeroes;
        private GameObject panelMercenaries;

        private UIStoreIAPs uiStoreIAPs;
        private UIStoreChests uiStoreChests;
        private UIStoreHeroes uiStoreHeroes;
        private UIStoreMercenaries uiStoreMercenaries;

        private WindowPanel panelSelected;
    
    
    // 2. Buttons

        public void ButtonPanel(int panelIndex)
        {
            // Tapping the tab that is already active does nothing, so the panel is not rebuilt.
            if((int)panelSelected != panelIndex)
            {
                sfxUIController.PlaySound(SfxUI.ClickDefault);

                panelSelected = (WindowPanel)panelIndex;

                UpdatePanel();

                // Asks Unity to release loaded assets that nothing references any more, such as
                // those used only by the panel that was just replaced.
                Resources.UnloadUnusedAssets();
            }
        }

        public void ButtonClose()
        {
            sfxUIController.PlaySound(SfxUI.ClickClose);
            // Both static flags are cleared whatever the scene. The offer appears only in
            // MainScene, and only if no small battle window is still open.
            Touch_Battle.IsWindowBigOpen = false;
            Touch_Map.IsWindowOpen = false;

            if (SceneManager.GetActiveScene().name == "MainScene" && !Touch_Battle.IsWindowSmallOpen)
            {
                mainController.ShowOffer();
            }

            Destroy(gameObject);
        }

    // 3. Functions

        public void Initialize (int indexPanelStart, MainController mainController, UIMapController uiMapController, SfxUIController sfxUIController, CardsController cardsController)
        {
            this.mainController = mainController;
            this.sfxUIController = sfxUIController;

            // Reset so that a newly opened window starts with Escape able to close it.
            IsSubWindowOpen = false;

            // The start index uses the WindowPanel order, so 2 opens the heroes tab.
            panelSelected = (WindowPanel)indexPanelStart;

            UpdatePanel();
        }

        public SfxUIController SfxUIController
        {
            set { sfxUIController = value; }
            get { return sfxUIController; }
        }

        public void BuyChest(int chestIndex)
        {
            // Gems are deducted and saved before the chest prefab is created.
            PlayerPrefs.SetInt("playerGems", PlayerPrefs.GetInt("playerGems") - ConfigPrefsController.storePriceChest[chestIndex]);
            PlayerPrefs.Save();

            GameObject chestPrefab = null;

            // Only indexes 0, 1 and 2 have a chest prefab. Any other index leaves chestPrefab
            // null.
            switch(chestIndex)
            {
                // Bronze
                case 0 :
                chestPrefab = Instantiate(Resources.Load("Canvas/Chest/BronzeChest")) as GameObject;

                break;

                case 1 :
                chestPrefab = Instantiate(Resources.Load("Canvas/Chest/SilverChest")) as GameObject;

                break;

                case 2 :
                chestPrefab = Instantiate(Resources.Load("Canvas/Chest/GoldChest")) as GameObject;

                break;
            }

            ChestController chestController = chestPrefab.GetComponent<ChestController>();
            chestController.Initialize();
            
            UpdateGemsUI();
        }
        
        public void BuyHero(int heroIndex)
        {
            PlayerPrefs.SetInt("playerGems", PlayerPrefs.GetInt("playerGems") - ConfigPrefsController.storePriceHero[heroIndex]);
            PlayerPrefs.Save();

            // Level 1 marks the hero as owned. ButtonBuyHero treats any level above 0 as already
            // unlocked.
            PlayerPrefsController.heroeLvl[heroIndex] = 1;
            PlayerPrefsController.SaveJustCharacters();

            GameObject animationHero = Instantiate(Resources.Load("Canvas/Character/CanvasUnlockHero")) as GameObject;
            AnimationUnlockCharacter animationUnlockCharacter = animationHero.GetComponent<AnimationUnlockCharacter>();
            animationUnlockCharacter.Initialize(heroIndex);

            // Rebuilds the current tab so the bought hero shows as unlocked.
            UpdatePanel();

            UpdateGemsUI();

            // Upgrade data and UI are refreshed only in MainScene while the world screen is Attack
            // or Defend.
            if (SceneManager.GetActiveScene().name == "MainScene" && (MainController.worldScreen == WorldScreen.Attack || MainController.worldScreen == WorldScreen.Defend))
            {
                mainController.GetComponent<UpgradesController>().SetHeroes();
                mainController.GetComponent<UIController>().UpdateUIUpgrade();
            }

            // The map controller instance may not exist in the current scene, so it is checked
            // before use.
            if (UIMapController._instance != null)
            {
                UIMapController._instance.UpdateNotifications();
            }
        }

        public void BuyMercenary(int mercenaryIndex)
        {
            PlayerPrefs.SetInt("playerGems", PlayerPrefs.GetInt("playerGems") - ConfigPrefsController.storePriceMercenary[mercenaryIndex]);
            PlayerPrefs.Save();

            // True marks the mercenary as owned. This is the flag that UIStoreMercenaries reads to
            // choose each slot's state.
            PlayerPrefsController.UnitsTechMercenary[mercenaryIndex] = true;
            PlayerPrefsController.SaveJustCharacters();

            GameObject animationMercenary = Instantiate(Resources.Load("Canvas/Character/CanvasUnlockMercenary")) as GameObject;
            AnimationUnlockCharacter animationUnlockCharacter = animationMercenary.GetComponent<AnimationUnlockCharacter>();
            animationUnlockCharacter.Initialize(mercenaryIndex);

            UpdatePanel();

            UpdateGemsUI();

            if (UIMapController._instance != null)
            {
                UIMapController._instance.UpdateNotifications();
            }
        }

        /// <summary>
        /// Escape closes the window only when no sub-window is open and the hero tutorial is not
        /// running.
        /// </summary>
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!IsSubWindowOpen && !UIStoreHeroes.IsUnlockingTutorial)
                {
                    ButtonClose();
                }
            }
        }

        /// <summary>
        /// Rebuilds the window for panelSelected in this order: tab interactability, title texts,
        /// gem count, destruction of the old panel, loading of the new one, then tab visibility.
        /// </summary>
        private void UpdatePanel()
        {
            // Buttons interactability

            for(int i = 0; i < buttonPanel.Length; i++)
            {
                if((int)panelSelected == i)
                {
                    // The selected tab is disabled so it cannot be pressed again while it is
                    // shown.
                    buttonPanel[i].interactable = false;
                }
                else
                {
                    buttonPanel[i].interactable = true;
                }
            }

            // Panel title changes

            switch(panelSelected)
            {
                case WindowPanel.Crystals:
                    // Only the crystals tab turns the subtitle glow on. The other tabs cancel it.
                    SetGlow(true);
                    textTitle.text = ScriptLocalization.Get("STORE/title_iap");
                    textSubtitle.text = ScriptLocalization.Get("STORE/subtitle_iap");

                    break;

                case WindowPanel.Chests:
                    SetGlow(false);
                    textTitle.text = ScriptLocalization.Get("STORE/title_chest");
                    textSubtitle.text = ScriptLocalization.Get("STORE/subtitle_chest");

                    break;

                case WindowPanel.Heroes:
                    SetGlow(false);
                    textTitle.text = ScriptLocalization.Get("STORE/title_hero");
                    textSubtitle.text = ScriptLocalization.Get("STORE/subtitle_hero");

                    break;

                case WindowPanel.Mercenaries:
                    SetGlow(false);
                    textTitle.text = ScriptLocalization.Get("STORE/title_mercenary");
                    textSubtitle.text = ScriptLocalization.Get("STORE/subtitle_mercenary");

                    break;
            }


            // Update crystals
            textCrystals.text = PlayerPrefs.GetInt("playerGems").ToString("###,###,##0");

            // Delete panels
            if(panelIAP != null)
                Destroy(panelIAP);

            if(panelChest != null)
                Destroy(panelChest);

            if(panelHeroes != null)
                Destroy(panelHeroes);

            if(panelMercenaries != null)
                Destroy(panelMercenaries);


            // Load selected panel
            RectTransform rectTransform = null;

            // Each case also initializes the new panel's controller, which fills its slots. The
            // chest, hero and mercenary panels also receive this menu for purchases.
            switch(panelSelected)
            {
                case WindowPanel.Crystals:
                panelIAP = Instantiate(Resources.Load("UI/WindowStore/PanelIAPs")) as GameObject;

                rectTransform = panelIAP.GetComponent<RectTransform>();

                uiStoreIAPs = panelIAP.GetComponent<UIStoreIAPs>();
                uiStoreIAPs.Initialize(sfxUIController);
                break;

                case WindowPanel.Chests:
                panelChest = Instantiate(Resources.Load("UI/WindowStore/PanelChests")) as GameObject;

                rectTransform = panelChest.GetComponent<RectTransform>();

                uiStoreChests = panelChest.GetComponent<UIStoreChests>();
                uiStoreChests.Initialize(this, sfxUIController);
                break;

                case WindowPanel.Heroes:
                panelHeroes = Instantiate(Resources.Load("UI/WindowStore/PanelHeroes")) as GameObject;

                rectTransform = panelHeroes.GetComponent<RectTransform>();

                uiStoreHeroes = panelHeroes.GetComponent<UIStoreHeroes>();
                uiStoreHeroes.Initialize(this, sfxUIController);
                break;

                case WindowPanel.Mercenaries:
                panelMercenaries = Instantiate(Resources.Load("UI/WindowStore/PanelMercenaries")) as GameObject;

                rectTransform = panelMercenaries.GetComponent<RectTransform>();

                uiStoreMercenaries = panelMercenaries.GetComponent<UIStoreMercenaries>();
                uiStoreMercenaries.Initialize(this, sfxUIController);
                break;
            }

            // Scale and position are reset after parenting so the prefab sits at the bin's origin
            // at full scale, whatever its world transform was.
            rectTransform.SetParent(transformPanelsBin);
            rectTransform.localScale = Vector3.one;
            rectTransform.anchoredPosition = Vector2.zero;

            // The tutorial leaves only the heroes tab and hides the close button. Update also
            // blocks Escape, so the heroes panel cannot be left.
            if(UIStoreHeroes.IsUnlockingTutorial)
            {
                for(int i = 0; i < buttonPanel.Length; i++)
                {
                    if(i != (int)WindowPanel.Heroes)
                    {
                        buttonPanel[i].gameObject.SetActive(false);
                    }
                }
                
                buttonClose.gameObject.SetActive(false);
            }
            else
            {
                for(int i = 0; i < buttonPanel.Length; i++)
                {
                    if((int)WindowPanel.Heroes == i)
                    {
                        // Outside the tutorial, the heroes tab is shown only once hero index 2 has
                        // a level above 0.
                        if(PlayerPrefsController.heroeLvl[2] > 0)
                        {
                            buttonPanel[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            buttonPanel[i].gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        buttonPanel[i].gameObject.SetActive(true);
                    }
                    
                }
                buttonClose.gameObject.SetActive(true);

                // Runs only when the crystals panel has just been loaded. It looks up objects
                // named IAP_0 to IAP_5 and overwrites matching child texts with fixed labels,
                // replacing what UIStoreIAPs just wrote. GameObject.Find returns null when a named
                // object is missing.
                if (panelIAP != null)
                {
                    Text[] allText = GameObject.Find("IAP_0").GetComponentsInChildren<Text>();
                    foreach (Text child in allText)
                    {
                        Debug.Log("文本：" + child.name + " = " + child.text);
                        if (child.text.Contains("免费"))
                        {
                            child.text = "6 元";
                        }
                    }

                    allText = GameObject.Find("IAP_1").GetComponentsInChildren<Text>();
                    foreach (Text child in allText)
                    {
                        Debug.Log("文本：" + child.name + " = " + child.text);
                        if (child.text.Contains("免费"))
                        {
                            child.text = "28 元";
                        }
                    }

                    allText = GameObject.Find("IAP_2").GetComponentsInChildren<Text>();
                    foreach (Text child in allText)
                    {
                        Debug.Log("文本：" + child.name + " = " + child.text);
                        if (child.text.Contains("免费"))
                        {
                            child.text = "58 元";
                        }
                    }

                    allText = GameObject.Find("IAP_3").GetComponentsInChildren<Text>();
                    foreach (Text child in allText)
                    {
                        Debug.Log("文本：" + child.name + " = " + child.text);
                        // In this slot, an exact text match is replaced first, and the marker
                        // match is checked only otherwise.
                        if (child.text.Equals("860"))
                        {
                            child.text = "730";
                        }
                        else if (child.text.Contains("免费"))
                        {
                            child.text = "98 元";
                        }
                    }

                    allText = GameObject.Find("IAP_4").GetComponentsInChildren<Text>();
                    foreach (Text child in allText)
                    {
                        Debug.Log("文本：" + child.name + " = " + child.text);
                        if (child.text.Contains("免费"))
                        {
                            child.text = "288 元";
                        }
                    }

                    allText = GameObject.Find("IAP_5").GetComponentsInChildren<Text>();
                    foreach (Text child in allText)
                    {
                        Debug.Log("文本：" + child.name + " = " + child.text);
                        if (child.text.Contains("免费"))
                        {
                            child.text = "588 元";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In MainScene and MapScene, an object tagged GameController must carry UIController or
        /// UIMapController respectively. In any other scene only this window's counter is updated.
        /// </summary>
        public void UpdateGemsUI()
        {
            textCrystals.text = PlayerPrefs.GetInt("playerGems").ToString("###,###,##0");

            if (SceneManager.GetActiveScene().name == "MainScene")
            {
                GameObject gameControllerObj = GameObject.FindGameObjectWithTag("GameController");
                gameControllerObj.GetComponent<UIController>().UpdateUIGems(false);
            }
            else if (SceneManager.GetActiveScene().name == "MapScene")
            {
                GameObject gameControllerObj = GameObject.FindGameObjectWithTag("GameController");
                gameControllerObj.GetComponent<UIMapController>().UpdateUIGems(false);
            }
        }

        /// <summary>
        /// True tweens the glow from full white to half alpha over half a second, ping-ponging on
        /// unscaled time. False cancels every tween on the glow object before hiding it.
        /// </summary>
        public void SetGlow(bool isSet)
        {
            if(isSet)
            {
                imageGlowSubtitle.enabled = true;

                var fadeMin = new Color(1, 1, 1, 0.5f);
                var fadeMax = Color.white;

                LeanTween.value(imageGlowSubtitle.gameObject, fadeMax, fadeMin, 0.5f).setOnUpdate( (Color val) =>
                {
                    imageGlowSubtitle.color = val;
                }).setLoopPingPong().setIgnoreTimeScale(true).setEase(LeanTweenType.easeOutSine);
            }
            else
            {
                LeanTween.cancel(imageGlowSubtitle.gameObject);
                imageGlowSubtitle.enabled = false;
            }
        }

        /// <summary>
        /// Logs each child's name together with its parent's name, depth-first, recursing through
        /// the whole hierarchy under parent.
        /// </summary>
        void OnShowChild(Transform parent)
        {
            for (int i = 0; i < parent.childCount; ++i)
            {
                Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
                OnShowChild(parent.GetChild(i));
            }
        }
}
