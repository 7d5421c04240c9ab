using UnityEngine;

/// <summary>
/// The player's cards. The store is handed it and calls nothing in it.
/// </summary>
public class CardsController : MonoBehaviour
{
}
