using UnityEngine;

public class CurrentLevel : MonoBehaviour
{
    public static int levelcount = 1; // the campaign page the menu shows
}
