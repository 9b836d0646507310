/*
 * Builds the scene of the smaller scripts in code and keeps each piece in a static field, so
 * Program.PlayExtras can drag, click and read them after Host has built the scene under Name.
 * Build makes a camera, an EventSystem and one overlay canvas, then four groups. The first is a
 * MaskManager with a mask, two sockets and three parts. The second is a CharacterData asset with
 * its CharacterInteraction, two mask buttons and a ScoreManager text. The others are a
 * CustomerArrival with its image and button, and a DropdownSample with two dropdowns, a text and a
 * button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scene holding the smaller scripts, wired as the inspector would: the socket mask, the character
/// reaction with its score, the customer silhouette and the dropdown sample.
/// </summary>
public static class ExtrasScene
{
    public const string Name = "ExtrasScene";

    /// <summary>
    /// Reassigned by every Build, so these always point at the objects of the latest build.
    /// </summary>
    public static MaskManager maskManager;
    public static MaskSocket eyeSocket, mouthSocket;
    public static MaskPart eyePart, secondEyePart, mouthPart;
    public static CharacterData character;
    public static ScoreManager score;
    public static Button catMaskButton, wolfMaskButton, arrivalButton, dropdownButton;
    public static CustomerArrival arrival;
    public static TMP_Dropdown plainDropdown, placeholderDropdown;
    public static TextMeshProUGUI dropdownText;

    public static void Build()
    {
        Make.CameraAndEventSystem();
        var canvas = Make.Canvas("Canvas").transform;

        maskManager = Make.Object("MaskManager").AddComponent<MaskManager>();
        // The first drag in Program.PlayExtras ends (20, -10) from the eye socket, a distance of
        // about 22.4, which is below this value.
        maskManager.snapDistance = 40f;
        var mask = Make.UI<Image>("Maske", canvas, new Vector2(-500, 0), new Vector2(400, 520));
        // Kept out of UI raycasts, so presses and drops over the mask area are not taken by the
        // mask image itself.
        mask.raycastTarget = false;
        // Sockets are bare RectTransforms with no graphic, placed at y from the mask's centre;
        // with the mask at (-500, 0), the eye socket lies 150 above that centre.
        MaskSocket Socket(string name, ItemType type, float y)
        {
            var socket = Make.Rect(name, mask.transform, new Vector2(0, y), new Vector2(100, 60)).gameObject.AddComponent<MaskSocket>();
            socket.requiredType = type;
            return socket;
        }
        eyeSocket = Socket("GozSoketi", ItemType.Goz, 150);
        mouthSocket = Socket("AgizSoketi", ItemType.Agiz, -150);
        // Parts are Images on the canvas itself rather than under the mask, so a part's parent
        // stays the canvas until some script moves it; Program prints that parent's name after
        // each drag.
        MaskPart Part(string name, ItemType type, Vector2 position)
        {
            var part = Make.UI<Image>(name, canvas, position, new Vector2(100, 60)).gameObject.AddComponent<MaskPart>();
            part.partType = type;
            return part;
        }
        eyePart = Part("GozParcasi", ItemType.Goz, new Vector2(0, 150));
        secondEyePart = Part("IkinciGozParcasi", ItemType.Goz, new Vector2(0, 0));
        mouthPart = Part("AgizParcasi", ItemType.Agiz, new Vector2(0, -150));

        character = ScriptableObject.CreateInstance<CharacterData>();
        character.characterName = "Kedi Kadın";
        // The cat-mask button passes this same string to ReceiveMask, while the wolf-mask button
        // passes "Kurt".
        character.targetMaskType = "Kedi";
        character.likeDialogue = "Miyav! Tam istediğim maske.";
        character.dislikeDialogue = "Bu bir kurt maskesi, ben kediyim!";
        var characterObject = Make.Object("Karakter");
        characterObject.AddComponent<CharacterInteraction>().data = character;
        score = Make.Object("ScoreManager").AddComponent<ScoreManager>();
        score.scoreText = Make.UI<TextMeshProUGUI>("ItibarText", canvas, new Vector2(300, 480), new Vector2(400, 60));
        var reaction = characterObject.GetComponent<CharacterInteraction>();
        catMaskButton = Make.Button("KediMaskesi", canvas, new Vector2(600, 380), () => reaction.ReceiveMask("Kedi"));
        wolfMaskButton = Make.Button("KurtMaskesi", canvas, new Vector2(600, 280), () => reaction.ReceiveMask("Kurt"));

        arrival = Make.Object("MusteriGelisi").AddComponent<CustomerArrival>();
        arrival.customerImage = Make.UI<Image>("MusteriResmi", canvas, new Vector2(300, -300), new Vector2(200, 400));
        arrivalButton = Make.Button("MusteriGelsin", canvas, new Vector2(600, 180), arrival.MoveCustomerIn);

        var sample = Make.Object("DropdownSample").AddComponent<DropdownSample>();
        dropdownText = Make.UI<TextMeshProUGUI>("SecimText", canvas, new Vector2(300, 80), new Vector2(400, 100));
        plainDropdown = Make.UI<TMP_Dropdown>("Dropdown", canvas, new Vector2(300, 280), new Vector2(300, 60));
        placeholderDropdown = Make.UI<TMP_Dropdown>("DropdownPlaceholder", canvas, new Vector2(300, 180), new Vector2(300, 60));
        // -1 leaves this dropdown with no option chosen, the state in which Program clicks the
        // dropdown button for the first time.
        placeholderDropdown.value = -1;
        // The sample's three references are set by field name through Host.Set, not by plain
        // assignment as the other components are.
        Host.Set(sample, "text", dropdownText);
        Host.Set(sample, "dropdownWithoutPlaceholder", plainDropdown);
        Host.Set(sample, "dropdownWithPlaceholder", placeholderDropdown);
        dropdownButton = Make.Button("SecimButonu", canvas, new Vector2(600, 80), sample.OnButtonClick);
    }
}
