/*
 * Scores a handed-over mask against this character's data, logging the matching dialogue line and
 * adding 100 or subtracting 50 through the scene's score manager.
 */
using UnityEngine;



public class CharacterInteraction : MonoBehaviour

{

    public CharacterData data;



    private ScoreManager scoreManager;



    void Start()

    {

        // Sahnedeki skor yöneticisini bul

        scoreManager = Object.FindObjectOfType<ScoreManager>();

    }



    public void ReceiveMask(string maskType)

    {

        // Plain string equality, so letter case must match exactly.
        if (maskType == data.targetMaskType)

        {

            Debug.Log(data.likeDialogue);

            scoreManager.AddScore(100);

        }

        else

        {

            Debug.Log(data.dislikeDialogue);

            scoreManager.AddScore(-50);

        }

    }

}
