/// <summary>
/// A character's stats; ControllRectSnap holds one per character.
/// </summary>
[System.Serializable]
public class CharacterStats {
}
