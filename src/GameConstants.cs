/*
 * Static fields reachable without an instance: a level key, scores, the selected vehicle and ad
 * flags.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour
{
    public static string keyForLevel = "fz_game_level";
    public static string rateUsUrl = "";
    public static bool videoAdShown;
    public static float score;
    public static float highscore;
    public static int SelectedVehicle = 1;
    public static bool splashAdShown;
}
