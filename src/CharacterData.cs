using UnityEngine;



/// <summary>
/// Asset describing one character and the mask type it wants.
/// </summary>
[CreateAssetMenu(fileName = "NewCharacter", menuName = "GGJ/Character")]

public class CharacterData : ScriptableObject

{

    public string characterName;

    [TextArea] public string likeDialogue;    // İstediği maskeyi verdin mesajı

    [TextArea] public string dislikeDialogue; // Yanlış mask verirsen yazacak

    /// <summary>
    /// Compared to the delivered type by exact, case-sensitive string equality.
    /// </summary>
    public string targetMaskType; // Örn: "Kedi", "Kurt"

}
