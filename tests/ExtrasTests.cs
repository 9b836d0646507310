/*
 * Drives the extra sample scripts of ExtrasScene through mouse input: parts that snap into sockets
 * of their type, a character that reacts to a mask and changes a score, a customer arrival, and a
 * dropdown sample. Each test gets a fresh scene with its first frame already run, because the
 * constructor calls Play.Load. At turns a component into the screen point that Host.Drag and
 * Host.Click act on.
 */
using UnityEngine;
using Xunit;
using X = ExtrasScene;

public class ExtrasTests
{
    public ExtrasTests() => Play.Load(X.Name);

    static Vector2 At(Component c) => Make.ScreenPoint(c);

    [Fact]
    public void A_part_dropped_near_a_free_socket_of_its_type_snaps_else_returns_and_lifting_it_frees_the_socket()
    {
        Vector3 start = X.eyePart.transform.position;
        // The drop lands (20, -10) pixels off the socket, about 22 pixels away, so the snap has to
        // come from distance and not from an exact hit.
        Host.Drag(At(X.eyePart), At(X.eyeSocket) + new Vector2(20, -10));
        Vector3 socket = X.eyeSocket.transform.position;
        // The snapped part takes the socket's x and y and sits 0.1 lower in z.
        Assert.Equal(new Vector3(socket.x, socket.y, socket.z - 0.1f), X.eyePart.transform.position);
        Assert.Same(X.eyeSocket.transform, X.eyePart.transform.parent);
        Assert.True(X.eyeSocket.isOccupied);
        Assert.Same(X.eyePart, X.eyeSocket.attachedPart);
        // A drop far from every socket sends the part back to its start, and lifting it out of the
        // socket must clear both isOccupied and attachedPart.
        Host.Drag(At(X.eyePart), new Vector2(1100, 1000));
        Assert.False(X.eyeSocket.isOccupied);
        Assert.Null(X.eyeSocket.attachedPart);
        Assert.Equal(start, X.eyePart.transform.position);
    }

    [Fact]
    public void A_socket_of_another_type_one_farther_than_snapDistance_or_an_occupied_one_is_not_taken()
    {
        Vector3 mouthStart = X.mouthPart.transform.position, eyeStart = X.secondEyePart.transform.position;
        Host.Drag(At(X.mouthPart), At(X.eyeSocket));
        Assert.Equal(mouthStart, X.mouthPart.transform.position);
        // A 40-pixel offset has to fall outside snapDistance, while the 22-pixel offset of the
        // test above falls inside it.
        Host.Drag(At(X.secondEyePart), At(X.eyeSocket) + new Vector2(40, 0));
        Assert.Equal(eyeStart, X.secondEyePart.transform.position);
        Host.Drag(At(X.eyePart), At(X.eyeSocket));
        // The eye socket is filled first, so the second eye is refused and its socket keeps the
        // first part.
        Host.Drag(At(X.secondEyePart), At(X.eyeSocket));
        Assert.Equal(eyeStart, X.secondEyePart.transform.position);
        Assert.Same(X.eyePart, X.eyeSocket.attachedPart);
        Assert.False(X.mouthSocket.isOccupied);
    }

    [Fact]
    public void The_character_likes_its_mask_type_for_100_and_dislikes_another_for_minus_50()
    {
        // Each click logs the character's reaction as the last line. The cat mask adds 100, and
        // the wolf mask then takes 50, which leaves 50.
        Host.Click(At(X.catMaskButton));
        Assert.Equal(X.character.likeDialogue, Host.Log[^1]);
        Assert.Equal("itibar: 100", X.score.scoreText.text);
        Host.Click(At(X.wolfMaskButton));
        Assert.Equal(X.character.dislikeDialogue, Host.Log[^1]);
        Assert.Equal("itibar: 50", X.score.scoreText.text);
    }

    [Fact]
    public void A_customer_brought_in_shows_at_half_scale_in_black()
    {
        Host.Click(At(X.arrivalButton));
        Assert.Equal(Vector3.one * 0.5f, X.arrival.customerImage.rectTransform.localScale);
        Assert.Equal(Color.black, X.arrival.customerImage.color);
    }

    [Fact]
    public void The_dropdown_sample_shows_both_values_or_an_error_when_the_placeholder_has_none()
    {
        // The first click reports the error with the values the scene starts with. Once both
        // dropdowns are set, the text lists them as plain value, then placeholder value.
        Host.Click(At(X.dropdownButton));
        Assert.Equal("Error: Please make a selection", X.dropdownText.text);
        X.plainDropdown.value = 2;
        X.placeholderDropdown.value = 0;
        Host.Click(At(X.dropdownButton));
        Assert.Equal("Selected values:\n2 - 0", X.dropdownText.text);
    }
}
