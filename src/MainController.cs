using UnityEngine;

public enum WorldScreen {Main, Attack, Defend}

/// <summary>
/// Controller of MainScene, on the object tagged GameController. It loads the saved characters
/// when the scene wakes.
/// </summary>
public class MainController : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Functions


    // 1. Variables

        public static WorldScreen worldScreen;


    // 2. Functions

        void Awake()
        {
            PlayerPrefsController.LoadJustCharacters();
        }

        public void ShowOffer()
        {
            Instantiate(Resources.Load("UI/WindowOffer/CanvasOffer"));
        }
}
