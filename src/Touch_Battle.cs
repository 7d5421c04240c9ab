using UnityEngine;

/// <summary>
/// Touch input of the battle. The flags say which windows are open over it.
/// </summary>
public class Touch_Battle : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables


    // 1. Variables

        public static bool IsWindowBigOpen;
        public static bool IsWindowSmallOpen;
}
