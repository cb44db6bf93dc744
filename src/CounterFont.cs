/*
 * Holds the digit textures that CounterDigit indexes by digit value and by its empty value.
 */
using UnityEngine;

public class CounterFont : MonoBehaviour
{
    public Texture2D[] Digits;
}
