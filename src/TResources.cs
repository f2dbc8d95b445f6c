/*
 * Returns the given string unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class TResources : MonoBehaviour
{
    public static string GetString(string value)
    {
      return value;
    }
}
