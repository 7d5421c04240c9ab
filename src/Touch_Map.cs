using UnityEngine;

/// <summary>
/// Touch input of the map. The flag says a window is open over it.
/// </summary>
public class Touch_Map : MonoBehaviour
{

    // TABLE OF CONTENTS

    // 1. Variables


    // 1. Variables

        public static bool IsWindowOpen;
}
