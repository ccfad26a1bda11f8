/*
 * Holds a fixed, ordered list of scene names as a static array.
 */
using UnityEngine;

namespace MyGame
{
    public class GameVariables
    {
        public static string[] gameLevels =
        {
        "Intro",
        "MainMenu",
        "Ingame",
        "ScoreScene",
        "ScoreScene",
        "Store",
        "Winner",
        "Loading",
        "Voting",
        "PopUp",
        "DailyReward",
        "AppRater",
        "Preloader"
    };
    }
}
