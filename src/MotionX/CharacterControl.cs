/*
 * Holds whether a character is alive and moving; IsIdle answers the opposite of moving.
 */
using UnityEngine;

public class CharacterControl : MonoBehaviour
{
    public bool alive = true;
    public bool moving;

    public bool IsAlive()
    {
        return alive;
    }

    public bool IsIdle()
    {
        return !moving;
    }
}
