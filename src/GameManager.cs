using UnityEngine;

/// <summary>
/// Draw-line game: is_rune is true while the game runs; UIEvents pauses it behind the quit prompt.
/// </summary>
public class GameManager : MonoBehaviour {
    public bool is_rune = true;
}
