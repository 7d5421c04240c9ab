using UnityEngine;

/// <summary>
/// Window of a bought chest (bronze, silver or gold prefab), a small window until it closes.
/// </summary>
public class ChestController : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Buttons
    // 2. Functions


    // 1. Buttons

        public void ButtonClose()
        {
            Touch_Battle.IsWindowSmallOpen = false;
            Destroy(gameObject);
        }


    // 2. Functions

        public void Initialize()
        {
            Touch_Battle.IsWindowSmallOpen = true;
        }
}
