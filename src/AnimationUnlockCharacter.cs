using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Window that shows a newly unlocked hero or mercenary, a small window until it closes.
/// </summary>
public class AnimationUnlockCharacter : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables
    // 2. Buttons
    // 3. Functions


    // 1. Variables

        public Text textCharacter;


    // 2. Buttons

        public void ButtonClose()
        {
            Touch_Battle.IsWindowSmallOpen = false;
            Destroy(gameObject);
        }


    // 3. Functions

        public void Initialize(int characterIndex)
        {
            Touch_Battle.IsWindowSmallOpen = true;
            textCharacter.text = characterIndex.ToString();
        }
}
