/*
 * Gives subclasses a game property found by a scene search on each access.
 */
using UnityEngine;

public class GameElements : MonoBehaviour
{
    public Game game
    {
        get
        {
            return FindObjectOfType<Game>();
        }
    }
}
